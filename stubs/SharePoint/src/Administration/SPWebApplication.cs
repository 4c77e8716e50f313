// Stand-in for SharePoint: the web application (its site collections, zones and web.config modifications).
namespace Microsoft.SharePoint.Administration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Xml;

    [Serializable]
    public sealed class SPWebApplication
    {
        private readonly SPFarm farm;
        private readonly string displayName;
        private readonly Collection<SPWebConfigModification> webConfigModifications = new Collection<SPWebConfigModification>();
        private readonly Dictionary<SPUrlZone, SPIisSettings> iisSettings = new Dictionary<SPUrlZone, SPIisSettings>();
        private readonly SPSiteCollection sites;
        // What the last ApplyWebConfigModifications wrote, so entries dropped since then can be taken out again.
        private List<SPWebConfigModification> applied = new List<SPWebConfigModification>();

        internal SPWebApplication(SPFarm farm, string displayName, string path)
        {
            this.farm = farm;
            this.displayName = displayName;
            this.iisSettings.Add(SPUrlZone.Default, new SPIisSettings(path));
            this.sites = new SPSiteCollection(this);
        }

        public string DisplayName
        {
            get { return this.displayName; }
        }

        public Collection<SPWebConfigModification> WebConfigModifications
        {
            get { return this.webConfigModifications; }
        }

        public Dictionary<SPUrlZone, SPIisSettings> IisSettings
        {
            get { return this.iisSettings; }
        }

        public SPFarm Farm
        {
            get { return this.farm; }
        }

        public SPSiteCollection Sites
        {
            get { return this.sites; }
        }

        /// <summary>Stores the web application's settings (the modification list among them).</summary>
        public void Update()
        {
            SPStore.Save();
        }

        internal void ApplyWebConfigModifications()
        {
            foreach (SPIisSettings zone in this.iisSettings.Values)
            {
                string file = Path.Combine(zone.Path.FullName, "web.config");
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                for (int i = this.applied.Count - 1; i >= 0; i--)
                {
                    if (!this.webConfigModifications.Any(m => m.Key == this.applied[i].Key))
                    {
                        Remove(doc, this.applied[i]);
                    }
                }
                foreach (SPWebConfigModification modification in this.webConfigModifications)
                {
                    Ensure(doc, modification, file);
                }
                doc.Save(file);
            }
            this.applied = this.webConfigModifications.ToList();
        }

        private static void Ensure(XmlDocument doc, SPWebConfigModification modification, string file)
        {
            XmlNode parent = doc.SelectSingleNode(modification.Path);
            if (parent == null)
            {
                throw new InvalidOperationException(string.Format("{0} has no node {1} for the modification {2} of {3}", file, modification.Path, modification.Name, modification.Owner));
            }
            if (modification.Type == SPWebConfigModification.SPWebConfigModificationType.EnsureAttribute)
            {
                ((XmlElement)parent).SetAttribute(modification.Name, modification.Value);
                return;
            }
            if (parent.SelectSingleNode(modification.Name) != null)
            {
                return;
            }
            // The value is read in the parent's namespace, so an entry under assemblyBinding lands in urn:schemas-microsoft-com:asm.v1.
            XmlDocument fragment = new XmlDocument();
            fragment.LoadXml(string.Format("<x xmlns=\"{0}\">{1}</x>", parent.NamespaceURI, modification.Value));
            foreach (XmlNode node in fragment.DocumentElement.ChildNodes)
            {
                parent.AppendChild(doc.ImportNode(node, true));
            }
        }

        private static void Remove(XmlDocument doc, SPWebConfigModification modification)
        {
            XmlNode parent = doc.SelectSingleNode(modification.Path);
            if (parent == null)
            {
                return;
            }
            if (modification.Type == SPWebConfigModification.SPWebConfigModificationType.EnsureAttribute)
            {
                ((XmlElement)parent).RemoveAttribute(modification.Name);
                return;
            }
            // A modification of type EnsureSection is taken out here, like a child node, once it
            // leaves the list, whereas SharePoint never removes a section it has written to
            // web.config.
            foreach (XmlNode node in parent.SelectNodes(modification.Name).Cast<XmlNode>().ToList())
            {
                parent.RemoveChild(node);
            }
        }
    }

    [Serializable]
    public sealed class SPWebConfigModification
    {
        public enum SPWebConfigModificationType
        {
            EnsureChildNode = 0,
            EnsureAttribute = 1,
            EnsureSection = 2
        }

        public string Name { get; set; }

        /// <summary>XPath of the parent node in web.config.</summary>
        public string Path { get; set; }

        public string Value { get; set; }

        public string Owner { get; set; }

        public SPWebConfigModificationType Type { get; set; }

        internal string Key
        {
            get { return string.Join("\n", this.Owner, this.Path, this.Name, this.Value, this.Type); }
        }
    }

    [Serializable]
    public sealed class SPSiteCollection : IEnumerable<SPSite>
    {
        private readonly SPWebApplication webApplication;
        internal readonly List<SPSite> Items = new List<SPSite>();

        internal SPSiteCollection(SPWebApplication webApplication)
        {
            this.webApplication = webApplication;
        }

        /// <summary>
        /// Creates a site collection at an absolute URL (e.g. "http://127.0.0.1:8080/" or ".../sites/a") with its root
        /// web and web part gallery, and stores it.
        /// </summary>
        public SPSite Add(string siteUrl, string title)
        {
            lock (SPStore.Sync)
            {
                string path = SPStore.PathOf(siteUrl);
                if (this.Items.Any(s => s.ServerRelativeUrl.Equals(path, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ArgumentException("A site collection already exists at " + siteUrl);
                }
                SPSite site = new SPSite(this.webApplication, new Uri(siteUrl).GetLeftPart(UriPartial.Authority), path, title);
                this.Items.Add(site);
                SPStore.Save();
                return site;
            }
        }

        public IEnumerator<SPSite> GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
