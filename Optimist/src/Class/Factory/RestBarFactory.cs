/*
 * Creates leftover bars and round-trips each one as a RestBar element with Quantity and Length
 * children. JobFactory builds its read path from NODENAME_RESTBAR, so written files and the reader
 * depend on the same name.
 */
using System.Xml;
using Optimist.Class.Project;
using OptimistCore;
using Ralvitix.Lib;

namespace Optimist.Class.Factory
{
    /// <summary>
    /// Creates leftover bars and writes a bar as its quantity and length.
    /// </summary>
    public class RestBarFactory : IRestBarFactory
    {
        private const string NODENAME_QUANTITY = "Quantity";
        private const string NODENAME_LENGTH = "Length";

        public string NODENAME_RESTBAR
        {
            get { return "RestBar"; }
        }

        public IOptimizeTarget CreateBar(int qty, double length)
        {
            return new RestBar { Quantity = qty, Length = length };
        }

        public IOptimizeTarget CreateBar(XmlNode node)
        {
            // Goes through CreateBar(qty, length), so bars read from a file are built the same way
            // as new ones.
            return CreateBar(XmlExtensions.GetIntValue(node, NODENAME_QUANTITY), XmlExtensions.GetDoubleValue(node, NODENAME_LENGTH));
        }

        public XmlNode ToXmlNode(IOptimizeTarget bar, XmlDocument oDoc)
        {
            XmlNode node = oDoc.CreateElement(NODENAME_RESTBAR);
            XmlExtensions.AppendChild(node, NODENAME_QUANTITY, bar.Quantity);
            XmlExtensions.AppendChild(node, NODENAME_LENGTH, bar.Length);
            return node;
        }
    }
}
