/*
 * Attribute names of the outline XML. Each string equals the name a container class gives its
 * matching Pair, such as "AnchorColorref" for the anchor color.
 */
namespace Welvitor.OfficeAddin.Processing.Constants
{
    internal static class XmlAttributeName
    {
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
