/*
 * Wraps a form with optional arrays of control names and strings to exclude, for use by tests. The
 * shorter constructors chain into the full one and pass null for every list they omit, so either
 * array can be null.
 */
using System;
using System.Windows.Forms;

namespace Optimist.Class.UnitTestHelpers
{
    /// <summary>
    /// Collects all controls of the form on which the test will be performed.
    /// </summary>
    public class TestableForm
    {
        public TestableForm(Form form, String[] exceptControls, String[] exceptStrings)
        {
            WinForm = form;
            ExceptControls = exceptControls;
            ExceptStrings  = exceptStrings;
        }

        /// <summary>
        /// ExceptStrings stays null with this constructor.
        /// </summary>
        public TestableForm(Form form, String[] exceptControls)
            : this(form, exceptControls, null)
        {
            WinForm = form;
            ExceptControls = exceptControls;
        }

        /// <summary>
        /// Both exclusion arrays are null with this constructor.
        /// </summary>
        public TestableForm(Form form)
            : this(form, null, null)
        {
         
        }



        public String[] ExceptControls
        {
            get; set;
        }

        public String[] ExceptStrings
        {
            get;
            set;
        }

        public Form WinForm
        {
            get; set; 
        }
    }
}
