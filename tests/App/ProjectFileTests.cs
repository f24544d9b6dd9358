/*
 * Tests of project files, together with the helpers CreateApplication and AddPiece that the other
 * test classes share. One test saves a project of two jobs with every profile setting off its
 * default, loads it back and compares the projects field by field. The other gives frmOptimist's
 * private OpenProject files that are not projects and checks that the open project stays and that
 * Save still writes to the file first opened.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Optimist.Class;
using Optimist.Class.Control;
using Optimist.Class.Factory;
using Optimist.Class.Project;
using Optimist.StandardProfilePlugin;
using Optimist.ui;
using OptimistCore;
using Xunit;

namespace Optimist.Tests.App
{
    // Serial with the other tests that build windows: WinForms under Mono is not thread-safe.
    [Collection("Trial")]
    public class ProjectFileTests
    {
        /// <summary>
        /// The application with its profile plug-in, joined as PluginManager joins them.
        /// </summary>
        internal static ApplicationController CreateApplication()
        {
            // Init runs first, then the plug-in, then the project is created from the project
            // factory.
            var app = new ApplicationController();
            app.Init();
            new ProfilePlugin(app);
            app.Project = app.ProjectFactory.CreateProject();
            return app;
        }

        /// <summary>
        /// Both cut types default to ct90 and the tag to null. The part is added to the job's input
        /// parts and also returned, so a caller can compare or change it.
        /// </summary>
        internal static IPart AddPiece(IJob job, IPartFactory factory, int quantity, double length, cut_type left = cut_type.ct90, cut_type right = cut_type.ct90, string tag = null)
        {
            IPart part = factory.CreatePart(left, right);
            part.Quantity = quantity;
            part.Length = length;
            part.Tag = tag;
            job.InputParts.Add(part);
            return part;
        }

        [Fact]
        public void SavedProjectOpensTheSameAndUnchanged()
        {
            var app = CreateApplication();
            IJobFactory factory = app.ProjectFactory.JobFactory;
            IProject saved = app.Project;
            saved.ProjectName = "Keuken";
            saved.ClientName = "Jansen";
            // Two jobs, so that job order and the data of each job are checked after loading.
            foreach (string name in new[] { "Kozijn", "Raam" })
            {
                IProfile profile = saved.AddNewJob(name).Profile;
                profile.OrderCode = name + "-1";
                profile.Color = "RAL 9010";
                profile.Price = 12.5m;
                profile.Tradelengths = new Collection<double> { 600, 650.5 };
                profile.OptimizeSettings.CutWidth = 0.4;
                profile.OptimizeSettings.UnusableEnd = 2;
                profile.OptimizeSettings.UseBundle = true;
                profile.OptimizeSettings.Bundle = 3;
                profile.OptimizeSettings.UseConnections = true;
                profile.OptimizeSettings.ConnectionSavings = 1.5;
                IJob job = saved.Jobs.Last();
                // Differing cut types and a tag on one piece, so each is shown to survive saving.
                AddPiece(job, factory.PartFactory, 3, 125.5, cut_type.DICHT, cut_type.LANGE_SCHUINE, "A");
                AddPiece(job, factory.PartFactory, 1, 80, cut_type.ct90, cut_type.BANAA_UIT);
                // A leftover bar of quantity 2 and length 300.
                job.RestBars.Add(factory.RestBarFactory.CreateBar(2, 300));
            }

            string file = Path.GetTempFileName();
            try
            {
                // SaveProject returns true on success, and LoadProject replaces app.Project with
                // the loaded one. The temp file is deleted in the finally block either way.
                Assert.True(app.SaveProject(file));
                app.LoadProject(file);
            }
            finally
            {
                File.Delete(file);
            }

            IProject opened = app.Project;
            // A new instance that is not dirty, so loading counts as no change.
            Assert.NotSame(saved, opened);
            Assert.False(opened.IsDirty);
            Assert.Equal("Keuken", opened.ProjectName);
            Assert.Equal("Jansen", opened.ClientName);
            Assert.Equal(2, opened.Jobs.Count);
            for (int i = 0; i < 2; i++)
            {
                IProfile a = saved.Jobs[i].Profile, b = opened.Jobs[i].Profile;
                // All settings go in one object array, so one assert covers them all.
                Assert.Equal(new object[] { a.Name, a.OrderCode, a.Color, a.Price, a.OptimizeSettings.CutWidth, a.OptimizeSettings.UnusableEnd,
                        a.OptimizeSettings.UseBundle, a.OptimizeSettings.Bundle, a.OptimizeSettings.UseConnections, a.OptimizeSettings.ConnectionSavings },
                    new object[] { b.Name, b.OrderCode, b.Color, b.Price, b.OptimizeSettings.CutWidth, b.OptimizeSettings.UnusableEnd,
                        b.OptimizeSettings.UseBundle, b.OptimizeSettings.Bundle, b.OptimizeSettings.UseConnections, b.OptimizeSettings.ConnectionSavings });
                Assert.Equal(a.Tradelengths, b.Tradelengths);
                // InputParts is compared with its own Equals.
                Assert.True(saved.Jobs[i].InputParts.Equals(opened.Jobs[i].InputParts));
                // Leftover bars are compared as text of quantity and length, for example "2x300".
                Assert.Equal(saved.Jobs[i].RestBars.Select(r => r.Quantity + "x" + r.Length), opened.Jobs[i].RestBars.Select(r => r.Quantity + "x" + r.Length));
            }

            // ParsePart reads back what Part.ToString writes ("3:)125.5\(A)").
            IPart piece = opened.Jobs[0].InputParts[0];
            Assert.Equal(piece, factory.PartFactory.ParsePart(piece.ToString()));
        }

        [Fact]
        public void FileThatIsNoProjectIsRefusedAndSaveKeepsTheOpenFile()
        {
            // The application starts with own as its open project; file receives the contents that
            // are not projects.
            string own = Path.GetTempFileName(), file = Path.GetTempFileName();
            try
            {
                Assert.True(CreateApplication().SaveProject(own));
                ApplicationController app;
                frmOptimist form = StartTests.Started(out app, own);
                IProject open = app.Project;
                // As Project > Open hands on the chosen file: not XML, and XML of something else.
                MethodInfo openProject = typeof(frmOptimist).GetMethod("OpenProject", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (string content in new[] { "Geen project", "<Profiles />" })
                {
                    File.WriteAllText(file, content);
                    var error = Assert.Throws<TargetInvocationException>(() => openProject.Invoke(form, new object[] { file }));
                    // The error message names the refused file.
                    Assert.Contains(file, Assert.IsType<OptimistException>(error.InnerException).Message);
                    // A refused file leaves the open project in place.
                    Assert.Same(open, app.Project);
                }

                // own is deleted so the Save menu must write it again.
                File.Delete(own);
                StartTests.ProjectMenu(form, "mnuSave").PerformClick();
                Assert.True(File.Exists(own));
                // Save did not write to the refused file, which still holds its last contents.
                Assert.Equal("<Profiles />", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(own);
                File.Delete(file);
            }
        }
    }
}
