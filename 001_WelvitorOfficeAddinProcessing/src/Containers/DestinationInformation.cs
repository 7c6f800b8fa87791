using System.Xml;
using Welvitor.OfficeAddin.Processing.Containers.Description;
using Welvitor.OfficeAddin.Processing.Interfaces;
using Welvitor.OfficeAddin.Processing.Xml;

namespace Welvitor.OfficeAddin.Processing.Containers
{
    /// <summary>
    /// The information with target
    /// </summary>
    public class DestinationInformation: UpperLeftConer, IContainer
    {
        private Pair _zoomAction = new Pair("ZoomAction");

        public DestinationInformation()
        {
            // Every destination starts with the zoom action "Current" unless a caller replaces it.
            ZoomAction.Value = "Current";
        }

        private DestinationInformation(DestinationInformation destinationInformation) : base(destinationInformation)
        {
            // The ZoomAction pair is cloned so that changing the copy leaves the original
            // unchanged; Page, Left and Top are cloned by the base constructor.
            _zoomAction = destinationInformation._zoomAction.Clone();
            BookmarkNameId = destinationInformation.BookmarkNameId;
        }

        /// <summary>
        /// For hyperlinks which link to bookmarks only, it is possible to
        /// have distinct identifier which can be used in this XML data
        /// instead of the coordinates of the bookmark. To support this
        /// special case, member BookmarkNameId shows the value.
        /// It must be ensured that only unique IDs are
        /// contained within the XML data.
        /// </summary>
        public string BookmarkNameId { get; set; }
        public Pair ZoomAction
        {
            get { return _zoomAction; }
            set { _zoomAction = value; }
        }

        public string Name => "Destination";

        /// <summary>
        /// The attribute order is Page, Left, Top, ZoomAction.
        /// </summary>
        public XmlElement ToXml(XmlDocument xmlDocument)
        {
            var thisNode = xmlDocument.CreateElement(string.Empty, Name,
                    string.Empty);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Page);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Left);
            XmlHelper.AddAttribute(xmlDocument, thisNode, Top);
            XmlHelper.AddAttribute(xmlDocument, thisNode, ZoomAction);
            return thisNode;
        }
        public DestinationInformation Clone()
        {
            return new DestinationInformation(this);
        }
    }
}
