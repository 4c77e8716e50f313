// Stand-in for SharePoint: list items (plain items, documents and folders), their field values and attachments.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public enum SPFileSystemObjectType
    {
        Invalid = -1,
        File = 0,
        Folder = 1,
        Web = 2
    }

    [Serializable]
    public sealed class SPListItem
    {
        private readonly SPList list;
        private readonly int id;
        private readonly Guid uniqueId = Guid.NewGuid();
        private readonly string folderUrl;
        private readonly string name;
        private readonly SPFileSystemObjectType type;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly SPAttachmentCollection attachments;
        private SPFile file;

        internal SPListItem(SPList list, int id, string folderUrl, string name, SPFileSystemObjectType type)
        {
            this.list = list;
            this.id = id;
            this.folderUrl = folderUrl;
            this.name = name;
            this.type = type;
            this.attachments = new SPAttachmentCollection(this);
            this.values["Created"] = this.values["Modified"] = DateTime.Now;
            if (type == SPFileSystemObjectType.Folder)
            {
                this.values["Title"] = name;
            }
        }

        public int ID
        {
            get { return this.id; }
        }

        public Guid UniqueId
        {
            get { return this.uniqueId; }
        }

        /// <summary>The file or folder name (FileLeafRef).</summary>
        public string Name
        {
            get { return this.name; }
        }

        public string Title
        {
            get { return this["Title"] as string; }
        }

        /// <summary>The title, or the name (without extension for files) when there is no title.</summary>
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Title))
                {
                    return this.Title;
                }
                return this.type == SPFileSystemObjectType.File ? Path.GetFileNameWithoutExtension(this.name) : this.name;
            }
        }

        /// <summary>Web-relative URL, e.g. "Lists/Maps/Sub/Map1".</summary>
        public string Url
        {
            get { return this.folderUrl + "/" + this.name; }
        }

        /// <summary>The document of a file item; null for folders and plain items.</summary>
        public SPFile File
        {
            get { return this.file; }
            internal set { this.file = value; }
        }

        public SPList ParentList
        {
            get { return this.list; }
        }

        public SPWeb Web
        {
            get { return this.list.ParentWeb; }
        }

        public SPAttachmentCollection Attachments
        {
            get { return this.attachments; }
        }

        public SPFileSystemObjectType FileSystemObjectType
        {
            get { return this.type; }
        }

        /// <summary>A field value by internal name: null when the field holds none. "FileLeafRef" and "ID" are the item's own.</summary>
        public object this[string fieldName]
        {
            get
            {
                if (string.Equals(fieldName, "FileLeafRef", StringComparison.OrdinalIgnoreCase))
                {
                    return this.name;
                }
                if (string.Equals(fieldName, "ID", StringComparison.OrdinalIgnoreCase))
                {
                    return this.id;
                }
                object value;
                return this.values.TryGetValue(fieldName, out value) ? value : null;
            }
            set
            {
                this.values[fieldName] = value;
            }
        }

        internal string FolderUrl
        {
            get { return this.folderUrl; }
        }

        /// <summary>Stores the item's field values and attachments; the item counts as modified now.</summary>
        public void Update()
        {
            this.values["Modified"] = DateTime.Now;
            this.list.LastItemModifiedDate = DateTime.Now;
            SPStore.Save();
        }

        /// <summary>Removes the item (a folder with everything in it) from its list and stores the list.</summary>
        public void Delete()
        {
            this.list.RemoveItem(this);
            SPStore.Save();
        }
    }

    [Serializable]
    public sealed class SPAttachmentCollection
    {
        private readonly SPListItem item;
        private readonly List<SPFile> files = new List<SPFile>();

        internal SPAttachmentCollection(SPListItem item)
        {
            this.item = item;
        }

        public int Count
        {
            get { return this.files.Count; }
        }

        /// <summary>The file name of the attachment at index.</summary>
        public string this[int index]
        {
            get { return this.files[index].Name; }
        }

        /// <summary>Server-relative folder of the attachments, ending in '/': web.GetFile(UrlPrefix + name) opens one.</summary>
        public string UrlPrefix
        {
            get { return this.item.ParentList.RootFolder.ServerRelativeUrl.TrimEnd('/') + "/Attachments/" + this.item.ID + "/"; }
        }

        /// <summary>Adds an attachment; it is stored with the item's next Update.</summary>
        public void Add(string leafName, byte[] data)
        {
            if (this.Find(leafName) != null)
            {
                throw new ArgumentException("The item already has an attachment named " + leafName);
            }
            this.files.Add(new SPFile(leafName, data, this.item));
        }

        public void Delete(string leafName)
        {
            this.files.RemoveAll(f => string.Equals(f.Name, leafName, StringComparison.OrdinalIgnoreCase));
        }

        internal SPFile Find(string leafName)
        {
            return this.files.FirstOrDefault(f => string.Equals(f.Name, leafName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
