using System;
using System.Collections.ObjectModel;

namespace Optimist.ui.Printing
{
    /// <summary>
    /// The print sections of a page, by name (PrintConstants).
    /// </summary>
    public class OptimistPrintOptions : IOptimistPrintOptions
    {
        public OptimistPrintOptions()
        {
            Sections = new Collection<IOptimistPrintOption>();
        }

        public Collection<IOptimistPrintOption> Sections { get; set; }

        /// <summary>
        /// Null when no section has that name.
        /// </summary>
        public IOptimistPrintOption GetSection(String name)
        {
            return Find(Sections, name);
        }

        public void AddSection(String name, String displayName, Boolean value)
        {
            Sections.Add(new OptimistPrintOption(name, displayName, value));
        }

        internal static IOptimistPrintOption Find(Collection<IOptimistPrintOption> options, string name)
        {
            foreach (IOptimistPrintOption option in options)
            {
                if (option.Name == name)
                {
                    return option;
                }
            }

            return null;
        }
    }
}
