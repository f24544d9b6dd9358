/*
 * Round-trip tests for Serializer: a sample Bar goes out to an XML string or a file and is read
 * back, and every field must survive, including an accented letter and markup characters in Name
 * and the list of cuts. Read failures must surface as ApplicationException, with either a fixed
 * message or the cause in InnerException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ralvitix.Lib;
using Xunit;

namespace Optimist.Tests.Ralvitix
{
    /// <summary>
    /// Cuts starts as an empty list because the collection initializer in Sample calls Add on it
    /// and would fail on null.
    /// </summary>
    public class Bar
    {
        public string Name;
        public int Qty;
        public double Length;
        public List<double> Cuts = new List<double>();
    }

    public class SerializerTests
    {
        private static Bar Sample()
        {
            // Name mixes an accented letter, an ampersand and angle brackets so both escaping and
            // encoding are exercised; each call builds a fresh instance so tests share no state.
            return new Bar { Name = "Kozijn é & <A>", Qty = 3, Length = 6500.5, Cuts = { 1200, 850.25 } };
        }

        private static void AssertEqual(Bar expected, Bar actual)
        {
            Assert.Equal(expected.Name, actual.Name);
            Assert.Equal(expected.Qty, actual.Qty);
            Assert.Equal(expected.Length, actual.Length);
            // Assert.Equal on two lists compares them element by element, not by reference.
            Assert.Equal(expected.Cuts, actual.Cuts);
        }

        [Fact]
        public void StringRoundTripKeepsValuesWithOrWithoutDeclaration()
        {
            string xml = Serializer.ToXmlString(Sample());
            Assert.StartsWith("<?xml", xml);
            AssertEqual(Sample(), Serializer.FromXmlString<Bar>(xml));
            // Without a declaration FromXmlString puts one in front.
            AssertEqual(Sample(), Serializer.FromXmlString<Bar>("  " + xml.Substring(xml.IndexOf("?>") + 2)));
            // A truncated document must raise ApplicationException with this fixed message rather
            // than the parser's own exception.
            var ex = Assert.Throws<ApplicationException>(() => Serializer.FromXmlString<Bar>("<Bar><Qty>"));
            Assert.Equal("Deserialization failed", ex.Message);
        }

        [Fact]
        public void FileRoundTripAndMissingFile()
        {
            string path = Path.GetTempFileName();
            try
            {
                Assert.True(Serializer.ToXmlFile(Sample(), path));
                AssertEqual(Sample(), Serializer.FromXmlFile<Bar>(path));
            }
            finally
            {
                // The file is deleted here so the read below hits a missing path.
                File.Delete(path);
            }
            var ex = Assert.Throws<ApplicationException>(() => Serializer.FromXmlFile<Bar>(path));
            // The not-found cause is carried in InnerException, not in the outer message.
            Assert.Contains("niet gevonden", ex.InnerException.Message);
        }

        [Fact]
        public void DeepCopyIsEqualButSeparate()
        {
            Bar original = Sample();
            Bar copy = Serializer.DeepCopy(original);
            Assert.NotSame(original, copy);
            AssertEqual(original, copy);
            // Adding to the copy and checking the original's count shows that the list was copied,
            // not shared.
            copy.Cuts.Add(100);
            Assert.Equal(2, original.Cuts.Count);
        }
    }
}
