/*
 * Tests of the print layout and page settings, run against an application from
 * ProjectFileTests.CreateApplication with small jobs of 6000 bars that are then optimised. The
 * order list printer is driven over two pages, sharing its done flag and using page.Top as the
 * height used on each page. The cut list control is shrunk on a shown form to check that it
 * reports an error status and that closer.Seen stays empty. The solution printer's height is
 * compared at two left offsets, and the page setting form is checked to hand margins back
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Optimist.Class.Control;
using Optimist.Class.Project;
using Optimist.ui;
using Optimist.ui.Printing;
using Optimist.Util;
using Xunit;

namespace Optimist.Tests.App
{
    // ApplicationController.Init reads the trial, and the cut list page takes a window.
    [Collection("Trial")]
    public class PrintLayoutTests
    {
        /// <summary>
        /// A profile of 6000 bars with two pieces of 2900, optionally with a leftover bar of 6000,
        /// which the optimiser then uses instead of buying one.
        /// </summary>
        private static IJob AddJob(ApplicationController app, string name, bool leftover = false)
        {
            IJob job = app.Project.AddNewJob(name);
            job.Profile.Tradelengths = new Collection<double> { 6000 };
            // Two pieces of 2900 take 5800 of one 6000 bar, so each job needs one bar.
            ProjectFileTests.AddPiece(job, app.ProjectFactory.JobFactory.PartFactory, 2, 2900);
            if (leftover)
                job.RestBars.Add(app.ProjectFactory.JobFactory.RestBarFactory.CreateBar(1, 6000));
            return job;
        }

        // The font the cut list and order list pages print with.
        private static Font PageFont()
        {
            return new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
        }

        [Fact]
        public void LeftoverTableWaitsForTheOrderTableToFinish()
        {
            ApplicationController app = ProjectFileTests.CreateApplication();
            // Eight jobs make the order table too long for the first 100-high page.
            for (int i = 0; i < 8; i++)
                AddJob(app, "P" + i);
            // Only this job has a leftover bar, so the leftover table follows all eight order
            // rows.
            AddJob(app, "R", true);
            app.OptimistCalculator.OptimizeJobs(app.Project.Jobs);
            using (var bmp = new Bitmap(600, 1000))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = PageFont())
            {
                var printer = new OrderlistPrinter(app.Project, font, new UnitFormatter(app.Configuration.UnitSettings)) { MetPrijs = true };
                // The height of the whole print at this width; the two pages together must reach
                // it.
                float whole = printer.CalculatePrintHeight(g, 600);
                bool done = false;
                var page = new RectangleF(0, 0, 600, 100);
                // The page rectangle and done are passed by ref. After the call, page.Top is read
                // as the height used on this page, and done says whether everything is printed.
                printer.PrintOrderPage(g, ref page, ref done);
                Assert.False(done);
                // Nothing of the leftover table is drawn below the unfinished order table.
                Assert.InRange(page.Bottom - page.Top, 0, 100);
                // Kept so it can be added to the second page's height.
                float first = page.Top;

                // The same printer and done flag carry on where the first page stopped. A 900-high
                // page holds the rest.
                page = new RectangleF(0, 0, 600, 900);
                printer.PrintOrderPage(g, ref page, ref done);
                Assert.True(done);
                Assert.True(first + page.Top >= whole);
            }
        }

        [Fact]
        public void TooNarrowCutListSaysSo()
        {
            ApplicationController app = ProjectFileTests.CreateApplication();
            AddJob(app, "A");
            // The formatter and calculator are set before the control is placed and gets its
            // project.
            var page = new ucCutList { LengthFormatter = new UnitFormatter(app.Configuration.UnitSettings), OptimistCalculator = app.OptimistCalculator };
            var status = new List<string>();
            // Only error messages are collected; other status messages are ignored.
            page.StatusMessage += (s, e) => { if (e.IsError) status.Add(e.Message); };
            using (var closer = new ModalCloser())
            using (var form = new Form { ClientSize = new Size(800, 600) })
            {
                page.Dock = DockStyle.Fill;
                form.Controls.Add(page);
                // The form is shown before Project and StartEdit so the control is laid out at 800
                // wide first.
                form.Show();
                page.Project = app.Project;
                page.StartEdit();
                // Shrinking to 120 wide is what makes the cut list too narrow.
                form.ClientSize = new Size(120, 600);
                // Runs the pending resize and layout messages so the control reacts before the
                // asserts.
                Application.DoEvents();
                Assert.Empty(closer.Seen);
            }
            // The error has to arrive as a status message, because closer.Seen stayed empty above.
            Assert.NotEmpty(status);
        }

        [Fact]
        public void WasteTextWrapsAlikeBesideAMargin()
        {
            ApplicationController app = ProjectFileTests.CreateApplication();
            IJob job = AddJob(app, "A");
            app.OptimistCalculator.OptimizeJobs(app.Project.Jobs);
            // The first bar of the first cut list, holding the two pieces of 2900.
            IPartSolution bar = job.Optimized.CutLists[0].Solutions[0];
            using (var bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = PageFont())
                // At some of these widths the waste text just misses the room left on its line.
                for (int width = 200; width < 500; width++)
                {
                    // A new printer is built for each width, since the width is given to its
                    // constructor.
                    var printer = new SolutionPrinter(g, font, width, new UnitFormatter(app.Configuration.UnitSettings));
                    // The only difference is a left offset of 60, so the height must depend on the
                    // width alone and not on where the text starts.
                    Assert.Equal(printer.CalculatePrintHeight(g, new RectangleF(0, 0, width, 1000), bar),
                        printer.CalculatePrintHeight(g, new RectangleF(60, 0, width, 1000), bar));
                }
        }

        [Fact]
        public void PageMarginsKeepTheirMillimetresInInches()
        {
            // The current culture is saved so it can be restored in the finally block.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US makes the form write and read its numbers with a decimal point.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Each margin is a whole number of quarter inches: 25.4 is 1 inch, 12.7 is 0.5, 19.05
            // is 0.75 and 6.35 is 0.25.
            var settings = new OptimistPageSettings { MarginTop = 25.4, MarginBottom = 12.7, MarginLeft = 19.05, MarginRight = 6.35 };
            try
            {
                using (var form = new frmPageSetting { PageSettings = settings })
                {
                    // The form is shown so that clicking OK runs as it would for a user.
                    form.Show();
                    ((Button)form.Controls["btnOk"]).PerformClick();
                }
            }
            finally
            {
                // The culture is restored even if the form throws.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Rounding to six decimals lets a small floating error pass but not a change of unit.
            Assert.Equal(new[] { 25.4, 12.7, 19.05, 6.35 },
                new[] { settings.MarginTop, settings.MarginBottom, settings.MarginLeft, settings.MarginRight }.Select(m => Math.Round(m, 6)));
        }
    }
}
