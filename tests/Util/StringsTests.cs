using System;
using System.IO;
using Gettext.Cs;
using Xunit;

namespace Optimist.Tests.Util
{
    public class StringsTests
    {
        private const string Catalogue = @"# Frisian
msgid """"
msgstr """"
""Content-Type: text/plain; charset=UTF-8\n""

#: frmOptimist.cs
msgid ""Zaaglijst""
msgstr ""Seachlist""

msgid ""{0} opgeslagen.""
msgstr ""{0} bewarre.""

msgid ""Fouten:\n""
msgstr """"
""Flaters:\n""

msgid ""Lang ""
""\""bericht\""""
msgstr ""Lang\t\""berjocht\"" \\""

msgid ""Stukken""
msgstr """"

msgid ""Maal (meervoud)""
msgstr ""Kear""
";

        [Fact]
        public void TranslatesFromTheCatalogueBesideTheProgram()
        {
            // The lookup rule of the stand-in: the folder Optimist beside the program.
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Optimist");
            bool made = !Directory.Exists(folder);
            var file = Path.Combine(folder, "fy.po");
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, Catalogue);
            try
            {
                using (new CultureScope("fy-NL"))
                {
                    Assert.Equal("Seachlist", Strings.T("Zaaglijst"));
                    Assert.Equal("a.opj bewarre.", Strings.T("{0} opgeslagen.", "a.opj"));
                    Assert.Equal("Flaters:\n", Strings.T("Fouten:\n"));
                    Assert.Equal("Lang\t\"berjocht\" \\", Strings.T("Lang \"bericht\""));
                    Assert.Equal("Stukken", Strings.T("Stukken"));
                    Assert.Equal("Onbekend 3", Strings.T("Onbekend {0}", 3));
                    Assert.Equal("", Strings.T(""));
                    Assert.Equal("Kear", Strings.mpT("Maal (meervoud)", "Maal"));
                    Assert.Equal("Maal", Strings.mpT("Maal (enkelvoud)", "Maal"));
                }
            }
            finally
            {
                File.Delete(file);
                if (made)
                    Directory.Delete(folder);
            }
        }
    }
}
