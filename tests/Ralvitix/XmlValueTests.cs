/*
 * Tests the XmlExtensions and XmlTools helpers that write and read typed values in child elements
 * and attributes. The first test switches to a culture with a comma decimal separator and checks
 * that numbers are still written with a point and read back unchanged, so stored XML does not
 * depend on the machine's culture. The second test checks that missing nodes, unparsable text and
 * malformed XML give null, zero, false or the caller's default instead of throwing.
 */
using System.Globalization;
using System.Threading;
using System.Xml;
using Ralvitix.Lib;
using Xunit;

namespace Optimist.Tests.Ralvitix
{
    public class XmlValueTests
    {
        [Fact]
        public void ValuesWrittenWithHelpersReadBackWhateverTheCulture()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            // nl-NL uses a comma as the decimal separator, so a culture-sensitive writer would
            // produce 6500,5 and the string comparison below would fail.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode job = doc.AppendChild(doc.CreateElement("job"));
                XmlExtensions.AppendChild(job, "name", "L-profiel");
                XmlExtensions.AppendChild(job, "length", 6500.5);
                XmlExtensions.AppendChild(job, "price", 12.75m);
                XmlExtensions.AppendChild(job, "qty", 4);
                // CreateNode stores the text as given, so "True" is written verbatim; both bool
                // readers below accept it.
                job.AppendChild(XmlTools.CreateNode(doc, "mitre", "True"));

                Assert.Equal("<job><name>L-profiel</name><length>6500.5</length><price>12.75</price><qty>4</qty><mitre>True</mitre></job>", doc.OuterXml);
                Assert.Equal("L-profiel", XmlExtensions.GetStringValue(job, "name"));
                Assert.Equal("L-profiel", XmlTools.GetNodeVal(job, "name"));
                Assert.Equal(6500.5, XmlExtensions.GetDoubleValue(job, "length"));
                Assert.Equal(6500.5, XmlTools.GetDoubleVal(job.SelectSingleNode("length")));
                Assert.Equal(12.75m, XmlExtensions.GetDecimalValue(job, "price"));
                Assert.Equal(12.75m, XmlTools.GetDecimalVal(job.SelectSingleNode("price")));
                Assert.Equal(4, XmlExtensions.GetIntValue(job, "qty"));
                Assert.True(XmlExtensions.GetBoolValue(job, "mitre"));
                Assert.True(XmlTools.GetBoolNodeVal(job, "mitre", false));
            }
            finally
            {
                // Restoring in finally keeps a failed assertion from leaving later tests on the
                // Dutch culture.
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void MissingOrUnreadableValuesGiveDefaults()
        {
            XmlNode job = XmlExtensions.CreateNodeFromXml("<job><qty>1.5</qty><flag>yes</flag><bar count=\"7\"/></job>");
            // A null string value adds no element and returns null.
            Assert.Null(XmlExtensions.AppendChild(job, "tag", (string)null));
            Assert.Null(job.SelectSingleNode("tag"));

            Assert.Null(XmlExtensions.GetStringValue(job, "none"));
            Assert.Null(XmlTools.GetNodeVal(job, "none"));
            // "1.5" is not an integer, so GetIntValue returns 0 rather than rounding.
            Assert.Equal(0, XmlExtensions.GetIntValue(job, "qty"));
            Assert.Equal(0, XmlExtensions.GetDoubleValue(job, "flag"));
            Assert.Equal(0m, XmlExtensions.GetDecimalValue(job, "none"));
            Assert.Equal(0, XmlTools.GetDoubleVal(job.SelectSingleNode("flag")));
            Assert.Equal(0m, XmlTools.GetDecimalVal(null));
            Assert.False(XmlExtensions.GetBoolValue(job, "flag"));
            // The default is used only when the node is missing; the unreadable "yes" gives false
            // even when true is passed as the default.
            Assert.True(XmlTools.GetBoolNodeVal(job, "none", true));
            Assert.False(XmlTools.GetBoolNodeVal(job, "flag", true));

            XmlNode bar = job.SelectSingleNode("bar");
            Assert.Equal(7, XmlExtensions.GetIntAttributeValue(bar, "count"));
            Assert.Equal(0, XmlExtensions.GetIntAttributeValue(bar, "none"));
            // Malformed XML yields null instead of an exception.
            Assert.Null(XmlExtensions.CreateNodeFromXml("<job><open>"));
        }
    }
}
