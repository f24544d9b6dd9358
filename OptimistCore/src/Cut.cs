using System;
using System.ComponentModel;

namespace OptimistCore
{
    /// <summary>
    /// A cut of one type. Two cuts are equal when their types are; a change of type is reported
    /// as "Type".
    /// </summary>
    [Serializable]
    public class Cut : ICut, INotifyPropertyChanged
    {
        private cut_type _type;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public Cut(cut_type type)
        {
            _type = type;
        }

        public cut_type Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Type"));
                }
            }
        }

        public override bool Equals(object obj)
        {
            ICut other = obj as ICut;
            return other != null && other.Type == _type;
        }

        public override int GetHashCode()
        {
            return _type.GetHashCode();
        }
    }
}
