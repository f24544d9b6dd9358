using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Optimist.Class;
using OptimistCore;

namespace Optimist.StandardProfilePlugin
{
    /// <summary>
    /// A profile bar. Every change marks it dirty and is announced through PropertyChanged under
    /// the property's name; changes of its optimise settings are passed on under the names the
    /// settings use ("CutWidth", "Unusable", "OptimizeSettings"). Assigning the value a property
    /// already has announces nothing.
    /// </summary>
    public class StandardProfile : IProfile
    {
        private string _name = "";
        private string _orderCode = "";
        private string _color = "";
        private decimal _price;
        private bool _isSymmetric;
        private ObservableCollection<double> _tradelengths;
        private IOptimizeSettings _optimizeSettings;
        private bool _isDirty;
        private readonly Dictionary<string, IExtender> _extensions = new Dictionary<string, IExtender>();

        public StandardProfile()
        {
            SetTradelengths(new ObservableCollection<double>());
            SetOptimizeSettings(new OptimizeSettings());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler NameChanged;

        /// <summary>
        /// The order code and the name, e.g. "2051 Kozijn"; only the name when there is no code.
        /// </summary>
        public string ListName
        {
            get { return string.IsNullOrWhiteSpace(OrderCode) ? Name : OrderCode + " " + Name; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnChanged("Name");
                    NameChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string OrderCode
        {
            get { return _orderCode; }
            set
            {
                if (_orderCode != value)
                {
                    _orderCode = value;
                    OnChanged("OrderCode");
                    NameChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string Color
        {
            get { return _color; }
            set { if (_color != value) { _color = value; OnChanged("Color"); } }
        }

        public decimal Price
        {
            get { return _price; }
            set { if (_price != value) { _price = value; OnChanged("Price"); } }
        }

        public bool IsSymmetric
        {
            get { return _isSymmetric; }
            set { if (_isSymmetric != value) { _isSymmetric = value; OnChanged("IsSymmetric"); } }
        }

        /// <summary>
        /// The profile keeps its own copy of the lengths it is given; adding to or removing from
        /// the returned collection counts as a change of the trade lengths too.
        /// </summary>
        public Collection<double> Tradelengths
        {
            get { return _tradelengths; }
            set
            {
                if (!_tradelengths.SequenceEqual(value))
                {
                    SetTradelengths(new ObservableCollection<double>(value));
                    OnChanged("Tradelengths");
                }
            }
        }

        public IOptimizeSettings OptimizeSettings
        {
            get { return _optimizeSettings; }
            set
            {
                if (_optimizeSettings != value)
                {
                    SetOptimizeSettings(value);
                    OnChanged("OptimizeSettings");
                }
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
        }

        public void ResetDirty()
        {
            _isDirty = false;
        }

        /// <summary>
        /// True when both profiles give the same cutting plan: the same trade lengths and the same
        /// optimise settings. Name, order code, colour and price play no part in the plan.
        /// </summary>
        public bool IsEqualForOptimization(IProfile profile)
        {
            IOptimizeSettings a = OptimizeSettings, b = profile.OptimizeSettings;
            return Tradelengths.SequenceEqual(profile.Tradelengths) &&
                   a.CutWidth == b.CutWidth && a.UnusableEnd == b.UnusableEnd &&
                   a.UseBundle == b.UseBundle && a.Bundle == b.Bundle &&
                   a.UseConnections == b.UseConnections && a.ConnectionSavings == b.ConnectionSavings;
        }

        /// <summary>
        /// A clean copy with its own trade lengths and settings; the extensions are shared.
        /// </summary>
        public IProfile Clone()
        {
            IOptimizeSettings s = OptimizeSettings;
            StandardProfile copy = new StandardProfile
            {
                _name = _name,
                _orderCode = _orderCode,
                _color = _color,
                _price = _price,
                _isSymmetric = _isSymmetric
            };
            copy.SetTradelengths(new ObservableCollection<double>(_tradelengths));
            copy.SetOptimizeSettings(new OptimizeSettings
            {
                CutWidth = s.CutWidth,
                UnusableEnd = s.UnusableEnd,
                UseBundle = s.UseBundle,
                Bundle = s.Bundle,
                UseConnections = s.UseConnections,
                ConnectionSavings = s.ConnectionSavings
            });
            foreach (KeyValuePair<string, IExtender> extension in _extensions)
            {
                copy._extensions.Add(extension.Key, extension.Value);
            }
            return copy;
        }

        #region IExtendable

        public void SetExtension(string name, IExtender extension)
        {
            _extensions[name] = extension;
            OnChanged("Extensions");
        }

        /// <summary>
        /// Null when no extension is stored under the name.
        /// </summary>
        public IExtender GetExtension(string name)
        {
            IExtender extension;
            _extensions.TryGetValue(name, out extension);
            return extension;
        }

        public bool IsExtended
        {
            get { return _extensions.Count > 0; }
        }

        public Collection<IExtender> GetExtensions()
        {
            return new Collection<IExtender>(_extensions.Values.ToList());
        }

        /// <summary>
        /// The extensions under their names, for the factory that writes them.
        /// </summary>
        internal IEnumerable<KeyValuePair<string, IExtender>> NamedExtensions
        {
            get { return _extensions; }
        }

        #endregion

        public override string ToString()
        {
            return ListName;
        }

        private void SetTradelengths(ObservableCollection<double> lengths)
        {
            if (_tradelengths != null)
            {
                _tradelengths.CollectionChanged -= Tradelengths_CollectionChanged;
            }
            _tradelengths = lengths;
            _tradelengths.CollectionChanged += Tradelengths_CollectionChanged;
        }

        private void SetOptimizeSettings(IOptimizeSettings settings)
        {
            if (_optimizeSettings is INotifyPropertyChanged)
            {
                ((INotifyPropertyChanged)_optimizeSettings).PropertyChanged -= OptimizeSettings_PropertyChanged;
            }
            _optimizeSettings = settings;
            if (_optimizeSettings is INotifyPropertyChanged)
            {
                ((INotifyPropertyChanged)_optimizeSettings).PropertyChanged += OptimizeSettings_PropertyChanged;
            }
        }

        private void Tradelengths_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnChanged("Tradelengths");
        }

        private void OptimizeSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChanged(e.PropertyName);
        }

        private void OnChanged(string propertyName)
        {
            _isDirty = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
