/*
 * Lets an object hold named extensions, each able to write itself to XML, and look them up by name
 * or list them all.
 */
using System.Collections.ObjectModel;

namespace Optimist.Class
{
    public interface IExtendable
    {
        void SetExtension(string name, IExtender extension);
        IExtender GetExtension(string name);
        bool IsExtended { get; }
        Collection<IExtender> GetExtensions();
    }

    public interface IExtender
    {
        string ToXml();
    }


}
