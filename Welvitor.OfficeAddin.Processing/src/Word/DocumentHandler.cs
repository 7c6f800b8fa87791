/*
 * Reads a Word document through NetOffice and writes its navigation data to the XML file given to
 * the constructor: a heading tree built from outline-level styles, and a list of link rectangles
 * with their destinations. DocumentProcessing runs the passes in a fixed order: repaginate,
 * convert headings, collect Word bookmarks, then hyperlinks, REF and PAGEREF fields, endnotes and
 * footnotes, join headings into levels, and write. Bookmark positions gathered early are looked up
 * by later passes to fill link destinations, and headings gathered per level are later linked as
 * parents and children. Every vertical value is stored counted up from the page bottom, as page
 * height minus Word's distance from the top. Most passes report progress to the shared form and
 * poll its background worker for cancellation between items.
 */
using Welvitor.OfficeAddin.Net.Common.LogUtils;
using Welvitor.OfficeAddin.Net.UI.Properties;
using Welvitor.OfficeAddin.Processing.Containers;
using Welvitor.OfficeAddin.Processing.Enum;
using Welvitor.OfficeAddin.Processing.Struct;
using Welvitor.OfficeAddin.Processing.UI;
using Welvitor.OfficeAddin.Processing.Xml;
using NetOffice;
using NetOffice.WordApi;
using NetOffice.WordApi.Enums;
using NetOffice.OfficeApi;
using NetOffice.OfficeApi.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WordApi = NetOffice.WordApi;

namespace Welvitor.OfficeAddin.Processing.Word
{
    /// <summary>
    /// State from every pass is kept in the fields below and nothing clears it, so the results of a
    /// second DocumentProcessing call on one instance add to those of the first.
    /// </summary>
    public class DocumentHandler
    {
        /// <summary>
        /// The document every pass reads; ForceRepagination selects it, and ConvertHeadings and
        /// shape links move the application's selection inside it.
        /// </summary>
        private readonly Document _document;
        /// <summary>
        /// Every link rectangle found by any pass, in the order found, including the per-page
        /// copies made for header and footer links; WriteData writes them all.
        /// </summary>
        private readonly List<HyperlinkInformation> _hyperlinkCollection = new List<HyperlinkInformation>();

        /// <summary>
        /// Word bookmark name to its position, filled by CollectWordBookmarks and
        /// AddPredefinedBookmarks and read by FillDestination, so it has to be filled before any
        /// pass that resolves bookmark targets.
        /// </summary>
        private readonly Dictionary<string, DestinationInformation> _wordBookmarkCollection =
            new Dictionary<string, DestinationInformation>();

        /// <summary>
        /// A cached copy of the ProgressForm.
        /// </summary>
        private readonly ProgressForm _progressForm;

        /// <summary>
        /// When false, DocumentProcessing skips all bookmark, hyperlink, field and note passes, so
        /// the XML gets no link items.
        /// </summary>
        private readonly bool _detectActiveElements = true;

        /// <summary>
        /// Word Application instance.
        /// </summary>
        private readonly Application _wordApplication;

        /// <summary>
        /// Output path handed to XmlDataWriter in WriteData.
        /// </summary>
        private readonly string _xmlPath;

        /// <summary>
        /// Header indices whose story exists in the document, filled by CheckHeaderFooterStories
        /// and checked for every section; the list is only appended to, never cleared.
        /// </summary>
        private readonly List<WdHeaderFooterIndex> _headerIndices = new List<WdHeaderFooterIndex>();

        /// <summary>
        /// Footer counterpart of _headerIndices, filled and used the same way.
        /// </summary>
        private readonly List<WdHeaderFooterIndex> _footerIndices = new List<WdHeaderFooterIndex>();

        /// <summary>
        /// Gates both ConvertHeadings and BookmarkRelationsProcessing; when false,
        /// _topLevelBookmarkInformations stays null and WriteData writes no tree.
        /// </summary>
        private readonly bool _convertHeadingsToBookmarks = true;

        /// <summary>
        /// Outline level to the headings found at that level, filled by ConvertHeadings and
        /// FieldAsBookmark and linked into a tree by BookmarkRelationsProcessing.
        /// </summary>
        private Dictionary<int, List<BookmarkInformation>> _fullBookmarkDictionary = new Dictionary<int, List<BookmarkInformation>>();

        /// <summary>
        /// Order index, counted from 1, to an outline level, in the order levels first appear;
        /// BookmarkRelationsProcessing looks up every index from the number of levels down to 1, so
        /// the indices have to run without gaps.
        /// </summary>
        private Dictionary<int, int> _indexToLevelDictionary = new Dictionary<int, int>();

        /// <summary>
        /// Tells PageHeight where the measured range lives: null until the first hyperlink pass,
        /// then replaced by each collect step; header, footer and text box contexts carry a page
        /// height set before their links are walked.
        /// </summary>
        private IContext _context;

        /// <summary>
        /// Root level of the heading tree, set by SetHighBookmarkLevel; stays null when no heading
        /// was found or headings are not converted.
        /// </summary>
        private List<BookmarkInformation> _topLevelBookmarkInformations;

        /// <summary>
        /// Only when true does CollectReferenceFields pass TC entry fields to FieldAsBookmark.
        /// </summary>
        private bool _useFieldsToC;

        /// <summary>
        /// Next order index FieldAsBookmark gives a newly seen level in _indexToLevelDictionary; it
        /// counts apart from the index ConvertHeadings uses.
        /// </summary>
        private int _marksTocIndex = 1;

        /// <summary>
        /// Only stores its arguments; the document is not touched until DocumentProcessing, and
        /// every later pass reads _progressForm.BgWorker for progress and cancellation.
        /// </summary>
        public DocumentHandler(bool convertHeadingsToBookmarks, bool detectActiveElements, Document document,
                               string xmlPath, Application wordApplication, ProgressForm progressForm)
        {
            _convertHeadingsToBookmarks = convertHeadingsToBookmarks;
            _detectActiveElements = detectActiveElements;
            _document = document;
            _xmlPath = xmlPath;
            _wordApplication = wordApplication;
            _progressForm = progressForm;
        }

        /// <summary>
        /// Each pass catches and traces its own errors, so an exception reaching this catch ends
        /// the run early and WriteData is skipped. Cancellation is not handled here: each pass and
        /// WriteData check NeedToStop themselves and return, so a cancelled run writes no file.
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
                    // Runs before the link and field passes, whose bookmark targets are resolved
                    // from the names this pass records.
                    CollectWordBookmarks();
                    CollectHyperlinks();
                    // REF and PAGEREF results become links here, and TC fields may add headings,
                    // which is why this pass precedes BookmarkRelationsProcessing.
                    CollectReferenceFields();
                    CollectEndnotes();
                    CollectFootnotes();
                }

                if (_convertHeadingsToBookmarks)
                {
                    // Links the per-level heading lists into a tree and sets
                    // _topLevelBookmarkInformations, which WriteData reads.
                    BookmarkRelationsProcessing();
                }

                WriteData();
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.DocumentProcessing, Exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// True once cancellation was requested on the form's background worker; passes poll it
        /// between items, so a pass stops only between COM calls, not during one.
        /// </summary>
        private bool NeedToStop()
        {
            return _progressForm.BgWorker.CancellationPending;
        }

        /// <summary>
        /// Skipped on cancellation, so a cancelled run produces no file. The writer is disposed by
        /// the using block; the tree is added first, then every collected link in collection order.
        /// </summary>
        private void WriteData()
        {
            if (NeedToStop())
            {
                return;
            }

            _progressForm.SetText(Strings.PPDlg_WriteDataXML);
            using (XmlDataWriter xmlDataWriter = new XmlDataWriter(_xmlPath))
            {
                xmlDataWriter.Initialize();

                // Null when headings were not converted or none were found, in which case no tree
                // is written.
                if (_topLevelBookmarkInformations != null)
                {
                    xmlDataWriter.AddBookmarkTree(_topLevelBookmarkInformations);
                }

                foreach (HyperlinkInformation hyperlinkInformation in _hyperlinkCollection)
                {
                    xmlDataWriter.AddHyperlinkItem(hyperlinkInformation);
                }

            }

        }

        /// <summary>
        /// Repaginates so the page numbers and positions that later get_Information calls read
        /// match the current layout; a failure is traced and the run goes on with the layout as it
        /// stands.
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
                Tracer.Instance.TraceWL3("DocumentHandler.ForceRepagination, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Resolves a link's Destination.BookmarkNameId against _wordBookmarkCollection, copying
        /// page, left and top. The lookup uses the dictionary's default case-sensitive comparison,
        /// and an unknown name gives page 0 at position 0,0 rather than an error.
        /// </summary>
        private void FillDestination(HyperlinkInformation hyperlinkInformation)
        {
            if (_wordBookmarkCollection.ContainsKey(hyperlinkInformation.Destination.BookmarkNameId))
            {
                DestinationInformation destinationInformation =
                        _wordBookmarkCollection[hyperlinkInformation.Destination.BookmarkNameId];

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
        /// Places an inline shape's rectangle from its range's page-relative position and the
        /// shape's own size, flipping y so values count up from the page bottom. Example: page
        /// height 792, y 100, height 50, x 72, width 100 gives Top 692, Bottom 642, Left 72, Right
        /// 172.
        /// </summary>
        private void UpdateInlineShapeBounds(InlineShape shape, HyperlinkInformation hyperlinkInformation)
        {
            Range range = shape.Range;
            object pageNumber = range.get_Information(WdInformation.wdActiveEndPageNumber);

            hyperlinkInformation.Page.Value = pageNumber;
            float pageHeight = PageHeight(range);

            float xPos = Convert.ToSingle(range.get_Information(WdInformation.wdHorizontalPositionRelativeToPage));
            float yPos = Convert.ToSingle(range.get_Information(WdInformation.wdVerticalPositionRelativeToPage));

            hyperlinkInformation.Top.Value = pageHeight - yPos;
            hyperlinkInformation.Left.Value = xPos;
            hyperlinkInformation.Bottom.Value = pageHeight - (yPos + shape.Height);
            hyperlinkInformation.Right.Value = xPos + shape.Width;
        }

        /// <summary>
        /// For a floating shape the range is the selection made from it, and the shape's Left and
        /// Top are added as offsets to that range's page position before y is flipped. Example:
        /// range at 72,100, shape Left 10, Top 20, height 30 on a 792 page gives Left 82, Top 672,
        /// Bottom 642.
        /// </summary>
        private void UpdateShapeBounds(Shape shape, Range range, HyperlinkInformation hyperlinkInformation)
        {
            float pageHeight = PageHeight(range);

            float xPos = Convert.ToSingle(range.get_Information(WdInformation.wdHorizontalPositionRelativeToPage));
            float yPos = Convert.ToSingle(range.get_Information(WdInformation.wdVerticalPositionRelativeToPage));

            xPos += shape.Left;
            yPos += shape.Top;

            hyperlinkInformation.Top.Value = pageHeight - yPos;
            hyperlinkInformation.Left.Value = xPos;
            hyperlinkInformation.Bottom.Value = pageHeight - (yPos + shape.Height);
            hyperlinkInformation.Right.Value = xPos + shape.Width;
        }

        /// <summary>
        /// Returns the height used to flip y values. With no context the range's own page setup is
        /// used, or the first section's when the range sits in a frame; header, footer and text box
        /// contexts return the height cached in them. A context whose class does not match its Type
        /// throws NullReferenceException, and any other Type throws ArgumentOutOfRangeException.
        /// </summary>
        private float PageHeight(Range range)
        {
            float pageHeight;

            if (null == _context)
            {
                if (IsFrameRange(range, out pageHeight)) return pageHeight;

                PageSetup pageSetup = range.PageSetup;
                pageHeight = pageSetup.PageHeight;

                return pageHeight;
            }

            // The branch depends on the context left by the last collect step, so calls made after
            // CollectShapeTextRangeHyperlink see the SimpleContext it resets to.
            switch (_context.Type)
            {
                case ContextType.Body:
                    if (IsFrameRange(range, out pageHeight)) return pageHeight;

                    PageSetup pageSetup = range.PageSetup;
                    pageHeight = pageSetup.PageHeight;

                    return pageHeight;
                case ContextType.HeaderFooter:
                    HeaderFooterContext headerFooterContext = _context as HeaderFooterContext;

                    if (null == headerFooterContext)
                    {
                        throw new NullReferenceException("Wrong context.");
                    }

                    return headerFooterContext.PageHeight;
                case ContextType.TextBox:
                    TextBoxContext textBoxContext = _context as TextBoxContext;

                    if (null == textBoxContext)
                    {
                        throw new NullReferenceException("Wrong context.");
                    }
                    return textBoxContext.PageHeight;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

        /// <summary>
        /// When the range lies in at least one frame, reports the page height of the first section
        /// the range touches and returns true; otherwise returns false with a height of 0, which
        /// PageHeight does not use.
        /// </summary>
        private static bool IsFrameRange(Range range, out float pageHeight)
        {
            Frames frames = range.Frames;

            if (frames.Count > 0)
            {
                Sections sections = range.Sections;

                Section topFrameSection = sections[1];
                PageSetup topFramePageSetup = topFrameSection.PageSetup;
                pageHeight = topFramePageSetup.PageHeight;

                return true;
            }

            pageHeight = 0;
            return false;
        }

        /// <summary>
        /// Fills the rectangle in top-down coordinates from GetRangeBounds, so Bottom starts out
        /// larger than Top; CorrectTextRangeY then flips both, leaving Top above Bottom as in the
        /// shape bound methods.
        /// </summary>
        private void UpdateTextBounds(Range hyperlinkRange, HyperlinkInformation hyperlinkInformation)
        {
            RangeBound bounds = GetRangeBounds(hyperlinkRange);

            hyperlinkInformation.Top.Value = bounds.Y;
            hyperlinkInformation.Left.Value = bounds.X;
            hyperlinkInformation.Right.Value = bounds.X + bounds.Width;
            hyperlinkInformation.Bottom.Value = bounds.Y + bounds.Height;

            CorrectTextRangeY(hyperlinkRange, hyperlinkInformation);
        }

        /// <summary>
        /// Raises fontSize to the largest fixed line spacing, exact or at-least, among the
        /// paragraphs; other spacing rules leave it unchanged. Example: font size 12 with an
        /// exactly-18 paragraph gives 18.
        /// </summary>
        private void ConsiderParagraphLineSpacing(Paragraphs paragraphs, ref float fontSize)
        {
            int paragraphsCount = paragraphs.Count;

            for (int index = 1; index <= paragraphsCount; ++index)
            {
                Paragraph paragraph = paragraphs[index];
                WdLineSpacing spacing = paragraph.LineSpacingRule;

                if (spacing == WdLineSpacing.wdLineSpaceExactly ||
                    spacing == WdLineSpacing.wdLineSpaceAtLeast)
                {
                    float lineSpacing = paragraph.LineSpacing;

                    if (fontSize < lineSpacing)
                    {
                        fontSize = lineSpacing;
                    }
                }
            }
        }

        /// <summary>
        /// Measures a range from two collapsed copies, one at its start and one at its end, so X
        /// and Y come from the first position and width and height from the difference to the last.
        /// A one-line range has equal start and end y and so height 0, which is why the largest
        /// font size, or a larger fixed line spacing, is added. Example: start and end at y 100
        /// with font 12 gives Y 100 and height 12.
        /// </summary>
        private RangeBound GetRangeBounds(Range range)
        {
            RangeBound rangeBound = new RangeBound();

            Range startRange = range.Duplicate;
            Range endRange = range.Duplicate;

            startRange.End = range.Start;
            endRange.Start = range.End;

            float xStart = Convert.ToSingle(startRange.get_Information(WdInformation.wdHorizontalPositionRelativeToPage));
            float yStart = Convert.ToSingle(startRange.get_Information(WdInformation.wdVerticalPositionRelativeToPage));

            float xEnd = Convert.ToSingle(endRange.get_Information(WdInformation.wdHorizontalPositionRelativeToPage));
            float yEnd = Convert.ToSingle(endRange.get_Information(WdInformation.wdVerticalPositionRelativeToPage));

            rangeBound.X = xStart;
            rangeBound.Y = yStart;
            rangeBound.Height = yEnd - yStart;
            rangeBound.Width = xEnd - xStart;

            float fontSize = GetMaxFontSize(range);
            if (fontSize != Convert.ToSingle(WdConstants.wdUndefined))
            {
                var paragraphs = range.Paragraphs;
                ConsiderParagraphLineSpacing(paragraphs, ref fontSize);

                rangeBound.Height += fontSize;
            }

            return rangeBound;
        }

        /// <summary>
        /// Word reports wdUndefined for Font.Size when a range mixes sizes; then the size is
        /// searched word by word, and inside a mixed word character by character, keeping the
        /// largest.
        /// </summary>
        private static float GetMaxFontSize(Range range)
        {
            Font font = range.Font;
            float fontSize = font.Size;

            if (fontSize == Convert.ToSingle(WdConstants.wdUndefined))
            {
                fontSize = GetMaxWordFontSize(range.Words);
            }

            return fontSize;
        }

        /// <summary>
        /// Starts from 0, so a range with no words gives 0 and no line height is added beyond that.
        /// </summary>
        private static float GetMaxWordFontSize(Words words)
        {
            float fontSize = 0;

            int wordsCount = words.Count;
            for (int index = 1; index <= wordsCount; ++index)
            {
                Range range = words[index];
                Font font = range.Font;
                float fontSz = font.Size;

                if (fontSz == Convert.ToSingle(WdConstants.wdUndefined))
                {
                    fontSz = GetMaxCharacterFontSize(range.Characters);
                }

                fontSize = (fontSize > fontSz) ? fontSize : fontSz;
            }

            return fontSize;
        }

        /// <summary>
        /// Characters that still report wdUndefined are ignored, so a word whose characters all
        /// report it contributes 0.
        /// </summary>
        private static float GetMaxCharacterFontSize(Characters characters)
        {
            float fontSize = 0;

            int charCount = characters.Count;
            for (int index = 1; index <= charCount; ++index)
            {
                Range range = characters[index];
                Font font = range.Font;
                float fontSz = font.Size;

                if (fontSz != Convert.ToSingle(WdConstants.wdUndefined))
                {
                    fontSize = (fontSize > fontSz) ? fontSize : fontSz;
                }
            }

            return fontSize;
        }

        /// <summary>
        /// Turns Top and Bottom from distances below the page top into heights above the page
        /// bottom. Example: page height 792, Top 100, Bottom 112 become 692 and 680.
        /// </summary>
        private void CorrectTextRangeY(Range hyperlinkRange, HyperlinkInformation hyperlinkInformation)
        {
            float pageHeight = PageHeight(hyperlinkRange);

            hyperlinkInformation.Top.Value = pageHeight - Convert.ToSingle(hyperlinkInformation.Top.Value);
            hyperlinkInformation.Bottom.Value = pageHeight - Convert.ToSingle(hyperlinkInformation.Bottom.Value);
        }

        /// <summary>
        /// Adds one link per footnote, from the reference mark in the text to the note. The
        /// destination page is the reference's page while the destination position is that of the
        /// note's own text; a footnote that throws is traced and left out, and cancellation returns
        /// without the closing 100% report.
        /// </summary>
        private void CollectFootnotes()
        {
            if (NeedToStop())
            {
                return;
            }

            _progressForm.SetText(Strings.PPDlg_CollectFootnotes);
            _progressForm.BgWorker.ReportProgress(0);

            try
            {
                Footnotes footnotes = _document.Footnotes;
                int footnotesCount = footnotes.Count;

                for (int index = 1; index <= footnotesCount; ++index)
                {
                    if (NeedToStop())
                    {
                        return;
                    }

                    try
                    {
                        Footnote activeFootnote = footnotes[index];
                        Range activeFootnoteReferenceRange = activeFootnote.Reference;
                        object activeFootnoteReferencePage = activeFootnoteReferenceRange.
                            get_Information(WdInformation.wdActiveEndPageNumber);

                        HyperlinkInformation hyperlinkInformation =
                            new HyperlinkInformation
                                {
                                    NoteType = NoteType.FootNote,
                                    Page = {Value = activeFootnoteReferencePage},
                                    IsBookmarkTarget = true,
                                    Description = {Value = string.Empty}
                                };

                        UpdateTextBounds(activeFootnoteReferenceRange, hyperlinkInformation);

                        Range footnoteRange = activeFootnote.Range;

                        object pageNumber = activeFootnoteReferenceRange.
                            get_Information(WdInformation.wdActiveEndPageNumber);
                        hyperlinkInformation.Destination.Page.Value = pageNumber;

                        object xPos = footnoteRange.
                            get_Information(WdInformation.wdHorizontalPositionRelativeToPage);
                        object yPos = footnoteRange.
                            get_Information(WdInformation.wdVerticalPositionRelativeToPage);

                        // The height is taken for the reference range, so any context left by an
                        // earlier pass applies here as well.
                        float pageHeight = PageHeight(activeFootnoteReferenceRange);

                        // y is flipped against that height; Left keeps the raw object returned by
                        // get_Information.
                        hyperlinkInformation.Destination.Top.Value = pageHeight - Convert.ToSingle(yPos);
                        hyperlinkInformation.Destination.Left.Value = xPos;

                        _hyperlinkCollection.Add(hyperlinkInformation);
                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectFootnotes, Foot note index: {0}, Exception: {1}", index, e.ToString());
                    }

                    // Integer progress: with 3 footnotes the reports are 33, 66 and 100.
                    _progressForm.BgWorker.ReportProgress(index * 100 / footnotesCount);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectFootnotes, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Works like CollectFootnotes, but the destination page is where endnotes are gathered:
        /// the end of the reference's section for section endnotes, or the end of the last section
        /// for document endnotes. The location is read once from the document's endnote collection,
        /// so every note in a run gets the same NoteType.
        /// </summary>
        private void CollectEndnotes()
        {
            if (NeedToStop())
            {
                return;
            }

            _progressForm.SetText(Strings.PPDlg_CollectEndnotes);
            _progressForm.BgWorker.ReportProgress(0);

            try
            {
                Endnotes endnotes = _document.Endnotes;
                int endnotesCount = endnotes.Count;

                for (int index = 1; index <= endnotesCount; ++index)
                {
                    if (NeedToStop())
                    {
                        return;
                    }

                    try
                    {

                        Endnote activeEndnote = endnotes[index];
                        Range activeEndnoteReferenceRange = activeEndnote.Reference;
                        object activeEndnoteReferencePage = activeEndnoteReferenceRange.
                            get_Information(WdInformation.wdActiveEndPageNumber);

                        var endnoteLocation = endnotes.Location;

                        NoteType currentNoteType = endnoteLocation == WdEndnoteLocation.wdEndOfDocument
                                                ? NoteType.EndNoteDocument
                                                : NoteType.EndNoteSection;

                        HyperlinkInformation hyperlinkInformation =
                            new HyperlinkInformation
                                {
                                    NoteType = currentNoteType,
                                    Page = {Value = activeEndnoteReferencePage},
                                    IsBookmarkTarget = true,
                                    Description = {Value = string.Empty}
                                };

                        UpdateTextBounds(activeEndnoteReferenceRange, hyperlinkInformation);

                        Range endnoteRange = activeEndnote.Range;

                        object xPos = endnoteRange.
                            get_Information(WdInformation.wdHorizontalPositionRelativeToPage);
                        object yPos = endnoteRange.
                            get_Information(WdInformation.wdVerticalPositionRelativeToPage);

                        object pageNumber;
                        float pageHeight;

                        // A reference spanning more than one section throws NotSupportedException,
                        // which the per-note catch traces, so that note is left out.
                        if (currentNoteType == NoteType.EndNoteSection)
                        {
                            Sections documentSections = activeEndnoteReferenceRange.Sections;

                            if (documentSections.Count != 1)
                            {
                                throw new NotSupportedException();
                            }

                            Section documentOnlySection = documentSections[1];
                            Range sectionRange = documentOnlySection.Range;
                            Range endOfSectionRange = sectionRange.Duplicate;

                            // Collapsing the copy to the section end makes its page number the
                            // last page of the section.
                            endOfSectionRange.Start = sectionRange.End;

                            pageNumber = endOfSectionRange.get_Information(WdInformation.wdActiveEndPageNumber);
                            pageHeight = PageHeight(endOfSectionRange);
                        }
                        else
                        {
                            Sections docSections = _document.Sections;
                            Section lastSection = docSections.Last;
                            Range range = lastSection.Range;
                            Range endOfDocumentRange = range.Duplicate;

                            // Collapsed to the end of the last section, which is the end of the
                            // document.
                            endOfDocumentRange.Start = range.End;

                            pageNumber = endOfDocumentRange.get_Information(WdInformation.wdActiveEndPageNumber);
                            pageHeight = PageHeight(endOfDocumentRange);
                        }     

                        hyperlinkInformation.Destination.Page.Value = pageNumber;
                        // The position still comes from the note's own range; only the page and
                        // the height come from the end range.
                        hyperlinkInformation.Destination.Top.Value = pageHeight - Convert.ToSingle(yPos);
                        hyperlinkInformation.Destination.Left.Value = xPos;

                        _hyperlinkCollection.Add(hyperlinkInformation);

                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectEndnotes, End note index: {0}, Exception: {1}", index, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress(index * 100 / endnotesCount);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectEndnotes, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Makes a link from each REF and PAGEREF field's result text to the bookmark it names, and
        /// when _useFieldsToC is set passes TC entry fields to FieldAsBookmark. Other field types
        /// are skipped, as is any field with empty code text.
        /// </summary>
        private void CollectReferenceFields()
        {
            if (NeedToStop())
            {
                return;
            }

            _progressForm.SetText(Strings.PPDlg_CollectReferenceFields);
            _progressForm.BgWorker.ReportProgress(0);

            try
            {
                Fields fields = _document.Fields;
                int fieldsCount = fields.Count;

                for (int index = 1; index <= fieldsCount; ++index)
                {
                    if (NeedToStop())
                    {
                        return;
                    }

                    try
                    {
                        Field currentField = fields[index];
                        WdFieldType fieldType = currentField.Type;
                        
                        if (fieldType != WdFieldType.wdFieldPageRef && fieldType != WdFieldType.wdFieldRef)
                        {
                            if (_useFieldsToC && fieldType == WdFieldType.wdFieldTOCEntry)
                            {
                                FieldAsBookmark(currentField);
                            }

                            continue;
                        }

                        Range fieldCodeRange = currentField.Code;
                        string fieldCode = fieldCodeRange.Text;

                        if (!string.IsNullOrEmpty(fieldCode))
                        {
                            // Split() with no arguments splits on whitespace and keeps empty
                            // entries; when the code text begins with a space, as in " REF name \h
                            // ", the first token is empty and index 2 holds the bookmark name.
                            // Fewer than three tokens throws, and the per-field catch traces it.
                            string[] codeTokens = fieldCode.Split();
                            Range fieldResultRange = currentField.Result;

                            object referencedPage = fieldResultRange.get_Information(
                                WdInformation.wdActiveEndPageNumber);

                            string resultString = fieldResultRange.Text;
                            HyperlinkInformation hyperlinkInformation =
                                new HyperlinkInformation
                                    {
                                        IsBookmarkTarget = true,
                                        Page = {Value = referencedPage},
                                        Description = {Value = resultString},
                                        Destination = {BookmarkNameId = codeTokens[2]}
                                    };

                            FillDestination(hyperlinkInformation);

                            // Bounds are measured on the visible result, not on the field code.
                            UpdateTextBounds(fieldResultRange, hyperlinkInformation);
                            _hyperlinkCollection.Add(hyperlinkInformation);
                        }

                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectWordBookmarks, Reference field index: {0}, Exception: {1}", index, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress(index * 100 / fieldsCount);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectReferenceFields, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Records the page position of every bookmark outside footnote, endnote and comment
        /// stories under its name, then adds the _top entry. A duplicate name makes Add throw; the
        /// per-bookmark catch traces it and the first entry stays.
        /// </summary>
        private void CollectWordBookmarks()
        {
            if (NeedToStop())
            {
                return;
            }

            _progressForm.SetText(Strings.PPDlg_CollectWordBookmarks);
            _progressForm.BgWorker.ReportProgress(0);

            Bookmarks bookmarks = null;
            bool useShowHidden = false;

            try
            {
                bookmarks = _document.Bookmarks;
                useShowHidden = bookmarks.ShowHidden;
                // Hidden bookmarks are shown so that the Count and the index cover them; the old
                // setting is put back below, even on failure or cancel.
                bookmarks.ShowHidden = true;

                int bookmarksCount = bookmarks.Count;

                for (int i = 1; i <= bookmarksCount; ++i)
                {
                    if (NeedToStop())
                    {
                        bookmarks.ShowHidden = useShowHidden;
                        return;
                    }

                    try
                    {
                        Bookmark bookmark = bookmarks[i];
                        WdStoryType bookmarkStoryType = bookmark.StoryType;

                        // Bookmarks in these stories get no entry, so links that name them resolve
                        // to page 0 in FillDestination.
                        if (bookmarkStoryType == WdStoryType.wdFootnotesStory ||
                            bookmarkStoryType == WdStoryType.wdEndnotesStory ||
                            bookmarkStoryType == WdStoryType.wdCommentsStory)
                        {
                            continue;
                        }

                        DestinationInformation destinationInformation = new DestinationInformation();

                        Range range = bookmark.Range;
                        float pageHeight = PageHeight(range);
                        string bookmarkName = bookmark.Name;

                        destinationInformation.Left.Value = range.get_Information(WdInformation.wdHorizontalPositionRelativeToPage);
                        // Top is flipped against the same page height as the link rectangles, so a
                        // link and its target share one coordinate system.
                        destinationInformation.Top.Value = pageHeight - Convert.ToSingle(range.get_Information(WdInformation.wdVerticalPositionRelativeToPage));
                        destinationInformation.Page.Value = range.get_Information(WdInformation.wdActiveEndPageNumber);
                        _wordBookmarkCollection.Add(bookmarkName, destinationInformation);
                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectWordBookmarks, Bookmark index: {0}, Exception: {1}", i, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress(i * 100 / bookmarksCount);
                }

                // Runs inside the same try as the loop, so a failure before or after the
                // per-bookmark catches also skips it.
                AddPredefinedBookmarks();
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectWordBookmarks, Exception: {0}", e.ToString());
            }

            if (bookmarks != null)
            {
                bookmarks.ShowHidden = useShowHidden;
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Add predefined bookmarks.
        /// </summary>
        private void AddPredefinedBookmarks()
        {
            // Adds the _top target as the top-left corner of page 1, with Top equal to the page
            // height because y counts up from the bottom. It is skipped when the first section's
            // page setup cannot be read, and an existing bookmark of that name is kept.
            DestinationInformation destinationInformation = new DestinationInformation();

            Sections sections = _document.Sections;
            Section section1 = sections[1];
            Range range = section1.Range;
            if (IsRangeEmpty(range)) return;
            float pageHeight = PageHeight(range);

            destinationInformation.Left.Value = 0;
            destinationInformation.Top.Value = pageHeight;
            destinationInformation.Page.Value = 1;

            if (!_wordBookmarkCollection.ContainsKey("_top"))
            {
                _wordBookmarkCollection.Add("_top", destinationInformation);
            }
        }

        /// <summary>
        /// Reading Address throws for some hyperlink objects; such a link counts as inaccessible
        /// and the callers skip it.
        /// </summary>
        private static bool IsHyperlinkAccessible(Hyperlink hyperlink)
        {
            bool isAccessible = true;

            try
            {
                string address = hyperlink.Address;
            }
            catch
            {
                isAccessible = false;
            }

            return isAccessible;
        }

        /// <summary>
        /// Replaces the context with a SimpleContext before walking the body's hyperlinks, so
        /// PageHeight no longer sees null and takes the branch for that context's Type.
        /// </summary>
        private void CollectBodyHyperlinks()
        {
           _progressForm.SetText(Strings.PPDlg_CollectBodyHyperlinks);
            _context = new SimpleContext();
            Hyperlinks hyperlinks = _document.Hyperlinks;
            CollectHyperlinks(hyperlinks);
        }

        /// <summary>
        /// Indexing StoryRanges with a story that is not in the document throws, which is turned
        /// into false; any other failure is read as absent too.
        /// </summary>
        private static bool IsStoryExists(StoryRanges storyRanges, WdStoryType type)
        {
            bool isExists = true;
            try
            {
                Range storyRange = storyRanges[type];
            }
            catch
            {
                isExists = false;
            }

            return isExists;
        }

        /// <summary>
        /// Maps each header and footer story present in the document to its HeadersFooters index,
        /// appending to _headerIndices or _footerIndices in the order of the array. These lists
        /// decide which headers and footers every section is checked for.
        /// </summary>
        private void CheckHeaderFooterStories()
        {
            _progressForm.SetText(Strings.PPDlg_CheckHeaderFooterStroy);

            StoryRanges storyRanges = _document.StoryRanges;
            WdStoryType[] wdsHeaderFooterTypes =
                new[]
                    {
                        WdStoryType.wdPrimaryHeaderStory,
                        WdStoryType.wdPrimaryFooterStory,

                        WdStoryType.wdFirstPageHeaderStory,
                        WdStoryType.wdFirstPageFooterStory,

                        WdStoryType.wdEvenPagesHeaderStory,
                        WdStoryType.wdEvenPagesFooterStory
                    };

            foreach (WdStoryType wdStoryType in wdsHeaderFooterTypes)
            {
                if (IsStoryExists(storyRanges, wdStoryType))
                {
                    switch (wdStoryType)
                    {
                        case WdStoryType.wdEvenPagesHeaderStory:
                            _headerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterEvenPages);
                            break;
                        case WdStoryType.wdPrimaryHeaderStory:
                            _headerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterPrimary);
                            break;
                        case WdStoryType.wdEvenPagesFooterStory:
                            _footerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterEvenPages);
                            break;
                        case WdStoryType.wdPrimaryFooterStory:
                            _footerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterPrimary);
                            break;
                        case WdStoryType.wdFirstPageHeaderStory:
                            _headerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterFirstPage);
                            break;
                        case WdStoryType.wdFirstPageFooterStory:
                            _footerIndices.Add(WdHeaderFooterIndex.wdHeaderFooterFirstPage);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// For each section, fills one shared HeaderFooterContext with the section's page height,
        /// first and last page and which headers and footers exist, then walks that section's
        /// header and footer links. CollectHyperlinks reads this state to copy a link onto the
        /// other pages its header or footer repeats on, so the context is set before the collect
        /// calls.
        /// </summary>
        private void CollectHeaderFooterHyperlinks()
        {
            CheckHeaderFooterStories();

            _context = new HeaderFooterContext();
            _progressForm.SetText(Strings.PPDlg_CollectHeaderFooterHyperlinks);

            Sections documentSections = _document.Sections;
            int sectionsCount = documentSections.Count;

            for (int index = 1; index <= sectionsCount; ++index)
            {
                HeaderFooterContext activeContext = (_context as HeaderFooterContext);

                Section section = documentSections[index];
                PageSetup pageSetup = section.PageSetup;

                activeContext.PageHeight = pageSetup.PageHeight;

                Range sectionRange = section.Range;

                // The copy named startOfSectionRange is collapsed to the section end and
                // endOfSectionRange to its start, so sectionStartPage is the first page and
                // sectionEndPage the last; a section on pages 3 to 7 gives 3 and 7.
                Range startOfSectionRange = sectionRange.Duplicate;
                startOfSectionRange.Start = sectionRange.End;

                Range endOfSectionRange = sectionRange.Duplicate;
                endOfSectionRange.End = sectionRange.Start;

                object sectionStartPage = endOfSectionRange.get_Information(WdInformation.wdActiveEndPageNumber);
                object sectionEndPage = startOfSectionRange.get_Information(WdInformation.wdActiveEndPageNumber);

                activeContext.StartPageNumber = sectionStartPage;
                activeContext.EndPageNumber = sectionEndPage;

                HeadersFooters currentSectionHeaders = section.Headers;

                foreach (WdHeaderFooterIndex wdHeaderFooterIndex in _headerIndices)
                {
                    HeaderFooter currentInfo = currentSectionHeaders[wdHeaderFooterIndex];
                    bool currentInfoExists = currentInfo.Exists;

                    // Existence is stored per index so CollectHyperlinks can tell whether
                    // first-page or even-page variants print on some pages of the section.
                    activeContext.SetHeaderState(wdHeaderFooterIndex, currentInfoExists);
                }

                HeadersFooters currentSectionFooters = section.Footers;

                foreach (WdHeaderFooterIndex wdHeaderFooterIndex in _footerIndices)
                {
                    HeaderFooter currentInfo = currentSectionFooters[wdHeaderFooterIndex];
                    bool currentInfoExists = currentInfo.Exists;

                    activeContext.SetFooterState(wdHeaderFooterIndex, currentInfoExists);
                }

                CollectHeaderHyperlinks(currentSectionHeaders);
                CollectFooterHyperlinks(currentSectionFooters);
            }
        }

        /// <summary>
        /// Walks the hyperlinks and inline shape links of one header or footer that exists.
        /// HeaderFooterType is set first so CollectHyperlinks knows which page pattern the links
        /// repeat on; inline shape links are added once, with no per-page copies.
        /// </summary>
        private void ProcessHeaderFooter(HeadersFooters item, WdHeaderFooterIndex wdHeaderFooterIndex)
        {
            HeaderFooter current = item[wdHeaderFooterIndex];

            bool exists = current.Exists;

            if (exists)
            {
                HeaderFooterContext activeContext = _context as HeaderFooterContext;
                activeContext.HeaderFooterType = wdHeaderFooterIndex;

                Range headerRange = current.Range;

                Hyperlinks headerHyperlinks = headerRange.Hyperlinks;
                CollectHyperlinks(headerHyperlinks);

                InlineShapes inlineShapes = headerRange.InlineShapes;
                CollectInlineShapesHyperlink(inlineShapes);
            }
        }

        private void CollectHeaderHyperlinks(HeadersFooters documentSectionHeaders)
        {
            _progressForm.SetText(Strings.PPDlg_CollectHeaderHyperlinks);

            foreach (WdHeaderFooterIndex wdHeaderFooterIndex in _headerIndices)
            {
                ProcessHeaderFooter(documentSectionHeaders, wdHeaderFooterIndex);
            }
        }

        private void CollectFooterHyperlinks(HeadersFooters documentSectionFooters)
        {
            _progressForm.SetText(Strings.PPDlg_CollectFooterHyperlinks);

            foreach (WdHeaderFooterIndex wdHeaderFooterIndex in _footerIndices)
            {
                ProcessHeaderFooter(documentSectionFooters, wdHeaderFooterIndex);
            }
        }

        /// <summary>
        /// Collects body text hyperlinks, then links on inline shapes of the main text, then links
        /// inside text boxes; an exception escaping one step skips the steps after it and is traced
        /// here.
        /// </summary>
        private void CollectHyperlinks()
        {
            try
            {
                CollectBodyHyperlinks();

                InlineShapes inlineShapes = _document.InlineShapes;
                CollectInlineShapesHyperlink(inlineShapes);

                CollectShapeTextRangeHyperlink();
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectHyperlinks, Exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Walks floating shapes and, for text boxes only, collects the hyperlinks in their text
        /// under a fresh TextBoxContext. The page height is read from the page setup at the shape's
        /// anchor, falling back to the document's page setup when that read throws.
        /// </summary>
        private void CollectShapeTextRangeHyperlink()
        {
            try
            {
                Shapes shapes = _document.Shapes;
                int shapesCount = shapes.Count;

                for (int index = 1; index <= shapesCount; ++index)
                {
                    try
                    {
                        Shape shape = shapes[index];

                        MsoShapeType shapeType = shape.Type;

                        if (shapeType != MsoShapeType.msoTextBox)
                        {
                            continue;
                        }

                        TextFrame textFrame = shape.TextFrame;
                        Range range = textFrame.TextRange;
                        Hyperlinks hyperlinks = range.Hyperlinks;

                        // A new context per shape, so each text box's links use the height of the
                        // page its anchor lies on.
                        _context = new TextBoxContext();

                        TextBoxContext activeContext = (TextBoxContext) _context;

                        Range anchor = shape.Anchor;
                        float pageHeight = 0;
                        PageSetup pageSetup = anchor.PageSetup;
                        try
                        {
                            pageHeight = pageSetup.PageHeight;
                        }
                        catch
                        {
                            pageHeight = _document.PageSetup.PageHeight;
                        }
                        
                        activeContext.PageHeight = pageHeight;

                        CollectHyperlinks(hyperlinks);
                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectShapeTextRangeHyperlink, Shape index: {0}, Exception: {1}", index, e.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectShapeTextRangeHyperlink, Exception: {0}", e.ToString());
            }

            // Later passes measure body ranges again, not the last text box's page.
            _context = new SimpleContext();
        }


        /// <summary>
        /// Adds one link for each inline shape whose hyperlink can be read; a shape whose link
        /// cannot be read is skipped, and an exception for one shape is traced without stopping the
        /// rest. An empty Address marks an internal link whose SubAddress names a bookmark,
        /// resolved through FillDestination; otherwise only the address is stored.
        /// </summary>
        private void CollectInlineShapesHyperlink(InlineShapes inlineShapes)
        {
            _progressForm.SetText(Strings.PPDlg_CollectInlineShapesHyperlink);
            _progressForm.BgWorker.ReportProgress(0);

            try
            {
                int inlineShapesCount = inlineShapes.Count;

                for (int inlineShapesIndex = 1; inlineShapesIndex <= inlineShapesCount; ++inlineShapesIndex)
                {
                    try
                    {
                        InlineShape inlineShape = inlineShapes[inlineShapesIndex];
                        Hyperlink hyperlink = inlineShape.Hyperlink;

                        if (!IsHyperlinkAccessible(hyperlink))
                        {
                            continue;
                        }

                        HyperlinkInformation inlineShapeHyperlinkInformation =
                            new HyperlinkInformation
                                {
                                    IsBookmarkTarget = (string.IsNullOrEmpty(hyperlink.Address))
                                };

                        if (inlineShapeHyperlinkInformation.IsBookmarkTarget)
                        {
                            inlineShapeHyperlinkInformation.Address.Value = string.Empty;
                            inlineShapeHyperlinkInformation.Destination.BookmarkNameId = hyperlink.SubAddress;
                            FillDestination(inlineShapeHyperlinkInformation);
                        }
                        else
                        {
                            inlineShapeHyperlinkInformation.Address.Value = hyperlink.Address;
                        }

                        inlineShapeHyperlinkInformation.Description.Value = hyperlink.ScreenTip;

                        UpdateInlineShapeBounds(inlineShape, inlineShapeHyperlinkInformation);

                        _hyperlinkCollection.Add(inlineShapeHyperlinkInformation);
                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectInlineShapesHyperlink, Inline shape index: {0}, Exception: {1}", inlineShapesIndex, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress(inlineShapesIndex * 100 / inlineShapesCount);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectInlineShapesHyperlink, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Turns each hyperlink of a collection into a link rectangle: text links are measured from
        /// their range, shape links from the selection made from the shape, and inline shape links
        /// are left out. In a header or footer context the link is also copied to the later pages
        /// of the section on which the same header or footer is printed.
        /// </summary>
        private void CollectHyperlinks(Hyperlinks hyperlinks)
        {
            if (NeedToStop())
            {
                return;
            }

            _progressForm.BgWorker.ReportProgress(0);

            try
            {
                int hyperlinksCount = hyperlinks.Count;

                for (int hyperlinkIndex = 1; hyperlinkIndex <= hyperlinksCount; ++hyperlinkIndex)
                {
                    if (NeedToStop())
                    {
                        return;
                    }

                    try
                    {
                        Hyperlink hyperlink = null;

                        // An item that COM refuses to return is skipped without a trace.
                        try
                        {
                            hyperlink = hyperlinks[hyperlinkIndex];
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                            continue;
                        }

                        if (!IsHyperlinkAccessible(hyperlink))
                        {
                            continue;
                        }

                        MsoHyperlinkType hyperlinkType = hyperlink.Type;
                        HyperlinkInformation hyperlinkInformation =
                            new HyperlinkInformation
                                {
                                    IsBookmarkTarget = string.IsNullOrEmpty(hyperlink.Address)
                                };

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

                        // A floating shape is measured through the selection, so selecting it
                        // moves the application's selection in the document.
                        if (hyperlinkType == MsoHyperlinkType.msoHyperlinkShape)
                        {
                            Shape hyperlinkShape = hyperlink.Shape;
                            hyperlinkShape.Select();

                            Selection selection = _wordApplication.Selection;
                            Range shapeRange = selection.Range;

                            InlineShapes inlineShapes = shapeRange.InlineShapes;
                            // When the selection holds inline shapes, this hyperlink is not added;
                            // only in a text box context are those inline shapes passed to
                            // CollectInlineShapesHyperlink.
                            if (inlineShapes.Count != 0)
                            {
                                if (_context != null && _context.Type == ContextType.TextBox)
                                {
                                    CollectInlineShapesHyperlink(inlineShapes);
                                }

                                continue;
                            }

                            object shapePageNumber = shapeRange.
                                get_Information(WdInformation.wdActiveEndPageNumber);
                            hyperlinkInformation.Page.Value = shapePageNumber;

                            UpdateShapeBounds(hyperlinkShape, shapeRange, hyperlinkInformation);
                        }
                        else if (hyperlinkType == MsoHyperlinkType.msoHyperlinkInlineShape)
                        {
                            continue;
                        }
                        else
                        {
                            Range range = hyperlink.Range;
                            object hyperlinkPageNumber = range.
                                get_Information(WdInformation.wdActiveEndPageNumber);
                            hyperlinkInformation.Page.Value = hyperlinkPageNumber;

                            UpdateTextBounds(range, hyperlinkInformation);
                        }

                        // add set to true means the original link is dropped, not added; only the
                        // primary header or footer branch below sets it.
                        bool add = false;

                        if (null != _context)
                        {
                            switch (_context.Type)
                            {
                                case ContextType.HeaderFooter:
                                    HeaderFooterContext activeContext = _context as HeaderFooterContext;

                                    WdHeaderFooterIndex activeHeaderFooterType = activeContext.HeaderFooterType;
                                    int startHyperlinkPage = Convert.ToInt32(activeContext.StartPageNumber);
                                    int endHyperlinkPage = Convert.ToInt32(activeContext.EndPageNumber);

                                    int hyperlinkPage = Convert.ToInt32(hyperlinkInformation.Page.Value);

                                    // Copies follow the pages each variant prints on: a first-page
                                    // link stays alone, a primary link repeats on each later page
                                    // of the section, or on every other page when even-page header
                                    // and footer both exist, and an even-page link is moved to an
                                    // even page and repeats every two pages.
                                    switch (activeHeaderFooterType)
                                    {
                                        case WdHeaderFooterIndex.wdHeaderFooterFirstPage:
                                            break;
                                        case WdHeaderFooterIndex.wdHeaderFooterPrimary:
                                            if (activeContext.IsHeaderExist(WdHeaderFooterIndex.wdHeaderFooterEvenPages) &&
                                                activeContext.IsFooterExist(WdHeaderFooterIndex.wdHeaderFooterEvenPages))
                                            {
                                                // Example: a link on page 3 of a section ending on
                                                // page 7 gets copies on 5 and 7 here, or on 4, 5, 6
                                                // and 7 in the branch below.
                                                for (int currentPage = hyperlinkPage + 2;
                                                     currentPage <= endHyperlinkPage;
                                                     currentPage += 2)
                                                {
                                                    HyperlinkInformation hyperlinkInformationCopy =
                                                        hyperlinkInformation.Clone();

                                                    hyperlinkInformationCopy.Page.Value = currentPage;

                                                    _hyperlinkCollection.Add(hyperlinkInformationCopy);
                                                }
                                            }
                                            else
                                            {
                                                for (int currentPage = hyperlinkPage + 1;
                                                     currentPage <= endHyperlinkPage;
                                                     currentPage++)
                                                {
                                                    HyperlinkInformation hyperlinkInformationCopy =
                                                        hyperlinkInformation.Clone();

                                                    hyperlinkInformationCopy.Page.Value = currentPage;

                                                    _hyperlinkCollection.Add(hyperlinkInformationCopy);
                                                }
                                            }

                                            // Needs both a first-page header and a first-page
                                            // footer; then a primary link reported on page 1 is
                                            // not kept, though the copies added above still are.
                                            if (activeContext.IsHeaderExist(WdHeaderFooterIndex.wdHeaderFooterFirstPage) &&
                                                activeContext.IsFooterExist(WdHeaderFooterIndex.wdHeaderFooterFirstPage) &&
                                                hyperlinkPage == 1)
                                            {
                                                add = true;
                                            }

                                            break;
                                        case WdHeaderFooterIndex.wdHeaderFooterEvenPages:
                                            // Example: a link reported on page 3 moves to 4, and
                                            // with the section ending on page 9 copies go on 6 and
                                            // 8.
                                            if (hyperlinkPage % 2 != 0)
                                            {
                                                hyperlinkPage++;
                                                hyperlinkInformation.Page.Value = hyperlinkPage;
                                            }

                                            for (int currentPage = hyperlinkPage + 2;
                                                 currentPage <= endHyperlinkPage;
                                                 currentPage += 2)
                                            {
                                                HyperlinkInformation hyperlinkInformationEven =
                                                    hyperlinkInformation.Clone();

                                                hyperlinkInformationEven.Page.Value = currentPage;

                                                _hyperlinkCollection.Add(hyperlinkInformationEven);
                                            }

                                            break;
                                        default:
                                            throw new ArgumentOutOfRangeException();
                                    }

                                    break;
                            }
                        }

                        if (!add)
                        {
                            _hyperlinkCollection.Add(hyperlinkInformation);
                        }
                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectHyperlinks, Hyperlink index: {0}, Exception: {1}", hyperlinkIndex, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress(hyperlinkIndex * 100 / hyperlinksCount);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.CollectHyperlinks, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Treats a range as empty when reading its page height raises COMException;
        /// AddPredefinedBookmarks uses this to skip the _top entry. Other exception types propagate
        /// to the caller.
        /// </summary>
        private bool IsRangeEmpty(Range range)
        {
            bool exceptionRaised = false;
            try
            {
                float pageHeight = range.PageSetup.PageHeight;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                exceptionRaised = true;
            }

            return exceptionRaised;
        }

        /// <summary>
        /// Maps the local name of each style whose outline level is not body text to that level as
        /// an int, from 1 for the top level through 9; the first of any repeated name wins. A style
        /// that throws while being read is traced and left out.
        /// </summary>
        private Dictionary<string, int> GetStylesDictionary()
        {
            Dictionary<string, int> styles = new Dictionary<string, int>();

            _progressForm.SetText(Strings.PPDlg_ConvertHeadings);
            _progressForm.BgWorker.ReportProgress(0);

            try
            {
                Styles wordTextStyles = _document.Styles;


                int activeStyle = 1;
                int activeStylesCount = wordTextStyles.Count;

                foreach (Style currStyle in wordTextStyles)
                {
                    try
                    {
                        if (currStyle.ParagraphFormat.OutlineLevel != WdOutlineLevel.wdOutlineLevelBodyText)
                        {
                            string styleText = currStyle.NameLocal;
                            int styleLevel = (int)currStyle.ParagraphFormat.OutlineLevel;

                            if (!styles.ContainsKey(styleText))
                            {
                                styles.Add(styleText, styleLevel);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.GetStylesDictionary, Style index: {0}, Exception: {1}", activeStyle, e.ToString());
                    }

                    // activeStyle counts every style, not only headings, so progress reaches 100
                    // at the last style.
                    _progressForm.BgWorker.ReportProgress(activeStyle++ * 100 / activeStylesCount);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.GetStylesDictionary, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);

            return styles;
        }

        /// <summary>
        /// Finds each paragraph in each heading style, from the highest outline level down, and
        /// records it as a BookmarkInformation with its text, page and position under its level.
        /// Find with empty text and a Style set matches text in that style, so the loop repeats
        /// Execute on the same Find until it fails, reading the selection after each hit.
        /// </summary>
        private void ConvertHeadings()
        {
            if (NeedToStop())
            {
                return;
            }

            try
            {
                Dictionary<string, int> styles = GetStylesDictionary();

                int stylesCount = styles.Count;
                Selection selection = _wordApplication.Selection;

                object selectionItem = WdGoToItem.wdGoToSection;
                object selectionDirection = WdGoToDirection.wdGoToAbsolute;

                int activeStyle = 1;
                int indexesLevelMapper = 1;

                _progressForm.BgWorker.ReportProgress(0);

                // Ordering by level makes levels enter _indexToLevelDictionary from the highest
                // down.
                foreach (KeyValuePair<string, int> currStyle in styles.OrderBy(style => style.Value))
                {
                    if (NeedToStop())
                    {
                        return;
                    }

                    _progressForm.SetText(Strings.PPDlg_ConvertHeading + " " + currStyle.Key);

                    try
                    {
                        // Moves the selection before each style so every style's search starts
                        // from the same place instead of where the previous search ended.
                        selection.GoTo(selectionItem, selectionDirection);

                        Find currFind = selection.Find;
                        currFind.Forward = true;
                        currFind.Text = "";

                        // A name with aliases such as "Heading 1,H1" is searched by its part
                        // before the first comma, "Heading 1".
                        if (currStyle.Key.Contains(","))
                        {
                            currFind.Style = currStyle.Key.Remove(currStyle.Key.IndexOf(",", 0));
                        }
                        else
                        {
                            currFind.Style = currStyle.Key;
                        }
                        bool resultCode = false;
                        Range previousRange = null;

                        do
                        {
                            if (_progressForm.BgWorker.CancellationPending)
                            {
                                // can't use NeedToStop() becouse of the internal cycle.
                                break;
                            }

                            try
                            {
                                resultCode = currFind.Execute();
                            }
                            catch (System.Runtime.InteropServices.COMException)
                            {
                                // continue in a do-while jumps to the while test, so a COM failure
                                // ends the loop unless the previous Execute had found a match, in
                                // which case Execute is tried again.
                                continue;
                            }

                            if (resultCode)
                            {
                                Range currentSelectionRange = selection.Range;

                                // Find can return the same range again; moving down one paragraph
                                // steps past it so the loop does not stay on one match.
                                if (null != previousRange && previousRange.Start == currentSelectionRange.Start && previousRange.End == currentSelectionRange.End)
                                {
                                    object Unit = WdUnits.wdParagraph;
                                    object Count = 1;
                                    object Extend = WdMovementType.wdMove;
                                    selection.MoveDown(Unit, Count, Extend);
                                }
                                else
                                {
                                    previousRange = currentSelectionRange;

                                    Paragraphs paragraphsOfCurrentRange = currentSelectionRange.Paragraphs;
                                    int paragraphsOfCurrentRangeCount = paragraphsOfCurrentRange.Count;
                                    // A single matched paragraph whose own outline level is body
                                    // text is left out, even though its style has a heading level.
                                    if (paragraphsOfCurrentRangeCount == 1)
                                    {
                                        Paragraph firstParagraph = paragraphsOfCurrentRange[1];
                                        WdOutlineLevel paragraphLevel = firstParagraph.OutlineLevel;

                                        if (paragraphLevel == WdOutlineLevel.wdOutlineLevelBodyText)
                                        {
                                            continue;
                                        }
                                    }

                                    ListFormat currentListFormat = currentSelectionRange.ListFormat;
                                    // The list number, such as "2.1", is put before the text,
                                    // giving "2.1 Scope".
                                    string activeBulletNumber = CleanString(currentListFormat.ListString);

                                    object currentPageNumber = currentSelectionRange.
                                            get_Information(WdInformation.wdActiveEndPageNumber);

                                    string currentHeadingText = CleanString(currentSelectionRange.Text);

                                    if (!string.IsNullOrEmpty(currentHeadingText))
                                    {
                                        if (!string.IsNullOrEmpty(activeBulletNumber))
                                        {
                                            currentHeadingText = activeBulletNumber + " " + currentHeadingText;
                                        }

                                        float headingTopBound = 0;
                                        float headingLeftBound = 0;
                                        bool validLeftBoundFound = false;

                                        // The first character that is not one of the control
                                        // characters below gives the heading's position; only when
                                        // every character is one of them is the whole range
                                        // measured.
                                        for (int charIndex = 1; (charIndex <= currentSelectionRange.Characters.Count) && !validLeftBoundFound; charIndex++)
                                        {
                                            Range activeCharacter = currentSelectionRange.Characters[charIndex];

                                            switch (activeCharacter.Text)
                                            {
                                                case "\a":
                                                case "\b":
                                                case "\f":
                                                case "\n":
                                                case "\r":
                                                case "\t":
                                                case "\v":
                                                    // This continue advances the for loop to the next
                                                    // character, since a switch does not take continue.
                                                    continue;
                                            }

                                            headingTopBound = Convert.ToSingle(activeCharacter.
                                                get_Information(WdInformation.wdVerticalPositionRelativeToPage));
                                            headingLeftBound = Convert.ToSingle(activeCharacter.
                                                get_Information(WdInformation.wdHorizontalPositionRelativeToPage));

                                            validLeftBoundFound = true;
                                        }

                                        if (!validLeftBoundFound)
                                        {
                                            headingTopBound = Convert.ToSingle(currentSelectionRange.
                                                get_Information(WdInformation.wdVerticalPositionRelativeToPage));
                                            headingLeftBound = Convert.ToSingle(currentSelectionRange.
                                                get_Information(WdInformation.wdHorizontalPositionRelativeToPage));
                                        }

                                        float pageHeight = PageHeight(currentSelectionRange);
                                        BookmarkInformation bookmarkInformation =
                                                new BookmarkInformation() { Level = currStyle.Value, Description = { Value = currentHeadingText } };

                                        bookmarkInformation.Destination.Page.Value = currentPageNumber;
                                        // Top is flipped against the page height, as for every
                                        // destination.
                                        bookmarkInformation.Destination.Top.Value = pageHeight - headingTopBound;
                                        bookmarkInformation.Destination.Left.Value = headingLeftBound;

                                        // The first time a level is seen, it gets the next order
                                        // number; styles are searched by level, so
                                        // _indexToLevelDictionary maps 1, 2, 3 onward to levels
                                        // from the highest down.
                                        if (!_fullBookmarkDictionary.ContainsKey(bookmarkInformation.Level))
                                        {
                                            // An index already taken keeps its level; the counter
                                            // moves only when a new index is added.
                                            if (!_indexToLevelDictionary.ContainsKey(indexesLevelMapper))
                                            {
                                                _indexToLevelDictionary.Add(indexesLevelMapper, bookmarkInformation.Level);
                                                ++indexesLevelMapper;
                                            }

                                            _fullBookmarkDictionary.Add(bookmarkInformation.Level, new List<BookmarkInformation>(){bookmarkInformation});
                                        }
                                        else
                                        {
                                            _fullBookmarkDictionary[bookmarkInformation.Level].Add(bookmarkInformation);
                                        }
                                    }
                                }
                            }
                        } while (resultCode);
                    }
                    catch (Exception e)
                    {
                        Tracer.Instance.TraceWL3("DocumentHandler.CollectWordBookmarks, Styles type index: {0}, Exception: {1}", activeStyle, e.ToString());
                    }

                    _progressForm.BgWorker.ReportProgress(activeStyle++ * 100 / stylesCount);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.ConvertHeadings, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Links adjacent order indices pairwise from the last index down to 1, each round sorting
        /// the child and parent lists and letting FindRelations attach children. Example with three
        /// levels: pairs 3 to 2, then 2 to 1, reporting 33 and 66; the list at index 1 then becomes
        /// the top level. With one level the loop is skipped and that list is the top level.
        /// </summary>
        private void BookmarkRelationsProcessing()
        {
            _progressForm.SetText(Strings.PPDlg_BookmarkRelationsProcessing);
            _progressForm.BgWorker.ReportProgress(0);

            try
            {
                int bookmarkDictionaryCount = _fullBookmarkDictionary.Count;

                if (bookmarkDictionaryCount > 0)
                {
                    bool isLastStep = bookmarkDictionaryCount == 1;
                    int iterationIndex = bookmarkDictionaryCount;
                    while (!isLastStep)
                    {
                        int childIndex = _indexToLevelDictionary[iterationIndex];
                        var childLevelItems = _fullBookmarkDictionary[childIndex];
                        // Sorting uses BookmarkInformation's own ordering; the parent list is
                        // sorted again when it becomes the child list in the next round.
                        childLevelItems.Sort();
                        --iterationIndex;

                        int parentIndex = _indexToLevelDictionary[iterationIndex];
                        var parentLevelItems = _fullBookmarkDictionary[parentIndex];
                        parentLevelItems.Sort();

                        FindRelations(parentLevelItems, childLevelItems);

                        isLastStep = iterationIndex == 1;

                        _progressForm.BgWorker.ReportProgress(
                            (bookmarkDictionaryCount - iterationIndex) * 100 / bookmarkDictionaryCount);
                    }

                    // After the loop iterationIndex is 1, so this is the list of the first level
                    // found.
                    _fullBookmarkDictionary[_indexToLevelDictionary[iterationIndex]].Sort();
                    SetHighBookmarkLevel(_fullBookmarkDictionary[_indexToLevelDictionary[iterationIndex]]);
                }
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceWL3("DocumentHandler.BookmarkRelationsProcessing, Exception: {0}", e.ToString());
            }

            _progressForm.BgWorker.ReportProgress(100);
        }

        /// <summary>
        /// Attaches each child without a parent to a parent of a higher level lying before it: on
        /// an earlier page, or on the same page with a larger Top, which is higher up since Top
        /// counts from the page bottom. Parents are tried from the end of the list and HasParent
        /// stops later tries, so a child takes the first qualifying parent counted from the end.
        /// Page and Top are truncated to int before comparing.
        /// </summary>
        private void FindRelations(List<BookmarkInformation> parentLevelItems,
                                   List<BookmarkInformation> childLevelItems)
        {
            int parentItemsCount = parentLevelItems.Count;
            
            for (int i = parentItemsCount - 1; i >= 0; --i)
            {
                BookmarkInformation parentBookmarkInformation = parentLevelItems[i];
                int parentLevel = parentBookmarkInformation.Level;
                int parentPage = Convert.ToInt32(parentBookmarkInformation.Destination.Page.Value);
                int parentTop = Convert.ToInt32(parentBookmarkInformation.Destination.Top.Value);

                int childItemsCount = childLevelItems.Count;

                for (int j = childItemsCount - 1; j >= 0; --j)
                {
                    BookmarkInformation childBookmarkInformation = childLevelItems[j];

                    if (childBookmarkInformation.HasParent())
                    {
                        continue;
                    }

                    int childLevel = childBookmarkInformation.Level;

                    // A child is attached to a parent of a higher level, also when the levels
                    // between them are not used.
                    if (parentLevel >= childLevel)
                    {
                        continue;
                    }

                    int childPage = Convert.ToInt32(childBookmarkInformation.Destination.Page.Value);
                    int childTop = Convert.ToInt32(childBookmarkInformation.Destination.Top.Value);

                    // Example: a parent on page 2 at Top 700 takes a child at Top 500 on page 2,
                    // but not one at Top 750.
                    if (parentPage == childPage)
                    {
                        if (parentTop > childTop)
                        {
                            childBookmarkInformation.SetParent(parentBookmarkInformation);
                            parentBookmarkInformation.AddChild(childBookmarkInformation);
                        }
                    }
                    else if (parentPage < childPage)
                    {
                        childBookmarkInformation.SetParent(parentBookmarkInformation);
                        parentBookmarkInformation.AddChild(childBookmarkInformation);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the list reference itself as the tree root that WriteData writes.
        /// </summary>
        private void SetHighBookmarkLevel(List<BookmarkInformation> bookmarkInformations)
        {
            _topLevelBookmarkInformations = bookmarkInformations;
        }

        /// <summary>
        /// Remove unprintable charachers from the string.
        /// </summary>
        private string CleanString(string text)
        {
            // After Word's own CleanString, every character with code 31 or lower is dropped and
            // the ends are trimmed. Example: "Intro\r" becomes "Intro".
            string destText = _wordApplication.CleanString(text);

            StringBuilder destinationText = new StringBuilder();
        
            foreach (char c in destText.ToCharArray())
            {
                if (c > 31)
                {
                    destinationText.Append(c);
                }
            }

            destText = destinationText.ToString().Trim();

            return destText;
        }

        /// <summary>
        /// Turns a TC field into a heading entry: the token after TC becomes the description and
        /// the token after \l the level, defaulting to 1. Example: code " TC "Intro" \l 2 " gives
        /// tokens TC, "Intro", \l and 2, so level 2 and, once quotes are trimmed, name Intro. The
        /// entry is stored like one from ConvertHeadings, but new levels are numbered with
        /// _marksTocIndex.
        /// </summary>
        private void FieldAsBookmark(Field field)
        {
            Range fieldCodeRange = field.Code;
            string fieldCode = fieldCodeRange.Text;

            if (string.IsNullOrEmpty(fieldCode) || !fieldCode.Contains("TC"))
            {
                return;
            }

            // Tokens are words, backslash switches made of f, l or n, and double-quoted runs of
            // word characters and spaces; a quoted name with other characters is not one token, so
            // the token after TC is then only its first word.
            Regex regex = new Regex(@"\w+|\\[fln]+|""[\w\s]*""");

            MatchCollection matches = regex.Matches(fieldCode);

            if (matches.Count < 0)
            {
                return;
            }

            // "1" - default value.
            string level = "\"1\"";

            string bookmarkName = string.Empty;

            for (int i = 0; i < matches.Count; i++)
            {
                string currentValue = matches[i].Value;

                if (currentValue.Equals("TC"))
                {
                    // If TC or \l is the last token, matches[i] throws
                    // ArgumentOutOfRangeException, which the per-field catch in
                    // CollectReferenceFields traces.
                    i++;
                    bookmarkName = matches[i].ToString();
                    continue;
                }

                if (currentValue.Equals("\\l"))
                {
                    i++;
                    level = matches[i].ToString();
                }
            }

            level = level.Trim(new[] { '"' });
            bookmarkName = bookmarkName.Trim(new[] { '"' });


            // A TC with no name token adds nothing.
            if (string.IsNullOrEmpty(bookmarkName))
            {
                return;
            }

            object currentPageNumber = fieldCodeRange.
                            get_Information(WdInformation.wdActiveEndPageNumber);

            // Page, height and position are all read from the field code's range.
            float pageHeight = PageHeight(fieldCodeRange);

            object headingLeftBoundOf = fieldCodeRange.get_Information(
                WdInformation.wdHorizontalPositionRelativeToPage);

            object headingTopBoundOf = fieldCodeRange.get_Information(
                WdInformation.wdVerticalPositionRelativeToPage);

            // A level token that is not a whole number makes Convert.ToInt32 throw
            // FormatException, traced by the caller's per-field catch.
            BookmarkInformation bookmarkInformation =
                    new BookmarkInformation() 
                        { 
                            Level = Convert.ToInt32(level),
                            Description = { Value = bookmarkName}
                        };

            bookmarkInformation.Destination.Page.Value = currentPageNumber;
            bookmarkInformation.Destination.Top.Value = pageHeight - Convert.ToSingle(headingTopBoundOf);
            bookmarkInformation.Destination.Left.Value = headingLeftBoundOf;

            if (!_fullBookmarkDictionary.ContainsKey(bookmarkInformation.Level))
            {
                // When _marksTocIndex is already taken, for instance by a heading level, the level
                // still enters _fullBookmarkDictionary but gets no order index, and the counter is
                // not advanced.
                if (!_indexToLevelDictionary.ContainsKey(_marksTocIndex))
                {
                    _indexToLevelDictionary.Add(_marksTocIndex, bookmarkInformation.Level);
                    ++_marksTocIndex;
                }

                _fullBookmarkDictionary.Add(bookmarkInformation.Level, new List<BookmarkInformation>() { bookmarkInformation });
            }
            else
            {
                _fullBookmarkDictionary[bookmarkInformation.Level].Add(bookmarkInformation);
            }
        }
    }
}
