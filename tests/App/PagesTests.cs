/*
 * Shows the program's pages in a test window the way the main window does and checks what they
 * compute and write back: the cut list, the order list and its statistics, the pieces page with
 * typing, cuts, sorting and problem focus, the side panel and the project page, and finally that
 * every form and user control can be shown. All tests share one controller built on first use,
 * with its plug-ins loaded; each puts its own project into App.Project. WithPage owns the window
 * and returns the factory's cached page to a parentless state after each test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Optimist.Class;
using Optimist.Class.Control;
using Optimist.Class.Project;
using Optimist.Class.UnitTestHelpers;
using Optimist.Class.Validation;
using Optimist.ui;
using Optimist.Util;
using Xunit;

namespace Optimist.Tests.App
{
    // Not beside the start and trial tests: ApplicationController.Init reads the trial, and
    // Mono's Windows Forms does not take windows on two threads at once.
    [Collection("Trial")]
    public class PagesTests
    {
        // The program as frmOptimist.Init joins it: the controller, then the plug-ins.
        private static readonly Lazy<ApplicationController> _app = new Lazy<ApplicationController>(() =>
        {
            // Lazy runs this once, on the first read of App; every test of the class then uses the
            // same controller.
            var app = new ApplicationController();
            app.Init();
            app.PluginManager.LoadPlugins(app, false);
            return app;
        });

        private static ApplicationController App
        {
            get { return _app.Value; }
        }

        /// <summary>
        /// qtyLength holds pairs of quantity and length: 4, 2900 is one piece line, 1, 6500, 2,
        /// 2400 two. An odd count throws IndexOutOfRangeException at i + 1. Price 2.5, cut width 4
        /// and unusable end 0 are the same for every job, so bar counts and waste in the tests
        /// follow from the lengths alone.
        /// </summary>
        private static IJob AddJob(IProject project, string name, double[] tradeLengths, params int[] qtyLength)
        {
            IJob job = project.AddNewJob(name);
            job.Profile.Tradelengths = new System.Collections.ObjectModel.Collection<double>(tradeLengths);
            job.Profile.Price = 2.5m;
            job.Profile.OptimizeSettings.CutWidth = 4;
            job.Profile.OptimizeSettings.UnusableEnd = 0;
            for (int i = 0; i < qtyLength.Length; i += 2)
            {
                // Each piece comes from the application's part factory.
                IPart part = App.ProjectFactory.JobFactory.PartFactory.CreatePart();
                part.Quantity = qtyLength[i];
                part.Length = qtyLength[i + 1];
                job.InputParts.Add(part);
            }
            return job;
        }

        /// <summary>
        /// Profile A needs two 6000 bars (two 2900s a bar), profile B a 7000 bar for its 6500 and
        /// a 5000 bar for its two 2400s.
        /// </summary>
        private static IProject TwoProfiles()
        {
            App.Project = new Project();
            AddJob(App.Project, "A", new double[] { 6000 }, 4, 2900);
            AddJob(App.Project, "B", new double[] { 5000, 7000 }, 1, 6500, 2, 2400);
            return App.Project;
        }

        /// <summary>
        /// Shows the page in a window the way frmOptimist does: navigation on the left, the page
        /// beside it, the project set, then StartEdit. The page is cached by the factory, so the
        /// window hands it back when closed.
        /// </summary>
        private static void WithPage(OptimistPage.EnumPageType type, IProject project, Action<OptimistPage, Form> test)
        {
            OptimistPage page = OptimistPageFactory.CreatePage(type, App);
            using (var form = new Form { ClientSize = new Size(1000, 700) })
            {
                page.Dock = DockStyle.Fill;
                form.Controls.Add(page);
                // Pages with a navigation menu get it in a 160-pixel panel on the left, as in the
                // main window.
                if (page.NavigationMenu != null)
                {
                    var nav = new Panel { Dock = DockStyle.Left, Width = 160 };
                    nav.Controls.Add(page.NavigationMenu);
                    form.Controls.Add(nav);
                }
                // Shown before the project is set and StartEdit runs, so the page's controls have
                // handles; DoEvents then handles pending messages before the test reads them.
                form.Show();
                try
                {
                    page.Project = project;
                    page.StartEdit();
                    Application.DoEvents();
                    test(page, form);
                }
                finally
                {
                    // EndEdit writes the edits back; the page and its menu are then taken off the
                    // form, so disposing the form does not dispose the cached page.
                    page.EndEdit();
                    form.Controls.Clear();
                    if (page.NavigationMenu != null)
                        page.NavigationMenu.Parent = null;
                }
            }
        }

        private static List<double> Lengths(IEnumerable<IPart> parts, int times)
        {
            // Each piece becomes its length repeated Quantity x times times: a piece of 2 x 2900
            // with times 3 gives six 2900s.
            return parts.SelectMany(p => Enumerable.Repeat(p.Length, p.Quantity * times)).ToList();
        }

        [Fact]
        public void CutListHoldsEveryPieceOnceWithinTheBars()
        {
            IProject project = TwoProfiles();
            WithPage(OptimistPage.EnumPageType.Zaaglijst, project, (page, form) =>
            {
                // Opening the cut list has optimised the project.
                Assert.True(project.IsOptimized);
                foreach (IJob job in project.Jobs)
                {
                    var cut = new List<double>();
                    foreach (IPartCutList list in job.Optimized.CutLists)
                        foreach (IPartSolution bar in list.Solutions)
                        {
                            // Every bar is one of the job's trade lengths, and its pieces plus
                            // sawdust fit within it: for A, two of 2900 make 5800 in a 6000 bar.
                            Assert.Contains(bar.Length, job.Profile.Tradelengths);
                            Assert.InRange(Lengths(bar.Parts, 1).Sum() + bar.SawdustPerLength, 0, bar.Length);
                            // Each bar pattern counts Quantity times, so the list of cut lengths
                            // must equal the input lengths as a multiset.
                            cut.AddRange(Lengths(bar.Parts, bar.Quantity));
                        }
                    Assert.Equal(Lengths(job.InputParts, 1).OrderBy(l => l), cut.OrderBy(l => l));
                }
            });
        }

        [Fact]
        public void CutListPassesOverAProfileWithoutPieces()
        {
            App.Project = new Project();
            // The first job, Leeg, has no pieces.
            AddJob(App.Project, "Leeg", new double[] { 6000 });
            AddJob(App.Project, "A", new double[] { 6000 }, 2, 2900);
            var printed = new List<string>();
            using (var closer = new ModalCloser())
            {
                WithPage(OptimistPage.EnumPageType.Zaaglijst, App.Project, (page, form) =>
                {
                    var cutList = (ucCutList)page;
                    // Collects the profile name of each job the summary is printed for.
                    cutList.PrintSamenvatting += (s, e) => printed.Add(e.Job.Profile.Name);
                    cutList.Recalculate();
                });
                // No dialog was opened while the list was recalculated.
                Assert.Empty(closer.Seen);
            }
            Assert.Equal(new[] { "A" }, printed.Distinct());
        }

        [Fact]
        public void EmptiedPieceAndLeftoverLinesLeaveTheJob()
        {
            var project = new Project();
            App.Project = project;
            // Pieces 2 x 1500 and 1 x 800, rest bars 2 x 300 and 1 x 500.
            IJob job = AddJob(project, "A", new double[] { 6000 }, 2, 1500, 1, 800);
            job.RestBars.Add(App.ProjectFactory.JobFactory.RestBarFactory.CreateBar(2, 300));
            job.RestBars.Add(App.ProjectFactory.JobFactory.RestBarFactory.CreateBar(1, 500));
            WithPage(OptimistPage.EnumPageType.Stukken, project, (page, form) =>
            {
                Control piece = Find(page, "ucPieceGrid1").Controls.Find("ucPieceLine", true)[0];
                // The first piece line (2 x 1500) loses its quantity; the first rest line (2 x
                // 300) loses both fields.
                Find(piece, "txtQty").Text = "";
                Control rest = Find(page, "ucRestGrid1").Controls.Find("ucRestLine", true)[0];
                Find(rest, "txtQty1").Text = "";
                Find(rest, "txtLength1").Text = "";
                // EndEdit drops the emptied lines from the job, leaving a project that still
                // validates.
                page.EndEdit();
                Assert.Equal("1x800", string.Join(" ", job.InputParts.Select(p => p.Quantity + "x" + p.Length)));
                Assert.Equal("1x500", string.Join(" ", job.RestBars.Select(r => r.Quantity + "x" + r.Length)));
                Assert.True(new ProjectValidator().Validate(project));
            });
        }

        [Fact]
        public void OrderListGivesTheBarsPerTradeLengthAndTheStatistics()
        {
            IProject project = TwoProfiles();
            WithPage(OptimistPage.EnumPageType.Bestellijst, project, (page, form) =>
            {
                Func<IJob, string> bars = job => string.Join(" ", job.Optimized.CutLists
                    .OrderBy(c => c.TradeLength).Select(c => c.TotalLengths + "x" + c.TradeLength));
                // A: 4 x 2900 at two a bar needs two 6000s; B: 6500 needs a 7000, two 2400s a
                // 5000.
                Assert.Equal("2x6000", bars(project.Jobs[0]));
                Assert.Equal("1x5000 1x7000", bars(project.Jobs[1]));

                var a = new JobStatistics(project.Jobs[0], App.Configuration.UnitSettings);
                Assert.Equal(4, a.TotalPartCount);
                // A's 4 x 2900 = 11600 of 12000 bought, so 400 waste; the cut width is not counted
                // in it. The last argument is the number of decimals compared.
                Assert.Equal(11600, a.TotalLength);
                Assert.Equal(400.0 / 12000 * 100, a.WastePercentage, 6);
                var b = new JobStatistics(project.Jobs[1], App.Configuration.UnitSettings);
                Assert.Equal(3, b.TotalPartCount);
                // B buys 5000 + 7000 = 12000; waste is 7000 - 6500 = 500 plus 5000 - 2 x 2400 =
                // 200.
                Assert.Equal((500.0 + 200) / 12000 * 100, b.WastePercentage, 6);
            });
        }

        [Fact]
        public void RedrawnListsReleaseTheImageTheyReplace()
        {
            IProject project = TwoProfiles();
            // Both list pages are checked, each in its own window, on the same project.
            foreach (var type in new[] { OptimistPage.EnumPageType.Zaaglijst, OptimistPage.EnumPageType.Bestellijst })
                WithPage(type, project, (page, form) =>
                {
                    var picture = (PictureBox)Find(page, "pictureBox1");
                    Image old = picture.Image;
                    ((ucCutList)page).Recalculate();
                    Assert.NotSame(old, picture.Image);
                    // A disposed image has no size any more.
                    Assert.Throws<ArgumentException>(() => old.Width);
                });
        }

        private static Control Find(Control parent, string name)
        {
            // Single throws unless exactly one control of that name is found.
            return parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Types quantity, length and tag into the grid's last (empty) line, which then gets a
        /// new empty line below it.
        /// </summary>
        private static void Type(OptimistPage page, string qty, string length, string tag)
        {
            // Always the last line, the empty one, so each call adds a new piece.
            Control line = Find(page, "ucPieceGrid1").Controls.Find("ucPieceLine", true).Last();
            Find(line, "txtQty").Text = qty;
            Find(line, "txtLength").Text = length;
            Find(line, "txtTag").Text = tag;
        }

        [Fact]
        public void PiecesPageWritesTypedPiecesAndCompressesThem()
        {
            var project = new Project();
            App.Project = project;
            IJob job = AddJob(project, "A", new double[] { 6000 });
            WithPage(OptimistPage.EnumPageType.Stukken, project, (page, form) =>
            {
                Type(page, "2", "1500", "x");
                Type(page, "1", "800", "");
                // Entering the cut box puts the shared cut chooser on it, with its two lists.
                Control line = Find(page, "ucPieceGrid1").Controls.Find("ucPieceLine", true)[1];
                Find(line, "txtCut").Select();
                ((ComboBox)Find(line, "imageComboBox1")).SelectedIndex = 0;
                Application.DoEvents();
                Type(page, "3", "1500", "x");
                page.EndEdit();
                // Quantity, "x", length and the tag with nothing between: "2x1500x" is 2 of 1500
                // tagged x.
                Assert.Equal("2x1500x 1x800 3x1500x", string.Join(" ", job.InputParts.Select(p => p.Quantity + "x" + p.Length + p.Tag)));
                Assert.Equal(OptimistCore.cut_type.Meten, job.InputParts[1].CutLeft.Type);
                Assert.Equal(OptimistCore.cut_type.Misoogd, job.InputParts[1].CutRight.Type);

                // The page lends its menu to the main window; Mono's Find does not search sub menus.
                page.Menus.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
                    .Single(i => i.Name == "mnuSorteer").PerformClick();
                // Sorting merges 2 x 1500 x and 3 x 1500 x into 5 x 1500 x.
                Assert.Equal("5x1500x 1x800", string.Join(" ", job.InputParts.Select(p => p.Quantity + "x" + p.Length + p.Tag)));
            });
        }

        [Fact]
        public void NegativeQuantityTakesTheUserToItsLine()
        {
            var project = new Project();
            App.Project = project;
            AddJob(project, "A", new double[] { 6000 }, 1, 1000);
            // Job B's second piece, -1 x 900, is the project's only problem.
            AddJob(project, "B", new double[] { 6000 }, 2, 1200, -1, 900);
            WithPage(OptimistPage.EnumPageType.Stukken, project, (page, form) =>
            {
                var validator = new ProjectValidator();
                Assert.False(validator.Validate(project));
                ValidationProblem problem = validator.ValidationErrors.Single();
                Assert.Equal(ValidationProblem.Problem_Type.PieceQtyNegative, problem.ProbleemType);
                Assert.Equal(OptimistPage.EnumPageType.Stukken, OptimistPageFactory.GetProblemPageType(problem));

                Assert.True(page.Focus(problem));
                // The grid now holds B's pieces, and the cursor stands in the quantity of -1 x 900.
                Control line = Find(page, "ucPieceGrid1").Controls.Find("ucPieceLine", true)[1];
                Assert.Same(Find(line, "txtQty"), ((ContainerControl)line).ActiveControl);
            });
        }

        [Fact]
        public void ProblemOfAPieceWithoutALineFindsNoLine()
        {
            var project = new Project();
            App.Project = project;
            // A piece of no length gets no line, so the search runs on to the blank last line.
            AddJob(project, "A", new double[] { 6000 }, 1, 1000, -1, 0);
            WithPage(OptimistPage.EnumPageType.Stukken, project, (page, form) =>
            {
                var validator = new ProjectValidator();
                Assert.False(validator.Validate(project));
                // The problem of the -1 x 0 piece is the only one, and Focus returns false as no
                // line holds that piece.
                Assert.False(page.Focus(validator.ValidationErrors.Single()));
            });
        }

        [Fact]
        public void LinesSetToNothingHoldNothing()
        {
            IPart part = App.ProjectFactory.JobFactory.PartFactory.CreatePart();
            part.Quantity = 2;
            part.Length = 1500;
            part.Tag = "x";
            var line = new ucPieceLine(part) { PartFactory = App.ProjectFactory.JobFactory.PartFactory };
            int events = 0;
            line.Changed += (s, e) => events++;
            line.EmptyChanged += (s, e) => events++;
            // Setting null raises neither Changed nor EmptyChanged; the same holds for the rest
            // line below.
            line.Piece = null;
            Assert.Null(line.Piece);
            Assert.Equal(0, events);

            var rest = new ucRestLine(App.ProjectFactory.JobFactory.RestBarFactory.CreateBar(2, 300));
            rest.EmptyChanged += (s, e) => events++;
            rest.Part = null;
            Assert.Null(rest.Part);
            Assert.Equal(0, events);
        }

        [Fact]
        public void MoreButtonSlidesTheSidePanelIn()
        {
            var project = new Project();
            App.Project = project;
            AddJob(project, "A", new double[] { 6000 }, 1, 1000);
            WithPage(OptimistPage.EnumPageType.Stukken, project, (page, form) =>
            {
                // Too narrow for the side panel beside the profile: it waits behind the button.
                form.ClientSize = new Size(560, 600);
                Control panel = Find(page, "ucSubDialogs");
                var more = (Button)Find(page, "btnMore");
                Assert.False(panel.Visible);

                more.PerformClick();
                // The wait ends when the arrow image has turned (index 1) and the button stands 6
                // pixels left of the panel, or after 10 seconds.
                DateTime until = DateTime.Now.AddSeconds(10);
                // Panel and button each have their own tween; the panel's end turns the arrow.
                while ((more.ImageIndex != 1 || more.Right != panel.Left - 6) && DateTime.Now < until)
                    Application.DoEvents();
                Assert.True(panel.Visible);
                // The panel ends 6 pixels from the page's right edge, the button 6 pixels left of
                // the panel.
                Assert.Equal(page.ClientSize.Width - 6, panel.Right);
                Assert.Equal(panel.Left - 6, more.Right);
            });
        }

        [Fact]
        public void ProjectPageWritesNameAndClient()
        {
            var project = new Project { ProjectName = "Schuur", ClientName = "Jansen" };
            WithPage(OptimistPage.EnumPageType.Project, project, (page, form) =>
            {
                Assert.Equal("Schuur", Find(page, "txtProjectName").Text);
                Find(page, "txtProjectName").Text = "Garage";
                Find(page, "txtClientName").Text = "De Vries";
                // EndEdit writes the typed name and client into the project.
                page.EndEdit();
                Assert.Equal("Garage", project.ProjectName);
                Assert.Equal("De Vries", project.ClientName);
            });
        }

        [Fact]
        public void EveryFormAndControlShows()
        {
            // Config is set before the forms are created.
            UiFactory.Config = App.Configuration;
            // frmPageSetting reads the region of the culture, which the invariant one has not.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Only the creation of the forms runs under nl-NL; the culture is put back before they
            // are shown.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
            // frmOptimist shows the trial status as a dialog when shown: close any dialog.
            using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // Every 200 ms, any modal form still open is closed, so showing frmOptimist does
                // not hang on the trial status.
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        open.Close();
                };
                closer.Start();
                List<TestableForm> forms;
                try
                {
                    forms = UiFactory.AllForms().ToList();
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                foreach (TestableForm testable in forms)
                    using (Form form = testable.WinForm)
                    {
                        form.Show();
                        Application.DoEvents();
                        // Each form must be visible with a handle after showing; its Name is the
                        // failure message.
                        Assert.True(form.Visible && form.IsHandleCreated, form.Name);
                        form.Close();
                    }
                foreach (TestableUserControl testable in UiFactory.AllUserControls())
                    using (var form = new Form())
                    {
                        // Each user control is shown in a host form of its own and checked the
                        // same way.
                        form.Controls.Add(testable.Control);
                        form.Show();
                        Application.DoEvents();
                        Assert.True(testable.Control.Visible && testable.Control.IsHandleCreated, testable.Control.Name);
                        form.Close();
                    }
            }
        }
    }
}
