using System.Xml;
using OptimistCore;

namespace Optimist.Class.Factory
{
    public interface IPartFactory
    {
        IPart CreatePart();
        /// <summary>
        /// The cut types at the two ends of a part.
        /// </summary>
        IPart CreatePart(cut_type cutLeft, cut_type cutRight);
        IPart CreatePart(System.Xml.XmlNode nodeProfile);

        string NODENAME_PART { get; }

        /// <summary>
        /// Translates the object to an XmlNode
        /// </summary>
        /// <param name="oDoc"></param>
        /// <returns></returns>
        XmlNode ToXmlNode(IPart part, XmlDocument oDoc);


        /// <summary>
        /// Builds a part from a line of text.
        /// </summary>
        IPart ParsePart(string text);
    }
}
