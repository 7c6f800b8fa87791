/*
 * Reads a Word document through NetOffice and writes its navigation data to an XML file: heading
 * outline entries with their page positions, and link rectangles with their targets.
 * DocumentProcessing runs the stages in a fixed order. First it repaginates and searches for
 * headings, building per-level lists. Next it records named bookmark positions, then collects
 * hyperlinks, reference fields, endnotes and footnotes, whose internal targets are resolved
 * against those positions. Finally it nests the outline levels and writes the XML. The stages
 * share their results through instance fields, and _context decides how PageHeight measures the
 * page used to turn vertical positions into values counted up from the page bottom. Progress and
 * cancellation go through the ProgressForm's background worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Welvitor.OfficeAddin.Net.Common;
using Welvitor.OfficeAddin.Net.UI.Properties;
using Welvitor.OfficeAddin.Processing.Containers;
using Welvitor.OfficeAddin.Processing.Enum;
using Welvitor.OfficeAddin.Processing.Struct;
using Welvitor.OfficeAddin.Processing.UI;
using Welvitor.OfficeAddin.Processing.Xml;
using NetOffice.WordApi;
using NetOffice.WordApi.Enums;
using NetOffice.OfficeApi.Enums;
using Convert = System.Convert;
using Range = NetOffice.WordApi.Range;

namespace Welvitor.OfficeAddin.Processing.Word
{
    /// <summary>
    /// One instance serves one document. Every collection below is filled during DocumentProcessing
    /// and none is cleared by the code here.
    /// </summary>
    public class DocumentHandler
    {
        /// <summary>
        /// The initializer value is replaced by the constructor argument. When false,
        /// DocumentProcessing skips all bookmark, hyperlink, reference field and note collection.
        /// </summary>
        private readonly bool _detectActiveElements = true;
        /// <summary>
        /// Header kinds found by CheckHeaderFooterStories, appended without clearing.
        /// CollectHeaderFooterHyperlinks uses them per section to check and read the matching
        /// header.
        /// </summary>
        private readonly List<WdHeaderFooterIndex> _headerIndices = new List<WdHeaderFooterIndex>();
        /// <summary>
        /// Footer kinds found by CheckHeaderFooterStories, used the same way as _headerIndices but
        /// for the Footers collection of each section.
        /// </summary>
        private readonly List<WdHeaderFooterIndex> _footerIndices = new List<WdHeaderFooterIndex>();
        /// <summary>
        /// Every link rectangle and note reference found by the collectors, in discovery order.
        /// WriteData emits them in this order, and a header or footer link adds one clone per page
        /// that repeats it.
        /// </summary>
        private readonly List<HyperlinkInformation> _hyperlinkCollection = new List<HyperlinkInformation>();
        /// <summary>
        /// Word bookmark name mapped to its position. FillDestination resolves internal targets
        /// against it, so it must be filled before any collector that calls FillDestination. Add
        /// throws on a name already present.
        /// </summary>
        private readonly Dictionary<string, DestinationInformation> _wordBookmarkCollection = new Dictionary<string, DestinationInformation>();
        /// <summary>
        /// Replaced by the constructor argument. When false, there is no heading search and no
        /// nesting, so _topLevelBookmarkInformations stays null and WriteData writes no outline
        /// tree.
        /// </summary>
        private readonly bool _convertHeadingsToBookmarks = true;
        /// <summary>
        /// Selects how PageHeight measures. Null or a body context reads the range's own page
        /// setup. Header/footer and text-box contexts return a height stored before their links
        /// were read. Several collectors reassign it.
        /// </summary>
        private IContext _context;
        private readonly Document _document;
        private readonly ProgressForm _progressForm;
        private readonly Application _wordApplication;
        private readonly string _xmlPath;
        /// <summary>
        /// Outline level mapped to its entries. ConvertHeadings and FieldAsBookmark fill it;
        /// BookmarkRelationsProcessing sorts the lists and links them into a tree.
        /// </summary>
        private Dictionary<int, List<BookmarkInformation>> _fullBookmarkDictionary = new Dictionary<int, List<BookmarkInformation>>();
        /// <summary>
        /// One-based order in which levels were first seen, mapped to the level.
        /// BookmarkRelationsProcessing counts down from the number of levels and looks each index
        /// up directly, so it expects the keys 1 through that number.
        /// </summary>
        private Dictionary<int, int> _indexToLevelDictionary = new Dictionary<int, int>();
        /// <summary>
        /// Root entries of the outline. Set only by BookmarkRelationsProcessing when at least one
        /// level was recorded; while null, WriteData writes no tree.
        /// </summary>
        private List<BookmarkInformation> _topLevelBookmarkInformations;
        /// <summary>
        /// Next free index that FieldAsBookmark uses when it first meets a level. It is counted
        /// separately from the local counter in ConvertHeadings.
        /// </summary>
        private int _marksTocIndex = 1;
        /// <summary>
        /// Defaults to false. While false, CollectReferenceFields passes over table-of-contents
        /// entry fields without recording them.
        /// </summary>
        private bool _useFieldsToC;

        /// <summary>
        /// Only stores the options and collaborators; no Word call is made until
        /// DocumentProcessing. xmlPath is handed unchanged to XmlDataWriter.
        /// </summary>
        public DocumentHandler(bool convertHeadingsToBookmarks, bool detectActiveElements, Document document, string xmlPath,
            Application wordApplication, ProgressForm progressForm)
        {
            _convertHeadingsToBookmarks = convertHeadingsToBookmarks;
            _detectActiveElements = detectActiveElements;
            _document = document;
            _xmlPath = xmlPath;
            _wordApplication = wordApplication;
            _progressForm = progressForm;
        }

        /// <summary>
        /// Runs all stages on the calling thread. Repagination comes first so every page number and
        /// position read afterwards reflects the current layout. Bookmarks are collected before
        /// hyperlinks and reference fields because FillDestination reads _wordBookmarkCollection;
        /// in the reverse order, every internal target would get page 0. An exception escaping a
        /// stage is logged here, and the stages after it, including the XML write, do not run.
        /// </summary>
        public void DocumentProcessing()
        {
            try
            {
                ForceRepagination();

                if (_convertHeadingsToBookmarks)
                {
                    ConvertHeadings();
                }

                if (_detectActiveElements)
                {
                    CollectWordBookmarks();
                    CollectHyperlinks();
                    CollectReferenceFields();
                    CollectEndnotes();
                    CollectFootnotes();
                }

                // Nesting runs after all collection so that entries from ConvertHeadings, and TC
                // entries recorded while reading fields, are all in the level lists first.
                if (_convertHeadingsToBookmarks)
                {
                    BookmarkRelationsProcessing();
                }

                // Runs even when an earlier stage returned early on cancellation. Only WriteData's
                // own NeedToStop check prevents output in that case.
                WriteData();
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.DocumentProcessing, Exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// True once cancellation is requested on the form's background worker. Most stages check
        /// it on entry and per item and then return, keeping whatever was collected so far.
        /// </summary>
        private bool NeedToStop()
        {
            return _progressForm.BgWorker.CancellationPending;
        }

        /// <summary>
        /// Records one entry per footnote. The rectangle is the reference mark in the body and the
        /// page is the reference's page. The destination is the note text's position, flipped with
        /// the reference's page height. A note that fails is logged and skipped; a failure reading
        /// the collection itself ends the stage.
        /// </summary>
        private void CollectFootnotes()
        {
            if (NeedToStop()) return;
            _progressForm.SetText(Strings.PPDlg_CollectFootnotes);
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                var footnotes = _document.Footnotes;
                var footnotesCount = footnotes.Count;
                // Word collections are one-based, so indexes run from 1 to Count inclusive. For an
                // empty collection the loop is skipped and only the 0 and 100 reports are sent.
                for (int i = 1; i <= footnotesCount; i++)
                {
                    if (NeedToStop()) return;
                    try
                    {
                        var footnote = footnotes[i];
                        var footnoteReferenceRange = footnote.Reference;
                        var footnotePageNumber = footnoteReferenceRange.Information(WdInformation.wdActiveEndPageNumber);
                        var hyperlinkInformation = new HyperlinkInformation
                                                    {
                                                        NoteType = NoteType.FootNote,
                                                        Page =
                                                            {
                                                                Value =
                                                                    footnotePageNumber
                                                            },
                                                        IsBookmarkTarget =
                                                            true,
                                                        Description =
                                                            {
                                                                Value =
                                                                    string.Empty
                                                            }
                                                    };
                        // Fills Top, Left, Right and Bottom from the reference mark and flips them
                        // to bottom-origin with PageHeight of the reference range.
                        UpdateTextBounds(footnoteReferenceRange, hyperlinkInformation);

                        var footnoteRange = footnote.Range;

                        // The destination page is read from the reference range again, not from
                        // the note text, so it equals the page of the reference mark.
                        var footnotePageNumberTemp = footnoteReferenceRange.Information(WdInformation.wdActiveEndPageNumber);

                        hyperlinkInformation.Destination.Page.Value = footnotePageNumberTemp;

                        var footnoteRangeInformationHorizontalPositionRelativeToPage =
                            footnoteRange.Information(WdInformation.wdHorizontalPositionRelativeToPage);

                        var footnoteRangeInformationVerticalPositionRelativeToPage =
                            footnoteRange.Information(
                                                  WdInformation
                                                      .wdVerticalPositionRelativeToPage);
                        var pageHeight = PageHeight(footnoteReferenceRange);
                        // Bottom-origin conversion: with a page height of 792 and note text 700
                        // points from the top, Top becomes 92.
                        hyperlinkInformation.Destination.Top.Value = pageHeight - Convert.ToSingle(footnoteRangeInformationVerticalPositionRelativeToPage);

                        hyperlinkInformation.Destination.Left.Value = footnoteRangeInformationHorizontalPositionRelativeToPage;

                        _hyperlinkCollection.Add(hyperlinkInformation);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectFootnotes, Foot note index: {0}, Exception: {1}", i, e.ToString());
                    }
                    // Integer percentage of items done. For example, item 3 of 8 reports 300 / 8 =
                    // 37.
                    _progressForm.BgWorker.ReportProgress((i * 100) / footnotesCount);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectFootnotes, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Same flow as CollectFootnotes, but the destination page and height come from where the
        /// endnotes are placed. That is the end of the reference's own section when endnotes sit at
        /// section ends, otherwise the end of the last section.
        /// </summary>
        private void CollectEndnotes()
        {
            if (NeedToStop()) return;
            _progressForm.SetText(Strings.PPDlg_CollectEndnotes);
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                var endnotes = _document.Endnotes;
                var endnotesCount = endnotes.Count;
                for (int i = 1; i <= endnotesCount; i++)
                {
                    if (NeedToStop()) return;
                    try
                    {
                        var endnote = endnotes[i];
                        var endnoteReferenceRange = endnote.Reference;
                        var endnotePageNumber = endnoteReferenceRange.Information(WdInformation.wdActiveEndPageNumber);

                        // Location is one setting for the whole endnote collection, so every
                        // endnote in a document gets the same note type.
                        var noteType = endnotes.Location ==
                                       WdEndnoteLocation.wdEndOfSection
                                           ? NoteType.EndNoteSection
                                           : NoteType.EndNoteDocument;

                        var hyperlinkInformation = new HyperlinkInformation
                        {
                            NoteType = noteType,
                            Page = { Value = endnotePageNumber },
                            IsBookmarkTarget = true,
                            Description = { Value = string.Empty }
                        };


                        UpdateTextBounds(endnoteReferenceRange, hyperlinkInformation);

                        var endnoteRange = endnote.Range;

                        var endnoteRangeInformationHorizontalPositionRelativeToPage =
                           endnoteRange.Information(WdInformation.wdHorizontalPositionRelativeToPage);

                        var endnoteRangeInformationVerticalPositionRelativeToPage =
                           endnoteRange.Information(
                                                 WdInformation
                                                        .wdVerticalPositionRelativeToPage);

                        object pageNumber;
                        float pageHeight;

                        if (noteType == NoteType.EndNoteSection)
                        {
                            var sections = endnoteReferenceRange.Sections;
                            // A reference crossing a section break has no single section end. The
                            // throw lands in the per-item catch, so that endnote is logged and
                            // left out.
                            if (sections.Count != 1)
                            {
                                throw new InvalidOperationException("Endnote reference spans several sections.");
                            }

                            var range = sections[1].Range;
                            // Duplicating the range and moving Start to End collapses the copy to
                            // the section's end point. Its page is the page on which the section
                            // closes.
                            var notesEditRange = range.Duplicate;
                            notesEditRange.Start = range.End;
                            pageNumber = notesEditRange.Information(WdInformation.wdActiveEndPageNumber);
                            pageHeight = PageHeight(notesEditRange);
                        }
                        else
                        {
                            // Document-end endnotes use the collapsed end of the last section
                            // instead, giving the page on which that section ends.
                            var lastSection = _document.Sections.Last.Range;

                            var notesEditRange = lastSection.Duplicate;
                            notesEditRange.Start = lastSection.End;
                            pageNumber =
                                notesEditRange.Information(WdInformation.wdActiveEndPageNumber);
                            pageHeight = PageHeight(notesEditRange);
                        }

                        hyperlinkInformation.Destination.Page.Value = pageNumber;
                        // The vertical position comes from the note text, but the height used to
                        // flip it comes from the page at the collapsed end point.
                        hyperlinkInformation.Destination.Top.Value = pageHeight - Convert.ToSingle(endnoteRangeInformationVerticalPositionRelativeToPage);

                        hyperlinkInformation.Destination.Left.Value = endnoteRangeInformationHorizontalPositionRelativeToPage;

                        _hyperlinkCollection.Add(hyperlinkInformation);


                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectEndnotes, End note index: {0}, Exception: {1}", i, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress((i * 100) / endnotesCount);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectEndnotes, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Turns REF and PAGEREF fields into link entries. The rectangle is the field's result text
        /// and the target is the bookmark named in the field code. Index entries and other field
        /// types are passed over. Table-of-contents entries become outline entries only while
        /// _useFieldsToC is set.
        /// </summary>
        private void CollectReferenceFields()
        {
            if (NeedToStop()) return;
            _progressForm.SetText(Strings.PPDlg_CollectReferenceFields);
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                Fields fields = _document.Fields;
                var fieldsCount = fields.Count;
                for (int i = 1; i <= fieldsCount; i++)
                {
                    if (NeedToStop()) return;
                    try
                    {
                        var field = fields[i];
                        var fieldType = field.Type;
                        // A continue inside this switch moves to the next field and skips this
                        // field's progress report. Only the REF and PAGEREF path reaches the
                        // report, through break or through the catch.
                        switch (fieldType)
                        {
                            case WdFieldType.wdFieldIndexEntry: //Index
                                continue;
                            case WdFieldType.wdFieldTOCEntry: //Table of Contents
                                if (_useFieldsToC)
                                {
                                    FieldAsBookmark(field);
                                }
                                continue;
                            case WdFieldType.wdFieldRef: // Reference
                            case WdFieldType.wdFieldPageRef: // Page reference
                                var fieldConvertedText = field.Code.Text;

                                if (!string.IsNullOrEmpty(fieldConvertedText))
                                {
                                    // A null separator array splits on whitespace. For the code
                                    // text ' REF Target \h ' the parts are '', 'REF', 'Target',
                                    // '\h' and '', so index 2 is the bookmark name. With fewer
                                    // parts the index throws and the catch skips the field.
                                    var strings = fieldConvertedText.Split(default(char[]));

                                    var fieldResult = field.Result;

                                    var information =
                                        fieldResult.Information(WdInformation
                                                                     .wdActiveEndPageNumber);
                                    var fieldResultText = fieldResult.Text;

                                    var hyperlinkInformation = new HyperlinkInformation
                                                                   {
                                                                       IsBookmarkTarget = true,
                                                                       Page = { Value = information },
                                                                       Description = { Value = fieldResultText },
                                                                       Destination = { BookmarkNameId = strings[2] }
                                                                   };

                                    // Copies the named bookmark's page and position, or zeros when
                                    // the name is not in _wordBookmarkCollection.
                                    FillDestination(hyperlinkInformation);

                                    // The rectangle covers the visible field result, not the field
                                    // code.
                                    UpdateTextBounds(fieldResult, hyperlinkInformation);
                                    _hyperlinkCollection.Add(hyperlinkInformation);
                                }
                                break;
                            default:
                                continue;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectWordBookmarks, Reference field index: {0}, Exception: {1}", i, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress((i * 100) / fieldsCount);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectReferenceFields, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Indexes the position of every body bookmark by name for FillDestination, then adds a
        /// _top entry for the start of the document. Bookmarks in footnote, endnote and comment
        /// stories are left out.
        /// </summary>
        private void CollectWordBookmarks()
        {
            if (NeedToStop()) return;
            _progressForm.SetText(Strings.PPDlg_CollectWordBookmarks);
            _progressForm.BgWorker.ReportProgress(0);
            Bookmarks bookmarks = null;
            var showHidden = false;
            try
            {
                bookmarks = _document.Bookmarks;
                showHidden = bookmarks.ShowHidden;
                // Turning on hidden bookmarks makes Count and the indexer include them, so link
                // targets that are hidden bookmarks can still be resolved. The user's setting is
                // saved first and restored at the end.
                bookmarks.ShowHidden = true;
                var bookmarksCount = bookmarks.Count;
                for (int i = 1; i <= bookmarksCount; i++)
                {
                    // Returning here puts ShowHidden back but skips the final progress report.
                    if (NeedToStop())
                    {
                        bookmarks.ShowHidden = showHidden;
                        return;
                    }
                    try
                    {
                        var bookmark = bookmarks[i];
                        var storyType = bookmark.StoryType;
                        switch (storyType)
                        {
                            case WdStoryType.wdFootnotesStory:
                            case WdStoryType.wdEndnotesStory:
                            case WdStoryType.wdCommentsStory:
                                continue;
                        }

                        var destinationInformation = new DestinationInformation();
                        var bookmarkRange = bookmark.Range;
                        var hyperlinkRangePageHeight = PageHeight(bookmarkRange);
                        var name = bookmark.Name;

                        // Left is measured from the page's left edge, Top is flipped to
                        // bottom-origin with the bookmark page's height, and Page comes from the
                        // end of the bookmark's range.
                        destinationInformation.Left.Value = bookmarkRange.Information(WdInformation.wdHorizontalPositionRelativeToPage);
                        destinationInformation.Top.Value = hyperlinkRangePageHeight - Convert.ToSingle(bookmarkRange.Information(WdInformation.wdVerticalPositionRelativeToPage));
                        destinationInformation.Page.Value = bookmarkRange.Information(WdInformation.wdActiveEndPageNumber);
                        // A name already present makes Add throw. The per-item catch logs it and
                        // the first position recorded stays.
                        _wordBookmarkCollection.Add(name, destinationInformation);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectWordBookmarks, Bookmark index: {0}, Exception: {1}", i, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress((i * 100) / bookmarksCount);
                }
                // Runs inside the try, so a failure reading the bookmark collection also skips the
                // predefined entry.
                AddPredefinedBookmarks();
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectWordBookmarks, Exception: {0}", e.ToString());
            }

            if (bookmarks != null)
            {
                bookmarks.ShowHidden = showHidden;
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Adds a _top target at the top-left of page 1: Left 0 and Top equal to the full page
        /// height, which in bottom-origin terms is the upper edge. Nothing is added when the first
        /// section's page setup cannot be read. An existing bookmark named _top keeps its own
        /// position.
        /// </summary>
        private void AddPredefinedBookmarks()
        {
            var destinationInformation = new DestinationInformation();
            var sectionRange = _document.Sections[1].Range;
            if (IsRangeEmpty(sectionRange)) return;
            var pageHeight = PageHeight(sectionRange);
            destinationInformation.Left.Value = 0;
            destinationInformation.Top.Value = pageHeight;
            destinationInformation.Page.Value = 1;
            if (!_wordBookmarkCollection.ContainsKey("_top"))
            {
                _wordBookmarkCollection.Add("_top", destinationInformation);
            }
        }

        /// <summary>
        /// Returns false when reading Address throws, which marks the hyperlink as unusable. The
        /// value read is discarded.
        /// </summary>
        private static bool IsHyperlinkAccessible(Hyperlink hyperlink)
        {
            var accessible = true;
            try
            {
                var text = hyperlink.Address;
            }
            catch
            {
                accessible = false;
            }
            return accessible;
        }

        /// <summary>
        /// Sets a fresh SimpleContext before reading the main text's hyperlinks, so PageHeight does
        /// not use a height left by an earlier header/footer or text-box pass.
        /// </summary>
        private void CollectBodyHyperlinks()
        {
            _progressForm.SetText(Strings.PPDlg_CollectBodyHyperlinks);
            _context = new SimpleContext();
            var hyperlinks = _document.Hyperlinks;
            CollectHyperlinks(hyperlinks);
        }

        /// <summary>
        /// Probes by index: Word throws for a story type the document lacks, and that is turned
        /// into false here.
        /// </summary>
        private static bool IsStoryExists(StoryRanges storyRanges, WdStoryType type)
        {
            var exists = true;
            try
            {
                var storyRange = storyRanges[type];
            }
            catch
            {
                exists = false;
            }
            return exists;
        }

        /// <summary>
        /// Maps each story that exists to the header/footer index used on a section's Headers or
        /// Footers. Header stories go to _headerIndices and footer stories to _footerIndices,
        /// appended without clearing.
        /// </summary>
        private void CheckHeaderFooterStories()
        {
            _progressForm.SetText(Strings.PPDlg_CheckHeaderFooterStroy);
            var storyRanges = _document.StoryRanges;
            var storyTypes = new[]
                                 {
            WdStoryType.wdPrimaryHeaderStory, WdStoryType.wdPrimaryFooterStory,
            WdStoryType.wdFirstPageHeaderStory, WdStoryType.wdFirstPageFooterStory,
            WdStoryType.wdEvenPagesHeaderStory, WdStoryType.wdEvenPagesFooterStory
                                 };
            foreach (var storyType in storyTypes)
            {
                if (!IsStoryExists(storyRanges, storyType)) continue;
                switch (storyType)
                {
                    case WdStoryType.wdEvenPagesHeaderStory:
                        _headerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterEvenPages);
                        break;

                    case WdStoryType.wdFirstPageHeaderStory:
                        _headerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterFirstPage);
                        break;

                    case WdStoryType.wdEvenPagesFooterStory:
                        _footerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterEvenPages);
                        break;

                    case WdStoryType.wdFirstPageFooterStory:
                        _footerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterFirstPage);
                        break;

                    case WdStoryType.wdPrimaryHeaderStory:
                        _headerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterPrimary);
                        break;

                    case WdStoryType.wdPrimaryFooterStory:
                        _footerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterPrimary);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// For each section, fills one HeaderFooterContext with the section's page height, its
        /// first and last page numbers, and which header and footer kinds the section defines, then
        /// collects links from them. CollectHyperlinks uses the page span to copy a header or
        /// footer link onto the section's later pages. The same context object is reused and
        /// overwritten section by section.
        /// </summary>
        private void CollectHeaderFooterHyperlinks()
        {
            CheckHeaderFooterStories();
            _context = new HeaderFooterContext();
            _progressForm.SetText(Strings.PPDlg_CollectHeaderFooterHyperlinks);
            var sections = _document.Sections;
            var sectionCount = sections.Count;
            for (int i = 1; i <= sectionCount; i++)
            {
                var headerFooterContext = (HeaderFooterContext)_context;
                var documentSection = sections[i];
                var pageSetup = documentSection.PageSetup;
                headerFooterContext.PageHeight = pageSetup.PageHeight;
                var documentSectionRange = documentSection.Range;
                var rangeReverse = documentSectionRange.Duplicate;
                // rangeReverse collapses to the section's end and range to its start. For example,
                // a section running from page 4 to page 9 stores StartPageNumber 4 and
                // EndPageNumber 9.
                rangeReverse.Start = documentSectionRange.End;
                var range = documentSectionRange.Duplicate;
                range.End = documentSectionRange.Start;
                var pageNumberStart = range.Information(WdInformation.wdActiveEndPageNumber);
                var pageNumberEnd = rangeReverse.Information(WdInformation.wdActiveEndPageNumber);
                headerFooterContext.StartPageNumber = pageNumberStart;
                headerFooterContext.EndPageNumber = pageNumberEnd;

                var headers = documentSection.Headers;

                foreach (var headerIndex in _headerIndices)
                {
                    var headerExist = headers[headerIndex].Exists;
                    headerFooterContext.SetHeaderState(headerIndex, headerExist);
                }
                var footers = documentSection.Footers;
                foreach (var footerIndex in _footerIndices)
                {
                    var footerExist = footers[footerIndex].Exists;
                    headerFooterContext.SetFooterState(footerIndex, footerExist);
                }
                CollectHeaderHyperlinks(headers);
                CollectFooterHyperlinks(footers);
            }
        }

        /// <summary>
        /// Skips a header or footer kind the section does not define. Otherwise it records the kind
        /// in the context, so CollectHyperlinks can choose how to repeat its links, and collects
        /// the text links and inline shape links in its range.
        /// </summary>
        private void ProcessHeaderFooter(HeadersFooters item, WdHeaderFooterIndex wdHeaderFooterIndex)
        {
            var headerFooter = item[wdHeaderFooterIndex];
            if (!headerFooter.Exists) return;
            var headerFooterContext = _context as HeaderFooterContext;
            headerFooterContext.HeaderFooterType = wdHeaderFooterIndex;
            var headerFooterRange = headerFooter.Range;
            var hyperlinks = headerFooterRange.Hyperlinks;
            CollectHyperlinks(hyperlinks);
            var shapes = headerFooterRange.InlineShapes;
            CollectInlineShapesHyperlink(shapes);
        }

        private void CollectHeaderHyperlinks(HeadersFooters documentSectionHeaders)
        {
            _progressForm.SetText(Strings.PPDlg_CollectHeaderHyperlinks);
            foreach (var wdHeaderFooterIndex in _headerIndices)
            {
                ProcessHeaderFooter(documentSectionHeaders, wdHeaderFooterIndex);
            }
        }

        private void CollectFooterHyperlinks(HeadersFooters documentSectionFooters)
        {
            _progressForm.SetText(Strings.PPDlg_CollectFooterHyperlinks);
            foreach (var wdHeaderFooterIndex in _footerIndices)
            {
                ProcessHeaderFooter(documentSectionFooters, wdHeaderFooterIndex);
            }
        }

        /// <summary>
        /// Only body links, inline shapes and text boxes are gathered. _context is a body context
        /// again afterwards, so later PageHeight calls (reference fields, notes) measure the body.
        /// </summary>
        private void CollectHyperlinks()
        {
            try
            {
                // Body text links come first, then inline pictures that carry a link, then text
                // boxes. Each call reports its own 0 to 100 progress.
                CollectBodyHyperlinks();
                var inlineShapes = _document.InlineShapes;
                CollectInlineShapesHyperlink(inlineShapes);
                CollectShapeTextRangeHyperlink();
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectHyperlinks, Exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Reads links inside floating text boxes; other shape types are skipped. Each text box
        /// gets a new TextBoxContext holding the page height of its anchor's page setup, falling
        /// back to the document's page setup when that read throws. CollectHyperlinks then measures
        /// every link in the box against that height.
        /// </summary>
        private void CollectShapeTextRangeHyperlink()
        {
            try
            {
                var shapes = _document.Shapes;
                var shapesCount = shapes.Count;
                for (int i = 1; i <= shapesCount; i++)
                {
                    try
                    {
                        var shape = shapes[i];
                        if (shape.Type != MsoShapeType.msoTextBox) continue;
                        var hyperlinks = shape.TextFrame.TextRange.Hyperlinks;
                        _context = new TextBoxContext();
                        var graphicContext = (TextBoxContext)_context;
                        var anchorRange = shape.Anchor;
                        float pageHeight = 0;
                        var pageSetup = anchorRange.PageSetup;
                        try
                        {
                            pageHeight = pageSetup.PageHeight;
                        }
                        catch
                        {
                            pageHeight = _document.PageSetup.PageHeight;
                        }
                        graphicContext.PageHeight = pageHeight;
                        CollectHyperlinks(hyperlinks);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectShapeTextRangeHyperlink, Shape index: {0}, Exception: {1}", i, e.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectShapeTextRangeHyperlink, Exception: {0}", e.ToString());
            }
            // The reset comes after both catches, so later stages do not measure against the last
            // text box's height even after a failure.
            _context = new SimpleContext();
        }

        /// <summary>
        /// Records every inline shape that carries a readable hyperlink, with the shape's own
        /// rectangle. An empty Address marks a link into the document, resolved through SubAddress
        /// and FillDestination; otherwise the address is kept as the external target.
        /// </summary>
        private void CollectInlineShapesHyperlink(InlineShapes inlineShapes)
        {
            _progressForm.SetText(Strings.PPDlg_CollectInlineShapesHyperlink);
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                var inlineShapeCount = inlineShapes.Count;
                for (int i = 1; i <= inlineShapeCount; i++)
                {
                    try
                    {
                        var inlineShape = inlineShapes[i];
                        var hyperlink = inlineShape.Hyperlink;

                        // It happens when bookmark object is wrongly resolved as inline shape - skip
                        if (!IsHyperlinkAccessible(hyperlink)) continue;

                        // Internal targets are detected by an empty or null Address alone,
                        // whatever SubAddress holds.
                        var hyperlinkInformation = new HyperlinkInformation { IsBookmarkTarget = string.IsNullOrEmpty(hyperlink.Address) };

                        if (hyperlinkInformation.IsBookmarkTarget)
                        {
                            hyperlinkInformation.Address.Value = string.Empty;
                            hyperlinkInformation.Destination.BookmarkNameId = hyperlink.SubAddress;
                            FillDestination(hyperlinkInformation);
                        }
                        else
                        {
                            hyperlinkInformation.Address.Value = hyperlink.Address;
                        }

                        hyperlinkInformation.Description.Value = hyperlink.ScreenTip;
                        // The page number and rectangle both come from the shape's range, so they
                        // overwrite nothing set earlier in this loop.
                        UpdateInlineShapeBounds(inlineShape, hyperlinkInformation);

                        _hyperlinkCollection.Add(hyperlinkInformation);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectInlineShapesHyperlink, Inline shape index: {0}, Exception: {1}", i, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress((i * 100) / inlineShapeCount);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectInlineShapesHyperlink, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Core link collector shared by the body, header/footer and text-box passes. For each
        /// readable link it sets the target (internal or external), the page and the rectangle,
        /// with the measuring method chosen by link type. In a header/footer context it also adds
        /// copies of the link for the section's later pages that show the same header or footer.
        /// Items that cannot be fetched or read are skipped silently; other failures are logged per
        /// item.
        /// </summary>
        private void CollectHyperlinks(Hyperlinks hyperlinks)
        {
            if (NeedToStop()) return;
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                var hyperlinksCount = hyperlinks.Count;
                for (int i = 1; i <= hyperlinksCount; i++)
                {
                    if (NeedToStop()) return;
                    try
                    {
                        Hyperlink hyperlink = null;
                        try
                        {
                            // Fetching by index can throw a COMException. Such an item is skipped
                            // without logging and without a progress report.
                            hyperlink = hyperlinks[i];
                        }
                        catch (COMException)
                        {
                            continue;
                        }

                        if (!IsHyperlinkAccessible(hyperlink)) continue;

                        var hyperlinkType = hyperlink.Type;
                        var hyperlinkInformation =
                            new HyperlinkInformation
                                { IsBookmarkTarget = string.IsNullOrEmpty(hyperlink.Address) };

                        if (hyperlinkInformation.IsBookmarkTarget)
                        {
                            hyperlinkInformation.Address.Value = string.Empty;
                            hyperlinkInformation.Destination.BookmarkNameId = hyperlink.SubAddress;
                            FillDestination(hyperlinkInformation);
                        }
                        else
                        {
                            hyperlinkInformation.Address.Value = hyperlink.Address;
                        }

                        hyperlinkInformation.Description.Value = hyperlink.ScreenTip;

                        // For a floating shape link, the shape is selected so that the selection's
                        // range gives its anchor location. This moves the application's selection.
                        if (hyperlinkType == MsoHyperlinkType.msoHyperlinkShape)
                        {
                            var shape = hyperlink.Shape;
                            shape.Select();
                            var range = _wordApplication.Selection.Range;

                            var inlineShapeCount = range.InlineShapes;
                            // When the selection holds inline shapes, the link is not recorded
                            // here. Inside a text box those inline shapes are collected instead;
                            // in other contexts nothing is recorded for it on this path.
                            if (inlineShapeCount.Count != 0)
                            {
                                if (_context != null && _context.Type == ContextType.TextBox)
                                {
                                    CollectInlineShapesHyperlink(inlineShapeCount);
                                }
                                continue;
                            }
                            var hyperlinkPageNumber = range.Information(WdInformation.wdActiveEndPageNumber);
                            hyperlinkInformation.Page.Value = hyperlinkPageNumber;
                            // The rectangle is the anchor position offset by the shape's Left and
                            // Top, measured with PageHeight of the selection range.
                            UpdateShapeBounds(shape, range, hyperlinkInformation);
                        }
                        else if (hyperlinkType == MsoHyperlinkType.msoHyperlinkInlineShape)
                        {
                            // Inline picture links are not recorded here. The body and
                            // header/footer passes call CollectInlineShapesHyperlink separately
                            // for them.
                            continue;
                        }
                        else
                        {
                            var range = hyperlink.Range;
                            var hyperlinkPageNumber = range.Information(WdInformation.wdActiveEndPageNumber);

                            hyperlinkInformation.Page.Value = hyperlinkPageNumber;
                            UpdateTextBounds(range, hyperlinkInformation);
                        }

                        // When set, the entry read from the header or footer itself is dropped,
                        // while the clones added for later pages are kept.
                        var skipBookmarkPageForFirst = false;

                        if (_context != null && _context.Type == ContextType.HeaderFooter)
                        {
                            var headerFooterContext = _context as HeaderFooterContext;
                            var headerFooterType = headerFooterContext.HeaderFooterType;
                            var sectionHeaderFooterStartPage =
                                Convert.ToInt32(headerFooterContext.StartPageNumber);
                            var sectionHeaderFooterEndPage = Convert.ToInt32(headerFooterContext.EndPageNumber);
                            var hyperlinkPageNumber = Convert.ToInt32(hyperlinkInformation.Page.Value);

                            switch (headerFooterType)
                            {
                                case WdHeaderFooterIndex.wdHeaderFooterFirstPage:
                                    break;

                                case WdHeaderFooterIndex.wdHeaderFooterPrimary:
                                    if (headerFooterContext.IsHeaderExist(WdHeaderFooterIndex.wdHeaderFooterEvenPages) &&
                                        headerFooterContext.IsFooterExist(WdHeaderFooterIndex.wdHeaderFooterEvenPages))
                                    {
                                        // A primary header shows on odd pages when even-page
                                        // header and footer both exist, so copies go to every
                                        // second page. A link on page 3 in a section ending on
                                        // page 8 gets copies on pages 5 and 7.
                                        for (int j = hyperlinkPageNumber + 2; j <= sectionHeaderFooterEndPage; j += 2)
                                        {
                                            var hyperlinkInformationTemp = hyperlinkInformation.Clone();
                                            hyperlinkInformationTemp.Page.Value = j;
                                            _hyperlinkCollection.Add(hyperlinkInformationTemp);
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise every later page of the section repeats the
                                        // link. For example, page 3 with the section ending on
                                        // page 6 gives copies on pages 4, 5 and 6.
                                        for (int j = hyperlinkPageNumber + 1; j <= sectionHeaderFooterEndPage; j += 1)
                                        {
                                            var hyperlinkInformationTemp = hyperlinkInformation.Clone();
                                            hyperlinkInformationTemp.Page.Value = j;
                                            _hyperlinkCollection.Add(hyperlinkInformationTemp);
                                        }
                                    }

                                    // When a distinct first-page header and footer both exist and
                                    // this primary link reads as page 1, the page 1 entry itself
                                    // is left out.
                                    if (headerFooterContext.IsHeaderExist(WdHeaderFooterIndex.wdHeaderFooterFirstPage) &&
                                               headerFooterContext.IsFooterExist(WdHeaderFooterIndex.wdHeaderFooterFirstPage)
                                               && hyperlinkPageNumber == 1)
                                    {
                                        skipBookmarkPageForFirst = true;
                                    }

                                    break;

                                case WdHeaderFooterIndex.wdHeaderFooterEvenPages:
                                    // Even-page links are moved onto an even page first, so page 5
                                    // becomes 6. Copies then follow on pages 8, 10 and so on up to
                                    // the section's last page.
                                    var pageNumberModulo = hyperlinkPageNumber % 2;

                                    if (pageNumberModulo != 0)
                                    {
                                        hyperlinkPageNumber = hyperlinkPageNumber + 1;
                                        hyperlinkInformation.Page.Value = hyperlinkPageNumber;
                                    }
                                    for (int j = hyperlinkPageNumber + 2; j <= sectionHeaderFooterEndPage; j += 2)
                                    {
                                        var hyperlinkInformationTemp = hyperlinkInformation.Clone();
                                        hyperlinkInformationTemp.Page.Value = j;
                                        _hyperlinkCollection.Add(hyperlinkInformationTemp);
                                    }
                                    break;

                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }

                        if (!skipBookmarkPageForFirst)
                        {
                            _hyperlinkCollection.Add(hyperlinkInformation);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectHyperlinks, Hyperlink index: {0}, Exception: {1}", i, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress((i * 100) / hyperlinksCount);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.CollectHyperlinks, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Treats a range whose PageSetup cannot be read (COMException) as empty. Other exception
        /// types propagate to the caller.
        /// </summary>
        private bool IsRangeEmpty(Range range)
        {
            var rangeIsEmpty = false;
            try
            {
                var pagesSetupPageHeight = range.PageSetup.PageHeight;
            }
            catch (COMException)
            {
                rangeIsEmpty = true;
            }

            return rangeIsEmpty;
        }

        /// <summary>
        /// Repaginates so that the page numbers read later through Information match the current
        /// layout, and selects the document. A failure is logged and processing goes on with the
        /// existing layout.
        /// </summary>
        private void ForceRepagination()
        {
            _progressForm.SetText(Strings.PPDlg_DocumentRepagination);
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                _document.Repaginate();
                _document.Select();
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.ForceRepagination, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Writes the XML through XmlDataWriter, which is disposed when the using block ends. The
        /// outline tree, when one was built, is added before the link items, which follow in
        /// collection order. Exceptions here are not caught locally and reach DocumentProcessing's
        /// handler.
        /// </summary>
        private void WriteData()
        {
            if (NeedToStop()) return;
            _progressForm.SetText(Strings.PPDlg_WriteDataXML);
            using (var xmlDataWriter = new XmlDataWriter(_xmlPath))
            {
                xmlDataWriter.Initialize();

                if (_topLevelBookmarkInformations != null)
                {
                    xmlDataWriter.AddBookmarkTree(_topLevelBookmarkInformations);
                }

                foreach (var hyperlinkInformation in _hyperlinkCollection)
                {
                    xmlDataWriter.AddHyperlinkItem(hyperlinkInformation);
                }
            }
        }

        /// <summary>
        /// Copies the named bookmark's page and position into the entry's destination. A name
        /// missing from _wordBookmarkCollection gives page 0 with Left and Top 0.
        /// </summary>
        private void FillDestination(HyperlinkInformation hyperlinkInformation)
        {
            if (_wordBookmarkCollection.ContainsKey(hyperlinkInformation.Destination.BookmarkNameId))
            {
                var destinationInformation = _wordBookmarkCollection[hyperlinkInformation.Destination.BookmarkNameId];
                hyperlinkInformation.Destination.Page.Value = destinationInformation.Page.Value;
                hyperlinkInformation.Destination.Left.Value = destinationInformation.Left.Value;
                hyperlinkInformation.Destination.Top.Value = destinationInformation.Top.Value;
            }
            else
            {
                hyperlinkInformation.Destination.Page.Value = 0;
                hyperlinkInformation.Destination.Left.Value = 0;
                hyperlinkInformation.Destination.Top.Value = 0;
            }
        }

        /// <summary>
        /// Places the rectangle at the shape's range position and sizes it by the shape's Width and
        /// Height, flipped to bottom-origin. Page height 842, position (100, 200) and a 50 by 30
        /// shape give Left 100, Right 150, Top 642 and Bottom 612.
        /// </summary>
        private void UpdateInlineShapeBounds(InlineShape shape, HyperlinkInformation hyperlinkInformation)
        {
            var range = shape.Range;
            var shapePageNumber = range.Information(WdInformation.wdActiveEndPageNumber);
            hyperlinkInformation.Page.Value = shapePageNumber;
            var shapeHyperlinkRangePageHeight = PageHeight(range);

            var horizontalPosition =
                Convert.ToSingle(
                    range.Information(WdInformation.wdHorizontalPositionRelativeToPage)
                    );
            var verticalPosition =
                Convert.ToSingle(range.Information(WdInformation.wdVerticalPositionRelativeToPage));

            hyperlinkInformation.Top.Value = shapeHyperlinkRangePageHeight - verticalPosition;
            hyperlinkInformation.Left.Value = horizontalPosition;
            hyperlinkInformation.Bottom.Value = shapeHyperlinkRangePageHeight - (verticalPosition + shape.Height);
            hyperlinkInformation.Right.Value = horizontalPosition + shape.Width;
        }

        /// <summary>
        /// The range is the shape's anchor, and the shape's Left and Top are added to the anchor's
        /// page position. Anchor (72, 100), offset (10, 20), height 40 and page height 792 give
        /// Left 82, Top 792 - 120 = 672 and Bottom 792 - 160 = 632.
        /// </summary>
        private void UpdateShapeBounds(Shape shape, Range range, HyperlinkInformation hyperlinkInformation)
        {
            var shapeHyperlinkRangePageHeight = PageHeight(range);
            var horizontalPosition =
                Convert.ToSingle(range.Information(WdInformation.wdHorizontalPositionRelativeToPage));
            var verticalPosition =
                Convert.ToSingle(range.Information(WdInformation.wdVerticalPositionRelativeToPage));

            horizontalPosition = horizontalPosition + shape.Left;
            verticalPosition = verticalPosition + shape.Top;

            hyperlinkInformation.Top.Value = shapeHyperlinkRangePageHeight - verticalPosition;
            hyperlinkInformation.Left.Value = horizontalPosition;
            hyperlinkInformation.Bottom.Value = shapeHyperlinkRangePageHeight - (verticalPosition + shape.Height);
            hyperlinkInformation.Right.Value = horizontalPosition + shape.Width;
        }

        /// <summary>
        /// Gives the height used to flip vertical positions to bottom-origin. With no context or a
        /// body context, it reads the range's page setup, or the first section's page setup when
        /// the range contains frames. Header/footer and text-box contexts return the height they
        /// stored, without reading the range. A context whose Type does not match its class throws.
        /// </summary>
        private float PageHeight(Range range)
        {
            if (_context == null)
            {
                float pageHeight;
                if (IsFrameRange(range, out pageHeight))
                {
                    return pageHeight;
                }
                pageHeight = range.PageSetup.PageHeight;
                return pageHeight;
            }

            var type = _context.Type;
            switch (type)
            {
                case ContextType.Body:
                    float pageHeightBody;
                    if (IsFrameRange(range, out pageHeightBody))
                    {
                        return pageHeightBody;
                    }
                    pageHeightBody = range.PageSetup.PageHeight;
                    return pageHeightBody;

                case ContextType.HeaderFooter:
                    var headerFooterContext = _context as HeaderFooterContext;
                    if (headerFooterContext == null)
                    {
                        throw new NullReferenceException("Wrong context.");
                    }
                    return headerFooterContext.PageHeight;

                case ContextType.TextBox:
                    var textBoxContext = _context as TextBoxContext;
                    if (textBoxContext == null)
                    {
                        throw new NullReferenceException("Wrong context.");
                    }

                    return textBoxContext.PageHeight;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Frame check: a range holding at least one frame is measured with the page setup of its
        /// first section; otherwise the out value is 0 and false is returned.
        /// </summary>
        private static bool IsFrameRange(Range range, out float pageHeight)
        {
            if (range.Frames.Count > 0)
            {
                pageHeight = range.Sections[1].PageSetup.PageHeight;
                return true;
            }
            pageHeight = 0;
            return false;
        }

        /// <summary>
        /// Fills the rectangle with top-origin values first, then flips Top and Bottom with
        /// CorrectTextRangeY, after which Top is the larger value. For example, start y 100, height
        /// 12 and page height 792 give Top 692 and Bottom 680.
        /// </summary>
        private void UpdateTextBounds(Range hyperlinkRange, HyperlinkInformation hyperlinkInformation)
        {
            var rangeBounds = GetRangeBounds(hyperlinkRange);

            hyperlinkInformation.Top.Value = rangeBounds.Y;
            hyperlinkInformation.Left.Value = rangeBounds.X;
            hyperlinkInformation.Right.Value = rangeBounds.X + rangeBounds.Width;
            hyperlinkInformation.Bottom.Value = rangeBounds.Y + rangeBounds.Height;

            CorrectTextRangeY(hyperlinkRange, hyperlinkInformation);
        }

        /// <summary>
        /// Raises fontSize to the largest line spacing among paragraphs whose rule is at least or
        /// exactly. Other rules leave it unchanged. For example, font 12 with a paragraph set to
        /// exactly 18 gives 18.
        /// </summary>
        private void ConsiderParagraphLineSpacing(Paragraphs paragraphs, ref float fontSize)
        {
            var count = paragraphs.Count;
            for (int i = 1; i <= count; i++)
            {
                var paragraph = paragraphs[i];
                var spacingRule = paragraph.LineSpacingRule;

                if (spacingRule != WdLineSpacing.wdLineSpaceAtLeast &&
                        spacingRule != WdLineSpacing.wdLineSpaceExactly) continue;
                var paragraphSpacing = paragraph.LineSpacing;
                if (fontSize < paragraphSpacing)
                {
                    fontSize = paragraphSpacing;
                }
            }
        }

        /// <summary>
        /// Measures a range by collapsing copies to its start and end. X and Y come from the start
        /// point; Width and Height are the distances to the end point. On a single line both points
        /// share a vertical position, so Height would be 0 without the font size added below. Start
        /// (90, 100), end (190, 100) and font 12 give width 100 and height 12.
        /// </summary>
        private RangeBound GetRangeBounds(Range range)
        {
            var textBounds = new RangeBound();

            var rangeStart = range.Duplicate;
            var rangeEnd = range.Duplicate;

            rangeStart.End = range.Start;
            rangeEnd.Start = range.End;

            var x1 = Convert.ToSingle(rangeStart.Information(WdInformation.wdHorizontalPositionRelativeToPage));
            var y1 = Convert.ToSingle(rangeStart.Information(WdInformation.wdVerticalPositionRelativeToPage));
            var x2 = Convert.ToSingle(rangeEnd.Information(WdInformation.wdHorizontalPositionRelativeToPage));
            var y2 = Convert.ToSingle(rangeEnd.Information(WdInformation.wdVerticalPositionRelativeToPage));

            textBounds.X = x1;
            textBounds.Y = y1;
            textBounds.Height = y2 - y1;
            textBounds.Width = x2 - x1;

            var fontSize = GetMaxFontSize(range);

            // The text height is added only when a concrete font size was found. Line spacing can
            // then enlarge it.
            if (fontSize != Convert.ToSingle(WdConstants.wdUndefined))
            {
                var paragraphs = range.Paragraphs;
                ConsiderParagraphLineSpacing(paragraphs, ref fontSize);
                textBounds.Height = textBounds.Height + fontSize;
            }

            return textBounds;
        }

        /// <summary>
        /// Returns the range's font size. When the range mixes sizes and Word reports wdUndefined,
        /// it returns the largest size found word by word instead.
        /// </summary>
        private static float GetMaxFontSize(Range range)
        {
            var font = range.Font;
            float rangeFontSize = font.Size;

            if (rangeFontSize == Convert.ToSingle(WdConstants.wdUndefined))
            {
                rangeFontSize = GetMaxWordFontSize(range.Words);
            }
            return rangeFontSize;
        }

        /// <summary>
        /// Returns the largest size among the words, descending to single characters for a word
        /// that itself mixes sizes. Returns 0 when there are no words.
        /// </summary>
        private static float GetMaxWordFontSize(Words words)
        {
            float maxWordSize = 0;
            var count = words.Count;
            for (var i = 1; i <= count; i++)
            {
                var wordRange = words[i];
                var wordFontSize = wordRange.Font.Size;
                
                if (wordFontSize == Convert.ToSingle(WdConstants.wdUndefined))
                {
                    wordFontSize = GetMaxCharacterFontSize(wordRange.Characters);
                }
                maxWordSize = maxWordSize > wordFontSize ? maxWordSize : wordFontSize;
            }
            return maxWordSize;
        }

        /// <summary>
        /// Characters whose size is still undefined are ignored. The result is 0 when none has a
        /// concrete size.
        /// </summary>
        private static float GetMaxCharacterFontSize(Characters characters)
        {
            float maxCharacterFontSize = 0;
            var charactersCount = characters.Count;
            for (int j = 1; j <= charactersCount; j++)
            {
                var characterFontSize = characters[j].Font.Size;
                if (characterFontSize != Convert.ToSingle(WdConstants.wdUndefined))
                {
                    maxCharacterFontSize = maxCharacterFontSize > characterFontSize
                                               ? maxCharacterFontSize
                                               : characterFontSize;
                }
            }
            return maxCharacterFontSize;
        }

        /// <summary>
        /// Flips Top and Bottom from distances below the page top to distances above the page
        /// bottom, using the range's page height.
        /// </summary>
        private void CorrectTextRangeY(Range hyperlinkRange, HyperlinkInformation hyperlinkInformation)
        {
            var hyperlinkRangePageHeight = PageHeight(hyperlinkRange);
            hyperlinkInformation.Top.Value = hyperlinkRangePageHeight - Convert.ToSingle(hyperlinkInformation.Top.Value);
            hyperlinkInformation.Bottom.Value = hyperlinkRangePageHeight - Convert.ToSingle(hyperlinkInformation.Bottom.Value);
        }

        /// <summary>
        /// Gathers every style whose outline level is not body text, keyed by local style name with
        /// its level as an int, where level 1 is the top heading level. A repeated name keeps its
        /// first level, and a style that throws is logged and skipped.
        /// </summary>
        private Dictionary<string, int> GetStylesDictionary()
        {
            var stylesDictionary = new Dictionary<string, int>();
            _progressForm.SetText(Strings.PPDlg_ConvertHeadings);
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                var styles = _document.Styles;
                var i = 1;
                var stylesCount = styles.Count;
                foreach (Style style in styles)
                {
                    try
                    {
                        var paragraphFormat = style.ParagraphFormat;
                        var outlineLevel = paragraphFormat.OutlineLevel;
                        if (paragraphFormat.OutlineLevel != WdOutlineLevel.wdOutlineLevelBodyText)
                        {
                            string name = style.NameLocal;
                            int level = (int)paragraphFormat.OutlineLevel;

                            if (!stylesDictionary.ContainsKey(name))
                            {
                                stylesDictionary.Add(name, level);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.GetStylesDictionary, Style index: {0}, Exception: {1}", i, e.ToString());
                    }
                    // The counter advances for every style, including failing and non-heading
                    // ones, so the bar reaches 100 at the last style.
                    _progressForm.BgWorker.ReportProgress((i++ * 100) / stylesCount);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.GetStylesDictionary, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
            return stylesDictionary;
        }

        /// <summary>
        /// For each heading style, every paragraph with that style is found from the start of the
        /// document and recorded as an outline entry, grouped by level. Styles are searched by
        /// level, so _indexToLevelDictionary records levels from the highest down, the top-down
        /// nesting that BookmarkRelationsProcessing relies on.
        /// </summary>
        private void ConvertHeadings()
        {
            if (NeedToStop()) return;
            try
            {
                var stylesDictionary = GetStylesDictionary();
                var stylesCount = stylesDictionary.Count;
                // Uses the application's live Selection. Every style search moves it, and the
                // user's selection is not put back here.
                var selection = _wordApplication.Selection;
                object gotoScope = WdGoToItem.wdGoToSection;
                object gotoDirection = WdGoToDirection.wdGoToFirst;
                var styleTypeIndex = 1;
                var lastUsedMarkIndex = 1;
                _progressForm.BgWorker.ReportProgress(0);
                // Ascending level order means levels are first seen from the top heading level
                // down, so the indexes in _indexToLevelDictionary follow that order. Styles that
                // share a level add to the same list.
                foreach (var styleNameAndLevel in stylesDictionary.OrderBy(style => style.Value))
                {
                    if (NeedToStop()) return;
                    _progressForm.SetText(Strings.PPDlg_ConvertHeading + " " + styleNameAndLevel.Key);
                    try
                    {
                        // Each style search starts again at the first section, which is the start
                        // of the document.
                        selection.GoTo(gotoScope, gotoDirection);
                        var find = selection.Find;
                        find.Forward = true;
                        // Empty search text with a style set matches the next run of text in that
                        // style.
                        find.Text = "";

                        // Styles have postfixes with deprecated infomation like ",bez odsazen"
                        // We drop this postfixes
                        if (styleNameAndLevel.Key.Contains(","))
                        {
                            find.Style = styleNameAndLevel.Key.Remove(styleNameAndLevel.Key.IndexOf(",", 0));
                        }
                        else
                        {
                            find.Style = styleNameAndLevel.Key;
                        }

                        bool findResult = false;
                        Range executeRange = null;
                        do
                        {
                            if (_progressForm.BgWorker.CancellationPending)
                            {
                                break;
                            }
                            try
                            {
                                findResult = find.Execute();
                            }
                            catch (COMException)
                            {
                                // In a do-while, continue jumps straight to the while test with
                                // findResult unchanged. After a failing first call the loop ends;
                                // after an earlier success, Execute is called again.
                                continue;
                            }

                            if (findResult)
                            {
                                var selectionRange = selection.Range;

                                // Find can return the same range twice. The selection then moves
                                // down one paragraph so the next Execute starts past it, and the
                                // loop does not repeat the same match.
                                if (executeRange != null && executeRange.Start == selectionRange.Start &&
                                    executeRange.End == selectionRange.End)
                                {
                                    object unit = WdUnits.wdParagraph;
                                    object count = 1;
                                    object extend = WdMovementType.wdMove;
                                    selection.MoveDown(unit, count, extend);
                                }
                                else
                                {
                                    executeRange = selectionRange;
                                    var paragraphs = selectionRange.Paragraphs;
                                    // A match that is a single paragraph at body-text level is not
                                    // a heading and is skipped, though it is still kept as
                                    // executeRange for the repeat check.
                                    if (paragraphs.Count == 1 && paragraphs[1].OutlineLevel == WdOutlineLevel.wdOutlineLevelBodyText)
                                    {
                                        continue;
                                    }

                                    var listFormat = selectionRange.ListFormat;
                                    // The list numbering text, such as a chapter number, is
                                    // cleaned like the heading text and placed in front of it.
                                    var listString = CleanString(listFormat.ListString);
                                    var selectionPageNumber = selectionRange.Information(WdInformation.wdActiveEndPageNumber);
                                    var selectionRangeText = CleanString(selectionRange.Text);

                                    if (!string.IsNullOrEmpty(selectionRangeText))
                                    {
                                        if (!string.IsNullOrEmpty(listString))
                                        {
                                            // For example, the list string 2.1 and the text Scope
                                            // become 2.1 Scope.
                                            selectionRangeText = listString + " " + selectionRangeText;
                                        }

                                        var horizontalPosition = 0f;
                                        var verticalPosition = 0f;
                                        var characterFounded = false;
                                        // The position is taken from the first character that is
                                        // not one of the listed control characters. If every
                                        // character is one of them, the range's own position is
                                        // used below.
                                        for (int characterIndex = 1;
                                                characterIndex <= selectionRange.Characters.Count &&
                                                !characterFounded;
                                                characterIndex++)
                                        {
                                            Range characterRange =
                                                selectionRange.Characters[characterIndex];

                                            switch (characterRange.Text)
                                            {
                                                case "\x07":
                                                    break;
                                                case "\x08":
                                                    break;
                                                case "\x0C":
                                                    break;
                                                case "\n":
                                                    break;
                                                case "\r":
                                                    break;
                                                case "\t":
                                                    break;
                                                case "\xB":
                                                    break;
                                                default:
                                                    // Selection range start always equals 0 
                                                    // exept cases when one heading is inserted by enter.
                                                    // That's why we take coordinates of specific character.
                                                    verticalPosition = Convert.ToSingle(characterRange.Information(WdInformation.wdVerticalPositionRelativeToPage));
                                                    horizontalPosition = Convert.ToSingle(characterRange.Information(WdInformation.wdHorizontalPositionRelativeToPage));
                                                    characterFounded = true;
                                                    break;
                                            }
                                        }

                                        if (!characterFounded)
                                        {
                                            verticalPosition = Convert.ToSingle(selectionRange.Information(WdInformation.wdVerticalPositionRelativeToPage));
                                            horizontalPosition = Convert.ToSingle(selectionRange.Information(WdInformation.wdHorizontalPositionRelativeToPage));
                                        }
                                        var hyperlinkRangePageHeight = PageHeight(selectionRange);
                                        var bookmarkInformation = new BookmarkInformation
                                                                      {
                                                                          Level = styleNameAndLevel.Value,
                                                                          Description =
                                                                              {
                                                                                  Value = selectionRangeText
                                                                              }
                                                                      };
                                        bookmarkInformation.Destination.Page.Value = selectionPageNumber;

                                        bookmarkInformation.Destination.Top.Value = hyperlinkRangePageHeight - verticalPosition;
                                        bookmarkInformation.Destination.Left.Value = horizontalPosition;
                                        // A level seen for the first time gets the next index. The
                                        // counter only advances when that index was still free.
                                        if (!_fullBookmarkDictionary.ContainsKey(bookmarkInformation.Level))
                                        {
                                            if (!_indexToLevelDictionary.ContainsKey(lastUsedMarkIndex))
                                            {
                                                _indexToLevelDictionary.Add(lastUsedMarkIndex, bookmarkInformation.Level);
                                                lastUsedMarkIndex++;
                                            }

                                            _fullBookmarkDictionary.Add(bookmarkInformation.Level, new List<BookmarkInformation> { bookmarkInformation });
                                        }
                                        else
                                        {
                                            _fullBookmarkDictionary[bookmarkInformation.Level].Add(bookmarkInformation);
                                        }
                                    }
                                }
                            }
                        }
                        while (findResult);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(Level.Error, "DocumentHandler.CollectWordBookmarks, Styles type index: {0}, Exception: {1}", styleTypeIndex, e.ToString());
                    }
                    // Reports progress once per heading style, counting styles whose search
                    // failed.
                    _progressForm.BgWorker.ReportProgress((styleTypeIndex++ * 100) / stylesCount);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.ConvertHeadings, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Links adjacent levels from the highest index down. The lists at indexes k - 1 and k are
        /// sorted, and FindRelations gives each entry at k a parent from k - 1, down to k = 2. The
        /// list at index 1 becomes the outline's top level. With levels 1, 2 and 3 at indexes 1 to
        /// 3, the pairs are (2, 3) and then (1, 2). With only one level there is no pairing and
        /// that list is the root.
        /// </summary>
        private void BookmarkRelationsProcessing()
        {
            _progressForm.SetText(Strings.PPDlg_BookmarkRelationsProcessing);
            _progressForm.BgWorker.ReportProgress(0);
            try
            {
                var count = _fullBookmarkDictionary.Count;

                if (count > 0)
                {
                    var exit = count == 1;

                    var lastIndex = count;
                    while (!exit)
                    {
                        var levelSmall = _indexToLevelDictionary[lastIndex];
                        var levelSmallBookmarkInformationCollection = _fullBookmarkDictionary[levelSmall];
                        // Sort relies on BookmarkInformation's own ordering. Each list is sorted
                        // before linking, and the top list is sorted again after the loop.
                        levelSmallBookmarkInformationCollection.Sort();

                        lastIndex = lastIndex - 1;
                        var levelBig = _indexToLevelDictionary[lastIndex];
                        var levelBigBookmarkInformationCollection = _fullBookmarkDictionary[levelBig];
                        levelBigBookmarkInformationCollection.Sort();

                        FindRelations(levelBigBookmarkInformationCollection, levelSmallBookmarkInformationCollection);
                        exit = lastIndex == 1;
                        // Progress after linking index k to k - 1. With three levels, the two
                        // rounds report 33 and 66.
                        _progressForm.BgWorker.ReportProgress(((count - lastIndex) * 100) / count);
                    }
                    _fullBookmarkDictionary[_indexToLevelDictionary[lastIndex]].Sort();
                    SetHighBookmarkLevel(_fullBookmarkDictionary[_indexToLevelDictionary[lastIndex]]);
                }
            }
            catch (Exception e)
            {
                Logger.Log(Level.Error, "DocumentHandler.BookmarkRelationsProcessing, Exception: {0}", e.ToString());
            }
            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Walks both lists backwards. A child with no parent yet takes the latest parent that
        /// comes before it: an earlier page, or the same page with a greater Top, which in
        /// bottom-origin terms means higher on the page. A parent of any higher level is linked, so
        /// an entry skipping a level still nests. Coordinates are truncated to whole points before
        /// comparing.
        /// </summary>
        private void FindRelations(List<BookmarkInformation> parentLevelItems, List<BookmarkInformation> childLevelItems)
        {
            for (int parent = parentLevelItems.Count - 1; parent >= 0; parent--)
            {
                var bookmarkParent = parentLevelItems[parent];
                var levelParent = bookmarkParent.Level;
                var pageParent = Convert.ToInt32(bookmarkParent.Destination.Page.Value);
                var topParent = Convert.ToInt32(bookmarkParent.Destination.Top.Value);
                for (int child = childLevelItems.Count - 1; child >= 0; child--)
                {
                    var bookmarkChild = childLevelItems[child];
                    if (bookmarkChild.HasParent()) continue;
                    var levelChild = bookmarkChild.Level;
                    if (levelParent >= levelChild) continue;
                    var pageChild = Convert.ToInt32(bookmarkChild.Destination.Page.Value);
                    var topChild = Convert.ToInt32(bookmarkChild.Destination.Top.Value);
                    if (pageParent == pageChild)
                    {
                        // On the same page, a parent with Top 700 and a child with Top 650 are
                        // linked. A child with Top 720 sits above that parent and waits for an
                        // earlier one.
                        if (topParent <= topChild) continue;
                        bookmarkChild.SetParent(bookmarkParent);
                        bookmarkParent.AddChild(bookmarkChild);
                        continue;
                    }
                    // A parent on an earlier page always qualifies for a child that has no parent
                    // yet.
                    if (pageParent < pageChild)
                    {
                        bookmarkChild.SetParent(bookmarkParent);
                        bookmarkParent.AddChild(bookmarkChild);
                    }
                    // else parent as child, skip
                }
            }
        }

        /// <summary>
        /// Keeps the list object itself as the root handed to WriteData. Later changes to that list
        /// would show in the output.
        /// </summary>
        private void SetHighBookmarkLevel(List<BookmarkInformation> bookmarkInformations)
        {
            _topLevelBookmarkInformations = bookmarkInformations;
        }

        /// <summary>
        /// Runs Word's CleanString, then drops every character with code 31 or lower and trims both
        /// ends, so tabs and paragraph marks do not reach the outline text.
        /// </summary>
        private string CleanString(string text)
        {
            var cleanChars = _wordApplication.CleanString(text).ToCharArray();
            var stringBuilder = new StringBuilder();
            foreach (char c in cleanChars)
            {
                if (c > 31)
                {
                    stringBuilder.Append(c);
                }
            }
            return stringBuilder.ToString().Trim();
        }

        /// <summary>
        /// Turns a TC field into an outline entry. The token after TC is the entry text, and the
        /// token after the \l switch is its level, 1 when absent. For example, TC "Intro" \l "2"
        /// matches TC, "Intro", \l and "2", giving level 2 with the text Intro. The position is
        /// taken from the field code range.
        /// </summary>
        private void FieldAsBookmark(Field field)
        {
            var fieldCode = field.Code;
            var fieldCodeText = fieldCode.Text;
            if (string.IsNullOrEmpty(fieldCodeText) || !fieldCodeText.Contains("TC"))
            {
                return;
            }

            // Tokens are runs of word characters, backslash switches made of f, l or n, and
            // double-quoted runs of word characters and spaces.
            var regex = new System.Text.RegularExpressions.Regex("\\w+|\\\\[fln]+|\"[\\w\\s]*\"");
            var matches = regex.Matches(fieldCodeText);

            if (matches.Count < 0)
            {
                return;
            }

            var level = "\"1\"";
            var nameText = string.Empty;
            for (var i = 0; i < matches.Count; i++)
            {
                var parameter = matches[i].Value;

                if (parameter.Equals("TC"))
                {
                    // The token after TC or \l is consumed as its value. When that switch is the
                    // last token, the read throws, and CollectReferenceFields logs the field and
                    // skips it.
                    i++;
                    nameText = matches[i].ToString();
                }
                else if (parameter.Equals("\\l"))
                {
                    i++;
                    level = matches[i].ToString();
                }
            }

            // The quotes are removed before use. A level that is not a number makes
            // Convert.ToInt32 throw, and the caller's catch skips the field.
            level = level.Trim('\"');
            nameText = nameText.Trim('\"');

            // An entry without text is not recorded, even when a level was given.
            if (string.IsNullOrEmpty(nameText)) return;
            var pageNumber = fieldCode.Information(WdInformation.wdActiveEndPageNumber);
            var hyperlinkRangePageHeight = PageHeight(fieldCode);
            var horizontalPosition = fieldCode.Information(WdInformation.wdHorizontalPositionRelativeToPage);
            var verticalPosition = fieldCode.Information(WdInformation.wdVerticalPositionRelativeToPage);

            var bookmarkInformation = new BookmarkInformation
            {
                Level = Convert.ToInt32(level),
                Description =
                {
                    Value = nameText
                }
            };
            bookmarkInformation.Destination.Page.Value = pageNumber;

            bookmarkInformation.Destination.Top.Value = hyperlinkRangePageHeight -
                                                            Convert.ToSingle(verticalPosition);
            bookmarkInformation.Destination.Left.Value = horizontalPosition;
            // Grouped by level as in ConvertHeadings, but with _marksTocIndex supplying the index
            // for a level seen for the first time.
            if (!_fullBookmarkDictionary.ContainsKey(bookmarkInformation.Level))
            {
                if (!_indexToLevelDictionary.ContainsKey(_marksTocIndex))
                {
                    _indexToLevelDictionary.Add(_marksTocIndex, bookmarkInformation.Level);
                    _marksTocIndex++;
                }
                _fullBookmarkDictionary.Add(bookmarkInformation.Level, new List<BookmarkInformation> { bookmarkInformation });
            }
            else
            {
                _fullBookmarkDictionary[bookmarkInformation.Level].Add(bookmarkInformation);
            }
        }
    }
}
