/*
 * Enumerates a list of IOptimizable as IPart by forwarding each call to the list's enumerator and
 * casting Current; an element that is not an IPart throws InvalidCastException when read through
 * the typed Current.
 */
using System.Collections.Generic;
using System.Collections;

namespace Optimist.Class.Project
{
    public class PartEnumerator : IEnumerator<IPart>
    {

        IEnumerator<OptimistCore.IOptimizable> _enum;
        public PartEnumerator(List<OptimistCore.IOptimizable> parts)
        {
            _enum = parts.GetEnumerator();
        }

        public IPart Current
        {
            get { return (IPart)_enum.Current; }
        }

        public void Dispose()
        {
            _enum.Dispose();
        }

        object IEnumerator.Current
        {
            // The non-generic Current returns the element without the cast.
            get { return _enum.Current; }
        }

        public bool MoveNext()
        {
            return _enum.MoveNext();
        }

        public void Reset()
        {
            _enum.Reset();
        }
    }
}
