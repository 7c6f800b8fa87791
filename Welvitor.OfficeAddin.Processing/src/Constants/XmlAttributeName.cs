/*
 * String constants naming the XML attributes written for extracted items: page, URL, bounding
 * edges, description, anchor color and zoom action.
 */
namespace Welvitor.OfficeAddin.Processing.Constants {
    static class XmlAttributeName {
        public const string Page = "Page";
        public const string Url = "URL";
        public const string Left = "Left";
        public const string Right = "Right";
        public const string Top = "Top";
        public const string Bottom = "Bottom";
        public const string Description = "Description";
        public const string ColorAnchor = "AnchorColorref";
        public const string ZoomAction = "ZoomAction";
    }
}
