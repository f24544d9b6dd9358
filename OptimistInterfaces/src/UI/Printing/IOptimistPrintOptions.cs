/*
 * Holds print sections as named options; a section is added with a name, a display name and an
 * enabled value, and looked up by name.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace Optimist.ui.Printing
{
    /// <summary>
    /// Defines a set of print options. 
    /// </summary>
    public interface IOptimistPrintOptions
    {

        Collection<IOptimistPrintOption> Sections { get; set; }



        IOptimistPrintOption GetSection(String name);

     
        void AddSection(String name, String displayName, Boolean value);
    }
}
