/*
 * Converts objects to and from XML text and XML files with XmlSerializer, using the object's
 * runtime type when writing and the generic type argument when reading. DeepCopy chains
 * ToXmlString into FromXmlString, so a copy carries only what XmlSerializer writes, which is
 * public read/write fields and properties. Most failures are rethrown as ApplicationException with
 * the original as InnerException. The file methods open and close their own writer or reader.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Text;


namespace Ralvitix.Lib
{
    public class Serializer
    {
        /// <summary>
        /// FromXmlString compares only the first five characters, "&lt;?xml", and prepends the
        /// whole declaration when they differ.
        /// </summary>
        private const string XML_VERSION = @"<?xml version=""1.0"" encoding=""UTF-8""?>";
        public static string ToXmlString(object obj)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                // The parameterless UTF8Encoding emits no byte-order mark, so the decoded string
                // starts directly with the XML declaration.
                XmlTextWriter xtw = new XmlTextWriter(ms, new UTF8Encoding());

                // GetType is the runtime type, so a derived object is written with the derived
                // root element; a null obj throws here and is wrapped below.
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());

                xmlSerializer.Serialize(xtw, obj);

                byte[] byteArray = ms.ToArray();
                return System.Text.Encoding.UTF8.GetString(byteArray);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Serialization failed", ex);
            }
        }

        public static T FromXmlString<T>(string sXml)
        {
            try
            {
                // The comparison is case-sensitive. Example: "<Item/>" begins "<Ite" and gets the
                // declaration prepended. A null string or a trimmed string shorter than five
                // characters throws here, and that exception is wrapped.
                if (sXml.Trim().Substring(0, 5) != XML_VERSION.Substring(0, 5))
                {
                    sXml = XML_VERSION + sXml.Trim();
                }
                XmlSerializer oXmlSerializer = new XmlSerializer(typeof(T));
                UTF8Encoding xmlEncoding = new UTF8Encoding();
                // The text is encoded as UTF-8 bytes, matching the encoding named in the
                // declaration.
                byte[] inByteArray = xmlEncoding.GetBytes(sXml);
                MemoryStream ms = new MemoryStream(inByteArray);
                // A root element that does not match T throws InvalidOperationException, which is
                // wrapped below.
                return (T)oXmlSerializer.Deserialize(ms);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Deserialization failed", ex);
            }

        }

        public static T DeepCopy<T>(T source)
        {
            try
            {
                // Both steps already wrap their own failures, so the rethrow passes on an
                // ApplicationException unchanged.
                string sDump = Serializer.ToXmlString(source);
                return Serializer.FromXmlString<T>(sDump);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static bool ToXmlFile(object obj, string sFileName)
        {
            bool isSuccess;
            // The serializer and the file writer are created before the try block, so failures
            // here, such as a null obj or a bad path, are not wrapped. The writer creates or
            // overwrites the file.
            XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
            UTF8Encoding xmlEncoding = new UTF8Encoding();
            XmlTextWriter xmlWriter = new XmlTextWriter(sFileName, xmlEncoding);
            try
            {
                xmlSerializer.Serialize(xmlWriter, obj);
                isSuccess = true;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Serialiseren niet gelukt", ex);
            }
            finally
            {
                // Closing in finally releases the file even when serialization throws.
                xmlWriter.Close();
            }
            // The method either returns true or throws.
            return isSuccess;

        }

        public static T FromXmlFile<T>(string sXmlFile)
        {

            try
            {
                TextReader textReader;
                T oObjekt;
                XmlSerializer deserializer = new XmlSerializer(typeof(T));
                // A missing file throws inside the try block, so the outer catch wraps it again;
                // callers find the not-found message in InnerException.
                if (File.Exists(sXmlFile))
                {
                    textReader = new StreamReader(sXmlFile);
                    try
                    {
                        oObjekt = (T)deserializer.Deserialize(textReader);
                    }
                    finally
                    {
                        // The reader is closed before the object is returned, whether or not
                        // deserialization succeeded.
                        textReader.Close();
                    }
                    return oObjekt;
                }
                else
                {
                    throw new ApplicationException("Deserialiseren uit bestand niet gelukt\r\nBestand " + sXmlFile + " niet gevonden.");
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Deserialiseren uit bestand niet gelukt", ex);
            }
        }
    }
}
