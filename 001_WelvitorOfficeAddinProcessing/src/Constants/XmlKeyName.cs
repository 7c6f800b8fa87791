/*
 * Element names of the outline XML, equal to the containers' Name values.
 */
namespace Welvitor.OfficeAddin.Processing.Constants
{
    internal static class XmlKeyName
    {
        public const string Hyperlink = "Hyperlink";
        public const string Bookmark = "Bookmark";
        public const string Destination = "Destination";
    }
}
