/*
 * Exposes the tooltip texts an object provides, as an enumerable of strings.
 */
using System;
using System.Collections.Generic;

namespace Optimist.UI
{
    public interface ITooltipContainer
    {
        IEnumerable<String> Tooltips { get;}
    }
}
