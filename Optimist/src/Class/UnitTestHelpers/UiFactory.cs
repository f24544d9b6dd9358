/*
 * Builds instances of the application's forms and user controls, wrapped for tests. Both methods
 * first check that the calling assembly has the same public key token as this one and throw
 * UnauthorizedAccessException otherwise. They return filled lists, so the check and every
 * constructor run at call time, not during enumeration. Config must be set before AllUserControls
 * is called, because the units preferences control receives it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optimist.Plugin;
using Optimist.Class.Configuration;

namespace Optimist.Class.UnitTestHelpers
{
    public class UiFactory
    {
        public static IEnumerable<TestableForm> AllForms()
        {
            if (!Optimist.Class.Plugin.PluginSecurity.IsOptimistAssembly(System.Reflection.Assembly.GetCallingAssembly()))
                throw new UnauthorizedAccessException();

            // Every form is constructed here, so its constructor runs once per call.
            List<TestableForm> forms = new List<TestableForm>();

            forms.Add(new TestableForm(new Optimist.ui.frmPreferences()));
            // Some entries give TestableForm one or two extra string arrays naming controls or
            // texts of that form.
            forms.Add(new TestableForm(new Optimist.ui.frmLicentie(), new string[] { "txtCode", "txtName" }));
            forms.Add(new TestableForm(new Optimist.ui.frmOptimist()));
            forms.Add(new TestableForm(new Optimist.ui.frmPluginManager()));
            forms.Add(new TestableForm(new Optimist.ui.frmKiesPrinter()));
            forms.Add(new TestableForm(new Optimist.ui.Printing.frmPageSetting()));
            forms.Add(new TestableForm(new Optimist.ui.TimeTrial.frmTrialEnd()));
            forms.Add(new TestableForm(new Optimist.ui.TimeTrial.frmTrialExtender()));
            forms.Add(new TestableForm(
                new Optimist.ui.OptimistAboutBox(), 
                new string[] { "labelProductName", "labelCopyright", "labelCompanyName", "labelVersion" }, 
                new string[] { "Info Optimist" } ));
            forms.Add(new TestableForm(new Optimist.ui.TimeTrial.frmTrialStatus()));

            

            return forms;
        }

        public static IEnumerable<TestableUserControl> AllUserControls()
        {
            if (!Optimist.Class.Plugin.PluginSecurity.IsOptimistAssembly(System.Reflection.Assembly.GetCallingAssembly()))
                throw new UnauthorizedAccessException();
            return new List<TestableUserControl>()
            {
                                new TestableUserControl(new Optimist.ui.Preferences.ucUnitsPreferences(Config)),
                new TestableUserControl(new Optimist.ui.ucOrderlist()),
                new TestableUserControl(new Optimist.ucProject()),
                new TestableUserControl(new Optimist.ui.OptimistPage()),
                new TestableUserControl(new Optimist.ucCutList()),
                new TestableUserControl(new Optimist.ui.Pages.ucProfileSubDialogs()),
                new TestableUserControl(new Optimist.ucOptimInput(),new string[] { "lblState" }),
                new TestableUserControl(new Optimist.ui.ucPieceGrid()),
                new TestableUserControl(new Optimist.ucPieceNavigation()),
                new TestableUserControl(new Optimist.ui.ucOptimizationSettings()),
                new TestableUserControl(new Optimist.ui.ucPieceLine()),
                new TestableUserControl(new Optimist.ui.ucRestGrid()),
                new TestableUserControl(new Optimist.ui.ucRestLine())
            };
        }

        /// <summary>
        /// Static and shared by all callers; it is null until set, and AllUserControls passes its
        /// current value to ucUnitsPreferences.
        /// </summary>
        public static IApplicationConfiguration Config
        {
            get;
            set;
        }

    }
}
