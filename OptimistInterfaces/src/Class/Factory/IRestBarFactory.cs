using System;
using System.Xml;
using OptimistCore;

namespace Optimist.Class.Factory
{
    /// <summary>
    /// Leftover bars are handled as optimize targets with a quantity and a length.
    /// </summary>
    public interface IRestBarFactory
    {
        /// <summary>
        /// Creates a new ResBar object from an XMLNode
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        IOptimizeTarget CreateBar(XmlNode node);
        

        /// <summary>
        /// Serializes a ResBar to an XmlNode
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="oDoc"></param>
        /// <returns></returns>
        XmlNode ToXmlNode(IOptimizeTarget bar,XmlDocument oDoc);
        /// <summary>
        /// The XML element name used for a leftover bar.
        /// </summary>
        String NODENAME_RESTBAR{get;}

        /// <summary>
        /// Creates a new ResBar
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        IOptimizeTarget CreateBar(int qty, double length);
    }
}
