using System;
using System.Collections.Generic;
using System.Xml;
using Welvitor.OfficeAddin.Processing.Containers.Description;
using Welvitor.OfficeAddin.Processing.Interfaces;
using Welvitor.OfficeAddin.Processing.Xml;

namespace Welvitor.OfficeAddin.Processing.Containers
{
    /// <summary>
    /// A container for an Word bookmark.
    /// </summary>
    /// <remarks>This class provides the interface between the processing information for a Word
    /// bookmark and the XML format of an outline.</remarks>
    public class BookmarkInformation : ITarget, IContainer, IXmlData, IComparable<BookmarkInformation>
    {
        #region Variables

        /// <summary>
        /// Reference to the parent of the bookmark
        /// </summary>
        private BookmarkInformation _parent;

        /// <summary>
        /// Reference to the destination of the bookmark
        /// </summary>
        private readonly DestinationInformation _destinationInformation = new DestinationInformation();

        /// <summary>
        /// Reference to the information ascribed to the bookmark itself
        /// </summary>
        private Pair _description = new Pair("Description");

        /// <summary>
        /// Reference to the child bookmark list
        /// </summary>
        private readonly List<BookmarkInformation> _child = new List<BookmarkInformation>();

        #endregion

        #region Constructor

        /// <summary>
        /// Create a new bookmark processing information container.
        /// </summary>
        public BookmarkInformation()
        {
            // Comparisons are only allowed between items of the same Level.
            Level = 0;
        }
        #endregion

        #region Properties

        public int Level { get; set; }

        /// <summary>
        /// Becomes the element name, matching XmlKeyName.Bookmark.
        /// </summary>
        public string Name => "Bookmark";

        public Pair Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public DestinationInformation Destination => _destinationInformation;
        #endregion

        /// <summary>
        /// Writes this bookmark, then its children nested below it, in _child order.
        /// </summary>
        public void AddToXml(XmlDocument xmlDocument, XmlElement parentNode)
        {
            var thisNode = xmlDocument.CreateElement(string.Empty, Name,
                    string.Empty);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Description);
            thisNode.AppendChild(_destinationInformation.ToXml(xmlDocument));

            // The node is attached before the children are added, so they land inside it.
            parentNode.AppendChild(thisNode);

            foreach (BookmarkInformation item in _child)
            {
                item.AddToXml(xmlDocument, thisNode);
            }
        }

        /// <summary>
        /// This does not register the item as a child; AddChild has to be called on the parent as
        /// well.
        /// </summary>
        public void SetParent(BookmarkInformation parentLevelItem)
        {
            _parent = parentLevelItem;
        }

        public void AddChild(BookmarkInformation childLevelItem)
        {
            // Each child goes to the front, so the XML lists children in the reverse of the order
            // they were added.
            _child.Insert(0, childLevelItem);
        }

        public bool HasParent()
        {
            return _parent != null;
        }

        /// <summary>
        /// Sorts by page ascending, then by Top descending. For example, on page 3, Top 700 comes
        /// before Top 100.
        /// </summary>
        public int CompareTo(BookmarkInformation other)
        {
            // Only siblings can be sorted; items from different levels throw.
            if (Level != other.Level)
            {
                throw new ArgumentException("Comparable arguments must be " +
                        "from the same level.");
            }

#pragma warning disable MA0002
            // Convert.ToInt32 rounds a double to the nearest even integer and turns null into 0.
            // So 2.4 and 2.5 both become 2 and compare equal.
            if (Convert.ToInt32(Destination.Page.Value) < Convert.ToInt32(other.Destination.Page.Value))
#pragma warning restore MA0002
            {
                return -1;
            }

#pragma warning disable MA0002
            if (Convert.ToInt32(Destination.Page.Value) > Convert.ToInt32(other.Destination.Page.Value))
#pragma warning restore MA0002
            {
                return 1;
            }

#pragma warning disable MA0002
            // A higher Top value sorts first.
            if (Convert.ToInt32(Destination.Top.Value) > Convert.ToInt32(other.Destination.Top.Value))
#pragma warning restore MA0002
            {
                return -1;
            }

#pragma warning disable MA0002
            if (Convert.ToInt32(Destination.Top.Value) < Convert.ToInt32(other.Destination.Top.Value))
#pragma warning restore MA0002
            {
                return 1;
            }

            return 0;
        }
    }
}
