using System;

/// <summary>
/// A caller of the binding: converts a Word document to PDF through Framework11 and prints each
/// progress step and the result. Arguments: source file, output PDF.
/// </summary>
class Program {
  class ConsoleProgress : IProgressCallback {
    public override bool Do(uint current, uint lower, uint upper) {
      Console.WriteLine("Progress: step {0} of {1}..{2}", current, lower, upper);
      return true;
    }

    public override bool UpdateUI() {
      return true;
    }
  }

  static int Main(string[] args) {
    using (IConverter converter = Framework11.CreateConverter(CPrintProviderType.MsWord))
    using (ConsoleProgress progress = new ConsoleProgress()) {
      IConverterSettings settings = converter.Settings();
      settings.SetSourceFileName(args[0]);
      settings.SetFileName(args[1]);
      settings.SetTitle("Sample title");
      settings.SetAuthor("Sample author");
      IMsWordConverterSettings wordSettings = SWIG_ConverterSettingsCaster.CastWord(settings);
      wordSettings.SetBookmarks(true);
      wordSettings.SetLinks(true);
      Console.WriteLine("Options saved: {0}", settings.SaveOptionsToFile(args[1] + ".options"));
      converter.CreatorSetProgressCallback(progress);
      TaskStatement result = converter.Print();
      Console.WriteLine("Result: {0}", result);
      return result == TaskStatement.Success ? 0 : 1;
    }
  }
}
