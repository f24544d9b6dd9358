using System;
using System.Collections.ObjectModel;

namespace Optimist.ui.Printing
{
    /// <summary>
    /// One print section (or sub option of a section) that the user can switch on or off.
    /// </summary>
    public class OptimistPrintOption : IOptimistPrintOption
    {
        public OptimistPrintOption(String name, String displayName, Boolean enabled)
        {
            Name = name;
            DisplayName = displayName;
            Enabled = enabled;
            SubOptions = new Collection<IOptimistPrintOption>();
        }

        public String Name { get; set; }

        public Boolean Enabled { get; set; }

        public String DisplayName { get; set; }

        public Collection<IOptimistPrintOption> SubOptions { get; set; }

        public void AddSubOption(String name, String displayname, Boolean value)
        {
            SubOptions.Add(new OptimistPrintOption(name, displayname, value));
        }

        /// <summary>
        /// Null when no sub option has that name.
        /// </summary>
        public IOptimistPrintOption GetSubOption(string subOptionName)
        {
            return OptimistPrintOptions.Find(SubOptions, subOptionName);
        }
    }
}
