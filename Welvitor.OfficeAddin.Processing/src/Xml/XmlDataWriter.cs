/*
 * Builds an in-memory XML document whose Root element holds Bookmarks and Pages sections. Bookmark
 * and hyperlink containers append themselves to those sections. The result is written to the file
 * only when the writer is disposed. Call Initialize first, then the Add methods, then Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Welvitor.OfficeAddin.Processing.Containers;

namespace Welvitor.OfficeAddin.Processing.Xml {
    /// <summary>
    /// Writes extracted data to xml file
    /// </summary>
    public class XmlDataWriter : IDisposable
    {
        private readonly string _fileName;
        private readonly XmlDocument _xmlDocument = new XmlDocument();
        private XmlElement _bookmarksTag;
        private XmlElement _pagesTag;

        public XmlDataWriter(string fileName) {
            _fileName = fileName;
        }

        public void Dispose() {
            // StreamWriter creates or overwrites the file; nothing reaches disk before this point.
            using (var writer = new StreamWriter(_fileName))
                _xmlDocument.Save(writer);
        }

        private XmlElement CreateXmlElement(string tagName) {
            return _xmlDocument.CreateElement(string.Empty, tagName, string.Empty);
        }

        /// <summary>
        /// Initializes XmlWriter
        /// </summary>
        /// <returns></returns>
        public bool Initialize() {
            _xmlDocument.AppendChild(CreateXmlElement("Root"));
            // The declaration is inserted before the root so it becomes the document's first node.
            _xmlDocument.InsertBefore(_xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null), _xmlDocument.DocumentElement);
            _bookmarksTag = CreateXmlElement("Bookmarks");
            _pagesTag = CreateXmlElement("Pages");

            if (_xmlDocument.DocumentElement != null) {
                _xmlDocument.DocumentElement.AppendChild(_bookmarksTag);
                _xmlDocument.DocumentElement.AppendChild(_pagesTag);
                return true;
            }
            return false;
        }

        internal void AddHyperlinkItem(HyperlinkInformation item) {
            // Needs Initialize to have run, since _pagesTag is null until then.
            item.AddToXml(_xmlDocument, _pagesTag);
        }

        /// <summary>
        /// Adds Bookmark tree to xml file
        /// </summary>
        public void AddBookmarkTree(List<BookmarkInformation> topLevelBookmarkInformations)
        {
            // An empty list leaves Bookmarks empty.
            foreach (var bl in topLevelBookmarkInformations)
                bl.AddToXml(_xmlDocument, _bookmarksTag);
        }
    }
}
