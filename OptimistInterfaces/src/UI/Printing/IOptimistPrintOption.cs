using System;
using System.Drawing.Printing;
using System.Collections.ObjectModel;

namespace Optimist.ui.Printing
{
    /// <summary>
    /// Defines a set of print options. 
    /// </summary>
    public interface IOptimistPrintOption
    {
        /// <summary>
        /// The name for this section.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Indicates if the section should be printed.
        /// </summary>
        Boolean Enabled { get; set; }

        /// <summary>
        /// The name how this section is displayed.
        /// </summary>
        String DisplayName { get; set; }


        Collection<IOptimistPrintOption> SubOptions { get; set; }

        /// <summary>
        /// Adds a child option with the given name, display text and enabled state.
        /// </summary>
        void AddSubOption(String Name, String  displayname, Boolean value);

        IOptimistPrintOption GetSubOption(string subOptionName);
    }
}
