/*
 * Carries an IUnitSettings instance to handlers of a units-changed event; the constructor stores
 * it as given, null included, and the public setter lets it be replaced afterwards.
 */
using System;
using Optimist.Class.Printing;

namespace Optimist.Class.Configuration
{
    public class UnitsChangedEventArgs : EventArgs
    {
        public UnitsChangedEventArgs(IUnitSettings settings)
        {
            UnitSettings = settings;
        }
     
        public IUnitSettings UnitSettings
        {
            get;set;
        }
        
    }

 

}
