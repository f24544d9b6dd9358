/*
 * Imports a semicolon-separated sheet through ExcelImporter into a project and checks which job
 * each row reaches, the pieces made and the log's counts and messages; then imports into the
 * active job without a profile column. A second test drives PartInserter directly: finding a job
 * by profile name, code and colour, creating missing jobs, counting pieces it skips, and the
 * project's compress and clear-empty steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class;
using Optimist.Class.Control;
using Optimist.Class.Factory;
using Optimist.Class.Import;
using Optimist.Class.Project;
using Optimist.ExcelImport;
using Optimist.StandardProfilePlugin;
using Optimist.ui;
using Optimist.Util.Import;
using Optimist.Util.Project;
using OptimistCore;
using Xunit;

namespace Optimist.Tests.App
{
    // In the collection of the trial tests, as ApplicationController.Init reads the trial.
    [Collection("Trial")]
    public class ImportTests
    {
        [Fact]
        public void SheetRowsBecomePiecesOfTheirProfilesJobs()
        {
            // A controller of its own, plus a main window only to hold the menu the plug-ins fill.
            var app = new ApplicationController();
            app.Init();
            using (var window = new frmOptimist())
            {
                // The plug-ins fill the main window's Import menu, within the Project menu.
                app.Interface.Menu = (MenuStrip)window.Controls.Find("menuStrip1", true)[0];
                app.PluginManager.LoadPlugins(app, false);
                var project = (ToolStripMenuItem)app.Interface.Menu.Items["bestandToolStripMenuItem"];
                var import = (ToolStripMenuItem)project.DropDownItems["mnuImport"];
                Assert.Equal("mnuExcelImport", Assert.Single(import.DropDownItems.Cast<ToolStripItem>()).Name);
            }

            // A new project whose job Kozijn gets order code 2051, the profile name and code of
            // the sheet's first data row.
            app.Project = new Project();
            IJob kozijn = app.Project.AddNewJob("Kozijn");
            kozijn.Profile.OrderCode = "2051";
            string file = Path.Combine(Path.GetTempPath(), "optimist-import-" + Guid.NewGuid().ToString("N") + ".csv");
            // Sheet rows: 1 header; 2 two of 1250 with cuts "/" and "\" for Kozijn 2051; 3 one of
            // 800 with a right cut "|" for Raam 7; 4 empty; 5 three of length 0; 6 quantity "x".
            File.WriteAllText(file, "Aantal;Lengte;Links;Rechts;Profiel;Code;Kenmerk\n"
                + "2;1250;/;\\;Kozijn;2051;A\n1;800;;|;Raam;7;B\n;;;;;;\n3;0;;;Kozijn;2051;C\nx;800;;;Raam;7;D\n");
            ImportLog log;
            try
            {
                // The target fields map the columns in their order, one field per column.
                log = new ExcelImporter(app).Import(ExcelImporter.ReadFirstSheet(file), new[] {
                    TargetFields.Quantity, TargetFields.Length, TargetFields.CutLeft, TargetFields.CutRight,
                    TargetFields.ProfileName, TargetFields.ProfileNumber, TargetFields.Tag });
            }
            finally
            {
                File.Delete(file);
            }

            // Row 2 gives Kozijn's single piece: quantity 2, length 1250.0, tag A and the type
            // diagonal_out_left at both ends.
            IPart piece = Assert.Single(kozijn.InputParts);
            Assert.Equal(new object[] { 2, 1250.0, "A", cut_type.diagonal_out_left, cut_type.diagonal_out_left },
                new object[] { piece.Quantity, piece.Length, piece.Tag, piece.CutLeft.Type, piece.CutRight.Type });
            // No job had profile Raam 7, so the import made a second job with that name and code
            // for the 800 piece.
            Assert.Equal(2, app.Project.Jobs.Count);
            IJob raam = app.Project.Jobs[1];
            Assert.Equal("Raam 7", raam.Profile.Name + " " + raam.Profile.OrderCode);
            Assert.Equal(800, Assert.Single(raam.InputParts).Length);
            // The empty row is passed over; the zero-length row and the one without a number are
            // reported under their sheet rows, the latter as an error.
            Assert.Equal(new[] { 2, 3, 2, 3 }, new[] { log.ImportedRows, log.ImportedParts, log.UnImportedRows, log.UnImportedParts });
            // Row numbers count the header as row 1: the zero-length row is 5, the row with "x" is
            // 6. The messages go through Strings.T, so the expected text follows the current
            // language.
            Assert.Equal(new[] { "5 " + Strings.T("Lengte of aantal is 0."), "6 " + Strings.T("Lengte of aantal is geen getal.") },
                log.LineLogs.Select(l => l.RowNumber + " " + string.Join("|", l.Comments)));
            // Set by the row whose quantity is not a number.
            Assert.True(log.HasErrors);

            // Without a profile column the pieces go to the active job, one per row without a
            // quantity column.
            app.Interface.ActiveJob = raam;
            // The first row "L" is taken as the header, so only 600.0 becomes a piece, added after
            // Raam's 800.
            log = new ExcelImporter(app).Import(new List<object[]> { new object[] { "L" }, new object[] { 600.0 } }, new[] { TargetFields.Length });
            Assert.Equal(1, log.ImportedParts);
            Assert.Equal(new[] { 800.0, 600.0 }, raam.InputParts.Select(p => p.Length));
        }

        [Fact]
        public void InserterFindsTheJobOfAProfileAndCountsSkippedPieces()
        {
            // The profile factory gets a new, unique folder name under the temp path.
            var jobFactory = new JobFactory { ProfileFactory = new StandardProfileFactory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))) };
            var project = new Project { StandardProfileFactory = jobFactory.ProfileFactory };
            // Job A holds the profile with code 1 and colour wit.
            IJob wit = project.AddNewJob("A");
            wit.Profile.OrderCode = "1";
            wit.Profile.Color = "wit";
            var inserter = new PartInserter(project, jobFactory);
            Func<int, double, IPart> piece = (quantity, length) => new Part { Quantity = quantity, Length = length };

            // Without a colour, name and code alone find job A.
            Assert.True(inserter.InsertPart("A", "1", piece(2, 100)));
            Assert.True(inserter.InsertPart(piece(1, 100), "A", "1", "wit"));
            // Another colour is another job; without name and code there is none.
            Assert.True(inserter.InsertPart(piece(1, 200), "A", "1", "rood"));
            // A blank name and an empty code give false and create no job.
            Assert.False(inserter.InsertPart(piece(1, 300), " ", "", "wit"));
            Assert.Equal(new[] { "wit", "rood" }, project.Jobs.Select(j => j.Profile.Color));
            // wit holds the pieces of the first two calls only; rood has the one of 200.
            Assert.Equal(2, wit.InputParts.Count);

            // Zero lengths and quantities go in until the inserter is told to skip them.
            Assert.True(inserter.InsertPart("A", "1", piece(0, 100)));
            inserter.SkipZeroLengthParts = true;
            inserter.SkipZeroQuantityParts = true;
            // With both flags set, a zero length and a zero quantity are refused and counted as
            // skipped.
            Assert.False(inserter.InsertPart("A", "1", piece(4, 0)));
            Assert.False(inserter.InsertPart("A", "1", piece(0, 100)));
            // Imported: 4 calls (the 2, 1, 1 and 0 pieces) with quantity 2 + 1 + 1 + 0 = 4;
            // skipped: 2 pieces with quantity 4 + 0 = 4.
            Assert.Equal(new[] { 4, 4, 2, 4 }, new[] { inserter.ImportedParts, inserter.ImportedQuantity, inserter.SkippedParts, inserter.SkippedQuantity });
            // The overload taking only the piece throws InvalidOperationException with this
            // inserter.
            Assert.Throws<InvalidOperationException>(() => inserter.InsertPart(piece(1, 100)));

            // Compressing merges equal pieces; clearing drops empty jobs that follow each other.
            project.CompressAndSortAllJobs();
            // wit's 2, 1 and 0 pieces of 100 merge into one piece of quantity 3.
            Assert.Equal(3, Assert.Single(wit.InputParts).Quantity);
            project.Jobs[1].InputParts.Clear();
            project.AddNewJob("leeg");
            // True while wit is filled, although rood is now empty and leeg never had pieces.
            Assert.True(project.ContainsFilledJob());
            project.ClearEmptyJobs();
            // Both empty jobs go; the filled wit is the same instance, left alone.
            Assert.Same(wit, Assert.Single(project.Jobs));
            wit.InputParts.Clear();
            Assert.False(project.ContainsFilledJob());
        }
    }
}
