// Stand-in for Word as NetOffice shows it: NetOffice's type and member names for the part of
// Word's object model that the add-in calls, answered from the opened document (Story.cs). Word
// itself is not here; collections are indexed from 1 as in Word.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using NetOffice.OfficeApi.Enums;
using NetOffice.WordApi.Enums;

namespace NetOffice.WordApi
{
    /// <summary>
    /// A read-only collection indexed from 1; asking past its end throws as Word does.
    /// </summary>
    public abstract class ItemList<T> : IEnumerable<T>
    {
        internal readonly List<T> Items;

        internal ItemList(IEnumerable<T> items)
        {
            Items = new List<T>(items);
        }

        public int Count { get { return Items.Count; } }

        internal T Item(int index)
        {
            if (index < 1 || index > Items.Count)
            {
                throw new COMException("The requested member of the collection does not exist.");
            }

            return Items[index - 1];
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Application
    {
        private readonly Documents _documents;

        public Application()
        {
            _documents = new Documents(this);
            Selection = new Selection(this);
            // A Word started through automation, as NetOffice's constructor does, starts hidden
            // until Visible is set; this stub starts visible.
            Visible = true;
            ScreenUpdating = true;
        }

        public Documents Documents { get { return _documents; } }

        public Document ActiveDocument { get; internal set; }

        public Selection Selection { get; private set; }

        public bool Visible { get; set; }

        public bool ScreenUpdating { get; set; }

        /// <summary>
        /// Word's cleaning: an end-of-cell mark becomes a tab, a non-breaking space a space, a
        /// non-breaking hyphen a hyphen; optional hyphens and other control characters go.
        /// </summary>
        public string CleanString(string @string)
        {
            StringBuilder clean = new StringBuilder();
            string text = @string.Replace("\r\a", "\t");
            foreach (char c in text)
            {
                if (c == '\u00A0')
                {
                    clean.Append(' ');
                }
                else if (c == '\u001E')
                {
                    clean.Append('-');
                }
                else if (c >= ' ' || c == '\t' || c == '\r' || c == '\n')
                {
                    clean.Append(c);
                }
            }

            return clean.ToString();
        }
    }

    public class Documents
    {
        private readonly Application _application;

        internal Documents(Application application)
        {
            _application = application;
        }

        public Document Open(object fileName)
        {
            Document document = new Document(_application);
            DocumentReader.Read(document, fileName.ToString());
            document.Repaginate();
            _application.ActiveDocument = document;
            _application.Selection.SetRange(document.Main, 0, 0);
            return document;
        }
    }

    public class Document
    {
        internal readonly Application Application;
        internal readonly Story Main;
        internal readonly List<Section> SectionList = new List<Section>();
        internal readonly List<Style> StyleList = new List<Style>();
        internal readonly List<Bookmark> BookmarkList = new List<Bookmark>();
        internal readonly List<Hyperlink> HyperlinkList = new List<Hyperlink>();
        internal readonly List<Field> FieldList = new List<Field>();
        internal readonly List<Footnote> FootnoteList = new List<Footnote>();
        internal readonly List<Endnote> EndnoteList = new List<Endnote>();
        internal readonly List<InlineShape> InlineShapeList = new List<InlineShape>();
        internal readonly List<Shape> ShapeList = new List<Shape>();
        internal readonly List<Story> CodeStories = new List<Story>();
        internal WdEndnoteLocation EndnoteLocation;
        private readonly Bookmarks _bookmarks;

        internal Document(Application application)
        {
            Application = application;
            Main = new Story(this, WdStoryType.wdMainTextStory, null, 0);
            StyleList.Add(new Style("Normal", WdOutlineLevel.wdOutlineLevelBodyText));
            for (int level = 1; level <= 9; level++)
            {
                StyleList.Add(new Style("Heading " + level, (WdOutlineLevel)level));
            }

            _bookmarks = new Bookmarks(this);
        }

        internal Style FindStyle(string name)
        {
            return StyleList.Find(style => style.NameLocal == name);
        }

        internal Section SectionAt(int position)
        {
            Section found = SectionList[0];
            foreach (Section section in SectionList)
            {
                if (section.Start <= position)
                {
                    found = section;
                }
            }

            return found;
        }

        internal Range MainRange { get { return new Range(Main, 0, Main.Length); } }

        public void Repaginate()
        {
            Layout.Run(this);
        }

        public void Select()
        {
            MainRange.Select();
        }

        public Sections Sections { get { return new Sections(SectionList); } }

        public PageSetup PageSetup { get { return SectionList[0].PageSetup; } }

        public Styles Styles { get { return new Styles(StyleList); } }

        public Bookmarks Bookmarks { get { return _bookmarks; } }

        public Hyperlinks Hyperlinks { get { return MainRange.Hyperlinks; } }

        /// <summary>
        /// This list also holds fields inside footnotes, endnotes and text boxes; Word's
        /// Document.Fields holds only the main text story's fields.
        /// </summary>
        public Fields Fields { get { return new Fields(FieldList); } }

        public Footnotes Footnotes { get { return new Footnotes(FootnoteList); } }

        public Endnotes Endnotes { get { return new Endnotes(EndnoteList, EndnoteLocation); } }

        public InlineShapes InlineShapes { get { return MainRange.InlineShapes; } }

        public Shapes Shapes { get { return new Shapes(ShapeList); } }

        public StoryRanges StoryRanges { get { return new StoryRanges(this); } }
    }

    public class Range
    {
        internal readonly Story Story;
        private int _start;
        private int _end;

        internal Range(Story story, int start, int end)
        {
            Story = story;
            _start = start;
            _end = end;
        }

        /// <summary>
        /// Moving the start past the end moves the end along, and the other way round.
        /// </summary>
        public int Start
        {
            get { return _start; }
            set { _start = value; if (_end < value) _end = value; }
        }

        public int End
        {
            get { return _end; }
            set { _end = value; if (_start > value) _start = value; }
        }

        public string Text { get { return Story.Text.Substring(_start, _end - _start); } }

        public Range Duplicate { get { return new Range(Story, _start, _end); } }

        /// <summary>
        /// The page of the range's end, or the position of its start from the page's top-left
        /// corner, in points.
        /// </summary>
        public object get_Information(WdInformation type)
        {
            switch (type)
            {
                case WdInformation.wdActiveEndPageNumber:
                    return Story.Locate(_end > _start ? _end - 1 : _end).Page;
                case WdInformation.wdHorizontalPositionRelativeToPage:
                    return Story.Locate(_start).X;
                case WdInformation.wdVerticalPositionRelativeToPage:
                    return Story.Locate(_start).Y;
                default:
                    throw new COMException("The information is not available.");
            }
        }

        public void Select()
        {
            Story.Document.Application.Selection.SetRange(Story, _start, _end);
        }

        public PageSetup PageSetup { get { return Story.SectionAt(_start).PageSetup; } }

        public Sections Sections
        {
            get
            {
                int last = Math.Max(_start, _end - 1);
                return new Sections(Story.Document.SectionList.FindAll(section =>
                    section == Story.SectionAt(_start) || section == Story.SectionAt(last) ||
                    (Story.Parent == null && section.Start >= _start && section.Start <= last)));
            }
        }

        public Frames Frames { get { return new Frames(); } }

        public Font Font
        {
            get
            {
                if (_end <= _start)
                {
                    return new Font(Story.Sizes[Math.Min(_start, Story.Length - 1)]);
                }

                float size = Story.Sizes[_start];
                for (int i = _start; i < _end; i++)
                {
                    if (Story.Sizes[i] != size)
                    {
                        return new Font((float)WdConstants.wdUndefined);
                    }
                }

                return new Font(size);
            }
        }

        public Paragraphs Paragraphs
        {
            get
            {
                return new Paragraphs(Story.Paragraphs.FindAll(paragraph =>
                    paragraph.End > _start && (paragraph.Start < _end || paragraph.Start == _start)));
            }
        }

        public ListFormat ListFormat
        {
            get
            {
                Paragraph paragraph = Story.ParagraphAt(_start);
                return new ListFormat(paragraph == null ? string.Empty : paragraph.ListString);
            }
        }

        public Characters Characters
        {
            get
            {
                List<Range> characters = new List<Range>();
                for (int i = _start; i < _end; i++)
                {
                    characters.Add(new Range(Story, i, i + 1));
                }

                return new Characters(characters);
            }
        }

        /// <summary>
        /// A word is a run of letters or digits, or one other character, with the spaces after it.
        /// </summary>
        public Words Words
        {
            get
            {
                List<Range> words = new List<Range>();
                string text = Story.Text;
                int i = _start;
                while (i < _end)
                {
                    int wordStart = i;
                    if (char.IsLetterOrDigit(text[i]))
                    {
                        while (i < _end && char.IsLetterOrDigit(text[i])) i++;
                    }
                    else
                    {
                        i++;
                    }

                    while (i < _end && text[i] == ' ') i++;
                    words.Add(new Range(Story, wordStart, i));
                }

                return new Words(words);
            }
        }

        public Hyperlinks Hyperlinks
        {
            get { return new Hyperlinks(Story.Document.HyperlinkList.FindAll(link => Contains(link.Range))); }
        }

        public InlineShapes InlineShapes
        {
            get { return new InlineShapes(Story.Document.InlineShapeList.FindAll(shape => Contains(shape.Range))); }
        }

        internal bool Contains(Range range)
        {
            return range.Story == Story && range.Start >= _start && range.End <= _end;
        }
    }

    public class Selection
    {
        private readonly Application _application;
        private Story _story;
        private int _start;
        private int _end;
        private readonly Find _find;

        internal Selection(Application application)
        {
            _application = application;
            _find = new Find(this);
        }

        internal void SetRange(Story story, int start, int end)
        {
            _story = story;
            _start = start;
            _end = end;
        }

        internal Story Story { get { return _story; } }

        internal int EndPosition { get { return _end; } }

        public Range Range { get { return new Range(_story, _start, _end); } }

        public Find Find { get { return _find; } }

        /// <summary>
        /// Goes to the start of the first section of the active document.
        /// </summary>
        public Range GoTo(object what, object which)
        {
            // Both arguments are ignored and no count is taken, so every call lands on the first
            // section; Word's GoTo follows the item, direction and count it is given.
            Document document = _application.ActiveDocument;
            SetRange(document.Main, document.SectionList[0].Start, document.SectionList[0].Start);
            return Range;
        }

        /// <summary>
        /// Moves the insertion point to the start of the paragraph count paragraphs further down.
        /// </summary>
        public int MoveDown(object unit, object count, object extend)
        {
            // Unit and extend are ignored: the move is always by paragraph and always collapses
            // the selection to a point, whereas Word also moves by lines or screens and extends
            // the selection for wdExtend.
            int moved = 0;
            int position = _end;
            for (int i = 0; i < Convert.ToInt32(count); i++)
            {
                Paragraph paragraph = _story.ParagraphAt(position);
                if (paragraph == null || paragraph.End >= _story.Length)
                {
                    break;
                }

                position = paragraph.End;
                moved++;
            }

            SetRange(_story, position, position);
            return moved;
        }
    }

    /// <summary>
    /// Finds, from the selection on, the next paragraph of Style (or the next Text in a paragraph
    /// of that style) and selects it.
    /// </summary>
    public class Find
    {
        private readonly Selection _selection;

        internal Find(Selection selection)
        {
            _selection = selection;
            Text = string.Empty;
        }

        public bool Forward { get; set; }

        public string Text { get; set; }

        public object Style { get; set; }

        /// <summary>
        /// Forward is never read, so the search only runs forward, and there is no Wrap setting;
        /// Text is matched case-sensitively within one paragraph, while Word's Find ignores case by
        /// default and can run backward.
        /// </summary>
        public bool Execute()
        {
            Story story = _selection.Story;
            int from = _selection.EndPosition;
            // A WdBuiltinStyle value given as Style becomes its enum name, such as
            // wdStyleHeading1, which no paragraph's style name equals; Word maps such a value to
            // its built-in style.
            string styleName = Style == null ? null : (Style is Style ? ((Style)Style).NameLocal : Style.ToString());

            foreach (Paragraph paragraph in story.Paragraphs)
            {
                if (paragraph.End <= from || (styleName != null && paragraph.StyleName != styleName))
                {
                    continue;
                }

                int searchFrom = Math.Max(from, paragraph.Start);
                if (string.IsNullOrEmpty(Text))
                {
                    if (paragraph.Start < from)
                    {
                        continue;
                    }

                    _selection.SetRange(story, paragraph.Start, paragraph.End);
                    return true;
                }

                int found = story.Text.IndexOf(Text, searchFrom, paragraph.End - searchFrom, StringComparison.Ordinal);
                if (found >= 0)
                {
                    _selection.SetRange(story, found, found + Text.Length);
                    return true;
                }
            }

            return false;
        }
    }

    public class Font
    {
        internal Font(float size)
        {
            Size = size;
        }

        public float Size { get; private set; }
    }

    public class ListFormat
    {
        internal ListFormat(string listString)
        {
            ListString = listString;
        }

        public string ListString { get; private set; }
    }

    public class Paragraph
    {
        internal readonly Story Story;
        internal readonly int Start;
        internal int End;
        internal string StyleName;
        internal string ListString;
        internal float Exact;

        internal Paragraph(Story story, int start)
        {
            Story = story;
            Start = start;
        }

        public WdOutlineLevel OutlineLevel
        {
            get { return Story.Document.FindStyle(StyleName).ParagraphFormat.OutlineLevel; }
        }

        public WdLineSpacing LineSpacingRule
        {
            // Only single and exactly are reported; Word also has at-least, 1.5 lines, double and
            // multiple spacing, which this stub's paragraphs cannot hold.
            get { return Exact > 0 ? WdLineSpacing.wdLineSpaceExactly : WdLineSpacing.wdLineSpaceSingle; }
        }

        /// <summary>
        /// The exact spacing, or for single spacing the line height of the paragraph's first
        /// character.
        /// </summary>
        public float LineSpacing
        {
            get { return Exact > 0 ? Exact : Story.Height(Start); }
        }
    }

    public class Paragraphs : ItemList<Paragraph>
    {
        internal Paragraphs(IEnumerable<Paragraph> items) : base(items) { }

        public Paragraph this[int index] { get { return Item(index); } }
    }

    public class Words : ItemList<Range>
    {
        internal Words(IEnumerable<Range> items) : base(items) { }

        public Range this[int index] { get { return Item(index); } }
    }

    public class Characters : ItemList<Range>
    {
        internal Characters(IEnumerable<Range> items) : base(items) { }

        public Range this[int index] { get { return Item(index); } }
    }

    public class Section
    {
        internal readonly Document Document;
        internal readonly int Start;
        internal int End;
        internal readonly float PageHeight;
        internal readonly float PageWidth;

        internal Section(Document document, int start, float pageHeight, float pageWidth)
        {
            Document = document;
            Start = start;
            PageHeight = pageHeight;
            PageWidth = pageWidth;
        }

        public Range Range { get { return new Range(Document.Main, Start, End); } }

        public PageSetup PageSetup { get { return new PageSetup(PageHeight); } }

        public HeadersFooters Headers { get { return new HeadersFooters(); } }

        public HeadersFooters Footers { get { return new HeadersFooters(); } }
    }

    public class Sections : ItemList<Section>
    {
        internal Sections(IEnumerable<Section> items) : base(items) { }

        public Section this[int index] { get { return Item(index); } }

        public Section Last { get { return Item(Count); } }
    }

    public class PageSetup
    {
        internal PageSetup(float pageHeight)
        {
            PageHeight = pageHeight;
        }

        public float PageHeight { get; private set; }
    }

    /// <summary>
    /// The stand-in's documents hold no frames.
    /// </summary>
    public class Frames
    {
        public int Count { get { return 0; } }
    }

    /// <summary>
    /// The stand-in's documents hold no headers or footers, so none exists.
    /// </summary>
    public class HeadersFooters
    {
        public HeaderFooter this[WdHeaderFooterIndex index] { get { return new HeaderFooter(); } }
    }

    public class HeaderFooter
    {
        /// <summary>
        /// False even for the primary header and footer, which Word has in every section; the Range
        /// below then throws where Word would return the header's text.
        /// </summary>
        public bool Exists { get { return false; } }

        public Range Range { get { throw new COMException("The header or footer does not exist."); } }
    }

    public class StoryRanges
    {
        private readonly Document _document;

        internal StoryRanges(Document document)
        {
            _document = document;
        }

        /// <summary>
        /// A story that the document lacks throws, as in Word.
        /// </summary>
        public Range this[WdStoryType index]
        {
            get
            {
                Story story = null;
                // Each note and text box is its own story here, so these ranges cover only the
                // first one; in Word a single footnotes story holds all footnote text, and
                // likewise for endnotes.
                if (index == WdStoryType.wdMainTextStory)
                    story = _document.Main;
                else if (index == WdStoryType.wdFootnotesStory && _document.FootnoteList.Count > 0)
                    story = _document.FootnoteList[0].Range.Story;
                else if (index == WdStoryType.wdEndnotesStory && _document.EndnoteList.Count > 0)
                    story = _document.EndnoteList[0].Range.Story;
                else if (index == WdStoryType.wdTextFrameStory && _document.ShapeList.Count > 0)
                    story = _document.ShapeList[0].TextFrame.TextRange.Story;

                if (story == null)
                {
                    throw new COMException("The requested member of the collection does not exist.");
                }

                return new Range(story, 0, story.Length);
            }
        }
    }

    public class Bookmark
    {
        private readonly Range _range;

        internal Bookmark(Range range, string name)
        {
            _range = range;
            Name = name;
        }

        public string Name { get; private set; }

        public Range Range { get { return _range.Duplicate; } }

        public WdStoryType StoryType { get { return _range.Story.Type; } }
    }

    /// <summary>
    /// Hidden bookmarks (their names start with an underscore) count only with ShowHidden.
    /// </summary>
    public class Bookmarks
    {
        private readonly Document _document;

        internal Bookmarks(Document document)
        {
            _document = document;
        }

        public bool ShowHidden { get; set; }

        private List<Bookmark> Visible
        {
            get { return _document.BookmarkList.FindAll(bookmark => ShowHidden || !bookmark.Name.StartsWith("_")); }
        }

        public int Count { get { return Visible.Count; } }

        public Bookmark this[object index]
        {
            get
            {
                List<Bookmark> visible = Visible;
                Bookmark found = index is string
                    ? visible.Find(bookmark => bookmark.Name == (string)index)
                    : (Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= visible.Count ? visible[Convert.ToInt32(index) - 1] : null);
                if (found == null)
                {
                    throw new COMException("The requested member of the collection does not exist.");
                }

                return found;
            }
        }
    }

    public class Hyperlink
    {
        private readonly Range _range;

        internal Hyperlink(Range range, MsoHyperlinkType type, string address, string subAddress, string screenTip)
        {
            _range = range;
            Type = type;
            Address = address;
            SubAddress = subAddress;
            ScreenTip = screenTip;
        }

        public MsoHyperlinkType Type { get; private set; }

        public string Address { get; private set; }

        public string SubAddress { get; private set; }

        public string ScreenTip { get; private set; }

        public Range Range { get { return _range.Duplicate; } }

        /// <summary>
        /// Only a link on a floating shape has one; the stand-in's links are on text and pictures.
        /// </summary>
        public Shape Shape { get { return null; } }
    }

    public class Hyperlinks : ItemList<Hyperlink>
    {
        internal Hyperlinks(IEnumerable<Hyperlink> items) : base(items) { }

        public Hyperlink this[object index] { get { return Item(Convert.ToInt32(index)); } }
    }

    /// <summary>
    /// A field's code and result; its type is told by the code's first word.
    /// </summary>
    public class Field
    {
        private readonly Range _code;
        private readonly Range _result;

        internal Field(Range code, Range result)
        {
            _code = code;
            _result = result;
        }

        public WdFieldType Type
        {
            get
            {
                string[] words = _code.Text.Trim().Split(' ');
                // Codes other than these three come back as wdFieldEmpty, where Word gives each
                // field's real type, such as wdFieldHyperlink for HYPERLINK.
                switch (words[0].ToUpperInvariant())
                {
                    case "REF": return WdFieldType.wdFieldRef;
                    case "PAGEREF": return WdFieldType.wdFieldPageRef;
                    case "TC": return WdFieldType.wdFieldTOCEntry;
                    default: return WdFieldType.wdFieldEmpty;
                }
            }
        }

        public Range Code { get { return _code.Duplicate; } }

        public Range Result { get { return _result.Duplicate; } }
    }

    public class Fields : ItemList<Field>
    {
        internal Fields(IEnumerable<Field> items) : base(items) { }

        public Field this[int index] { get { return Item(index); } }
    }

    /// <summary>
    /// A footnote or an endnote: its reference mark in the text and the note's own text.
    /// </summary>
    public abstract class NoteBase
    {
        private readonly Range _reference;
        private readonly Range _range;

        internal NoteBase(Range reference, Range range)
        {
            _reference = reference;
            _range = range;
        }

        public Range Reference { get { return _reference.Duplicate; } }

        /// <summary>
        /// Each note's text starts at 0 in a story of its own here; in Word all footnotes share one
        /// story, so a later note's Range.Start lies past the earlier notes' text.
        /// </summary>
        public Range Range { get { return _range.Duplicate; } }
    }

    public class Footnote : NoteBase
    {
        internal Footnote(Range reference, Range range) : base(reference, range) { }
    }

    public class Footnotes : ItemList<Footnote>
    {
        internal Footnotes(IEnumerable<Footnote> items) : base(items) { }

        public Footnote this[int index] { get { return Item(index); } }
    }

    public class Endnote : NoteBase
    {
        internal Endnote(Range reference, Range range) : base(reference, range) { }
    }

    public class Endnotes : ItemList<Endnote>
    {
        internal Endnotes(IEnumerable<Endnote> items, WdEndnoteLocation location) : base(items)
        {
            Location = location;
        }

        public WdEndnoteLocation Location { get; private set; }

        public Endnote this[int index] { get { return Item(index); } }
    }

    public class InlineShape
    {
        private readonly Range _range;

        internal InlineShape(Range range, float width, float height)
        {
            _range = range;
            Width = width;
            Height = height;
        }

        public Range Range { get { return _range.Duplicate; } }

        public float Width { get; private set; }

        public float Height { get; private set; }

        /// <summary>
        /// Null for a picture without a link.
        /// </summary>
        public Hyperlink Hyperlink { get; internal set; }
    }

    public class InlineShapes : ItemList<InlineShape>
    {
        internal InlineShapes(IEnumerable<InlineShape> items) : base(items) { }

        public InlineShape this[int index] { get { return Item(index); } }
    }

    /// <summary>
    /// A text box floating at Left and Top points from its anchor paragraph.
    /// </summary>
    public class Shape
    {
        private readonly Range _anchor;
        private readonly TextFrame _textFrame;

        internal Shape(Range anchor, Story story, float left, float top, float width, float height)
        {
            _anchor = anchor;
            _textFrame = new TextFrame(story);
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public MsoShapeType Type { get { return MsoShapeType.msoTextBox; } }

        public TextFrame TextFrame { get { return _textFrame; } }

        public Range Anchor { get { return _anchor.Duplicate; } }

        public float Left { get; private set; }

        public float Top { get; private set; }

        public float Width { get; private set; }

        public float Height { get; private set; }

        public void Select()
        {
            // Selects the anchor's text range; Word selects the shape itself, so afterwards Word's
            // selection holds a shape, not text.
            _anchor.Select();
        }
    }

    public class Shapes : ItemList<Shape>
    {
        internal Shapes(IEnumerable<Shape> items) : base(items) { }

        /// <summary>
        /// A shape name passed here fails in Convert.ToInt32, while Word's Shapes also takes a
        /// shape's name as index.
        /// </summary>
        public Shape this[object index] { get { return Item(Convert.ToInt32(index)); } }
    }

    public class TextFrame
    {
        private readonly Story _story;

        internal TextFrame(Story story)
        {
            _story = story;
        }

        public Range TextRange { get { return new Range(_story, 0, _story.Length); } }
    }

    public class Style
    {
        internal Style(string name, WdOutlineLevel outlineLevel)
        {
            NameLocal = name;
            ParagraphFormat = new ParagraphFormat(outlineLevel);
        }

        public string NameLocal { get; private set; }

        public ParagraphFormat ParagraphFormat { get; private set; }
    }

    public class ParagraphFormat
    {
        internal ParagraphFormat(WdOutlineLevel outlineLevel)
        {
            OutlineLevel = outlineLevel;
        }

        public WdOutlineLevel OutlineLevel { get; private set; }
    }

    public class Styles : ItemList<Style>
    {
        /// <summary>
        /// Only counting and enumerating are offered; Word's Styles also takes a style name or a
        /// WdBuiltinStyle value as index.
        /// </summary>
        internal Styles(IEnumerable<Style> items) : base(items) { }
    }
}
