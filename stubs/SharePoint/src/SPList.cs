// Stand-in for SharePoint: lists and libraries of a web, with their items, folders and CAML queries.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    public enum SPListTemplateType
    {
        DocumentLibrary = 101,
        Survey = 102,
        DiscussionBoard = 108,
        PictureLibrary = 109,
        WebPartCatalog = 113
    }

    public class SPListTemplate
    {
        public enum QuickLaunchOptions
        {
            Off = 0,
            On = 1,
            Default = 2
        }
    }

    [Serializable]
    public sealed class SPListCollection : IEnumerable<SPList>
    {
        private readonly SPWeb web;
        private readonly List<SPList> lists = new List<SPList>();

        internal SPListCollection(SPWeb web)
        {
            this.web = web;
        }

        /// <summary>The list with that title; ArgumentException when there is none.</summary>
        public SPList this[string strListName]
        {
            get
            {
                SPList list = this.lists.FirstOrDefault(l => string.Equals(l.Title, strListName, StringComparison.OrdinalIgnoreCase));
                if (list == null)
                {
                    throw new ArgumentException("List '" + strListName + "' does not exist at site with URL '" + this.web.Url + "'.");
                }
                return list;
            }
        }

        public SPList this[Guid uniqueID]
        {
            get
            {
                SPList list = this.lists.FirstOrDefault(l => l.ID == uniqueID);
                if (list == null)
                {
                    throw new ArgumentOutOfRangeException("uniqueID", uniqueID, "No list with this id in " + this.web.Url);
                }
                return list;
            }
        }

        /// <summary>
        /// Creates a list at the web-relative url and stores it. A feature id that is not a GUID throws FormatException
        /// (null: no feature); the document template and quick launch choice have no effect here.
        /// </summary>
        public Guid Add(string title, string description, string url, string strFeatureId, int templateType, string docTemplateType, SPListTemplate.QuickLaunchOptions quickLaunchOptions)
        {
            Guid featureId = strFeatureId == null ? Guid.Empty : new Guid(strFeatureId);
            SPList list = this.Create(title, url, featureId, (SPListTemplateType)templateType);
            SPStore.Save();
            return list.ID;
        }

        internal SPList Create(string title, string url, Guid featureId, SPListTemplateType template)
        {
            lock (SPStore.Sync)
            {
                if (this.lists.Any(l => string.Equals(l.Title, title, StringComparison.OrdinalIgnoreCase) || string.Equals(l.Url, url.Trim('/'), StringComparison.OrdinalIgnoreCase)))
                {
                    // A title or web-relative URL that is already taken, matched without regard to
                    // case, throws InvalidOperationException here, whereas SharePoint reports a
                    // duplicate list title with SPException.
                    throw new InvalidOperationException("A list named " + title + " or at " + url + " already exists in " + this.web.Url);
                }
                SPList list = new SPList(this.web, title, url.Trim('/'), featureId, template);
                this.lists.Add(list);
                return list;
            }
        }

        public IEnumerator<SPList> GetEnumerator()
        {
            return this.lists.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    [Serializable]
    public sealed class SPList
    {
        private readonly Guid id = Guid.NewGuid();
        private readonly SPWeb web;
        private readonly string url;
        private readonly Guid templateFeatureId;
        private readonly SPListTemplateType baseTemplate;
        private readonly List<SPListItem> items = new List<SPListItem>();
        private readonly SPEventReceiverDefinitionCollection eventReceivers = new SPEventReceiverDefinitionCollection();
        private int lastId;

        internal SPList(SPWeb web, string title, string url, Guid templateFeatureId, SPListTemplateType baseTemplate)
        {
            this.web = web;
            this.Title = title;
            this.url = url;
            this.templateFeatureId = templateFeatureId;
            this.baseTemplate = baseTemplate;
            this.LastItemModifiedDate = DateTime.Now;
            this.LastItemDeletedDate = DateTime.Now;
        }

        public Guid ID
        {
            get { return this.id; }
        }

        public string Title { get; set; }

        /// <summary>Server-relative URL of the list's icon.</summary>
        public string ImageUrl
        {
            // Only document libraries get an icon of their own in this stub; surveys, discussion
            // boards, picture libraries and the rest all get the generic list icon, whereas
            // SharePoint gives those templates distinct icons.
            get { return this.baseTemplate == SPListTemplateType.DocumentLibrary ? "/_layouts/images/itdl.gif" : "/_layouts/images/itgen.gif"; }
        }

        public bool Hidden { get; set; }

        public Guid TemplateFeatureId
        {
            get { return this.templateFeatureId; }
        }

        public SPListTemplateType BaseTemplate
        {
            get { return this.baseTemplate; }
        }

        public SPFolder RootFolder
        {
            get { return new SPFolder(this, null); }
        }

        public SPWeb ParentWeb
        {
            get { return this.web; }
        }

        /// <summary>Every item and file of the list, in all folders (folders themselves excluded).</summary>
        public SPListItemCollection Items
        {
            get { return new SPListItemCollection(this.items.Where(i => i.FileSystemObjectType != SPFileSystemObjectType.Folder)); }
        }

        /// <summary>Every folder of the list, at any depth.</summary>
        public SPListItemCollection Folders
        {
            get { return new SPListItemCollection(this.items.Where(i => i.FileSystemObjectType == SPFileSystemObjectType.Folder)); }
        }

        public SPEventReceiverDefinitionCollection EventReceivers
        {
            get { return this.eventReceivers; }
        }

        /// <summary>
        /// This date and LastItemDeletedDate are set from DateTime.Now, which is local time,
        /// whereas SharePoint reports them in UTC.
        /// </summary>
        public DateTime LastItemModifiedDate { get; internal set; }

        public DateTime LastItemDeletedDate { get; internal set; }

        public int ItemCount
        {
            get { return this.items.Count; }
        }

        internal string Url
        {
            get { return this.url; }
        }

        internal List<SPListItem> AllItems
        {
            get { return this.items; }
        }

        /// <summary>
        /// Items and folders directly in the query's folder (the root folder when none is set). The only query form
        /// read is &lt;Where&gt;&lt;Eq&gt;&lt;FieldRef Name='F'/&gt;&lt;Value&gt;v&lt;/Value&gt;&lt;/Eq&gt;&lt;/Where&gt;.
        /// </summary>
        public SPListItemCollection GetItems(SPQuery query)
        {
            string folderUrl = (query.Folder ?? this.RootFolder).Url;
            string field = null;
            string value = null;
            if (!string.IsNullOrEmpty(query.Query))
            {
                XmlDocument caml = new XmlDocument();
                caml.LoadXml("<Query>" + query.Query + "</Query>");
                XmlElement fieldRef = caml.SelectSingleNode("/Query/Where/Eq/FieldRef") as XmlElement;
                XmlNode valueNode = caml.SelectSingleNode("/Query/Where/Eq/Value");
                if (fieldRef == null || valueNode == null)
                {
                    throw new NotSupportedException("The stand-in reads only <Where><Eq> queries: " + query.Query);
                }
                field = fieldRef.GetAttribute("Name");
                // The Type attribute of Value is ignored: the field's value is compared as the
                // text Convert.ToString gives, ignoring case, so a number or date matches only
                // that exact string, whereas SharePoint compares by the stated type.
                value = valueNode.InnerText;
            }
            return new SPListItemCollection(this.items.Where(i =>
                string.Equals(i.FolderUrl, folderUrl, StringComparison.OrdinalIgnoreCase)
                && (field == null || string.Equals(Convert.ToString(i[field]), value, StringComparison.OrdinalIgnoreCase))));
        }

        public SPListItem GetItemById(int id)
        {
            SPListItem item = this.items.FirstOrDefault(i => i.ID == id);
            if (item == null)
            {
                // ArgumentOutOfRangeException derives from ArgumentException, the type SharePoint
                // throws for a missing item, so code that catches ArgumentException still handles
                // this case.
                throw new ArgumentOutOfRangeException("id", id, "No item with this id in " + this.Title);
            }
            return item;
        }

        public void Update()
        {
            SPStore.Save();
        }

        internal SPListItem AddItem(string folderUrl, string name, SPFileSystemObjectType type)
        {
            lock (SPStore.Sync)
            {
                SPListItem item = new SPListItem(this, ++this.lastId, folderUrl, name, type);
                this.items.Add(item);
                this.LastItemModifiedDate = DateTime.Now;
                return item;
            }
        }

        internal void RemoveItem(SPListItem item)
        {
            lock (SPStore.Sync)
            {
                this.items.RemoveAll(i => i == item || (item.FileSystemObjectType == SPFileSystemObjectType.Folder && (i.FolderUrl + "/").StartsWith(item.Url + "/", StringComparison.OrdinalIgnoreCase)));
                this.LastItemDeletedDate = DateTime.Now;
            }
        }

        internal SPListItem FindByServerRelativeUrl(string path)
        {
            return this.items.FirstOrDefault(i => string.Equals(SPStore.Combine(this.web.ServerRelativeUrl, i.Url), path, StringComparison.OrdinalIgnoreCase));
        }
    }

    public sealed class SPQuery
    {
        public SPFolder Folder { get; set; }

        /// <summary>CAML text of the query's Where clause.</summary>
        public string Query { get; set; }
    }

    public sealed class SPListItemCollection : IEnumerable
    {
        private readonly List<SPListItem> items;

        internal SPListItemCollection(IEnumerable<SPListItem> items)
        {
            this.items = items.ToList();
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public SPListItem this[int index]
        {
            get { return this.items[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }
}
