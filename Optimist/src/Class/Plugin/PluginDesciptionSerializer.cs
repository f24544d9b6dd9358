/*
 * Converts lists of PluginDescription to and from XML. The root element holds one
 * PluginDescription element per plugin, each with Active, Name, Description and FileName child
 * elements. Reading goes from FromXmlFile to CreateDescription once per element. Writing goes
 * through CreateXmlDoc, which keeps only active entries, and CreateXmlNode per entry, then either
 * returns the text or saves it to a file. Inactive entries therefore do not survive a write and
 * read round trip, and InitiallyActive and InfoBoxText are never stored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralvitix.Lib;
using Optimist.Class.Plugin;

namespace Optimist.Class.Plugin
{
    class PluginDesciptionSerializer
    {
        const string NODE_ACTIVE = "Active";
        const string NODE_NAME = "Name";
        const string NODE_DESCRIPTION = "Description";
        const string NODE_FILENAME = "FileName";
        const string NODE_ELEMENT = "PluginDescription";
        const string NODE_ROOT = "ArrayOfPluginDescription";

        internal static List<PluginDescription> FromXmlFile(string configFile)
        {
            List<PluginDescription> desciptions = new List<PluginDescription>();
            // Any load or parse failure is swallowed, so the caller gets whatever was collected
            // before it: an empty list for a missing or malformed file, or a partial list if one
            // element fails.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities that the file
                // refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFile);
                // The descendant path matches PluginDescription elements at any depth, not only
                // those directly under the root.
                XmlNodeList nodeList = xmlDoc.SelectNodes("//" + NODE_ELEMENT);
                foreach (var node in nodeList)
                {
                    desciptions.Add(CreateDescription(node as XmlNode));
                }
            }
            catch (Exception) { }
            return desciptions;
        }

        private static PluginDescription CreateDescription(XmlNode descNode)
        {
            // A missing Active element reads as false through the default passed here.
            return new PluginDescription()
            {
                Active = XmlTools.GetBoolNodeVal(descNode, NODE_ACTIVE,false),
                Name = XmlTools.GetNodeVal(descNode, NODE_NAME),
                Description = XmlTools.GetNodeVal(descNode, NODE_DESCRIPTION),
                FileName = XmlTools.GetNodeVal(descNode, NODE_FILENAME)
            };
        }

        internal static string ToXmlString(List<PluginDescription> descriptions)
        {
            return CreateXmlDoc(descriptions).OuterXml;
        }

        private static XmlDocument CreateXmlDoc(List<PluginDescription> descriptions)
        {
            XmlDocument oDoc = new XmlDocument();
            XmlNode rootNode = oDoc.CreateElement(NODE_ROOT);
            foreach (var desc in descriptions)
            {
                // Only active descriptions are written, so inactive ones are dropped from the
                // saved document.
                if (desc.Active)
                {
                    rootNode.AppendChild(CreateXmlNode(desc, oDoc));
                }
            }
            oDoc.AppendChild(rootNode);
            return oDoc;
        }

        private static XmlNode CreateXmlNode(PluginDescription description, XmlDocument oDoc)
        {
            XmlNode node = oDoc.CreateElement(NODE_ELEMENT);
            // bool.ToString writes the value as True or False.
            node.AppendChild(XmlTools.CreateNode(oDoc,NODE_ACTIVE, description.Active.ToString()));
            node.AppendChild(XmlTools.CreateNode(oDoc,NODE_NAME, description.Name));
            node.AppendChild(XmlTools.CreateNode(oDoc,NODE_DESCRIPTION, description.Description));
            node.AppendChild(XmlTools.CreateNode(oDoc,NODE_FILENAME, description.FileName));
            return node;
        }

        internal static void ToXmlFile(List<PluginDescription> descriptions, string fileName)
        {
            XmlDocument xmlDoc = CreateXmlDoc(descriptions);
            // Save overwrites an existing file of the same name.
            xmlDoc.Save(fileName);
        }
    }

    /// <summary>
    /// Plain data for one plugin; of its properties only Active, Name, Description and FileName are
    /// part of the XML.
    /// </summary>
    public class PluginDescription
    {
        internal bool InitiallyActive { get; set; }
        public bool Active { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string InfoBoxText { get; set; }
    }
}
