/*
 * String constants naming the XML element kinds for hyperlinks, bookmarks and destinations.
 */
namespace Welvitor.OfficeAddin.Processing.Constants {
    static class XmlKeyName {
        public const string Hyperlink = "Hyperlink";
        public const string Bookmark = "Bookmark";
        public const string Destination = "Destination";
    }
}
