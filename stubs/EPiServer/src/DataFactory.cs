// Stand-in for the EPiServer CMS: the content store (an in-memory tree of pages, folders and files) and its queries.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using EPiServer.Configuration;
using EPiServer.Core;
using EPiServer.DataAbstraction;
using EPiServer.Filters;
using EPiServer.Framework.Localization;
using EPiServer.Personalization;

namespace EPiServer
{
    public interface IContentRepository
    {
        T Get<T>(ContentReference contentLink) where T : IContentData;
        T Get<T>(ContentReference contentLink, ILanguageSelector selector) where T : IContentData;
        T Get<T>(Guid contentGuid) where T : IContentData;
        IEnumerable<T> GetChildren<T>(ContentReference contentLink) where T : IContentData;
        IEnumerable<T> GetChildren<T>(ContentReference contentLink, ILanguageSelector selector) where T : IContentData;
    }

    /// <summary>
    /// The site's content: every page version, folder and file, kept in memory. On first use it loads
    /// App_Data/EPiServer.xml under Global.BaseDirectory when that file exists (see Load); a start-up
    /// class can also fill it with Save.
    /// </summary>
    public class DataFactory : IContentRepository, IPageCriteriaQueryService
    {
        private static DataFactory _instance;
        private readonly List<IContent> _contents = new List<IContent>();

        public DataFactory()
        {
            PageTypes = new List<PageType>();
            Languages = new List<LanguageBranch>();
            AccessRoles = new Dictionary<int, string[]>();
        }

        public static DataFactory Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataFactory();
                    string file = Path.Combine(Path.Combine(Global.BaseDirectory, "App_Data"), "EPiServer.xml");
                    if (File.Exists(file)) _instance.Load(file);
                }
                return _instance;
            }
            set { _instance = value; }
        }

        public List<PageType> PageTypes { get; private set; }
        public List<LanguageBranch> Languages { get; private set; }

        /// <summary>Content id to the user and role names that may read it; content not listed is readable by all.</summary>
        public Dictionary<int, string[]> AccessRoles { get; private set; }

        /// <summary>Adds the content, or replaces the item with the same id (and, for pages, the same language).</summary>
        public void Save(IContent content)
        {
            PageData page = content as PageData;
            if (page != null)
            {
                if (page.Property["PageWorkStatus"] == null)
                    page.Property.Add(new PropertyNumber { Name = "PageWorkStatus", Number = (int)page.Status });
                if (page.LinkURL == null)
                {
                    PageType type = PageTypes.FirstOrDefault(t => t.ID == page.PageTypeID);
                    page.LinkURL = (type == null || type.FileName == null ? "/default.aspx" : type.FileName) + "?id=" + page.PageLink.ID
                        + (string.IsNullOrEmpty(page.LanguageBranch) ? "" : "&epslanguage=" + page.LanguageBranch);
                }
            }
            lock (_contents)
            {
                int index = _contents.FindIndex(c => c.ContentLink.ID == content.ContentLink.ID
                    && (page == null || c is PageData && string.Equals(((PageData)c).LanguageBranch, page.LanguageBranch, StringComparison.OrdinalIgnoreCase)));
                if (index < 0) _contents.Add(content); else _contents[index] = content;
            }
        }

        /// <summary>
        /// The edit mode's save of a page version: each property that the edit form posts a value for takes it on a
        /// writable clone (ParseToSelf), and the version keeps the property as stored, read back from its SaveData.
        /// </summary>
        public void Save(PageData page, NameValueCollection form)
        {
            foreach (PropertyData property in page.Property.Where(p => form[p.Name] != null).ToList())
            {
                PropertyData edited = property.CreateWritableClone();
                edited.ParseToSelf(form[property.Name]);
                PropertyData stored = property.CreateWritableClone();
                stored.ParseToSelf(Convert.ToString(edited.SaveData(page.Property), CultureInfo.InvariantCulture));
                stored.IsModified = false;
                page.Property[property.Name] = stored;
            }
            Save(page);
        }

        #region reading

        public PageData GetPage(PageReference pageLink)
        {
            return GetPage(pageLink, null);
        }

        /// <summary>The page version the selector picks; null when the page has no such language version.</summary>
        public PageData GetPage(PageReference pageLink, ILanguageSelector selector)
        {
            return Get<IContent>(pageLink, selector) as PageData;
        }

        public T Get<T>(ContentReference contentLink) where T : IContentData
        {
            return Get<T>(contentLink, null);
        }

        public T Get<T>(ContentReference contentLink, ILanguageSelector selector) where T : IContentData
        {
            if (contentLink == null || !Items.Any(c => c.ContentLink.ID == contentLink.ID))
                throw new ContentNotFoundException("Content with id " + contentLink + " was not found.");
            return (T)Find(contentLink.ID, selector);
        }

        public T Get<T>(Guid contentGuid) where T : IContentData
        {
            IContent content = Items.FirstOrDefault(c => c.ContentGuid == contentGuid);
            if (content == null) throw new ContentNotFoundException("Content with guid " + contentGuid + " was not found.");
            return Get<T>(content.ContentLink);
        }

        public IEnumerable<T> GetChildren<T>(ContentReference contentLink) where T : IContentData
        {
            return GetChildren<T>(contentLink, null);
        }

        public IEnumerable<T> GetChildren<T>(ContentReference contentLink, ILanguageSelector selector) where T : IContentData
        {
            return ChildIds(contentLink.ID).Select(id => Find(id, selector)).OfType<T>().ToList();
        }

        /// <summary>Every language version of the page, master first.</summary>
        public PageDataCollection GetLanguageBranches(PageReference pageLink)
        {
            PageDataCollection result = new PageDataCollection();
            foreach (PageData page in Items.OfType<PageData>().Where(p => p.PageLink.ID == pageLink.ID)) result.Add(page);
            if (result.Count == 0) throw new ContentNotFoundException("Page with id " + pageLink + " was not found.");
            return result;
        }

        public PageDataCollection FindPagesWithCriteria(PageReference pageLink, PropertyCriteriaCollection criterias)
        {
            return FindPagesWithCriteria(pageLink, criterias, null);
        }

        /// <summary>
        /// The pages below pageLink (in languageBranch, or else in the request's language or the master one)
        /// that meet every required criterion and, if there are optional ones, at least one of them.
        /// </summary>
        public PageDataCollection FindPagesWithCriteria(PageReference pageLink, PropertyCriteriaCollection criterias, string languageBranch)
        {
            ILanguageSelector selector = languageBranch == null ? null : new LanguageSelector(languageBranch);
            PageDataCollection result = new PageDataCollection();
            foreach (PageData page in Descendants(pageLink, selector).OfType<PageData>())
            {
                bool anyOptional = false, optionalMet = false, requiredMet = true;
                foreach (PropertyCriteria criteria in criterias)
                {
                    object value = page[criteria.Name];
                    string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                    bool met = criteria.Condition == CompareCondition.WildCard
                        ? MatchesWildcard(criteria.Value, text)
                        : string.Equals(text, criteria.Value, StringComparison.OrdinalIgnoreCase);
                    if (criteria.Required) requiredMet &= met;
                    else { anyOptional = true; optionalMet |= met; }
                }
                if (requiredMet && (!anyOptional || optionalMet)) result.Add(page);
            }
            return result;
        }

        /// <summary>All content below the item, depth first, one version per page.</summary>
        internal IEnumerable<IContent> Descendants(ContentReference contentLink, ILanguageSelector selector)
        {
            foreach (int id in ChildIds(contentLink.ID))
            {
                IContent content = Find(id, selector);
                if (content != null) yield return content;
                foreach (IContent below in Descendants(new ContentReference(id), selector)) yield return below;
            }
        }

        /// <summary>True when the text matches the pattern, where * stands for any run of characters and ? for one.</summary>
        internal static bool MatchesWildcard(string pattern, string text)
        {
            if (pattern == null || text == null) return false;
            string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private List<IContent> Items
        {
            get { lock (_contents) return _contents.ToList(); }
        }

        private IEnumerable<int> ChildIds(int id)
        {
            return Items.Where(c => c.ParentLink != null && c.ParentLink.ID == id && c.ContentLink.ID != id).Select(c => c.ContentLink.ID).Distinct();
        }

        /// <summary>
        /// The item with the id; for a page, the version in the selector's language (without a selector, the
        /// request's "epslanguage"), falling back to the master version unless the selector forbids it.
        /// </summary>
        private IContent Find(int id, ILanguageSelector selector)
        {
            List<IContent> items = Items.Where(c => c.ContentLink.ID == id).ToList();
            List<PageData> versions = items.OfType<PageData>().ToList();
            if (versions.Count == 0) return items.FirstOrDefault();
            string language = selector != null ? selector.LanguageBranch : RequestLanguage;
            PageData version = versions.FirstOrDefault(p => string.Equals(p.LanguageBranch, language, StringComparison.OrdinalIgnoreCase));
            if (version == null && (selector == null || selector.UseMasterLanguage)) version = versions[0];
            return version;
        }

        private static string RequestLanguage
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context == null ? null : context.Request.QueryString["epslanguage"];
            }
        }

        #endregion reading

        #region loading

        /// <summary>
        /// Fills the store from an XML file:
        /// &lt;episerver siteUrl uiUrl startPage globalAssets siteAssets contentAssets&gt; holding
        /// &lt;language id name/&gt;, &lt;pageType id name template&gt;&lt;property name type/&gt;&lt;/pageType&gt;
        /// (type "String", "LongString", "Number" or a .NET type name), &lt;user name email displayName/&gt;,
        /// &lt;localization culture&gt; (keys as element paths), &lt;page id type guid assets roles&gt; with either
        /// the attributes of one version (lang name status pendingPublish created changed createdBy changedBy
        /// externalUrl) and &lt;property name&gt;value&lt;/property&gt; children, or &lt;version&gt; children holding them;
        /// pages nest below the root page (id 1), and &lt;folder id name guid roles&gt; nest &lt;folder&gt; and
        /// &lt;file id name guid mimeType created changed createdBy changedBy/&gt;.
        /// </summary>
        public void Load(string path)
        {
            XElement root = XDocument.Load(path).Root;
            Settings settings = Settings.Instance;
            settings.SiteUrl = new Uri((string)root.Attribute("siteUrl") ?? settings.SiteUrl.ToString());
            string uiUrl = (string)root.Attribute("uiUrl");
            if (uiUrl != null) settings.UIUrl = new Uri(uiUrl, uiUrl.StartsWith("/") ? UriKind.Relative : UriKind.Absolute);
            settings.PageStartId = (int?)root.Attribute("startPage") ?? settings.PageStartId;
            settings.GlobalAssetsId = (int?)root.Attribute("globalAssets") ?? settings.GlobalAssetsId;
            settings.SiteAssetsId = (int?)root.Attribute("siteAssets") ?? settings.SiteAssetsId;
            settings.ContentAssetsId = (int?)root.Attribute("contentAssets") ?? settings.ContentAssetsId;
            foreach (XElement e in root.Elements("language"))
                Languages.Add(new LanguageBranch { LanguageID = (string)e.Attribute("id"), Name = (string)e.Attribute("name"), Culture = new CultureInfo((string)e.Attribute("id")) });
            foreach (XElement e in root.Elements("pageType"))
            {
                PageType type = new PageType { ID = (int)e.Attribute("id"), Name = (string)e.Attribute("name"), FileName = (string)e.Attribute("template") };
                foreach (XElement p in e.Elements("property"))
                    type.PropertyDefinitions.Add(new PropertyDefinition { Name = (string)p.Attribute("name"), Type = PropertyDefinitionType.For((string)p.Attribute("type")) });
                PageTypes.Add(type);
            }
            foreach (XElement e in root.Elements("user"))
                new EPiServerProfile { UserName = (string)e.Attribute("name"), Email = (string)e.Attribute("email"), DisplayName = (string)e.Attribute("displayName") }.Save();
            foreach (XElement e in root.Elements("localization"))
                LocalizationService.Current.AddTranslations((string)e.Attribute("culture"), e);
            foreach (XElement e in root.Elements("page")) LoadPage(e, PageReference.EmptyReference);
            foreach (XElement e in root.Elements("folder")) LoadFolder(e, ContentReference.RootPage);
        }

        private void LoadPage(XElement e, PageReference parent)
        {
            int id = (int)e.Attribute("id");
            Guid guid = (Guid?)e.Attribute("guid") ?? Guid.NewGuid();
            LoadAccess(e, id);
            PageType type = PageTypes.FirstOrDefault(t => t.ID == (int)e.Attribute("type"));
            foreach (XElement v in e.Elements("version").Any() ? e.Elements("version") : new[] { e })
            {
                string externalUrl = (string)v.Attribute("externalUrl");
                PageData page = new PageData
                {
                    PageLink = new PageReference(id), ParentLink = parent, ContentGuid = guid, PageTypeID = (int)e.Attribute("type"),
                    ContentAssetsID = (Guid?)e.Attribute("assets") ?? Guid.Empty, PageName = (string)v.Attribute("name"),
                    LanguageBranch = (string)v.Attribute("lang"), PendingPublish = (bool?)v.Attribute("pendingPublish") ?? false,
                    Status = (VersionStatus)Enum.Parse(typeof(VersionStatus), (string)v.Attribute("status") ?? "Published", true),
                    Created = (DateTime?)v.Attribute("created") ?? DateTime.Now, Changed = (DateTime?)v.Attribute("changed") ?? DateTime.Now,
                    CreatedBy = (string)v.Attribute("createdBy"), ChangedBy = (string)v.Attribute("changedBy"),
                    ShortcutType = externalUrl == null ? PageShortcutType.Normal : PageShortcutType.External, LinkURL = externalUrl
                };
                if (type != null)
                {
                    foreach (PropertyDefinition definition in type.PropertyDefinitions)
                    {
                        PropertyData property = definition.Type.CreateProperty(definition.Name);
                        XElement value = v.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == definition.Name);
                        if (value != null) property.ParseToSelf(value.Value);
                        property.IsModified = false;
                        page.Property.Add(property);
                    }
                }
                Save(page);
            }
            foreach (XElement child in e.Elements("page")) LoadPage(child, new PageReference(id));
        }

        private void LoadFolder(XElement e, ContentReference parent)
        {
            int id = (int)e.Attribute("id");
            LoadAccess(e, id);
            if (e.Name == "folder")
            {
                Save(new ContentFolder { ContentLink = new ContentReference(id), ParentLink = parent, Name = (string)e.Attribute("name"), ContentGuid = (Guid?)e.Attribute("guid") ?? Guid.NewGuid() });
                foreach (XElement child in e.Elements().Where(c => c.Name == "folder" || c.Name == "file")) LoadFolder(child, new ContentReference(id));
                return;
            }
            Save(new MediaData
            {
                ContentLink = new ContentReference(id), ParentLink = parent, Name = (string)e.Attribute("name"), ContentGuid = (Guid?)e.Attribute("guid") ?? Guid.NewGuid(),
                MimeType = (string)e.Attribute("mimeType"), Created = (DateTime?)e.Attribute("created") ?? DateTime.Now, Changed = (DateTime?)e.Attribute("changed") ?? DateTime.Now,
                CreatedBy = (string)e.Attribute("createdBy"), ChangedBy = (string)e.Attribute("changedBy")
            });
        }

        private void LoadAccess(XElement e, int id)
        {
            string roles = (string)e.Attribute("roles");
            if (roles != null) AccessRoles[id] = roles.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).ToArray();
        }

        #endregion loading
    }

    public class PropertyCriteria
    {
        public CompareCondition Condition { get; set; }
        public string Name { get; set; }
        public PropertyDataType Type { get; set; }
        public string Value { get; set; }

        /// <summary>A required criterion must be met; of the optional ones at least one must be.</summary>
        public bool Required { get; set; }
    }

    public class PropertyCriteriaCollection : System.Collections.ObjectModel.Collection<PropertyCriteria> { }

    /// <summary>Finds files and folders by name below a root, as the site's search index would.</summary>
    public class ContentSearchHandler
    {
        /// <summary>
        /// The items of type T below root whose name, or a word of it, matches the query (* and ? as
        /// wildcards), one page of pageSize items (page counts from 1).
        /// </summary>
        public SearchResults GetSearchResults<T>(string searchQuery, ContentReference root, int page, int pageSize, bool filterOnAccess) where T : IContent
        {
            List<T> hits = DataFactory.Instance.Descendants(root, null).OfType<T>()
                .Where(c => c.Name != null && new[] { c.Name }.Concat(c.Name.Split(' ', '.', '-', '_')).Any(w => DataFactory.MatchesWildcard(searchQuery, w)))
                .Where(c => !filterOnAccess || FilterAccess.QueryDistinctAccessEdit(c, Security.AccessLevel.Read))
                .ToList();
            return new SearchResults
            {
                TotalHits = hits.Count,
                IndexResponseItems = hits.Skip((page - 1) * pageSize).Take(pageSize)
                    .Select(c => new IndexResponseItem { Id = c.ContentLink.ID.ToString(CultureInfo.InvariantCulture) }).ToList()
            };
        }

        public T GetContent<T>(IndexResponseItem item) where T : IContent
        {
            return DataFactory.Instance.Get<T>(new ContentReference(int.Parse(item.Id, CultureInfo.InvariantCulture)));
        }
    }

    public class SearchResults
    {
        public int TotalHits { get; set; }
        public IList<IndexResponseItem> IndexResponseItems { get; set; }
    }

    public class IndexResponseItem
    {
        public string Id { get; set; }
    }
}

namespace EPiServer.Filters
{
    public enum CompareCondition
    {
        Equal,
        WildCard
    }

    public static class FilterAccess
    {
        /// <summary>
        /// Whether the current user (of the request, else of the thread) may reach the content: content with
        /// no roles listed in DataFactory.AccessRoles is open to all, other content to the users and roles named.
        /// </summary>
        public static bool QueryDistinctAccessEdit(IContent content, Security.AccessLevel access)
        {
            if (content == null) return false;
            string[] roles;
            if (!DataFactory.Instance.AccessRoles.TryGetValue(content.ContentLink.ID, out roles)) return true;
            System.Security.Principal.IPrincipal user = HttpContext.Current != null ? HttpContext.Current.User : System.Threading.Thread.CurrentPrincipal;
            return user != null && roles.Any(r => r == user.Identity.Name || user.IsInRole(r));
        }
    }
}

namespace EPiServer.Security
{
    public enum AccessLevel
    {
        Read
    }
}
