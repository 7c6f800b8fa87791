// Stand-in for Word as NetOffice shows it: the document model behind the API classes. A document
// is an XML file of the stand-in's own (see the README); it is read into stories of characters,
// and a simple layout of its own (1 inch margins, lines as high as 1.2 times their largest font,
// characters half their font size wide, wrapping, page and section breaks) places every character
// on a page.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using NetOffice.OfficeApi.Enums;
using NetOffice.WordApi.Enums;

namespace NetOffice.WordApi
{
    internal struct Location
    {
        public int Page;
        public float X;
        public float Y;
    }

    /// <summary>
    /// One story: its text, the font size of each character and where the layout put it. A story
    /// other than the main text hangs on a position of its parent, which gives its section.
    /// </summary>
    internal class Story
    {
        public const char ParagraphMark = '\r';
        public const char Break = '\f';
        public const char Picture = '\u0001';
        public const char NoteReference = '\u0002';

        public readonly Document Document;
        public readonly WdStoryType Type;
        public readonly Story Parent;
        public readonly int ParentPosition;
        public readonly List<Paragraph> Paragraphs = new List<Paragraph>();
        public readonly List<float> Sizes = new List<float>();
        public readonly Dictionary<int, float> PictureWidths = new Dictionary<int, float>();
        public readonly Dictionary<int, float> PictureHeights = new Dictionary<int, float>();
        public Location[] Locations;
        private readonly StringBuilder _text = new StringBuilder();

        public Story(Document document, WdStoryType type, Story parent, int parentPosition)
        {
            Document = document;
            Type = type;
            Parent = parent;
            ParentPosition = parentPosition;
        }

        public string Text { get { return _text.ToString(); } }

        public int Length { get { return _text.Length; } }

        public void Append(string text, float size)
        {
            _text.Append(text);
            for (int i = 0; i < text.Length; i++)
            {
                Sizes.Add(size);
            }
        }

        public Section SectionAt(int position)
        {
            return Parent != null ? Parent.SectionAt(ParentPosition) : Document.SectionAt(position);
        }

        /// <summary>
        /// The paragraph holding the position, found by halving (paragraphs are in story order).
        /// </summary>
        public Paragraph ParagraphAt(int position)
        {
            int low = 0;
            int high = Paragraphs.Count - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                Paragraph paragraph = Paragraphs[middle];
                if (position < paragraph.Start)
                {
                    high = middle - 1;
                }
                else if (position >= paragraph.End)
                {
                    low = middle + 1;
                }
                else
                {
                    return paragraph;
                }
            }

            return null;
        }

        public float Width(int position)
        {
            char c = _text[position];
            if (c == ParagraphMark || c == Break)
            {
                return 0;
            }

            return c == Picture ? PictureWidths[position] : Sizes[position] / 2;
        }

        public float Height(int position)
        {
            char c = _text[position];
            if (c == Picture)
            {
                return PictureHeights[position];
            }

            Paragraph paragraph = ParagraphAt(position);
            return paragraph != null && paragraph.Exact > 0 ? paragraph.Exact : Sizes[position] * 1.2f;
        }

        /// <summary>
        /// Where the character at the position stands; past the last one, the place right after it.
        /// </summary>
        public Location Locate(int position)
        {
            if (position < Length)
            {
                return Locations[position];
            }

            if (Length == 0)
            {
                return Parent != null ? Parent.Locate(ParentPosition) : new Location { Page = 1, X = Layout.Margin, Y = Layout.Margin };
            }

            Location last = Locations[Length - 1];
            last.X += Width(Length - 1);
            return last;
        }
    }

    /// <summary>
    /// Reads the stand-in's document format.
    /// </summary>
    internal static class DocumentReader
    {
        public static void Read(Document document, string path)
        {
            XmlDocument xml = new XmlDocument { PreserveWhitespace = true };
            xml.Load(path);
            XmlElement root = xml.DocumentElement;

            document.EndnoteLocation = root.GetAttribute("endnotes") == "section"
                ? WdEndnoteLocation.wdEndOfSection
                : WdEndnoteLocation.wdEndOfDocument;

            foreach (XmlElement style in root.SelectNodes("style"))
            {
                document.StyleList.Add(new Style(style.GetAttribute("name"), (WdOutlineLevel)int.Parse(style.GetAttribute("outline"))));
            }

            Story main = document.Main;
            foreach (XmlElement sectionElement in root.SelectNodes("section"))
            {
                if (document.SectionList.Count > 0)
                {
                    // The section break closes the section before.
                    document.SectionList[document.SectionList.Count - 1].End = main.Length;
                    main.Append(Story.Break.ToString(), 0);
                }

                Section section = new Section(document, main.Length,
                    Number(sectionElement, "height", 792), Number(sectionElement, "width", 612));
                document.SectionList.Add(section);

                foreach (XmlElement paragraph in sectionElement.SelectNodes("p"))
                {
                    AddParagraph(document, main, paragraph, Number(paragraph, "size", 11));
                }
            }

            document.SectionList[document.SectionList.Count - 1].End = main.Length;
        }

        private static float Number(XmlElement element, string name, float defaultValue)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        private static void AddParagraph(Document document, Story story, XmlElement element, float size)
        {
            string styleName = element.HasAttribute("style") ? element.GetAttribute("style") : "Normal";
            if (document.FindStyle(styleName) == null)
            {
                document.StyleList.Add(new Style(styleName, WdOutlineLevel.wdOutlineLevelBodyText));
            }

            Paragraph paragraph = new Paragraph(story, story.Length)
            {
                StyleName = styleName,
                ListString = element.GetAttribute("list"),
                Exact = Number(element, "exact", 0)
            };
            story.Paragraphs.Add(paragraph);

            AddContent(document, story, element, size, paragraph);
            story.Append(Story.ParagraphMark.ToString(), size);
            paragraph.End = story.Length;
        }

        private static void AddContent(Document document, Story story, XmlNode node, float size, Paragraph paragraph)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlText || child is XmlWhitespace || child is XmlSignificantWhitespace)
                {
                    story.Append(Regex.Replace(child.Value, @"\s+", " "), size);
                    continue;
                }

                XmlElement element = child as XmlElement;
                if (element == null)
                {
                    continue;
                }

                float elementSize = Number(element, "size", size);
                int start = story.Length;

                switch (element.Name)
                {
                    case "span":
                        AddContent(document, story, element, elementSize, paragraph);
                        break;
                    case "bookmark":
                        AddContent(document, story, element, elementSize, paragraph);
                        document.BookmarkList.Add(new Bookmark(new Range(story, start, story.Length), element.GetAttribute("name")));
                        break;
                    case "link":
                        AddContent(document, story, element, elementSize, paragraph);
                        document.HyperlinkList.Add(NewHyperlink(element, new Range(story, start, story.Length), MsoHyperlinkType.msoHyperlinkRange));
                        break;
                    case "field":
                        Story code = new Story(document, story.Type, story, start);
                        code.Append(element.GetAttribute("code"), elementSize);
                        document.CodeStories.Add(code);
                        AddContent(document, story, element, elementSize, paragraph);
                        document.FieldList.Add(new Field(new Range(code, 0, code.Length), new Range(story, start, story.Length)));
                        break;
                    case "footnote":
                    case "endnote":
                        bool footnote = element.Name == "footnote";
                        story.Append(Story.NoteReference.ToString(), elementSize);
                        Story note = new Story(document, footnote ? WdStoryType.wdFootnotesStory : WdStoryType.wdEndnotesStory, story, start);
                        AddParagraph(document, note, element, elementSize);
                        Range reference = new Range(story, start, start + 1);
                        if (footnote)
                        {
                            document.FootnoteList.Add(new Footnote(reference, new Range(note, 0, note.Length - 1)));
                        }
                        else
                        {
                            document.EndnoteList.Add(new Endnote(reference, new Range(note, 0, note.Length - 1)));
                        }
                        break;
                    case "picture":
                        story.Append(Story.Picture.ToString(), elementSize);
                        story.PictureWidths[start] = Number(element, "width", 72);
                        story.PictureHeights[start] = Number(element, "height", 72);
                        InlineShape picture = new InlineShape(new Range(story, start, start + 1), story.PictureWidths[start], story.PictureHeights[start]);
                        document.InlineShapeList.Add(picture);
                        if (element.HasAttribute("address") || element.HasAttribute("subaddress"))
                        {
                            picture.Hyperlink = NewHyperlink(element, picture.Range, MsoHyperlinkType.msoHyperlinkInlineShape);
                            document.HyperlinkList.Add(picture.Hyperlink);
                        }
                        break;
                    case "textbox":
                        Story box = new Story(document, WdStoryType.wdTextFrameStory, story, paragraph.Start);
                        document.ShapeList.Add(new Shape(new Range(story, paragraph.Start, paragraph.Start), box,
                            Number(element, "left", 0), Number(element, "top", 0), Number(element, "width", 144), Number(element, "height", 72)));
                        foreach (XmlElement boxParagraph in element.SelectNodes("p"))
                        {
                            AddParagraph(document, box, boxParagraph, Number(boxParagraph, "size", elementSize));
                        }
                        break;
                    case "pagebreak":
                        story.Append(Story.Break.ToString(), elementSize);
                        break;
                    default:
                        throw new XmlException("Unknown element <" + element.Name + ">.");
                }
            }
        }

        private static Hyperlink NewHyperlink(XmlElement element, Range range, MsoHyperlinkType type)
        {
            return new Hyperlink(range, type, element.GetAttribute("address"), element.GetAttribute("subaddress"), element.GetAttribute("tip"));
        }
    }

    /// <summary>
    /// The stand-in's layout. Each section's text runs from the top margin down its pages; the
    /// endnotes follow their section or the document, footnotes sit at the bottom of the page of
    /// their reference, and a text box's text starts at its anchor paragraph moved by its offsets.
    /// </summary>
    internal class Layout
    {
        public const float Margin = 72;

        private readonly Document _document;
        private int _page = 1;
        private float _y = Margin;
        private bool _freshPage = true;

        private Layout(Document document)
        {
            _document = document;
        }

        public static void Run(Document document)
        {
            Layout layout = new Layout(document);
            Story main = document.Main;
            main.Locations = new Location[main.Length];

            foreach (Section section in document.SectionList)
            {
                // Every section here begins on a new page; Word's section breaks can also be
                // continuous or start on the next even or odd page, which this layout does not
                // model.
                if (!layout._freshPage)
                {
                    layout.NewPage();
                }

                layout.Place(main, section.Start, section.End, section);
                if (document.EndnoteLocation == WdEndnoteLocation.wdEndOfSection)
                {
                    layout.PlaceEndnotes(section);
                }

                if (section.End < main.Length)
                {
                    // The section break stands after the section's text.
                    layout.Place(main, section.End, section.End + 1, section);
                }
            }

            if (document.EndnoteLocation == WdEndnoteLocation.wdEndOfDocument)
            {
                layout.PlaceEndnotes(null);
            }

            foreach (Story code in document.CodeStories)
            {
                code.Locations = new Location[code.Length];
                for (int i = 0; i < code.Length; i++)
                {
                    code.Locations[i] = main.Locate(code.ParentPosition);
                }
            }

            layout.PlaceFootnotes();
            layout.PlaceTextBoxes();
        }

        private void NewPage()
        {
            _page++;
            _y = Margin;
            _freshPage = true;
        }

        private void PlaceEndnotes(Section section)
        {
            foreach (Endnote endnote in _document.EndnoteList)
            {
                Story note = endnote.Range.Story;
                if (section == null || note.SectionAt(0) == section)
                {
                    note.Locations = new Location[note.Length];
                    Place(note, 0, note.Length, note.SectionAt(0));
                }
            }
        }

        /// <summary>
        /// Places the characters from start to end in the running flow of pages.
        /// </summary>
        private void Place(Story story, int start, int end, Section section)
        {
            foreach (int[] line in Lines(story, start, end, section.PageWidth - 2 * Margin))
            {
                float height = LineHeight(story, line[0], line[1]);
                // A line that does not fit goes alone to the next page, with no widow and orphan
                // control; Word's Normal style has that control on, so Word may move two lines
                // where this layout moves one.
                if (_y + height > section.PageHeight - Margin && !_freshPage)
                {
                    NewPage();
                }

                PlaceLine(story, line[0], line[1], _page, Margin, _y);
                _y += height;
                _freshPage = _freshPage && height == 0;

                if (story.Text[line[1] - 1] == Story.Break)
                {
                    NewPage();
                }
            }
        }

        /// <summary>
        /// Footnotes are placed after all body text and take no room from it, so their lines can
        /// overlap the page's body text, and all of a page's notes stack upward from the bottom
        /// margin even when taller than the page; Word shortens the body area for footnotes and
        /// carries overflowing notes onto the next page.
        /// </summary>
        private void PlaceFootnotes()
        {
            Dictionary<int, List<Story>> notesByPage = new Dictionary<int, List<Story>>();
            foreach (Footnote footnote in _document.FootnoteList)
            {
                int page = footnote.Reference.Story.Locate(footnote.Reference.Start).Page;
                if (!notesByPage.ContainsKey(page))
                {
                    notesByPage[page] = new List<Story>();
                }

                notesByPage[page].Add(footnote.Range.Story);
            }

            foreach (KeyValuePair<int, List<Story>> page in notesByPage)
            {
                float height = 0;
                foreach (Story note in page.Value)
                {
                    note.Locations = new Location[note.Length];
                    foreach (int[] line in Lines(note, 0, note.Length, note.SectionAt(0).PageWidth - 2 * Margin))
                    {
                        height += LineHeight(note, line[0], line[1]);
                    }
                }

                float y = page.Value[0].SectionAt(0).PageHeight - Margin - height;
                foreach (Story note in page.Value)
                {
                    foreach (int[] line in Lines(note, 0, note.Length, note.SectionAt(0).PageWidth - 2 * Margin))
                    {
                        PlaceLine(note, line[0], line[1], page.Key, Margin, y);
                        y += LineHeight(note, line[0], line[1]);
                    }
                }
            }
        }

        private void PlaceTextBoxes()
        {
            foreach (Shape shape in _document.ShapeList)
            {
                Story box = shape.TextFrame.TextRange.Story;
                Location anchor = shape.Anchor.Story.Locate(shape.Anchor.Start);
                box.Locations = new Location[box.Length];
                float y = anchor.Y + shape.Top;
                // Lines wrap at the full shape width and start at the shape's top with no inner
                // margins; Word's text boxes have inner margins by default, so their text sits
                // slightly inside the box.
                foreach (int[] line in Lines(box, 0, box.Length, shape.Width))
                {
                    PlaceLine(box, line[0], line[1], anchor.Page, anchor.X + shape.Left, y);
                    y += LineHeight(box, line[0], line[1]);
                }
            }
        }

        private static void PlaceLine(Story story, int start, int end, int page, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                story.Locations[i] = new Location { Page = page, X = x, Y = y };
                x += story.Width(i);
            }
        }

        private static float LineHeight(Story story, int start, int end)
        {
            float height = 0;
            for (int i = start; i < end; i++)
            {
                if (story.Text[i] != Story.Break && story.Height(i) > height)
                {
                    height = story.Height(i);
                }
            }

            return height;
        }

        /// <summary>
        /// Breaks the characters into lines no wider than the width; a paragraph mark or a break
        /// ends a line. Each line is its start and end.
        /// </summary>
        private static List<int[]> Lines(Story story, int start, int end, float width)
        {
            List<int[]> lines = new List<int[]>();
            string text = story.Text;
            int lineStart = start;
            float x = 0;

            for (int i = start; i < end; i++)
            {
                float w = story.Width(i);
                // The overflowing character starts the next line even in the middle of a word;
                // Word wraps at spaces and hyphens, so wrapped lines and their positions differ
                // from Word's.
                if (x + w > width && i > lineStart)
                {
                    lines.Add(new[] { lineStart, i });
                    lineStart = i;
                    x = 0;
                }

                x += w;
                if (text[i] == Story.ParagraphMark || text[i] == Story.Break)
                {
                    lines.Add(new[] { lineStart, i + 1 });
                    lineStart = i + 1;
                    x = 0;
                }
            }

            if (lineStart < end)
            {
                lines.Add(new[] { lineStart, end });
            }

            return lines;
        }
    }
}
