/*
 * Tests CutParser, which maps cut symbols, enum numbers or angles to cut_type values, and
 * ImportLog, which counts imported rows and gathers error messages per row into a text report.
 * Right-hand symbols are read as mirror images, so both ends of a piece map onto the same
 * left-hand cut types. Anything that is not a known symbol, a defined enum number or a handled
 * angle becomes NoCut.
 */
using System;
using Optimist.Util.Import;
using OptimistCore;
using Xunit;

namespace Optimist.Tests.Util
{
    public class ImportTests
    {
        [Fact]
        public void CutSymbolsAreMirroredOnTheRight()
        {
            // Spaces around the symbol are ignored.
            Assert.Equal(cut_type.diagonal_in_left, CutParser.ParseLeft(" \\ "));
            Assert.Equal(cut_type.diagonal_out_left, CutParser.ParseLeft("/"));
            Assert.Equal(cut_type.double_diagonal_in_left, CutParser.ParseLeft("\\="));
            Assert.Equal(cut_type.bolleft, CutParser.ParseLeft("("));
            // On the right, '/' means the same cut that '\' means on the left.
            Assert.Equal(cut_type.diagonal_in_left, CutParser.ParseRight("/"));
            Assert.Equal(cut_type.double_diagonal_in_left, CutParser.ParseRight("=/"));
            // Casting to object selects the overload that also handles numbers and other types.
            Assert.Equal(cut_type.bolleft, CutParser.ParseRight((object)")"));
            Assert.Equal(cut_type.vert_left, CutParser.ParseRight("|"));
        }

        [Fact]
        public void NumbersAreEnumValuesBeforeAngles()
        {
            // 46 is bolleft; 45, 90 and 135 are no member's value, so they read as angles.
            Assert.Equal(cut_type.bolleft, CutParser.ParseLeft("46"));
            // 0 matches ct90 by its enum value before any angle reading is tried.
            Assert.Equal(cut_type.ct90, CutParser.ParseRight((object)0));
            Assert.Equal(cut_type.diagonal_in_left, CutParser.ParseLeft(" 45 "));
            Assert.Equal(cut_type.vert_left, CutParser.ParseRight((object)90.0));
            Assert.Equal(cut_type.diagonal_out_left, CutParser.ParseLeft((object)135m));
            // -45 gives the same cut as 135; 60 is neither a member's value nor a handled angle,
            // so it gives NoCut.
            Assert.Equal(cut_type.diagonal_out_left, CutParser.Parse(-45));
            Assert.Equal(cut_type.NoCut, CutParser.Parse(60));
        }

        [Fact]
        public void UnknownCutsAreNoCut()
        {
            Assert.Equal(cut_type.NoCut, CutParser.ParseLeft((object)null));
            Assert.Equal(cut_type.NoCut, CutParser.ParseLeft("  "));
            Assert.Equal(cut_type.NoCut, CutParser.ParseLeft("x"));
            // An unsupported object type gives NoCut instead of throwing.
            Assert.Equal(cut_type.NoCut, CutParser.ParseRight((object)new object()));
        }

        [Fact]
        public void LogMergesFollowingMessagesOfARowAndReportsThem()
        {
            string nl = Environment.NewLine;
            // The message ids are Dutch, so no catalogue is read for nl.
            using (new CultureScope("nl-NL"))
            {
                // With nothing unimported and no errors, the report holds only the imported line.
                var log = new ImportLog { ImportedRows = 2, ImportedParts = 5 };
                Assert.Equal("2 regels geimporteerd. (5 stukken)" + nl, log.report);
                Assert.False(log.HasWarnings);

                log.UnImportedRows = 1;
                log.UnImportedParts = 3;
                log.LogError(5, "a");
                // Consecutive messages for the same row share one entry, and the follow-up line is
                // printed without a row number; "d" comes after row 6, so row 5 gets a second
                // entry and the count is three.
                log.LogError(5, "b", true);
                log.LogError(6, "c");
                log.LogError(5, "d");
                Assert.Equal(3, log.LineLogs.Count);
                Assert.True(log.HasErrors);
                Assert.Equal("2 regels geimporteerd. (5 stukken)" + nl + "1 regels niet geimporteerd. (3 stukken)" + nl
                    + "Fouten:" + nl + "5\t a" + nl + "\t b" + nl + "6\t c" + nl + "5\t d" + nl, log.report);
            }
        }
    }
}
