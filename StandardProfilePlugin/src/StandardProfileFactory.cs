using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using Optimist.Class;
using Optimist.Class.Factory;
using Ralvitix.Lib;

namespace Optimist.StandardProfilePlugin
{
    /// <summary>
    /// Builds standard profiles and writes them as XML. The profiles that the user entered before
    /// (with a name and an order code) are kept in an XML file of the same form, the store, from
    /// which CreateProfile(naam, nr, true) and the edit control's auto-completion fill in the rest
    /// of a profile.
    /// </summary>
    public class StandardProfileFactory : IProfileFactory
    {
        private const string NODENAME_STORE = "Profiles";
        private const string NODENAME_NAME = "Name";
        private const string NODENAME_ORDERCODE = "OrderCode";
        private const string NODENAME_COLOR = "Color";
        private const string NODENAME_PRICE = "Price";
        private const string NODENAME_SYMMETRIC = "Symmetric";
        private const string NODENAME_TRADELENGTHS = "Tradelengths";
        private const string NODENAME_LENGTH = "Length";
        private const string NODENAME_SETTINGS = "OptimizeSettings";
        private const string NODENAME_CUTWIDTH = "CutWidth";
        private const string NODENAME_UNUSABLE = "UnusableEnd";
        private const string NODENAME_USEBUNDLE = "UseBundle";
        private const string NODENAME_BUNDLE = "Bundle";
        private const string NODENAME_USECONNECTIONS = "UseConnections";
        private const string NODENAME_CONNECTIONSAVINGS = "ConnectionSavings";
        private const string NODENAME_EXTENSIONS = "Extensions";
        private const string NODENAME_EXTENSION = "Extension";
        private const string ATTRIBUTE_EXTENSIONNAME = "Name";

        // Defaults of a new profile, in the program's default length unit (centimetre): a bar of
        // 6 m and a saw blade of 4 mm.
        private const double DEFAULT_TRADELENGTH = 600;
        private const double DEFAULT_CUTWIDTH = 0.4;

        private readonly string _storeFile;
        private readonly List<IExtenderFactory> _extenderFactories = new List<IExtenderFactory>();
        private List<IProfile> _stored;

        /// <param name="storeFile">The XML file that keeps the profiles entered before.</param>
        public StandardProfileFactory(string storeFile)
        {
            _storeFile = storeFile;
        }

        public string NODENAME_PROFILE
        {
            get { return "Profile"; }
        }

        /// <summary>
        /// A profile without name with one trade length and the default saw width.
        /// </summary>
        public IProfile CreateProfile()
        {
            StandardProfile profile = new StandardProfile();
            profile.Tradelengths = new Collection<double> { DEFAULT_TRADELENGTH };
            profile.OptimizeSettings.CutWidth = DEFAULT_CUTWIDTH;
            profile.ResetDirty();
            return profile;
        }

        /// <summary>
        /// With useStoredData the rest is taken from the stored profile with this name and order
        /// code, when there is one; otherwise the profile has the defaults.
        /// </summary>
        public IProfile CreateProfile(string naam, string nr, bool useStoredData)
        {
            IProfile profile = useStoredData ? FindStoredProfile(naam, nr) : null;
            profile = profile != null ? profile.Clone() : CreateProfile();
            profile.Name = naam;
            profile.OrderCode = nr;
            profile.ResetDirty();
            return profile;
        }

        public IProfile CreateProfile(XmlNode nodeProfile)
        {
            StandardProfile profile = new StandardProfile();
            profile.Name = XmlExtensions.GetStringValue(nodeProfile, NODENAME_NAME) ?? "";
            profile.OrderCode = XmlExtensions.GetStringValue(nodeProfile, NODENAME_ORDERCODE) ?? "";
            profile.Color = XmlExtensions.GetStringValue(nodeProfile, NODENAME_COLOR) ?? "";
            profile.Price = XmlExtensions.GetDecimalValue(nodeProfile, NODENAME_PRICE);
            profile.IsSymmetric = XmlExtensions.GetBoolValue(nodeProfile, NODENAME_SYMMETRIC);
            profile.Tradelengths = new Collection<double>(nodeProfile
                .SelectNodes(NODENAME_TRADELENGTHS + "/" + NODENAME_LENGTH).Cast<XmlNode>()
                .Select(XmlExtensions.GetDoubleValue).ToList());

            XmlNode nodeSettings = nodeProfile.SelectSingleNode(NODENAME_SETTINGS);
            if (nodeSettings != null)
            {
                profile.OptimizeSettings.CutWidth = XmlExtensions.GetDoubleValue(nodeSettings, NODENAME_CUTWIDTH);
                profile.OptimizeSettings.UnusableEnd = XmlExtensions.GetDoubleValue(nodeSettings, NODENAME_UNUSABLE);
                profile.OptimizeSettings.UseBundle = XmlExtensions.GetBoolValue(nodeSettings, NODENAME_USEBUNDLE);
                profile.OptimizeSettings.Bundle = XmlExtensions.GetIntValue(nodeSettings, NODENAME_BUNDLE);
                profile.OptimizeSettings.UseConnections = XmlExtensions.GetBoolValue(nodeSettings, NODENAME_USECONNECTIONS);
                profile.OptimizeSettings.ConnectionSavings = XmlExtensions.GetDoubleValue(nodeSettings, NODENAME_CONNECTIONSAVINGS);
            }

            // An extension that no registered factory can build is left out.
            foreach (XmlNode nodeExtension in nodeProfile.SelectNodes(NODENAME_EXTENSIONS + "/" + NODENAME_EXTENSION))
            {
                string name = nodeExtension.Attributes[ATTRIBUTE_EXTENSIONNAME].Value;
                IExtender extension = CreateExtension(name, nodeExtension.InnerText);
                if (extension != null)
                {
                    profile.SetExtension(name, extension);
                }
            }

            profile.ResetDirty();
            return profile;
        }

        public XmlNode ToXmlNode(IProfile prof, XmlDocument oDoc)
        {
            XmlNode nodeProfile = oDoc.CreateElement(NODENAME_PROFILE);
            XmlExtensions.AppendChild(nodeProfile, NODENAME_NAME, prof.Name);
            XmlExtensions.AppendChild(nodeProfile, NODENAME_ORDERCODE, prof.OrderCode);
            XmlExtensions.AppendChild(nodeProfile, NODENAME_COLOR, prof.Color);
            XmlExtensions.AppendChild(nodeProfile, NODENAME_PRICE, prof.Price);
            XmlExtensions.AppendChild(nodeProfile, NODENAME_SYMMETRIC, prof.IsSymmetric.ToString());

            XmlNode nodeLengths = nodeProfile.AppendChild(oDoc.CreateElement(NODENAME_TRADELENGTHS));
            foreach (double length in prof.Tradelengths)
            {
                XmlExtensions.AppendChild(nodeLengths, NODENAME_LENGTH, length);
            }

            XmlNode nodeSettings = nodeProfile.AppendChild(oDoc.CreateElement(NODENAME_SETTINGS));
            XmlExtensions.AppendChild(nodeSettings, NODENAME_CUTWIDTH, prof.OptimizeSettings.CutWidth);
            XmlExtensions.AppendChild(nodeSettings, NODENAME_UNUSABLE, prof.OptimizeSettings.UnusableEnd);
            XmlExtensions.AppendChild(nodeSettings, NODENAME_USEBUNDLE, prof.OptimizeSettings.UseBundle.ToString());
            XmlExtensions.AppendChild(nodeSettings, NODENAME_BUNDLE, prof.OptimizeSettings.Bundle);
            XmlExtensions.AppendChild(nodeSettings, NODENAME_USECONNECTIONS, prof.OptimizeSettings.UseConnections.ToString());
            XmlExtensions.AppendChild(nodeSettings, NODENAME_CONNECTIONSAVINGS, prof.OptimizeSettings.ConnectionSavings);

            StandardProfile standardProfile = prof as StandardProfile;
            if (standardProfile != null && standardProfile.IsExtended)
            {
                XmlNode nodeExtensions = nodeProfile.AppendChild(oDoc.CreateElement(NODENAME_EXTENSIONS));
                foreach (KeyValuePair<string, IExtender> extension in standardProfile.NamedExtensions)
                {
                    XmlElement nodeExtension = oDoc.CreateElement(NODENAME_EXTENSION);
                    nodeExtension.SetAttribute(ATTRIBUTE_EXTENSIONNAME, extension.Key);
                    nodeExtension.InnerText = extension.Value.ToXml();
                    nodeExtensions.AppendChild(nodeExtension);
                }
            }

            return nodeProfile;
        }

        public void AddExtenderFactory(IExtenderFactory f)
        {
            _extenderFactories.Add(f);
        }

        /// <summary>
        /// Built by the first registered factory that makes extensions of this name; null when none
        /// does.
        /// </summary>
        public IExtender CreateExtension(string extenderName, string xml)
        {
            IExtenderFactory factory = _extenderFactories.FirstOrDefault(f => f.ManufacturableExtenders.Contains(extenderName));
            return factory != null ? factory.CreateExtender(extenderName, xml) : null;
        }

        #region Store of the profiles entered before

        /// <summary>
        /// The stored profile with exactly this name and order code, or null.
        /// </summary>
        internal IProfile FindStoredProfile(string naam, string nr)
        {
            return StoredProfiles.FirstOrDefault(p => p.Name == naam && p.OrderCode == nr);
        }

        /// <summary>
        /// Keeps a copy of a profile that has a name and an order code, replacing the stored one
        /// with the same name and code. The file is written only when something changed.
        /// </summary>
        internal void StoreProfile(IProfile profile)
        {
            if (string.IsNullOrWhiteSpace(profile.Name) || string.IsNullOrWhiteSpace(profile.OrderCode))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            IProfile stored = FindStoredProfile(profile.Name, profile.OrderCode);
            if (stored != null)
            {
                if (ToXmlNode(stored, doc).OuterXml == ToXmlNode(profile, doc).OuterXml)
                {
                    return;
                }
                _stored.Remove(stored);
            }
            _stored.Add(profile.Clone());

            XmlNode root = doc.AppendChild(doc.CreateElement(NODENAME_STORE));
            foreach (IProfile p in _stored)
            {
                root.AppendChild(ToXmlNode(p, doc));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_storeFile));
            doc.Save(_storeFile);
        }

        /// <summary>
        /// Read from the file on first use.
        /// </summary>
        private List<IProfile> StoredProfiles
        {
            get
            {
                if (_stored == null)
                {
                    _stored = new List<IProfile>();
                    if (File.Exists(_storeFile))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(_storeFile);
                        foreach (XmlNode node in doc.DocumentElement.SelectNodes(NODENAME_PROFILE))
                        {
                            _stored.Add(CreateProfile(node));
                        }
                    }
                }
                return _stored;
            }
        }

        #endregion
    }
}
