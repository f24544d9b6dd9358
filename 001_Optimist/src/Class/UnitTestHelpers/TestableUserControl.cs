using System;
using System.Windows.Forms;

namespace Optimist.Class.UnitTestHelpers
{
    public class TestableUserControl
    {
        /// <summary>
        /// Either exclusion list may be null; the shorter constructors pass null for the lists they
        /// leave out.
        /// </summary>
        public TestableUserControl(UserControl f, String[] ex, String[] exString)
        {
            Control = f;
            ExceptControls = ex;
            ExceptStrings = exString;
        }

        /// <summary>
        /// Chains to the full constructor, then sets the same two values again; ExceptStrings stays
        /// null.
        /// </summary>
        public TestableUserControl(UserControl f, String[] ex)
            : this(f, ex, null)
        {
            Control = f;
            ExceptControls = ex;
        }

        /// <summary>
        /// Nothing is excluded; both lists stay null.
        /// </summary>
        public TestableUserControl(UserControl f)
            : this(f, null, null)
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
