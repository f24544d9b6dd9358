using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.IO;

namespace Ralvitix.Lib
{
    /// <summary>
    /// Utilities
    /// </summary>
    public class XmlTools
    {
        /// <summary>
        /// Gets a node value
        /// </summary>
        public static string GetNodeVal(XmlNode oParentNode, string sNode)
        {
            XmlNode oNode = oParentNode.SelectSingleNode(sNode);

            if (oNode == null)
            {
                return null;
            }

            return oNode.InnerText;
        }

        /// <summary>
        /// Gets a bool node value, defaultValue if node is missing
        /// </summary>
        public static bool GetBoolNodeVal(XmlNode oParentNode, string sNode, bool defaultValue)
        {
            // A missing node and an empty or whitespace value both yield defaultValue.
            string sVal = GetNodeVal(oParentNode, sNode);
            bool bRes = defaultValue;
            if (!string.IsNullOrWhiteSpace(sVal))
            {
                // TryParse sets bRes to false when parsing fails, so text like "yes" gives false
                // rather than defaultValue; only "true"/"false" in any case are accepted.
                bool.TryParse(sVal, out bRes);
            }

            return bRes;
        }

        /// <summary>
        /// Creates an element node
        /// </summary>
        public static XmlNode CreateNode(XmlDocument oDoc, string sName, string sVal)
        {
            XmlNode oNode = oDoc.CreateElement(sName);
            XmlText oText = oDoc.CreateTextNode(sVal);
            oNode.AppendChild(oText);
            return oNode;
        }

        /// <summary>
        /// Creates an element node. Conains a decimal value
        /// </summary>
        public static XmlNode CreateNode(XmlDocument oDoc, string sName, decimal dcVal)
        {
            // Invariant culture keeps the decimal point as "." whatever the thread culture, e.g.
            // 1234.5 is written as "1234.5", never "1234,5".
            return CreateNode(oDoc, sName, dcVal.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
        }

        /// <summary>
        /// Creates an element node. Contains a double value
        /// </summary>
        public static XmlNode CreateNode(XmlDocument oDoc, string sName, double dVal)
        {
            return CreateNode(oDoc, sName, dVal.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
        }

        /// <summary>
        /// Creates an element node. Contains a int value
        /// </summary>
        public static XmlNode CreateNode(XmlDocument oDoc, string sName, int iVal)
        {
            return CreateNode(oDoc, sName, iVal.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
        }

        /// <summary>
        /// Gets a node value as a double value
        /// </summary>
        public static double GetDoubleVal(XmlNode oNode)
        {
            // A missing node and unparsable text both give 0, so callers cannot tell them apart
            // from a real zero.
            if (oNode == null)
            {
                return 0;
            }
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
        /// Gets a node value as a decimal value
        /// </summary>
        public static decimal GetDecimalVal(XmlNode oNode)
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
        /// One cache is shared by all callers and every overload; each call that names a different
        /// source replaces it, so alternating between two stylesheets reloads on every call.
        /// </summary>
        private static TransformCache m_oCachedTransform = new TransformCache();

        /// <summary>
        /// Transforms an object into a html string using the xslt file
        /// </summary>
        public static string TransformToHtmlString<T>(T oBron, string sXslt)
        {
            return TransformToHtmlString<T>(oBron, sXslt, null);
        }

        public static string TransformToHtmlString<T>(T oBron, string sXslt, string sDebugXml)
        {
            return TransformToHtmlString(oBron, sXslt, sDebugXml, false);
        }

        public static string TransformToHtmlString<T>(T oBron, string sXslt, string sDebugXml, bool bForceXslReload)
        {
            try
            {
                TransformCache oCache = m_oCachedTransform;
                // The file check only runs when the cache will be reloaded, so a cached stylesheet
                // is still used after its file is deleted.
                if (bForceXslReload || oCache.SourceFile != sXslt)
                {
                    // don't try if you don't need to
                    if (!File.Exists(sXslt))
                    {
                        // Appends the currently cached file name to the message, which is empty
                        // when nothing was loaded from a file.
                        throw new FileNotFoundException("Xslt file " + sXslt + " not found. " + oCache.SourceFile);
                    }
                }

                // only load xsl file once
                if (bForceXslReload || oCache.SourceFile != sXslt)
                {
                    // Reload is keyed on the path string only; a changed file at the same path is
                    // picked up only with bForceXslReload.
                    m_oCachedTransform = oCache = new TransformCache(sXslt);
                }

                return TransformToHtmlString<T>(oBron, oCache.Transformer, sDebugXml);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Serialization failed.", ex);
            }
        }

        public static string TransformToHtmlString<T>(T oBron, Stream strmXslt)
        {
            return TransformToHtmlString<T>(oBron, strmXslt, "");
        }

        public static string TransformToHtmlString<T>(T oBron, Stream strmXslt, string sDebugXml)
        {
            try
            {
                // only load xsl file once
                TransformCache oCache = m_oCachedTransform;
                if (strmXslt != oCache.SourceStream)
                {
                    m_oCachedTransform = oCache = new TransformCache(strmXslt);
                }

                // transform
                return TransformToHtmlString<T>(oBron, oCache.Transformer, sDebugXml);
            }
            catch
            {
                throw;
            }
        }

        public static string TransformToHtmlString<T>(T oBron, XslCompiledTransform oTransformer)
        {
            return TransformToHtmlString(oBron, oTransformer, "");
        }

        public static string TransformToHtmlString<T>(T oBron, XslCompiledTransform oTransformer, string sDebugXml)
        {
            try
            {
                // serialize bron element to xml doc
                XmlDocument oXmlDoc = new XmlDocument();
                // The object is serialized to XML text and parsed again so the stylesheet runs
                // over the same XML that Serializer produces.
                string sSchematrixXml = Serializer.ToXmlString(oBron);
                oXmlDoc.LoadXml(sSchematrixXml);

                // Null or empty sDebugXml skips the dump; a failed save is ignored so the
                // transform still runs.
                if (!string.IsNullOrEmpty(sDebugXml))
                {
                    // for troubleshooting; save source xml onto disk
                    try
                    {
                        oXmlDoc.Save(sDebugXml);
                    }
                    catch { }
                }

                // transform to html fragment
                StringWriter sw = new StringWriter();
                XmlTextWriter oWriter = new XmlTextWriter(sw);

                // only load xsl file once; the local keeps this call on its own transformer when
                // another thread replaces the shared cache meanwhile
                TransformCache oCache = m_oCachedTransform;
                if (oCache.Transformer != oTransformer)
                {
                    m_oCachedTransform = oCache = new TransformCache(oTransformer);
                }

                oCache.Transform(oXmlDoc, oWriter);
                // The writer is not flushed before reading sw.
                return sw.ToString();
            }
            catch
            {
                throw;
            }
        }

    }
}
