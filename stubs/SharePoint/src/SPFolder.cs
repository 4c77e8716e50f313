// Stand-in for SharePoint: folders and files of a list (a folder is a folder item of its list; the root folder is the list's own).
namespace Microsoft.SharePoint
{
    using System;
    using System.IO;
    using System.Linq;

    public sealed class SPFolder
    {
        private readonly SPList list;
        private readonly SPListItem item;

        internal SPFolder(SPList list, SPListItem item)
        {
            this.list = list;
            this.item = item;
        }

        /// <summary>Web-relative URL, e.g. "Lists/Maps" for a root folder.</summary>
        public string Url
        {
            get { return this.item == null ? this.list.Url : this.item.Url; }
        }

        public string ServerRelativeUrl
        {
            get { return SPStore.Combine(this.list.ParentWeb.ServerRelativeUrl, this.Url); }
        }

        /// <summary>The folder's item; null for a list's root folder.</summary>
        public SPListItem Item
        {
            get { return this.item; }
        }

        public SPWeb ParentWeb
        {
            get { return this.list.ParentWeb; }
        }

        public Guid ParentListId
        {
            get { return this.list.ID; }
        }

        public SPFolderCollection SubFolders
        {
            get { return new SPFolderCollection(this.list, this.Url); }
        }

        public SPFileCollection Files
        {
            get { return new SPFileCollection(this.list, this.Url); }
        }

        /// <summary>A folder has no settings of its own here: its items and files are stored as they change.</summary>
        public void Update()
        {
        }
    }

    public sealed class SPFolderCollection
    {
        private readonly SPList list;
        private readonly string folderUrl;

        internal SPFolderCollection(SPList list, string folderUrl)
        {
            this.list = list;
            this.folderUrl = folderUrl;
        }

        /// <summary>The sub-folder with that name; ArgumentException when there is none.</summary>
        public SPFolder this[string name]
        {
            get
            {
                SPListItem item = this.Find(name);
                if (item == null)
                {
                    throw new ArgumentException("There is no folder " + name + " in " + this.folderUrl);
                }
                return new SPFolder(this.list, item);
            }
        }

        /// <summary>Creates the sub-folder (a name, or a URL ending in the name) unless it exists, and stores it.</summary>
        public SPFolder Add(string url)
        {
            string name = url.Trim('/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            SPListItem item = this.Find(name) ?? this.list.AddItem(this.folderUrl, name, SPFileSystemObjectType.Folder);
            SPStore.Save();
            return new SPFolder(this.list, item);
        }

        private SPListItem Find(string name)
        {
            return this.list.AllItems.FirstOrDefault(i => i.FileSystemObjectType == SPFileSystemObjectType.Folder
                && string.Equals(i.FolderUrl, this.folderUrl, StringComparison.OrdinalIgnoreCase)
                && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public sealed class SPFileCollection
    {
        private readonly SPList list;
        private readonly string folderUrl;

        internal SPFileCollection(SPList list, string folderUrl)
        {
            this.list = list;
            this.folderUrl = folderUrl;
        }

        /// <summary>Adds the file (its URL ends in the file name) to the folder, or replaces its content when overwrite is set, and stores it.</summary>
        public SPFile Add(string urlOfFile, byte[] file, bool overwrite)
        {
            string name = urlOfFile.Substring(urlOfFile.LastIndexOf('/') + 1);
            SPListItem item = this.list.AllItems.FirstOrDefault(i => i.FileSystemObjectType == SPFileSystemObjectType.File
                && string.Equals(i.FolderUrl, this.folderUrl, StringComparison.OrdinalIgnoreCase)
                && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            if (item != null && !overwrite)
            {
                throw new InvalidOperationException("A file named " + name + " already exists in " + this.folderUrl);
            }
            if (item == null)
            {
                item = this.list.AddItem(this.folderUrl, name, SPFileSystemObjectType.File);
            }
            item.File = new SPFile(name, file, item);
            item.Update();
            return item.File;
        }
    }

    [Serializable]
    public sealed class SPFile
    {
        private readonly string name;
        private readonly byte[] data;
        private readonly SPListItem item;
        private readonly DateTime timeLastModified = DateTime.Now;

        internal SPFile(string name, byte[] data, SPListItem item)
        {
            this.name = name;
            this.data = (byte[])data.Clone();
            this.item = item;
        }

        public string Name
        {
            get { return this.name; }
        }

        /// <summary>The item the file belongs to (for an attachment: the item it is attached to).</summary>
        public SPListItem Item
        {
            get { return this.item; }
        }

        public DateTime TimeLastModified
        {
            get { return this.timeLastModified; }
        }

        public byte[] OpenBinary()
        {
            return (byte[])this.data.Clone();
        }

        public Stream OpenBinaryStream()
        {
            return new MemoryStream(this.data, false);
        }
    }
}
