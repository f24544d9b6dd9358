/*
 * Holds a compiled XSLT together with the stream or file path it was loaded from, so callers can
 * compare that source to decide whether to reuse it. Each loading constructor compiles immediately
 * and clears the other source, so at most one source is recorded. The parameterless constructor
 * leaves a transformer with no stylesheet loaded and no source recorded. The setters replace one
 * field only and never recompile. Transform always passes the same argument list, and no
 * parameters are ever added to it.
 */
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;

namespace Ralvitix.Lib
{
    /// <summary>
    /// Xsl transform helper.
    /// Caches Xsl file
    /// </summary>
    internal class TransformCache
    {
        private Stream m_oSourceStream = null;
        private string m_sSourceFile = "";
        private XslCompiledTransform m_oTransformer = new XslCompiledTransform();
        /// <summary>
        /// Because nothing adds parameters, every transform runs without XSLT parameters.
        /// </summary>
        private XsltArgumentList m_oXslArgs = new System.Xml.Xsl.XsltArgumentList();

        public TransformCache()
        {

        }

        /// <summary>
        /// Loads Xsl from the stream immediately.
        /// </summary>
        public TransformCache(Stream stream)
        {
            try
            {
                m_oTransformer = new XslCompiledTransform();
                // The reader consumes the stream from its current position, and the stream object
                // is then kept as the identity key.
                m_oTransformer.Load(System.Xml.XmlReader.Create(stream));
                m_oSourceStream = stream;
                m_sSourceFile = "";
            }
            catch
            {
                throw;
            }
        }

        public TransformCache(string sXslFile)
        {
            try
            {
                m_oTransformer = new XslCompiledTransform();
                m_oTransformer.Load(sXslFile);
                m_oSourceStream = null;
                m_sSourceFile = sXslFile;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The transformer is used as given, without being copied; no file or stream is recorded,
        /// so comparisons by source do not match it.
        /// </summary>
        public TransformCache(XslCompiledTransform oTransformer)
        {
            try
            {
                m_oTransformer = oTransformer;
                m_oSourceStream = null;
                m_sSourceFile = "";
            }
            catch
            {
                throw;
            }
        }

        public string SourceFile
        {
            get
            {
                return m_sSourceFile;
            }
            set
            {
                m_sSourceFile = value;
            }
        }

        public Stream SourceStream
        {
            get
            {
                return m_oSourceStream;
            }
            set
            {
                m_oSourceStream = value;
            }
        }

        public XslCompiledTransform Transformer
        {
            get
            {
                return m_oTransformer;
            }
            set
            {
                m_oTransformer = value;
            }
        }

        /// <summary>
        /// Executes the transform on the xml doc passed
        /// </summary>
        internal void Transform(XmlDocument xmlDoc, XmlTextWriter oWriter)
        {
            // Output goes to the caller's writer; the caller reads or flushes the result.
            m_oTransformer.Transform(xmlDoc, m_oXslArgs, oWriter);
        }
        
    }
}
