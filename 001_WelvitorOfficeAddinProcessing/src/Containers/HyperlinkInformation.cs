using System.IO;
using System.Xml;
using Welvitor.OfficeAddin.Processing.Containers.Description;
using Welvitor.OfficeAddin.Processing.Enum;
using Welvitor.OfficeAddin.Processing.Interfaces;
using Welvitor.OfficeAddin.Processing.Xml;

namespace Welvitor.OfficeAddin.Processing.Containers
{
    /// <summary>
    /// A container for hyperlinks
    /// </summary>
    /// <remarks>This class provides the interface between the processing information for a Word
    /// hyperlinks and the XML format of an outline.</remarks>
    public class HyperlinkInformation : BoundingBox, ITarget, IXmlData, IContainer
    {
        #region Variables

        /// <summary>
        /// Reference to the destination of the hyperlink
        /// </summary>
        private readonly DestinationInformation _destinationInformation = new DestinationInformation();

        /// <summary>
        /// Pair with name for the target of the hyperlinks´
        /// </summary>
        private Pair _address = new Pair("URL");

        /// <summary>
        /// Pair with name for the color of the hyperlinks´
        /// </summary>
        private Pair _colorAnchor = new Pair("AnchorColorref");

        /// <summary>
        /// Pair with name for the description of the hyperlink
        /// </summary>
        private Pair _description = new Pair("Description");

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new hyperlink processing information container.
        /// </summary>
        public HyperlinkInformation()
        {
            // By default a link is treated as an external address, and only the URL is written.
            IsBookmarkTarget = false;
            NoteType = NoteType.None;
            // uint.MaxValue is the starting colour until a caller sets one.
            ColorAnchor.Value = uint.MaxValue;
        }
        private HyperlinkInformation(HyperlinkInformation hyperlinkInformation) : base(hyperlinkInformation)
        {
            // Every pair is cloned, so edits to the copy do not reach the source object.
            _address = hyperlinkInformation._address.Clone();
            _colorAnchor = hyperlinkInformation._colorAnchor.Clone();
            _description = hyperlinkInformation._description.Clone();
            _destinationInformation = hyperlinkInformation._destinationInformation.Clone();
            IsBookmarkTarget = hyperlinkInformation.IsBookmarkTarget;
            NoteType = hyperlinkInformation.NoteType;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Flag for bookmark hyperlinks
        /// </summary>
        public bool IsBookmarkTarget { get; set; }


        /// <summary>
        /// Chosen note type for this interactive field.
        /// </summary>
        public NoteType NoteType { get; set; }


        /// <summary>
        /// Pair will be used to build the XML tree with address value
        /// </summary>
        public Pair Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Pair will be used to build the XML tree with Color value
        /// </summary>
        public Pair ColorAnchor
        {
            get { return _colorAnchor; }
            set { _colorAnchor = value; }
        }

        public string Name => "Hyperlink";

        public Pair Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public DestinationInformation Destination => _destinationInformation;
        #endregion

        #region Methods

        /// <summary>
        /// This method adds this hyperlink to an XML tree.
        /// </summary>
        public XmlElement AddToXml(XmlDocument xmlDocument, XmlElement parentNode)
        {
            // The document element must be Root and have a Pages child; otherwise no existing page
            // is ever found.
            const string pageValueExpresionFormat = "Root/Pages/Page[@Value='{0}']";

            var thisNode = xmlDocument.CreateElement(string.Empty, Name,
                    string.Empty);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Description);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Left);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Top);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Right);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Bottom);
            XmlHelper.AddAttribute(xmlDocument, thisNode, ColorAnchor);

            // Links to bookmarks write the full destination, with page, position and zoom. Other
            // links get a Destination element that holds only the URL.
            if (IsBookmarkTarget)
            {
                thisNode.AppendChild(_destinationInformation.ToXml(xmlDocument));
            }
            else
            {
                var targetNode = xmlDocument.CreateElement(string.Empty,
                    _destinationInformation.Name, string.Empty);
                XmlHelper.AddAttribute(xmlDocument, targetNode, Address);
                thisNode.AppendChild(targetNode);
            }
            //Cross XML Reference to the parent: <Pages> \ <Page Value="1">
            var pageNode = string.Format(pageValueExpresionFormat, Page.Value);
            var nodeList = xmlDocument.SelectNodes(pageNode);
            // If no list comes back, the node is built and returned but never attached.
            if (nodeList != null)
            {
                switch (nodeList.Count)
                {
                    // parentNode must be the Root/Pages element. Otherwise a new Page ends up
                    // where the query cannot find it, and the next link for the same page creates
                    // another one.
                    case 0:
                        //Page element does not exist yet
                        var pageElement = xmlDocument.CreateElement(string.Empty,
                            Page.ToString(), string.Empty);
                        XmlHelper.AddAttribute(xmlDocument, pageElement,
                            new Pair("Value", Page.Value));
                        pageElement.AppendChild(thisNode);
                        parentNode.AppendChild(pageElement);
                        break;
                    case 1:
                        nodeList.Item(0).AppendChild(thisNode);
                        break;
                    // Two or more Page elements with the same Value throw instead of guessing
                    // which one to use.
                    default:
                        throw new InvalidDataException();
                }
            }
            // The node is returned even when it was placed under a newly created Page.
            return thisNode;
        }

        public HyperlinkInformation Clone()
        {
            return new HyperlinkInformation(this);
        }
        #endregion
    }
}
