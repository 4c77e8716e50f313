// Stand-in for SharePoint: a site collection (its root web and all webs below it), opened by ID or by any URL inside it.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.SharePoint.Administration;

    [Serializable]
    public sealed class SPSite : IDisposable
    {
        private readonly Guid id;
        private readonly string authority;
        private readonly string serverRelativeUrl;
        private readonly SPWebApplication webApplication;
        private readonly SPWeb rootWeb;
        // The path this object was opened at: OpenWeb() answers the web below it.
        private readonly string openPath;

        internal SPSite(SPWebApplication webApplication, string authority, string serverRelativeUrl, string title)
        {
            this.id = Guid.NewGuid();
            this.webApplication = webApplication;
            this.authority = authority;
            this.serverRelativeUrl = serverRelativeUrl;
            this.openPath = serverRelativeUrl;
            this.rootWeb = new SPWeb(this, null, serverRelativeUrl, title);
            this.rootWeb.Lists.Create("Web Part Gallery", "_catalogs/wp", Guid.Empty, SPListTemplateType.WebPartCatalog).Hidden = true;
        }

        public SPSite(Guid id) : this(Find(s => s.ID == id, id.ToString()), null)
        {
        }

        public SPSite(string url) : this(FindByUrl(url), url)
        {
        }

        public SPSite(string url, SPUserToken userToken) : this(url)
        {
        }

        private SPSite(SPSite site, string openUrl)
        {
            this.id = site.id;
            this.webApplication = site.webApplication;
            this.authority = site.authority;
            this.serverRelativeUrl = site.serverRelativeUrl;
            this.rootWeb = site.rootWeb;
            this.openPath = openUrl == null ? site.serverRelativeUrl : SPStore.PathOf(openUrl);
        }

        public Guid ID
        {
            get { return this.id; }
        }

        /// <summary>Absolute URL without a trailing '/', e.g. "http://127.0.0.1:8080" or "http://127.0.0.1:8080/sites/a".</summary>
        public string Url
        {
            get { return this.authority + (this.serverRelativeUrl == "/" ? string.Empty : this.serverRelativeUrl); }
        }

        public SPWeb RootWeb
        {
            get { return this.rootWeb; }
        }

        public SPWebCollection AllWebs
        {
            get { return new SPWebCollection(this.rootWeb.Descendants()); }
        }

        public SPWebApplication WebApplication
        {
            get { return this.webApplication; }
        }

        internal string Authority
        {
            get { return this.authority; }
        }

        internal string ServerRelativeUrl
        {
            get { return this.serverRelativeUrl; }
        }

        /// <summary>The deepest web that holds the URL the site was opened with.</summary>
        public SPWeb OpenWeb()
        {
            return this.rootWeb.Descendants().Where(w => SPStore.IsUnder(this.openPath, w.ServerRelativeUrl))
                .OrderByDescending(w => w.ServerRelativeUrl.Length).First();
        }

        /// <summary>The web at a site-relative name ("" is the root web, "a/b" a sub-web).</summary>
        public SPWeb OpenWeb(string strUrl)
        {
            string name = (strUrl ?? string.Empty).Trim('/');
            SPWeb web = this.rootWeb.Descendants().FirstOrDefault(w => string.Equals(w.SiteRelativeName, name, StringComparison.OrdinalIgnoreCase));
            if (web == null)
            {
                throw new FileNotFoundException("There is no web named " + strUrl + " in the site " + this.Url);
            }
            return web;
        }

        public SPWeb OpenWeb(Guid gWebId)
        {
            SPWeb web = this.rootWeb.Descendants().FirstOrDefault(w => w.ID == gWebId);
            if (web == null)
            {
                throw new FileNotFoundException("There is no web with the id " + gWebId + " in the site " + this.Url);
            }
            return web;
        }

        /// <summary>The root web's gallery of that type, or null.</summary>
        public SPList GetCatalog(SPListTemplateType typeCatalog)
        {
            return this.rootWeb.Lists.FirstOrDefault(l => l.BaseTemplate == typeCatalog);
        }

        /// <summary>Nothing to release: the objects are the store's own.</summary>
        public void Dispose()
        {
        }

        internal static IEnumerable<SPSite> AllSites()
        {
            return SPFarm.Local.WebService.WebApplications.SelectMany(a => a.Sites);
        }

        private static SPSite Find(Func<SPSite, bool> match, string name)
        {
            SPSite site = AllSites().FirstOrDefault(match);
            if (site == null)
            {
                throw new FileNotFoundException("The site " + name + " could not be found in the web application.");
            }
            return site;
        }

        /// <summary>
        /// The site collection whose URL is the longest prefix of url; an absolute http(s) URL must also name the site's
        /// host and port, as no web application answers another one.
        /// </summary>
        internal static SPSite FindByUrl(string url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            string path = SPStore.PathOf(url);
            Uri uri;
            string authority = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme.StartsWith("http") ? uri.GetLeftPart(UriPartial.Authority) : null;
            SPSite site = AllSites().Where(c => SPStore.IsUnder(path, c.serverRelativeUrl) && (authority == null || string.Equals(authority, c.authority, StringComparison.OrdinalIgnoreCase)))
                .OrderByDescending(c => c.serverRelativeUrl.Length).FirstOrDefault();
            if (site == null)
            {
                throw new FileNotFoundException("The site " + url + " could not be found in the web application.");
            }
            return site;
        }
    }

    public sealed class SPWebCollection : IEnumerable<SPWeb>
    {
        private readonly List<SPWeb> webs;

        internal SPWebCollection(IEnumerable<SPWeb> webs)
        {
            this.webs = webs.ToList();
        }

        /// <summary>Site-relative names: "" for the root web, "a", "a/b" below it.</summary>
        public string[] Names
        {
            get { return this.webs.Select(w => w.SiteRelativeName).ToArray(); }
        }

        public IEnumerator<SPWeb> GetEnumerator()
        {
            return this.webs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
