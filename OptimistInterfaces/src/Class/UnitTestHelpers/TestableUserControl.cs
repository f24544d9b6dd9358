/*
 * Wraps a user control with optional arrays of control names and strings to exclude, for use by
 * tests. The shorter constructors chain into the full one and pass null for every list they omit,
 * so either array can be null.
 */
using System;
using System.Windows.Forms;

namespace Optimist.Class.UnitTestHelpers
{
    public class TestableUserControl
    {
        public TestableUserControl(UserControl control, String[] exceptControls, String[] exceptStrings)
        {
            Control = control;
            ExceptControls = exceptControls;
            ExceptStrings = exceptStrings;
        }

        /// <summary>
        /// ExceptStrings stays null with this constructor.
        /// </summary>
        public TestableUserControl(UserControl control, String[] exceptControls)
            : this(control, exceptControls, null)
        {
            Control = control;
            ExceptControls = exceptControls;
        }

        /// <summary>
        /// Both exclusion arrays are null with this constructor.
        /// </summary>
        public TestableUserControl(UserControl control)
            : this(control, null, null)
        {

        }



        public String[] ExceptControls
        {
            get;
            set;
        }

        public String[] ExceptStrings
        {
            get;
            set;
        }

        public UserControl Control
        {
            get;
            set;
        }
    }
}
