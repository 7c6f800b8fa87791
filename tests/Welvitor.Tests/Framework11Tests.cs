/*
 * Tests drive the Framework11 converter API the way a caller would: they create converters by
 * provider type, fill in and persist settings, cast the settings to provider-specific interfaces,
 * run Print with a progress callback, and check error and cancel results. xUnit builds a new
 * instance for each test, so each test gets its own temp folder, created in the constructor and
 * deleted in Dispose. The assembly attribute turns off parallel runs, so the tests run one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welvitor.Tests
{
    /// <summary>
    /// The Framework11 binding as a caller uses it: factory, settings, casts and conversion.
    /// </summary>
    public class Framework11Tests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, which gives each test instance
        /// a separate directory under the temp path.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "framework11-" + Guid.NewGuid().ToString("N"));

        public Framework11Tests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete removes everything a test wrote, including options files and
            // generated PDFs.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Records each Do call as "current/lower/upper". Do returns true for every current below
        /// CancelAt, and the default of uint.MaxValue lets a normal conversion run to the end.
        /// </summary>
        private class RecordingProgress : IProgressCallback
        {
            public readonly List<string> Steps = new List<string>();
            public uint CancelAt = uint.MaxValue;

            public override bool Do(uint current, uint lower, uint upper)
            {
                Steps.Add(current + "/" + lower + "/" + upper);
                // With CancelAt = 1, the call with current 0 returns true and the call with
                // current 1 returns false, so two steps are recorded before the conversion stops.
                return current < CancelAt;
            }
        }

        /// <summary>
        /// The caller owns the returned converter and disposes it with using.
        /// </summary>
        private IConverter WordConverter(string source, string output)
        {
            IConverter converter = Framework11.CreateConverter(CPrintProviderType.MsWord);
            converter.Settings().SetSourceFileName(source);
            converter.Settings().SetFileName(output);
            return converter;
        }

        [Fact]
        public void SettingsSurviveSaveAndLoadOnANewConverter()
        {
            string options = Path.Combine(_folder, "options.txt");
            using (IConverter converter = Framework11.CreateConverter(CPrintProviderType.MsWord))
            {
                IConverterSettings settings = converter.Settings();
                settings.SetTitle("Annual report");
                settings.SetAllowPrint(SecurityPrintingAllowed.LowResolution);
                settings.SetPageNumber(7);
                SWIG_ConverterSettingsCaster.CastWord(settings).SetBookmarks(true);
                // Saving returns 1 on success, and loading a missing file returns 0, as the check
                // on none.txt shows.
                Assert.Equal(1, settings.SaveOptionsToFile(options));
            }

            // A fresh converter is used so that the values read back can only come from the
            // options file.
            using (IConverter converter = Framework11.CreateConverter(CPrintProviderType.MsWord))
            {
                IConverterSettings settings = converter.Settings();
                Assert.Equal(1, settings.LoadOptionsFromFile(options));
                Assert.Equal("Annual report", settings.GetTitle());
                Assert.Equal(SecurityPrintingAllowed.LowResolution, settings.GetAllowPrint());
                Assert.Equal(7u, settings.GetPageNumber());
                Assert.True(SWIG_ConverterSettingsCaster.CastWord(settings).GetBookmarks());
                // Links were never set, so after the load they must still read false.
                Assert.False(SWIG_ConverterSettingsCaster.CastWord(settings).GetLinks());
                Assert.Equal(0, settings.LoadOptionsFromFile(Path.Combine(_folder, "none.txt")));
            }
        }

        [Fact]
        public void ConversionWritesThePdfAndReportsProgress()
        {
            string source = Path.Combine(_folder, "letter.txt");
            string output = Path.Combine(_folder, "letter.pdf");
            // An array of 120 null entries is written as 120 empty lines, which gives the source
            // some length.
            File.WriteAllLines(source, new string[120]);
            using (IConverter converter = WordConverter(source, output))
            using (RecordingProgress progress = new RecordingProgress())
            {
                converter.Settings().SetTitle("Letter (draft)");
                converter.PreProcessDocument(source);
                converter.CreatorSetProgressCallback(progress);

                Assert.Equal(TaskStatement.Success, converter.Print());
                // Progress runs with lower 0 and upper 3, and current goes from 0 to 3, so Do is
                // called four times.
                Assert.Equal(new[] { "0/0/3", "1/0/3", "2/0/3", "3/0/3" }, progress.Steps);
                string pdf = File.ReadAllText(output);
                Assert.StartsWith("%PDF-", pdf);
                // A PDF literal string escapes parentheses, so the title "Letter (draft)" appears
                // as "Letter \(draft\)"; the C# literal doubles each backslash.
                Assert.Contains("/Title (Letter \\(draft\\))", pdf);

                // letter.pdf already exists from the first Print, so with the Fail action the
                // second Print returns Failure.
                converter.Settings().SetFileExistAction(FileExistAction.Fail);
                Assert.Equal(TaskStatement.Failure, converter.Print());
            }
        }

        [Fact]
        public void DoReturningFalseCancelsTheConversion()
        {
            string source = Path.Combine(_folder, "long.txt");
            File.WriteAllLines(source, new string[200]);
            using (IConverter converter = WordConverter(source, Path.Combine(_folder, "long.pdf")))
            using (RecordingProgress progress = new RecordingProgress { CancelAt = 1 })
            {
                converter.CreatorSetProgressCallback(progress);
                Assert.Equal(TaskStatement.Cancel, converter.Print());
                Assert.Equal(2, progress.Steps.Count);
                // A cancelled conversion leaves no output file behind.
                Assert.False(File.Exists(Path.Combine(_folder, "long.pdf")));
            }
        }

        [Fact]
        public void CastsFollowTheSettingsHierarchy()
        {
            using (IConverter converter = Framework11.CreateConverter(CPrintProviderType.Visio))
            {
                IConverterSettings settings = converter.Settings();
                Assert.Equal(CPrintProviderType.Visio, settings.SettingsType());
                // Visio settings cast only to the Visio interface and not to Office, while HTML
                // settings below do cast to Office.
                Assert.NotNull(SWIG_ConverterSettingsCaster.CastVisio(settings));
                Assert.Null(SWIG_ConverterSettingsCaster.CastWord(settings));
                Assert.Null(SWIG_ConverterSettingsCaster.CastOffice(settings));
            }

            using (IConverter converter = Framework11.CreateConverter(CPrintProviderType.Html))
            {
                IHtmlConverterSettings html = SWIG_ConverterSettingsCaster.CastHtml(converter.Settings());
                html.SetHeader("Top");
                Assert.NotNull(SWIG_ConverterSettingsCaster.CastOffice(converter.Settings()));
                // The header set through one Settings() result is read back through another, so
                // both calls reach the same settings.
                Assert.Equal("Top", SWIG_ConverterSettingsCaster.CastHtml(converter.Settings()).GetHeader());
            }
        }

        [Fact]
        public void NullStringsAndMissingDocumentsRaise()
        {
            using (IConverter converter = Framework11.CreateConverter(CPrintProviderType.MsWord))
            {
                // Null strings raise ArgumentNullException, and the converter stays usable
                // afterwards, as the "after" title shows.
                Assert.Throws<ArgumentNullException>(() => converter.Settings().SetTitle(null));
                Assert.Throws<ArgumentNullException>(() => converter.Settings().SaveOptionsToFile(null));
                // A missing document passed to PreProcessDocument throws IOException, while a
                // missing source at Print gives a Failure status instead.
                Assert.Throws<IOException>(() => converter.PreProcessDocument(Path.Combine(_folder, "missing.doc")));
                converter.Settings().SetTitle("after");
                Assert.Equal("after", converter.Settings().GetTitle());
            }
        }

        [Fact]
        public void MissingSourceGivesFailure()
        {
            using (IConverter converter = WordConverter(Path.Combine(_folder, "missing.doc"), Path.Combine(_folder, "missing.pdf")))
            {
                Assert.Equal(TaskStatement.Failure, converter.Print());
                // A failed conversion also writes no output file.
                Assert.False(File.Exists(Path.Combine(_folder, "missing.pdf")));
            }
        }
    }
}
