/*
 * A part to optimize that carries a tag, compares to other optimizables and can copy itself.
 */
using System;
using OptimistCore;

namespace Optimist.Class
{
    public interface IPart : IOptimizable, IComparable<IOptimizable>
    {
        string Tag { get; set; }


        IPart CreateCopy();
    }
}
