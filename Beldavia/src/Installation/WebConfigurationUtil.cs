using System.Xml;

namespace Beldavia.Installation
{
    /// <summary>
    /// Reads values from a web.config by XPath and merges XML fragments into it.
    /// </summary>
    public class WebConfigurationUtil
    {
        /// <summary>
        /// Merge hint: an element carrying this attribute identifies its parent, so a parent with an equal
        /// child (same name and attributes) is updated instead of a second parent being added.
        /// </summary>
        public const string UniqueElementInParent = "_uniqueElementInParent";

        private readonly string _path;
        private readonly XmlNamespaceManager _namespaces = new XmlNamespaceManager(new NameTable());

        public WebConfigurationUtil(string path)
        {
            _path = path;
        }

        /// <summary>Registers a prefix for the XPath expressions given to the Get methods.</summary>
        public void AddNamespace(string prefix, string uri)
        {
            _namespaces.AddNamespace(prefix, uri);
        }

        /// <summary>
        /// The value of the node the XPath selects (an attribute's value or an element's text), or null when
        /// nothing matches.
        /// </summary>
        public string GetApplicationSetting(string xpath)
        {
            XmlNode node = Load().SelectSingleNode(xpath, _namespaces);
            return node == null ? null : node.Value ?? node.InnerText;
        }

        /// <summary>
        /// The named attribute of the element the XPath selects, or null when the element or the attribute
        /// is missing.
        /// </summary>
        public string GetApplicationSettingAttribute(string xpath, string attributeName)
        {
            XmlElement element = Load().SelectSingleNode(xpath, _namespaces) as XmlElement;
            return element == null || !element.HasAttribute(attributeName) ? null : element.GetAttribute(attributeName);
        }

        /// <summary>
        /// Merges an XML fragment whose root matches the web.config root into the file, and saves it. Each
        /// element of the fragment updates the attributes of the matching element (same name, or for a parent
        /// of a marked element the one holding an equal child), and is added where there is no match.
        /// </summary>
        public void MergeXmlData(string xml)
        {
            XmlDocument data = new XmlDocument();
            data.LoadXml(xml);
            XmlDocument doc = Load();
            Merge(doc.DocumentElement, data.DocumentElement);
            doc.Save(_path);
        }

        private XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_path);
            return doc;
        }

        private static void Merge(XmlElement target, XmlElement source)
        {
            foreach (XmlAttribute attribute in source.Attributes)
            {
                if (attribute.Name != UniqueElementInParent)
                    target.SetAttribute(attribute.LocalName, attribute.NamespaceURI, attribute.Value);
            }
            foreach (XmlNode child in source.ChildNodes)
            {
                XmlElement element = child as XmlElement;
                if (element == null)
                    continue;
                XmlElement match = FindMatch(target, element);
                if (match != null)
                {
                    Merge(match, element);
                }
                else
                {
                    XmlElement added = (XmlElement)target.OwnerDocument.ImportNode(element, true);
                    foreach (XmlElement marked in added.SelectNodes("descendant-or-self::*[@" + UniqueElementInParent + "]"))
                        marked.RemoveAttribute(UniqueElementInParent);
                    target.AppendChild(added);
                }
            }
        }

        private static XmlElement FindMatch(XmlElement target, XmlElement source)
        {
            XmlElement key = null;
            foreach (XmlNode child in source.ChildNodes)
            {
                if (child is XmlElement && ((XmlElement)child).HasAttribute(UniqueElementInParent))
                    key = (XmlElement)child;
            }
            foreach (XmlNode node in target.ChildNodes)
            {
                XmlElement candidate = node as XmlElement;
                if (candidate == null || candidate.LocalName != source.LocalName || candidate.NamespaceURI != source.NamespaceURI)
                    continue;
                if (source.HasAttribute(UniqueElementInParent) && !SameAttributes(candidate, source))
                    continue;
                if (key == null)
                    return candidate;
                foreach (XmlNode keyNode in candidate.ChildNodes)
                {
                    if (keyNode is XmlElement && keyNode.LocalName == key.LocalName && SameAttributes((XmlElement)keyNode, key))
                        return candidate;
                }
            }
            return null;
        }

        /// <summary>Same attribute values as the source, the merge hint left out.</summary>
        private static bool SameAttributes(XmlElement candidate, XmlElement source)
        {
            foreach (XmlAttribute attribute in source.Attributes)
            {
                if (attribute.Name != UniqueElementInParent && candidate.GetAttribute(attribute.LocalName, attribute.NamespaceURI) != attribute.Value)
                    return false;
            }
            return true;
        }
    }
}
