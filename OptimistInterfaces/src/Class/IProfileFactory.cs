using System.Xml;
using Optimist.Class.Factory;

namespace Optimist.Class
{
    /// <summary>
    /// Builds profiles, reads them from XML and writes them back, and passes named extensions on to
    /// the registered extender factories.
    /// </summary>
    public interface IProfileFactory
    {

       

        IProfile CreateProfile();

        IProfile CreateProfile(XmlNode nodeProfile);
        void AddExtenderFactory(IExtenderFactory f);
        /// <summary>
        /// The XML element name used for a profile node.
        /// </summary>
        string NODENAME_PROFILE { get; }
        /// <summary>
        /// Builds the named extension from its XML text using one of the registered extender
        /// factories.
        /// </summary>
        IExtender CreateExtension(string extenderName, string xml);
        XmlNode ToXmlNode(IProfile prof, XmlDocument oDoc);

        /// <summary>
        /// Creates a profile with the specified name and number. This method checks if the
        /// profile is known as a standard profile and updates the rest of the properties with
        /// the standard profile.
        /// </summary>
        /// <param name="naam"></param>
        /// <param name="nr"></param>
        /// <returns></returns>
        IProfile CreateProfile(string naam, string nr, bool useStoredData);
    }
}
