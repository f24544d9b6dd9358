/*
 * Tests of the standard profile plug-in. Registering it must give the application its profile
 * factory and editor control, and only changes that affect cutting may clear a job's optimised
 * state. The tests also check that ucProfileEdit writes its fields back and moves focus by target,
 * and that profiles with an order code are kept in an XML store that later factories read to fill
 * in new profiles. Each test uses its own temporary directory for the store, which Dispose
 * deletes.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Optimist.Class;
using Optimist.Class.Control;
using Optimist.Class.Project;
using Optimist.StandardProfilePlugin;
using Optimist.ui;
using Xunit;

namespace Optimist.Tests.App
{
    // In the collection of the trial tests, as ApplicationController.Init reads the trial.
    [Collection("Trial")]
    public class ProfilePluginTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own directory under the
        /// temp path.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "optimist-profiles-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit calls this after each test. The directory is removed with all its contents, but
        /// only if a test created it.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Two profiles are compared through their XML text, so every field the factory writes is
        /// checked at once.
        /// </summary>
        private static string Xml(IProfileFactory factory, IProfile profile)
        {
            return factory.ToXmlNode(profile, new XmlDocument()).OuterXml;
        }

        [Fact]
        public void PluginGivesTheProgramItsProfilesAndTheirEditor()
        {
            var app = new ApplicationController();
            app.Init();
            // The object is not kept; the asserts below check what its constructor set on app.
            new ProfilePlugin(app);
            var factory = Assert.IsType<StandardProfileFactory>(app.ProjectFactory.JobFactory.ProfileFactory);
            Assert.IsType<ucProfileEdit>(app.ControlFactory.CreateProfileEditControl(factory));

            // A fresh project is set so AddNewJob gives a profile named after the job with one
            // trade length of 600.
            app.Project = new Project();
            var profile = Assert.IsType<StandardProfile>(app.Project.AddNewJob("Kozijn").Profile);
            Assert.Equal("Kozijn", profile.Name);
            Assert.Equal(new double[] { 600 }, profile.Tradelengths);
        }

        [Fact]
        public void OnlyChangesOfThePlanClearTheOptimisedJob()
        {
            var factory = new StandardProfileFactory(Path.Combine(_dir, "store.xml"));
            // Marks a new job optimised, applies the change to its profile, and returns whether
            // the job is still optimised. Every change must mark the job dirty.
            Func<Action<IProfile>, bool> optimisedAfter = change =>
            {
                var job = new SimpleJob { Profile = factory.CreateProfile() };
                job.IsOptimized = true;
                change(job.Profile);
                Assert.True(job.IsDirty);
                return job.IsOptimized;
            };

            // Name and price changes leave the optimised result in place.
            Assert.True(optimisedAfter(p => p.Name = "Kozijn"));
            Assert.True(optimisedAfter(p => p.Price = 3));
            // Cut width, unusable end, bundle and trade lengths clear it. A change made with Add
            // on the existing collection counts too.
            Assert.False(optimisedAfter(p => p.OptimizeSettings.CutWidth = 0.3));
            Assert.False(optimisedAfter(p => p.OptimizeSettings.UnusableEnd = 5));
            Assert.False(optimisedAfter(p => p.OptimizeSettings.Bundle = 2));
            Assert.False(optimisedAfter(p => p.Tradelengths = new Collection<double> { 650 }));
            Assert.False(optimisedAfter(p => p.Tradelengths.Add(700)));
        }

        /// <summary>
        /// The editor sits on a shown form beside a second text box named "other", so focus can
        /// move in and out of the editor. The form is handed out for the caller to dispose.
        /// </summary>
        private static ucProfileEdit EditorOnAForm(IProfileFactory factory, out Form form)
        {
            form = new Form();
            var editor = (ucProfileEdit)new ProfileEditControlFactory().CreateControl();
            editor.ProfileFactory = factory;
            form.Controls.Add(editor);
            form.Controls.Add(new TextBox { Name = "other", Top = 200 });
            form.Show();
            return editor;
        }

        /// <summary>
        /// Sets Text directly on the named child control; no keys are sent.
        /// </summary>
        private static void Type(Control editor, string field, string text)
        {
            editor.Controls[field].Text = text;
        }

        [Fact]
        public void EditorWritesItsFieldsBackAndFocusesTheNamedField()
        {
            var factory = new StandardProfileFactory(Path.Combine(_dir, "store.xml"));
            Form form;
            ucProfileEdit editor = EditorOnAForm(factory, out form);
            using (form)
            {
                IProfile profile = factory.CreateProfile();
                editor.SetProfile(profile);
                // A new profile shows its default trade length of 600.
                Assert.Equal("600", editor.Controls["txtTradeLength"].Text);
                Type(editor, "txtName", "Kozijn");
                Type(editor, "txtOrderCode", "2051");
                Type(editor, "txtColor", "Wit");
                Type(editor, "txtPrice", "12");
                Type(editor, "txtTradeLength", "650");
                // Extra lengths are split on semicolons and "x" is dropped, so the result is 650,
                // 700 and 500, in that order.
                Type(editor, "txtExtraTradeLengths", "700; x; 500");
                Type(editor, "txtCutWidth", "1");
                Type(editor, "txtUnusable", "3");
                editor.EndEdit();

                // ListName puts the order code before the name.
                Assert.Equal("2051 Kozijn", profile.ListName);
                Assert.Equal("Wit", profile.Color);
                Assert.Equal(12m, profile.Price);
                Assert.Equal(new double[] { 650, 700, 500 }, profile.Tradelengths);
                Assert.Equal(1, profile.OptimizeSettings.CutWidth);
                Assert.Equal(3, profile.OptimizeSettings.UnusableEnd);

                // The none target focuses nothing and returns false.
                Assert.False(editor.Focus(ProfileFocusTarget.none));
                Assert.True(editor.Focus(ProfileFocusTarget.Unusable));
                Assert.True(editor.Controls["txtUnusable"].Focused);
                Assert.True(editor.Focus(ProfileFocusTarget.FirstTradeLength));
                Assert.True(editor.Controls["txtTradeLength"].Focused);
                // With 650 in the first field and 700 among the extras, the longest length is in
                // the extra field.
                Assert.True(editor.Focus(ProfileFocusTarget.longestTradeLength));
                Assert.True(editor.Controls["txtExtraTradeLengths"].Focused);
                // After 800 is typed in the first field, it becomes the longest. This goes by the
                // typed text, as EndEdit has not run again.
                Type(editor, "txtTradeLength", "800");
                Assert.True(editor.Focus(ProfileFocusTarget.longestTradeLength));
                Assert.True(editor.Controls["txtTradeLength"].Focused);
                Assert.True(editor.Focus(ProfileFocusTarget.ExtraTradeLengths));
                Assert.True(editor.Controls["txtExtraTradeLengths"].Focused);

                // Without a profile EndEdit writes nothing.
                editor.Clear();
                Assert.Equal("", editor.Controls["txtName"].Text);
                // Clear has removed the profile, so this EndEdit leaves the earlier profile's name
                // as it was.
                editor.EndEdit();
                Assert.Equal("Kozijn", profile.Name);
            }
        }

        [Fact]
        public void ProfilesEnteredBeforeFillInNewOnes()
        {
            string store = Path.Combine(_dir, "store.xml");
            var factory = new StandardProfileFactory(store);
            Form form;
            ucProfileEdit editor = EditorOnAForm(factory, out form);
            using (form)
            {
                // A profile without order code is not kept.
                editor.SetProfile(factory.CreateProfile("Nieuw profiel", "", false));
                editor.EndEdit();
                Assert.False(File.Exists(store));

                // A profile with an order code is written to the store when EditEdit ends, price
                // and trade length included.
                IProfile entered = factory.CreateProfile("Kozijn", "2051", true);
                editor.SetProfile(entered);
                Type(editor, "txtPrice", "12");
                Type(editor, "txtTradeLength", "650");
                editor.EndEdit();
                Assert.True(File.Exists(store));

                // Another session reads the store.
                var later = new StandardProfileFactory(store);
                // With true, the stored profile of the same name and code fills in the new one.
                // With false, the default length of 600 stays, and a different code matches
                // nothing, leaving the price at 0.
                IProfile filled = later.CreateProfile("Kozijn", "2051", true);
                Assert.Equal(Xml(later, entered), Xml(later, filled));
                Assert.False(filled.IsDirty);
                Assert.Equal(new double[] { 600 }, later.CreateProfile("Kozijn", "2051", false).Tradelengths);
                Assert.Equal(0m, later.CreateProfile("Kozijn", "2052", true).Price);

                // Typing the name and code of a stored profile fills in the rest.
                IProfile completed = null;
                // AutoCompleted passes on the filled profile, so completed shows whether and when
                // it fired.
                editor.AutoCompleted += (s, p) => completed = p;
                editor.SetProfile(factory.CreateProfile());
                editor.Controls["txtName"].Focus();
                Type(editor, "txtName", "Kozijn");
                editor.Controls["txtOrderCode"].Focus();
                // Entering the name and moving focus to the order code is not enough to complete
                // the profile.
                Assert.Null(completed);
                Type(editor, "txtOrderCode", "2051");
                // Once the code is typed and focus leaves the editor, the stored price of 12 and
                // length of 650 fill in both the profile and the fields.
                form.Controls["other"].Focus();
                Assert.Equal(12m, completed.Price);
                Assert.Equal("650", editor.Controls["txtTradeLength"].Text);
                Assert.Equal("12", editor.Controls["txtPrice"].Text);
            }
        }
    }
}
