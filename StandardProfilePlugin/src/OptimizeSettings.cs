/*
 * Holds the sawing settings of one profile and raises PropertyChanged when one of them changes
 * value; StandardProfile subscribes to that event and passes the same names on while marking
 * itself dirty.
 */
using System.ComponentModel;
using OptimistCore;

namespace Optimist.StandardProfilePlugin
{
    /// <summary>
    /// How a profile is sawn. A change is announced under the name SimpleJob reads: "CutWidth",
    /// "Unusable", or "OptimizeSettings" for the bundle and connection settings. Assigning the
    /// value a property already has announces nothing.
    /// </summary>
    public class OptimizeSettings : IOptimizeSettings, INotifyPropertyChanged
    {
        private bool _useBundle;
        /// <summary>
        /// A new settings object starts with a bundle of 1 and every other setting false or zero.
        /// </summary>
        private int _bundle = 1;
        private bool _useConnections;
        private double _connectionSavings;
        private double _cutWidth;
        private double _unusableEnd;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool UseBundle
        {
            get { return _useBundle; }
            // The four bundle and connection properties share one name, so a listener learns that
            // one of them changed but not which.
            set { if (_useBundle != value) { _useBundle = value; OnChanged("OptimizeSettings"); } }
        }

        public int Bundle
        {
            get { return _bundle; }
            set { if (_bundle != value) { _bundle = value; OnChanged("OptimizeSettings"); } }
        }

        public bool UseConnections
        {
            get { return _useConnections; }
            set { if (_useConnections != value) { _useConnections = value; OnChanged("OptimizeSettings"); } }
        }

        public double ConnectionSavings
        {
            get { return _connectionSavings; }
            set { if (_connectionSavings != value) { _connectionSavings = value; OnChanged("OptimizeSettings"); } }
        }

        public double CutWidth
        {
            get { return _cutWidth; }
            // Doubles are compared exactly, so replacing 0.4 with 0.40000001 still counts as a
            // change and is announced.
            set { if (_cutWidth != value) { _cutWidth = value; OnChanged("CutWidth"); } }
        }

        public double UnusableEnd
        {
            get { return _unusableEnd; }
            set { if (_unusableEnd != value) { _unusableEnd = value; OnChanged("Unusable"); } }
        }

        private void OnChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
