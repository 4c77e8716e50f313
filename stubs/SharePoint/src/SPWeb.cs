// Stand-in for SharePoint: a web (the root web of a site collection or a sub-web) with its lists and sub-webs.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.SharePoint.WebPartPages;

    [Serializable]
    public sealed class SPWeb : IDisposable
    {
        private readonly Guid id = Guid.NewGuid();
        private readonly SPSite site;
        private readonly SPWeb parentWeb;
        private readonly string serverRelativeUrl;
        private readonly SPListCollection lists;
        private readonly List<SPWeb> webs = new List<SPWeb>();
        // A store saved before webs kept personalization reads back without it.
        [OptionalField]
        private Dictionary<string, object> personalization;

        internal SPWeb(SPSite site, SPWeb parentWeb, string serverRelativeUrl, string title)
        {
            this.site = site;
            this.parentWeb = parentWeb;
            this.serverRelativeUrl = serverRelativeUrl;
            this.Title = title;
            this.lists = new SPListCollection(this);
        }

        public Guid ID
        {
            get { return this.id; }
        }

        /// <summary>Absolute URL without a trailing '/'.</summary>
        public string Url
        {
            get { return this.site.Authority + (this.serverRelativeUrl == "/" ? string.Empty : this.serverRelativeUrl); }
        }

        public string ServerRelativeUrl
        {
            get { return this.serverRelativeUrl; }
        }

        public string Title { get; set; }

        /// <summary>The last segment of the web's URL ("" for a root web at "/").</summary>
        public string Name
        {
            get { return this.serverRelativeUrl.Substring(this.serverRelativeUrl.LastIndexOf('/') + 1); }
        }

        public SPSite Site
        {
            get { return this.site; }
        }

        public SPWeb ParentWeb
        {
            get { return this.parentWeb; }
        }

        public SPListCollection Lists
        {
            get { return this.lists; }
        }

        public SPWebCollection Webs
        {
            get { return new SPWebCollection(this.webs); }
        }

        public SPUserCollection AllUsers
        {
            get { return new SPUserCollection(); }
        }

        public bool AllowUnsafeUpdates { get; set; }

        /// <summary>The shared personalization of the web's web part pages (see SPLimitedWebPartManager).</summary>
        internal Dictionary<string, object> Personalization
        {
            get { return this.personalization ?? (this.personalization = new Dictionary<string, object>()); }
        }

        internal string SiteRelativeName
        {
            get { return this.serverRelativeUrl.Substring(this.site.ServerRelativeUrl.TrimEnd('/').Length).Trim('/'); }
        }

        /// <summary>The list whose root folder holds the URL (absolute, server- or web-relative), or null.</summary>
        public SPList GetList(string strUrl)
        {
            string path = this.ToServerRelative(strUrl);
            return this.lists.Where(l => SPStore.IsUnder(path, l.RootFolder.ServerRelativeUrl))
                .OrderByDescending(l => l.RootFolder.ServerRelativeUrl.Length).FirstOrDefault();
        }

        /// <summary>The file (document or attachment) at the URL, or null when there is none.</summary>
        public SPFile GetFile(string strUrl)
        {
            string path = this.ToServerRelative(strUrl);
            SPList list = this.GetList(path);
            if (list == null)
            {
                return null;
            }
            string rest = path.Substring(list.RootFolder.ServerRelativeUrl.TrimEnd('/').Length).Trim('/');
            string[] parts = rest.Split('/');
            int itemId;
            if (parts.Length == 3 && parts[0] == "Attachments" && int.TryParse(parts[1], out itemId))
            {
                SPListItem owner = list.AllItems.FirstOrDefault(i => i.ID == itemId);
                return owner == null ? null : owner.Attachments.Find(parts[2]);
            }
            SPListItem item = list.FindByServerRelativeUrl(path);
            return item == null ? null : item.File;
        }

        /// <summary>The item (file or folder) at the URL; throws FileNotFoundException when there is none.</summary>
        public SPListItem GetListItem(string strUrl)
        {
            string path = this.ToServerRelative(strUrl);
            SPList list = this.GetList(path);
            SPListItem item = list == null ? null : list.FindByServerRelativeUrl(path);
            if (item == null)
            {
                throw new FileNotFoundException("There is no item at " + strUrl);
            }
            return item;
        }

        /// <summary>The web part page at the URL; the stand-in keeps the shared scope only.</summary>
        public SPLimitedWebPartManager GetLimitedWebPartManager(string strUrl, PersonalizationScope scope)
        {
            return new SPLimitedWebPartManager(this, this.ToServerRelative(strUrl));
        }

        public void Update()
        {
            SPStore.Save();
        }

        /// <summary>Nothing to release: the objects are the store's own.</summary>
        public void Dispose()
        {
        }

        internal IEnumerable<SPWeb> Descendants()
        {
            yield return this;
            foreach (SPWeb web in this.webs.SelectMany(w => w.Descendants()))
            {
                yield return web;
            }
        }

        internal string ToServerRelative(string url)
        {
            if (url != null && (url.StartsWith("/") || url.Contains("://")))
            {
                return SPStore.PathOf(url);
            }
            return SPStore.Combine(this.serverRelativeUrl, url ?? string.Empty);
        }
    }
}
