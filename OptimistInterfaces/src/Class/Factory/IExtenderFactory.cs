/*
 * Factory contract that lists the extender names it can build and builds one by name from an XML
 * string.
 */
using System;
using System.Collections.Generic;

namespace Optimist.Class.Factory
{
    public interface IExtenderFactory
    {
        ICollection<String> ManufacturableExtenders { get; }
        IExtender CreateExtender(string extenderName, string xml);
    }
}
