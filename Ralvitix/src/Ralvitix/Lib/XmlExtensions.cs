using System;
using System.Xml;
using System.Globalization;
using System.IO;

namespace Ralvitix.Lib
{
    /// <summary>
    /// Extension voor XmlDocument objecten
    /// </summary>
    public static class XmlExtensions
    {
        /// <summary>
        /// A null value appends nothing and returns null instead of an empty element.
        /// </summary>
        public static XmlNode AppendChild(XmlNode oNode, string sNodeName, string sVal)
        {
            if (sVal != null)
            {
                // The node is created by the document that holds oNode, since a node may only be
                // appended within the document that created it; a document node is its own.
                XmlNode oResultNode = XmlTools.CreateNode(oNode as XmlDocument ?? oNode.OwnerDocument, sNodeName, sVal);
                return oNode.AppendChild(oResultNode);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Appends a new child node to the xml node passed
        /// </summary>
        public static XmlNode AppendChild(XmlNode oNode, string sNodeName, double dVal)
        {
            XmlNode oResultNode = XmlTools.CreateNode(oNode as XmlDocument ?? oNode.OwnerDocument, sNodeName, dVal);
            return oNode.AppendChild(oResultNode);
        }

        /// <summary>
        /// Appends a new child node to the xml node passed
        /// </summary>
        public static XmlNode AppendChild(XmlNode oNode, string sNodeName, decimal dcVal)
        {
            XmlNode oResultNode = XmlTools.CreateNode(oNode as XmlDocument ?? oNode.OwnerDocument, sNodeName, dcVal);
            return oNode.AppendChild(oResultNode);
        }

        public static XmlNode AppendChild(XmlNode oNode, string sNodeName, int iVal)
        {
            XmlNode oResultNode = XmlTools.CreateNode(oNode as XmlDocument ?? oNode.OwnerDocument, sNodeName, iVal);
            return oNode.AppendChild(oResultNode);
        }

        /// <summary>
        /// Returns null when the child is missing and the text, possibly empty, when present.
        /// </summary>
        public static string GetStringValue(XmlNode oParentNode, string sNodeName)
        {
            XmlNode oNodeRes = oParentNode.SelectSingleNode(sNodeName);

            return (oNodeRes != null) ? oNodeRes.InnerText : null;
        }

        /// <summary>
        /// Returns the node value as a double value. Returns 0 if error occurs
        /// </summary>
        public static double GetDoubleValue(XmlNode oNode, string sNodeName)
        {
            XmlNode oChild= oNode.SelectSingleNode(sNodeName);
            return GetDoubleValue(oChild);
        }

        /// <summary>
        /// Returns the node value as a double value. Returns 0 if error occurs
        /// </summary>
        public static double GetDoubleValue(XmlNode oNode)
        {
            // Missing node or text that is not an invariant-culture number both yield 0.
            if (oNode == null) return 0;
            else
            {
                try
                {
                    return double.Parse(oNode.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns the node value as a decimal value. Returns 0 if error occurs
        /// </summary>
        public static decimal GetDecimalValue(XmlNode oNode, string sNodeName)
        {
            XmlNode oChild = oNode.SelectSingleNode(sNodeName);
            return GetDecimalValue(oChild);
        }

        /// <summary>
        /// Returns the node value as a decimal  value. Returns 0 if error occurs
        /// </summary>
        public static decimal GetDecimalValue(XmlNode oNode)
        {
            if (oNode == null)
            {
                return 0;
            }
            else
            {
                try
                {
                    return decimal.Parse(oNode.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns the value of the xml node as a integer value. Returns 0 if the node is missing
        /// </summary>
        public static int GetIntValue(XmlNode oParentNode, string sNodeName)
        {
            XmlNode oChild = oParentNode.SelectSingleNode(sNodeName);
            return GetIntValue(oChild);
        }

        /// <summary>
        /// Gets an integer value from the node passed. Returns 0 if node is missing.
        /// </summary>
        public static int GetIntValue(XmlNode oNode)
        {
            if (oNode == null)
            {
                return 0;
            }
            else
            {
                try
                {
                    // Invariant culture, default integer style: "1,000" and "1.5" fail and give 0;
                    // values outside Int32 range also give 0.
                    return int.Parse(oNode.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns the bool value of the node. False when missing
        /// </summary>
        public static bool GetBoolValue(XmlNode oParentNode, string sNodeName)
        {
            XmlNode oChild = oParentNode.SelectSingleNode(sNodeName);
            return GetBoolValue(oChild);
        }

        /// <summary>
        /// Returns the bool value of the node. False when missing
        /// </summary>
        public static bool GetBoolValue(XmlNode oNode)
        {
            if (oNode == null)
            {
                return false;
            }
            else
            {
                try
                {
                    // Only "true"/"false" (any case, surrounding whitespace allowed) parse;
                    // anything else including "1" gives false.
                    return bool.Parse(oNode.InnerText);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Missing attribute and unparsable text both give 0; TryParse uses the current culture.
        /// </summary>
        public static int GetIntAttributeValue(XmlNode node, string attName)
        {
            string s = GetStringAttributeValue(node, attName);
            if (s == null)
            {
                return 0;
            }
            int iRes;
            if (int.TryParse(s, out iRes))
            {
                return iRes;
            }
            else
            {
                return 0;
            }
        }

        private static string GetStringAttributeValue(XmlNode node, string attName)
        {
            // Attributes is null for nodes that are not elements, so such a node throws here.
            XmlAttribute xa = node.Attributes[attName];
            if (xa == null)
            {
                return null;
            }
            return xa.Value;
        }

        public static XmlNode CreateNodeFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            return CreateNodeFromXml(xml, doc);
        }

        public static XmlNode CreateNodeFromXml(string xml, XmlDocument oDoc)
        {
            try
            {
                XmlTextReader xtr = new XmlTextReader(new StringReader(xml));
                // No resolver, so external entities and DTDs referenced by the text are not
                // fetched.
                xtr.XmlResolver = null;
                // ReadNode reads only the first node; any further content in the string is
                // ignored.
                return oDoc.ReadNode(xtr);
            }
            catch
            {
                // Any parse error returns null rather than throwing.
                return null;
            }
        }
    }
}
