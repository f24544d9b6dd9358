/*
 * Tests XmlTools.TransformToHtmlString with a stylesheet given as a file path, a stream or a
 * preloaded XslCompiledTransform. The template turns the serialized Bar into one paragraph of name
 * and quantity, so each result can be compared as an exact string. The file test depends on the
 * shared per-path cache. The thread test runs two different transforms at once and fails if either
 * thread ever gets output other than its own.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;
using Ralvitix.Lib;
using Xunit;

namespace Optimist.Tests.Ralvitix
{
    // XmlTools keeps one stylesheet cache for all callers, so the transforms stay in this one class.
    public class TransformTests
    {
        /// <summary>
        /// The template matches a root Bar element, so it only produces output when the object is
        /// serialized with Bar as the document element.
        /// </summary>
        private const string Xslt = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>"
            + "<xsl:template match='/Bar'><p><xsl:value-of select='Name'/>: <xsl:value-of select='Qty'/></p></xsl:template></xsl:stylesheet>";

        private static readonly Bar Sample = new Bar { Name = "L-profiel", Qty = 3 };

        [Fact]
        public void FileStylesheetIsCachedPerPathUntilForced()
        {
            string path = Path.GetTempFileName();
            string dump = Path.GetTempFileName();
            File.WriteAllText(path, Xslt);
            try
            {
                Assert.Equal("<p>L-profiel: 3</p>", XmlTools.TransformToHtmlString(Sample, path));
                // Rewriting the file changes the separator, yet the next call still returns the
                // old output because the compiled stylesheet is cached by path.
                File.WriteAllText(path, Xslt.Replace(": ", " x "));
                Assert.Equal("<p>L-profiel: 3</p>", XmlTools.TransformToHtmlString(Sample, path));
                // The fourth argument forces a reload from disk, and the third names a file that
                // receives the intermediate XML, which is checked below.
                Assert.Equal("<p>L-profiel x 3</p>", XmlTools.TransformToHtmlString(Sample, path, dump, true));
                Assert.Contains("<Name>L-profiel</Name>", File.ReadAllText(dump));
            }
            finally
            {
                File.Delete(path);
                File.Delete(dump);
            }
            // With the file gone, a forced reload must fail with a FileNotFoundException wrapped
            // in ApplicationException.
            var ex = Assert.Throws<ApplicationException>(() => XmlTools.TransformToHtmlString(Sample, path, null, true));
            Assert.IsType<FileNotFoundException>(ex.InnerException);
        }

        [Fact]
        public void StreamStylesheetTransforms()
        {
            using (MemoryStream xslt = new MemoryStream(Encoding.UTF8.GetBytes(Xslt)))
            {
                Assert.Equal("<p>L-profiel: 3</p>", XmlTools.TransformToHtmlString(Sample, xslt));
            }
        }

        [Fact]
        public void TransformsOnTwoThreadsEachUseTheirOwnStylesheet()
        {
            string wrong = null;
            // The threads race in a narrow window, so they keep going for up to three seconds.
            Stopwatch clock = Stopwatch.StartNew();
            ThreadStart run(string xslt, string expected) => () =>
            {
                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(XmlReader.Create(new StringReader(xslt)));
                // Each loop stops at the deadline or as soon as either thread records a wrong
                // result in the shared variable.
                while (clock.ElapsedMilliseconds < 3000 && wrong == null)
                {
                    string html = XmlTools.TransformToHtmlString(Sample, transform);
                    if (html != expected)
                        wrong = html;
                }
            };
            Thread other = new Thread(run(Xslt.Replace(": ", " x "), "<p>L-profiel x 3</p>"));
            other.Start();
            // The main thread runs the unchanged stylesheet while the other thread runs the
            // altered one, so the two transforms overlap.
            run(Xslt, "<p>L-profiel: 3</p>")();
            other.Join();
            Assert.Null(wrong);
        }
    }
}
