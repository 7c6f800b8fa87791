using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Welvitor.OfficeAddin.Processing;
using Welvitor.OfficeAddin.Processing.Containers;
using Xunit;
using WordApplication = NetOffice.WordApi.Application;

namespace Welvitor.Tests
{
    /// <summary>
    /// The add-in's extraction through Process.ExtractOnBackground, on documents of the stand-in
    /// Word that the tests write, read back from the XML that comes out. Pages are 792 points high
    /// with 72 point margins unless a section says otherwise.
    /// </summary>
    public class ProcessingTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "processing-" + Guid.NewGuid().ToString("N"));
        private readonly string _xmlPath;

        public ProcessingTests()
        {
            Directory.CreateDirectory(_folder);
            _xmlPath = Path.Combine(_folder, "out.xml");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private WordApplication OpenWord(string body, string documentAttributes = "")
        {
            string path = Path.Combine(_folder, "document.xml");
            File.WriteAllText(path, "<document " + documentAttributes + ">" + body + "</document>", Encoding.UTF8);
            WordApplication word = new WordApplication();
            word.Documents.Open(path);
            return word;
        }

        private XmlDocument Extract(WordApplication word, bool headings = true, bool activeElements = true)
        {
            Process process = new Process(word) { XmlPath = _xmlPath, ConvertHeadingsToBookmarks = headings, DetectActiveElements = activeElements };
            Assert.Equal(DialogResult.OK, process.ExtractOnBackground());
            XmlDocument xml = new XmlDocument();
            xml.Load(_xmlPath);
            return xml;
        }

        private static string Attribute(XmlNode node, string xPath, string name)
        {
            return node.SelectSingleNode(xPath).Attributes[name].Value;
        }

        [Fact]
        public void HeadingsBecomeANestedBookmarkTree()
        {
            WordApplication word = OpenWord(
                "<section><p style='Heading 1' list='1.' size='20'>Chapter</p><p>Text</p>" +
                "<p style='Heading 2'>Section</p><p style='Heading 3'>Detail</p><p>More<pagebreak/></p>" +
                "<p style='Heading 2'>Second section</p></section>");

            XmlDocument xml = Extract(word);

            XmlNode chapter = xml.SelectSingleNode("/Root/Bookmarks/Bookmark");
            Assert.Equal("1. Chapter", chapter.Attributes["Description"].Value);
            Assert.Equal(1, xml.SelectNodes("/Root/Bookmarks/Bookmark").Count);
            Assert.Equal("1", Attribute(chapter, "Destination", "Page"));
            Assert.Equal("720", Attribute(chapter, "Destination", "Top"));
            Assert.Equal("72", Attribute(chapter, "Destination", "Left"));
            Assert.Equal(new[] { "Section", "Second section" },
                chapter.SelectNodes("Bookmark").Cast<XmlNode>().Select(node => node.Attributes["Description"].Value));
            // Chapter 24 points high, a line of text 13.2: the section starts at 72 + 37.2 from the top.
            Assert.Equal("682.8", Attribute(chapter, "Bookmark[1]/Destination", "Top"));
            Assert.Equal("Detail", Attribute(chapter, "Bookmark[1]/Bookmark", "Description"));
            Assert.Equal("2", Attribute(chapter, "Bookmark[2]/Destination", "Page"));
            // The paragraph mark after the page break takes the first line of page 2.
            Assert.Equal("706.8", Attribute(chapter, "Bookmark[2]/Destination", "Top"));

            // A level-1 style that Word lists after Heading 3, and no level 2 between them.
            word = OpenWord("<style name='Part' outline='1'/><section><p style='Part'>Part</p><p style='Heading 3'>Deep</p></section>");
            xml = Extract(word);
            Assert.Equal("Part", Attribute(xml, "/Root/Bookmarks/Bookmark", "Description"));
            Assert.Equal("Deep", Attribute(xml, "/Root/Bookmarks/Bookmark/Bookmark", "Description"));
        }

        [Fact]
        public void HyperlinksAreGroupedByPage()
        {
            WordApplication word = OpenWord(
                "<section><p><bookmark name='Target'>Target</bookmark> <link address='https://example.org/' tip='Site'>site</link></p>" +
                "<p><link subaddress='Target' tip='Inside'>inside</link> <link subaddress='Gone' tip='Lost'>lost</link><pagebreak/></p>" +
                "<p><picture width='100' height='50' address='https://example.org/p' tip='Picture'/></p>" +
                "<p>Anchor<textbox left='200' top='10' width='100' height='40'><p><link subaddress='Target' tip='Box'>box</link></p></textbox></p>" +
                "</section>");

            XmlDocument xml = Extract(word, false, true);

            Assert.Empty(xml.SelectNodes("/Root/Bookmarks/*").Cast<XmlNode>());
            XmlNode site = xml.SelectSingleNode("/Root/Pages/Page[@Value='1']/Hyperlink[@Description='Site']");
            Assert.Equal("https://example.org/", Attribute(site, "Destination", "URL"));
            Assert.Equal("110.5", site.Attributes["Left"].Value);
            Assert.Equal("132.5", site.Attributes["Right"].Value);
            Assert.Equal("720", site.Attributes["Top"].Value);
            Assert.Equal("709", site.Attributes["Bottom"].Value);

            XmlNode inside = xml.SelectSingleNode("/Root/Pages/Page[@Value='1']/Hyperlink[@Description='Inside']");
            Assert.Equal("1", Attribute(inside, "Destination", "Page"));
            Assert.Equal("72", Attribute(inside, "Destination", "Left"));
            Assert.Equal("720", Attribute(inside, "Destination", "Top"));
            Assert.Equal("706.8", inside.Attributes["Top"].Value);
            Assert.Equal("0", Attribute(xml, "/Root/Pages/Page[@Value='1']/Hyperlink[@Description='Lost']/Destination", "Page"));

            XmlNode picture = xml.SelectSingleNode("/Root/Pages/Page[@Value='2']/Hyperlink[@Description='Picture']");
            Assert.Equal("https://example.org/p", Attribute(picture, "Destination", "URL"));
            Assert.Equal("706.8", picture.Attributes["Top"].Value);
            Assert.Equal("656.8", picture.Attributes["Bottom"].Value);
            Assert.Equal("172", picture.Attributes["Right"].Value);

            // The box stands 200 right of and 10 below its anchor paragraph, which starts at 72 + 13.2 + 50.
            XmlNode box = xml.SelectSingleNode("/Root/Pages/Page[@Value='2']/Hyperlink[@Description='Box']");
            Assert.Equal("272", box.Attributes["Left"].Value);
            Assert.Equal("646.8", box.Attributes["Top"].Value);
            Assert.Equal("1", Attribute(box, "Destination", "Page"));
            Assert.Equal(2, xml.SelectNodes("/Root/Pages/Page").Count);
        }

        [Fact]
        public void ACopiedLinkKeepsItsPageAndBookmarkTarget()
        {
            HyperlinkInformation link = new HyperlinkInformation
            {
                IsBookmarkTarget = true, Page = { Value = 2 }, Description = { Value = "" },
                Left = { Value = 0 }, Top = { Value = 0 }, Right = { Value = 0 }, Bottom = { Value = 0 },
                Destination = { Page = { Value = 3 }, Left = { Value = 0 }, Top = { Value = 0 } }
            };
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<Root><Pages/></Root>");

            link.Clone().AddToXml(xml, (XmlElement)xml.SelectSingleNode("/Root/Pages"));

            Assert.Equal("3", Attribute(xml, "/Root/Pages/Page[@Value='2']/Hyperlink/Destination", "Page"));
        }

        [Fact]
        public void ReferenceFieldsLinkToTheirBookmark()
        {
            WordApplication word = OpenWord(
                "<section><p>Intro<pagebreak/></p><p><bookmark name='_Ref42'>Figure 1</bookmark></p>" +
                "<p>See <field code=' REF _Ref42 \\h '>Figure 1</field> and <field code=' SEQ Figure '>2</field>.</p></section>");

            XmlDocument xml = Extract(word, false, true);

            XmlNodeList links = xml.SelectNodes("/Root/Pages/Page/Hyperlink");
            Assert.Equal(1, links.Count);
            Assert.Equal("Figure 1", links[0].Attributes["Description"].Value);
            Assert.Equal("2", links[0].ParentNode.Attributes["Value"].Value);
            Assert.Equal("2", Attribute(links[0], "Destination", "Page"));
            Assert.Equal("706.8", Attribute(links[0], "Destination", "Top"));
            Assert.Equal("94", links[0].Attributes["Left"].Value);

            // A text box read before the fields on a page of another height.
            word = OpenWord("<section><p>Anchor<textbox left='200' top='10' width='100' height='40'><p>Box</p></textbox></p></section>" +
                "<section height='600'><p><bookmark name='Mark'>Mark</bookmark> <field code=' REF Mark \\h '>Mark</field></p></section>");
            xml = Extract(word, false, true);
            Assert.Equal("528", Attribute(xml, "/Root/Pages/Page/Hyperlink", "Top"));
        }

        [Theory]
        [InlineData("section", "1")]
        [InlineData("document", "2")]
        public void NotesLinkTheirReferenceToTheNote(string endnoteLocation, string endnotePage)
        {
            WordApplication word = OpenWord(
                "<section><p>Foot<footnote>The footnote.</footnote> and end<endnote>The endnote.</endnote>.</p></section>" +
                "<section><p>Second section.</p></section>", "endnotes='" + endnoteLocation + "'");

            XmlDocument xml = Extract(word, false, true);

            XmlNodeList links = xml.SelectNodes("/Root/Pages/Page[@Value='1']/Hyperlink");
            Assert.Equal(2, links.Count);
            XmlNode endnote = links[0];
            XmlNode footnote = links[1];
            Assert.Equal("143.5", endnote.Attributes["Left"].Value);
            Assert.Equal(endnotePage, Attribute(endnote, "Destination", "Page"));
            Assert.Equal("706.8", Attribute(endnote, "Destination", "Top"));

            Assert.Equal("94", footnote.Attributes["Left"].Value);
            Assert.Equal("1", Attribute(footnote, "Destination", "Page"));
            Assert.Equal(85.2, double.Parse(Attribute(footnote, "Destination", "Top")), 3);
        }

        [Fact]
        public void OptionsDecideWhatIsExtracted()
        {
            WordApplication word = OpenWord("<section><p style='Heading 1'>Title</p><p><link address='https://example.org/'>site</link></p></section>");

            Process nothing = new Process(word) { XmlPath = _xmlPath, ConvertHeadingsToBookmarks = false, DetectActiveElements = false };
            Assert.Equal(DialogResult.OK, nothing.ExtractOnBackground());
            Assert.False(File.Exists(_xmlPath));

            XmlDocument xml = Extract(word, false, true);
            Assert.Empty(xml.SelectNodes("/Root/Bookmarks/*").Cast<XmlNode>());
            Assert.Equal(1, xml.SelectNodes("/Root/Pages/Page/Hyperlink").Count);
        }

        [Fact]
        public void TheDialogButtonCancelsTheRun()
        {
            StringBuilder body = new StringBuilder("<section>");
            for (int i = 0; i < 1500; i++)
            {
                body.Append("<p style='Heading 2'>Heading ").Append(i).Append("</p><p><link address='https://example.org/").Append(i).Append("'>link</link></p>");
            }

            WordApplication word = OpenWord(body.Append("</section>").ToString());
            string cancelText = null;
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (form == null || !form.Visible)
                {
                    return;
                }

                Button button = (Button)form.Controls["button1"];
                if (button.Text == "Cancel" && form.Controls["label1"].Text != "Preparing...")
                {
                    button.PerformClick();
                }
                else if (button.Text == "Close")
                {
                    timer.Stop();
                    cancelText = form.Controls["label1"].Text;
                    button.PerformClick();
                }
            };
            timer.Start();

            Process process = new Process(word) { XmlPath = _xmlPath };
            Assert.Equal(DialogResult.Cancel, process.ExtractOnBackground());
            Assert.Equal("The extraction was canceled.", cancelText);
            Assert.False(File.Exists(_xmlPath));
        }

        [Fact]
        public void WordIsLeftAsItWas()
        {
            WordApplication word = OpenWord("<section><p>Text <bookmark name='Here'>here</bookmark></p><p style='Heading 1'>Title</p></section>");
            word.Visible = false;
            word.ActiveDocument.Bookmarks["Here"].Range.Select();

            Extract(word);

            Assert.False(word.Visible);
            Assert.True(word.ScreenUpdating);
            Assert.Equal(5, word.Selection.Range.Start);
            Assert.Equal(9, word.Selection.Range.End);
        }
    }
}
