// Stand-in for the EPiServer CMS: site settings, URLs (classic, friendly, permanent), routing of friendly URLs and the current page.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using EPiServer.Core;
using EPiServer.Framework.Localization;
using EPiServer.Web;
using EPiServer.Web.Routing;

namespace EPiServer
{
    /// <summary>The site application's statics.</summary>
    public class Global
    {
        private static readonly UrlRewriteProvider Rewriter = new UrlRewriteProvider();
        private static readonly LanguageManager Language = new LanguageManager();
        private static string _baseDirectory;

        /// <summary>The site's root folder: the application's base directory unless set.</summary>
        public static string BaseDirectory
        {
            get { return _baseDirectory ?? AppDomain.CurrentDomain.BaseDirectory; }
            set { _baseDirectory = value; }
        }

        public static UrlRewriteProvider UrlRewriteProvider { get { return Rewriter; } }
        public static LanguageManager EPLang { get { return Language; } }
        public static DataFactory EPDataFactory { get { return DataFactory.Instance; } }
    }

    public class LanguageManager
    {
        public string Translate(string key)
        {
            return LocalizationService.Current.GetString(key);
        }
    }

    /// <summary>A URL split into its path and query values.</summary>
    public class UrlBuilder
    {
        public UrlBuilder(string url)
        {
            int query = url.IndexOf('?');
            Path = query < 0 ? url : url.Substring(0, query);
            QueryCollection = HttpUtility.ParseQueryString(query < 0 ? string.Empty : url.Substring(query + 1));
        }

        public string Path { get; set; }
        public NameValueCollection QueryCollection { get; private set; }

        public string Query
        {
            get { return string.Join("&", QueryCollection.AllKeys.Select(k => HttpUtility.UrlEncode(k) + "=" + HttpUtility.UrlEncode(QueryCollection[k]))); }
        }

        public string QueryLanguage
        {
            get { return QueryCollection["epslanguage"]; }
            set { QueryCollection["epslanguage"] = value; }
        }

        public override string ToString()
        {
            string query = Query;
            return query.Length == 0 ? Path : Path + "?" + query;
        }
    }

    public static class UriSupport
    {
        /// <summary>The address of the editors' user interface.</summary>
        public static string UIUrl
        {
            get { return Configuration.Settings.Instance.UIUrl.ToString(); }
        }
    }
}

namespace EPiServer.Configuration
{
    /// <summary>The site's settings; DataFactory.Load reads them from the store file.</summary>
    public class Settings
    {
        private static Settings _instance;
        private Uri _siteUrl;

        public Settings()
        {
            SiteUrl = new Uri("http://127.0.0.1/");
            UIUrl = new Uri("/EPiServer/CMS/", UriKind.Relative);
            PageStartId = 1;
        }

        public static Settings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Settings();
                    // Loads the store, which reads the settings from the same file.
                    DataFactory.Instance.GetHashCode();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        /// <summary>The site's address: in a request, the scheme, host and port that it came to; else the one set.</summary>
        public Uri SiteUrl
        {
            get { return HttpContext.Current == null ? _siteUrl : new Uri(HttpContext.Current.Request.Url, "/"); }
            set { _siteUrl = value; }
        }

        public Uri UIUrl { get; set; }
        public int PageStartId { get; set; }
        public int GlobalAssetsId { get; set; }
        public int SiteAssetsId { get; set; }
        public int ContentAssetsId { get; set; }
    }
}

namespace EPiServer.Web
{
    public class SiteDefinition
    {
        private static SiteDefinition _current = new SiteDefinition();

        public static SiteDefinition Current
        {
            get { return _current; }
            set { _current = value; }
        }

        /// <summary>The folder that holds each page's own assets folder.</summary>
        public ContentReference ContentAssetsRoot
        {
            get { return new ContentReference(Configuration.Settings.Instance.ContentAssetsId); }
        }
    }

    public class UrlRewriteProvider
    {
        /// <summary>Turns a site-relative link to a page into the page's friendly URL; false for other links.</summary>
        public bool ConvertToExternal(UrlBuilder url, object internalObject, Encoding toEncoding)
        {
            if (Uri.IsWellFormedUriString(url.Path, UriKind.Absolute)) return false;
            PageReference pageLink = PageReference.ParseUrl(url.ToString());
            if (PageReference.IsNullOrEmpty(pageLink)) return false;
            url.Path = new UrlBuilder(new UrlResolver().GetUrl(pageLink, url.QueryLanguage)).Path;
            url.QueryCollection.Remove("id");
            return true;
        }
    }
}

namespace EPiServer.Web.Routing
{
    /// <summary>Gives the page of the current request.</summary>
    public class PageRouteHelper
    {
        private PageData _page;

        /// <summary>The page set here, else the page of the request's "id" (in its "epslanguage"), else the start page.</summary>
        public PageData Page
        {
            get
            {
                if (_page != null) return _page;
                HttpContext context = HttpContext.Current;
                string id = context == null ? null : context.Request.QueryString["id"];
                return DataFactory.Instance.GetPage(id == null ? ContentReference.StartPage : PageReference.ParseUrl("?id=" + id));
            }
            set { _page = value; }
        }
    }

    /// <summary>
    /// Friendly URLs: a page's is the path of its ancestors' names below the start page ("/about/news/", "/"
    /// for the start page); a folder's or file's is the path of names from its top folder ("/global-assets/a.pdf").
    /// </summary>
    public class UrlResolver
    {
        public virtual string GetUrl(ContentReference contentLink, string language)
        {
            DataFactory store = DataFactory.Instance;
            ILanguageSelector selector = string.IsNullOrEmpty(language) ? null : LanguageSelector.Fallback(language, true);
            IContent content = store.Get<IContent>(contentLink, selector);
            List<string> segments = new List<string>();
            for (IContent item = content; item != null && item.ContentLink.ID != Configuration.Settings.Instance.PageStartId && item.ContentLink != ContentReference.RootPage;)
            {
                segments.Insert(0, Segment(item.Name));
                item = item.ParentLink == null || item.ParentLink.ID == 0 ? null : store.Get<IContent>(item.ParentLink, selector);
            }
            return "/" + string.Join("/", segments) + (content is ContentBase || segments.Count == 0 ? "" : "/");
        }

        /// <summary>The page's classic link (template?id=N), which stays valid when the page is renamed or moved; other URLs as given.</summary>
        public virtual string GetPermanent(string url, bool unused)
        {
            PageReference pageLink = PageReference.ParseUrl(url);
            if (PageReference.IsNullOrEmpty(pageLink)) return url;
            string language = new UrlBuilder(url).QueryLanguage;
            return DataFactory.Instance.GetPage(pageLink, string.IsNullOrEmpty(language) ? null : LanguageSelector.Fallback(language, true)).LinkURL;
        }

        /// <summary>
        /// The content a friendly path leads to, from the start page or, for the asset folders, from the root; for a
        /// page, the language version whose name gave the last segment. Null if none.
        /// </summary>
        internal static IContent Route(string path)
        {
            string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(HttpUtility.UrlDecode).ToArray();
            DataFactory store = DataFactory.Instance;
            foreach (ContentReference from in new ContentReference[] { ContentReference.StartPage, ContentReference.RootPage })
            {
                if (segments.Length == 0 && from != ContentReference.StartPage) continue;
                IContent found = null;
                ContentReference current = from;
                foreach (string segment in segments)
                {
                    found = store.GetChildren<IContent>(current)
                        .SelectMany(c => c is PageData ? store.GetLanguageBranches((PageReference)c.ContentLink).Cast<IContent>() : new[] { c })
                        .FirstOrDefault(c => string.Equals(Segment(c.Name), segment, StringComparison.OrdinalIgnoreCase));
                    current = found == null ? null : found.ContentLink;
                    if (current == null) break;
                }
                if (current == null) continue;
                try
                {
                    return found ?? store.Get<IContent>(current);
                }
                catch (ContentNotFoundException)
                {
                    return null;
                }
            }
            return null;
        }

        private static string Segment(string name)
        {
            return Regex.Replace((name ?? string.Empty).ToLowerInvariant(), "[^a-z0-9._]+", "-").Trim('-');
        }
    }

    /// <summary>
    /// The host's routing: a request for a friendly page URL that is no file of the site is rewritten to the
    /// page type's template with the page's "id" (after BeginRequest, so modules see the friendly URL first).
    /// A form posted to a page in edit mode is the edit mode's Save: the page takes the posted values, and the
    /// request is answered with a redirect to the page.
    /// </summary>
    public class RoutingModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostResolveRequestCache += delegate
            {
                HttpContext context = application.Context;
                if (File.Exists(context.Request.PhysicalPath)) return;
                PageData page = UrlResolver.Route(context.Request.Path) as PageData;
                if (page == null || page.ShortcutType == PageShortcutType.External) return;
                UrlBuilder target = new UrlBuilder(page.LinkURL);
                foreach (string key in context.Request.QueryString.AllKeys.Where(k => k != null)) target.QueryCollection[key] = context.Request.QueryString[key];
                context.RewritePath(target.Path, string.Empty, target.Query);
            };
            application.PostMapRequestHandler += delegate
            {
                HttpContext context = application.Context;
                if (context.Request.HttpMethod != "POST" || !Editor.PageEditing.PageIsInEditMode || context.Request.QueryString["id"] == null) return;
                DataFactory.Instance.Save(new PageRouteHelper().Page, context.Request.Form);
                context.Response.Redirect(context.Request.RawUrl);
            };
        }

        public void Dispose() { }
    }
}

namespace EPiServer.Editor
{
    public static class PageEditing
    {
        /// <summary>True when the request asks for edit mode ("editmode=true" in the query).</summary>
        public static bool PageIsInEditMode
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context != null && string.Equals(context.Request.QueryString["editmode"], "true", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}

namespace EPiServer.Web.Mvc.Html
{
    public static class UrlHelperExtensions
    {
        /// <summary>The friendly URL of the page a classic link ("template.aspx?id=N") points at, keeping its other query values.</summary>
        public static IHtmlString PageUrl(this UrlHelper urlHelper, string classicUrl)
        {
            PageReference pageLink = PageReference.ParseUrl(classicUrl);
            if (PageReference.IsNullOrEmpty(pageLink)) return new HtmlString(classicUrl);
            UrlBuilder classic = new UrlBuilder(classicUrl);
            UrlBuilder friendly = new UrlBuilder(new UrlResolver().GetUrl(pageLink, classic.QueryLanguage));
            foreach (string key in classic.QueryCollection.AllKeys.Where(k => k != null && k != "id")) friendly.QueryCollection[key] = classic.QueryCollection[key];
            return new HtmlString(friendly.ToString());
        }
    }
}
