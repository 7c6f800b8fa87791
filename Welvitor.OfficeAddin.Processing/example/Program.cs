using System;
using System.Windows.Forms;

namespace Welvitor.OfficeAddin.Processing.Example {
    /// <summary>
    /// Does Word's part for the add-in: starts Word, opens the document and runs the extraction
    /// into the XML file. Arguments: document, XML file.
    /// </summary>
    public static class Program {
        [STAThread]
        public static void Main(string[] args) {
            var word = new NetOffice.WordApi.Application();
            word.Documents.Open(args[0]);

            DialogResult result = new Process(word) { XmlPath = args[1] }.ExtractOnBackground();
            Console.WriteLine("DialogResult: {0}", result);
            Console.WriteLine("XML: {0}", args[1]);
        }
    }
}
