/*
 * Serves the ProcessMap plugin's data requests against the EPiServer content store and a folder of
 * process-map XML files. The folder holds the XML definitions. Rendered HTML and PNG images go to
 * a pending or published location and are regenerated when older than their XML. Pages carrying
 * process-map properties are found through a lazily built cache of page types, which is derived
 * from the property definition type that subclasses supply. Page browsing, search and parent
 * breadcrumbs come from the content repository, while file browsing and file search are left to
 * subclasses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Principal;
using System.Web;
using EPiServer;
using EPiServer.Core;
using EPiServer.DataAbstraction;
using EPiServer.Filters;
using EPiServer.ServiceLocation;
using ProcessMap.EpiserverX.Common;
using ProcessMap.Server;
using ProcessMap.Server.BuildingBlocks;
using ProcessMap.Server.Common;
using ProcessMap.EPiServer7.Common.Plugins.ProcessMap;
using Beldavia.Collections.Generic;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using PropertyCriteria = EPiServer.PropertyCriteria;
using PropertyCriteriaCollection = EPiServer.PropertyCriteriaCollection;
using EPiServer.Configuration;

namespace ProcessMap.EPiServer7.Common.Core
{
    // ReSharper disable once InconsistentNaming
    public abstract class DataService : EPiServerDataServiceBase
    {
        protected static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(DataService));

        /// <summary>
        /// Resolved from the service locator on first use unless a value was assigned through the
        /// setter.
        /// </summary>
        private IContentRepository _contentRepository;
        /// <summary>
        /// Lazily built cache mapping page type ID to the process-map property names on that type;
        /// once built it is never refreshed.
        /// </summary>
        private Dictionary<int, PmPageTypes> _processMapPageTypes;
        private ILanguageBranchRepository _languageBranchRepository;

        /// <summary>
        /// Cached name of the process-map property definition type; a null result is not cached, so
        /// the lookup repeats on each access until it succeeds.
        /// </summary>
        private string _processMapPropertyType;

        /// <summary>
        /// Shared by all instances and created on the first translation request.
        /// </summary>
        private static ResourceManager _rm;

        /// <summary>
        /// Paired with PropertyProcessMapType's full name to load the property definition type
        /// whose name identifies process-map properties.
        /// </summary>
        protected abstract string AssemblyName { get; }

        protected abstract Type PropertyProcessMapType { get; }

        protected abstract List<ContentLink> GetFileContentLinks(ContentLink parent, ContentLink ownerContentLink, string pageLanguage, string uiLanguage);

        protected abstract ContentLink CreateContentLink(IContent content, string language = null);

        protected abstract ContentLinkReference SearchEPiFile(string searchString, ContentLink ownerContentLink);

        /// <summary>
        /// Groups the names of all process-map properties defined on one page type, so a page of
        /// that type can be checked property by property.
        /// </summary>
        protected class PmPageTypes
        {
            private readonly List<string> _pdNames = new List<string>();
            public PmPageTypes(int id)
            {
                PageTypeId = id;
            }
            public int PageTypeId { get; private set; }

            public List<string> PageDefinitionNames
            {
                get { return _pdNames; }
            }
        }

        protected IContentRepository ContentRepository
        {
            get
            {
                return _contentRepository ?? (_contentRepository = ServiceLocator.Current.GetInstance<IContentRepository>());
            }
            set { _contentRepository = value; }
        }

        /// <summary>
        /// Every page type's property definitions are scanned once. Each property whose definition
        /// type name matches the process-map type name is recorded under its page type. For
        /// example, page type 5 with process-map properties "Map" and "Map2" becomes one entry 5
        /// with both names. If the type name cannot be resolved, an empty dictionary is cached and
        /// later calls return it without scanning again.
        /// </summary>
        protected Dictionary<int, PmPageTypes> ProcessMapPageTypes
        {
            get
            {
                if (_processMapPageTypes == null)
                {
                    if (ProcessMapPropertyTypeString == null)
                    {
                        _processMapPageTypes = new Dictionary<int, PmPageTypes>();
                    }
                    else
                    {
                        var tmpDic = new Dictionary<int, PmPageTypes>();

                        var prtRepo = ServiceLocator.Current.GetInstance<PageTypeRepository>();
                        foreach (var PageType in prtRepo.List())
                        {
                            foreach (PropertyDefinition PropertyDefinition in PageType.PropertyDefinitions)
                            {
                                if (PropertyDefinition.Type.Name == ProcessMapPropertyTypeString)
                                {
                                    if (!tmpDic.ContainsKey(PageType.ID))
                                    {
                                        tmpDic.Add(PageType.ID, new PmPageTypes(PageType.ID));
                                    }
                                    PmPageTypes tmpPt = tmpDic[PageType.ID];
                                    tmpPt.PageDefinitionNames.Add(PropertyDefinition.Name);
                                }
                            }
                        }
                        _processMapPageTypes = tmpDic;
                    }
                }
                return _processMapPageTypes;
            }
        }

        protected ILanguageBranchRepository LanguageBranchRepository
        {
            get { return _languageBranchRepository ?? (_languageBranchRepository = ServiceLocator.Current.GetInstance<ILanguageBranchRepository>()); }
            set { _languageBranchRepository = value; }
        }

        private string ProcessMapPropertyTypeString
        {
            get
            {
                if (_processMapPropertyType == null)
                {
                    var propType = PropertyProcessMapType;
                    // Looked up by the CLR full name of the property type within AssemblyName; a
                    // null result leaves the cache empty.
                    var pdt = PageDefinitionType.Load(propType.FullName, AssemblyName);
                    _processMapPropertyType = pdt == null ? null : pdt.Name;
                }
                return _processMapPropertyType;
            }
        }

        /// <summary>
        /// Walks up from the given parent to just below the root page, prepending each page name
        /// with a trailing slash. Parents Start, About and Team (nearest last) produce
        /// "Start/About/Team/". An empty reference or a parent that is already the root yields "".
        /// </summary>
        private static string GetBreadCrumb(PageReference parentReference, ILanguageSelector ils)
        {
            var label = "";

            while (parentReference != PageReference.EmptyReference && parentReference != ContentReference.RootPage)
            {
                // Falls back to the page without a language selector when the page does not exist
                // in the requested language.
                var pageData = DataFactory.Instance.GetPage(parentReference, ils) ?? DataFactory.Instance.GetPage(parentReference);
                label = pageData.PageName + "/" + label;
                parentReference = pageData.ParentLink;
            }
            return label;
        }

        public override string ProcessMapBasePath
        {
            get
            {
                // hmm this is hack-ish, but EpiserverX does not yet return urls with schemes, and relative urls end up being in the wrong places. Maybe to be improved EPiServer 8.
                Uri url = Settings.Instance.UIUrl;
                // For an absolute UI URL, only the scheme, host and port are kept and the plugin path is
                // resolved from the site root. Any path in the UI URL is not carried over.
                if (url.IsAbsoluteUri)
                {
                    var uri = new Uri(string.Format("{0}://{1}/", url.Scheme, url.Authority));
                    Uri refUri;
                    Uri.TryCreate(uri, "/Plugins/ProcessMap", out refUri);
                    return refUri.AbsoluteUri;
                }
                return Settings.Instance.SiteUrl.AbsoluteUri.TrimEnd('/') + "/Plugins/ProcessMap";
            }
        }

        public static DataService Instance { get; set; }

        /// <summary>
        /// Returns the whole XML text, or null when the file is missing or the parsed identifier
        /// resolves to a path outside the data folder itself.
        /// </summary>
        public override string LoadProcessMap(string identifier)
        {
            string retVal = null;
            var folderInfo = new DirectoryInfo(ProcessMapXmlDataPath);
            var fileInfo = new FileInfo(folderInfo.FullName + "/" + ParseFilename(identifier));
            // Comparing the resolved directory with the data folder rejects identifiers that would
            // place the file in any other directory, including subfolders.
            if (fileInfo.DirectoryName != folderInfo.FullName)
                return null;
            if (fileInfo.Exists)
            {
                var reader = fileInfo.OpenText();
                retVal = reader.ReadToEnd();
                reader.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Returns the file name actually written, which differs from the request when a new name
        /// had to be generated. Callers must store the returned name.
        /// </summary>
        public override string SaveProcessMap(string identifier, string xmlDefinition)
        {
            var folderInfo = new DirectoryInfo(ProcessMapXmlDataPath);
            if (!folderInfo.Exists)
            {
                folderInfo.Create();
            }

            // An identifier that is null after parsing, or does not end in ".xml", is replaced by
            // a fresh GUID name such as "<guid>.xml".
            identifier = ParseFilename(identifier);

            if (identifier == null || !identifier.EndsWith(".xml"))
            {
                identifier = Guid.NewGuid() + ".xml";
                var tmp = new FileInfo(folderInfo.FullName + "/" + identifier);
                // A generated name that already exists or lands outside the folder causes a retry
                // with null, which generates another GUID.
                if (tmp.DirectoryName != folderInfo.FullName || tmp.Exists)
                {
                    return SaveProcessMap(null, xmlDefinition);
                }
            }

            var fileInfo = new FileInfo(folderInfo.FullName + "/" + identifier);
            if (fileInfo.DirectoryName != folderInfo.FullName)
            {
                // A supplied name resolving outside the data folder is discarded and the XML is
                // saved under a generated name instead.
                return SaveProcessMap(null, xmlDefinition);
            }

            // Instead of updating existing XML file, we simply delete existing XML file and
            // write new one in overwrite mode.

            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }

            // Written as UTF-8 with no sharing, so concurrent readers of the same file fail until
            // the writer is closed.
            var writer = new StreamWriter(fileInfo.Open(FileMode.Create, FileAccess.Write, FileShare.None), System.Text.Encoding.UTF8);
            writer.Write(xmlDefinition);
            writer.Close();

            return identifier;
        }

        /// <summary>
        /// Lists every published language version of every page that has a non-empty process-map
        /// property pointing at an existing XML file. Each qualifying property yields one entry, so
        /// a page with two maps in two languages can give four.
        /// </summary>
        public override ProcessMapPage[] GetPageCollection()
        {
            var ptCrit = ProcessMapPageTypes;
            

            // Without any page type carrying a process-map property there is nothing to search.
            if (ptCrit.Count == 0)
            {
                return new ProcessMapPage[0];
            }

            var pageColl = new List<ProcessMapPage>();
            var propCrit = new PropertyCriteriaCollection();
            foreach (var item in ptCrit.Values)
            {
                // One criterion is added per page type ID, all marked not required, so a page of
                // any of these types can match.
                propCrit.Add(new PropertyCriteria { Condition = EPiServer.Filters.CompareCondition.Equal, Name = "PageTypeID", Type = PropertyDataType.PageType, Value = string.Format("{0}", item.PageTypeId), Required = false });
            }
            
            var lbRepo = ServiceLocator.Current.GetInstance<ILanguageBranchRepository>();
            var enabledLanguages = lbRepo.ListEnabled();
            // Keyed by page ID so a page found in several language branches is processed once; its
            // languages are enumerated afterwards.
            var pages = new Dictionary<int, PageData>();

            foreach (var branch in enabledLanguages)
            {
                Log.Debug("Search language branch " + branch.Name + " (" + branch.LanguageID + ") for pages");

                // find all pages with specified page type-ids
                var languageBranchCollection = DataFactory.Instance.FindPagesWithCriteria(ContentReference.StartPage, propCrit, branch.LanguageID);

                foreach (var item in languageBranchCollection)
                {
                    // there may be more than one branch for each pageitem
                    if (!pages.ContainsKey(item.PageLink.ID))
                        pages.Add(item.PageLink.ID, item);
                }
            }

            foreach (var item in pages.Values)
            {
                // find all language branches of page
                var pds = DataFactory.Instance.GetLanguageBranches(item.PageLink);
                
                foreach(var ptdata in pds)
                {
                    // Versions waiting to be published are skipped, so only the published content
                    // of each language contributes.
                    if (ptdata.PendingPublish)
                        continue;
                    
                    // The language branch is rechecked against the cache because its page type
                    // decides which property names to read.
                    if (ptCrit.ContainsKey(ptdata.PageTypeID))
                    {

                        foreach (var pdName in ptCrit[ptdata.PageTypeID].PageDefinitionNames)
                        {
                            var pdContent = ptdata.Property[pdName];
                            var pmValue = pdContent != null ? pdContent.Value as ProcessMapDataType : null;
                            if (pmValue != null && !string.IsNullOrEmpty(pmValue.Filename))
                            {
                                var langSelector = new LanguageSelector(ptdata.LanguageBranch);
                                var pmPage = new ProcessMapPage
                                {
                                    Language = ptdata.LanguageID,
                                    PropertyName = pdContent.Name,
                                    PageName = ptdata.PageName,
                                    FileName = ParseFilename(pmValue.Filename),
                                    BreadCrumb = GetBreadCrumb(ptdata.ParentLink, langSelector)
                                };

                                // Add page to list only if the XML file can be found
                                if (!String.IsNullOrEmpty(pmPage.FileName))
                                {
                                    var siteDataDir = new DirectoryInfo(ProcessMapXmlDataPath);
                                    var fileInfo = new FileInfo(Path.Combine(siteDataDir.FullName, pmPage.FileName));
                                    // Files of 10 bytes or less are treated as empty and the page
                                    // is left out.
                                    if (fileInfo.Exists && fileInfo.Length > 10)
                                    {
                                        pageColl.Add(pmPage);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return pageColl.ToArray();
        }

        /// <summary>
        /// Returns the culture names of the enabled language branches, in the order the repository
        /// lists them.
        /// </summary>
        public override string[] GetAllLanguages()
        {
            var brans = LanguageBranchRepository.ListEnabled();
            var arr = new string[brans.Count];
            var ibran = 0;
            foreach (var bran in brans)
            {
                arr[ibran++] = bran.Culture.Name;
            }

            return arr;
        }

        /// <summary>
        /// Returns HTML and image URL for a map, regenerating the HTML and PNG when either is
        /// missing or older than the XML. Returns null when the identifier has no ".xml" or the XML
        /// is missing or empty.
        /// </summary>
        public override ProcessMapImageData GetProcessMapImageData(string identifier)
        {
            identifier = ParseFilename(identifier).Trim();
            // Only the part after the last slash is kept, so "maps/pending__abc.xml" becomes
            // "pending__abc.xml".
            var ix = identifier.LastIndexOf("/", StringComparison.Ordinal);
            if (ix >= 0)
            {
                identifier = identifier.Substring(ix + 1);
            }
            string pmPath, pmVDir;

            // The prefix selects the output location and is then removed. Without a prefix the
            // pending location is used, so "abc.xml" and "pending__abc.xml" resolve to the same
            // files.
            if (identifier.StartsWith("pending__"))
            {
                pmPath = EPiUtil.PendingPath;
                pmVDir = EPiUtil.PendingVirtualDir;
                identifier = identifier.Replace("pending__", "");
            }
            else if (identifier.StartsWith("published__"))
            {
                pmPath = EPiUtil.PublishedPath;
                pmVDir = EPiUtil.PublishedVirtualDir;
                identifier = identifier.Replace("published__", "");
            }
            else
            {
                pmPath = EPiUtil.PendingPath;
                pmVDir = EPiUtil.PendingVirtualDir;
            }

            if (string.IsNullOrEmpty(identifier) || identifier.IndexOf(".xml", StringComparison.Ordinal) < 0)
            {
                return null;
            }

            // Cut at the first ".xml", so "abc.xml" gives base "abc", and the outputs are
            // "abc.html" and "abc.png".
            var baseFilename = identifier.Substring(0, identifier.IndexOf(".xml", StringComparison.Ordinal));
            // html-fil
            var htmlFilename = baseFilename + ".html";
            var htmlFileInfo = new FileInfo(pmPath + "/" + htmlFilename);
            // png-fil
            var pngFilename = baseFilename + ".png";
            var pngFileInfo = new FileInfo(pmPath + "/" + pngFilename);
            


            var xmlDefinition = LoadProcessMap(identifier);
            var xmlFileInfo = new FileInfo(Path.Combine(ProcessMapXmlDataPath, ParseFilename(identifier)));
            if (string.IsNullOrEmpty(xmlDefinition) || !xmlFileInfo.Exists)
            {
                return null;
            }

            // Regeneration is triggered if either output is missing or older than the XML, even
            // when the other output is current.
            var needRefresh = !htmlFileInfo.Exists || !pngFileInfo.Exists || htmlFileInfo.LastWriteTime < xmlFileInfo.LastWriteTime
                || pngFileInfo.LastWriteTime < xmlFileInfo.LastWriteTime;

            ProcessMapImageData newImageData;
            if (needRefresh)
            {
                // Regeneration always rebuilds both outputs in memory, but the HTML is only
                // written back when it is itself stale. The PNG is written whenever data was
                // produced.
                newImageData = ServerDataFactory.Instance.CreateProcessMapImageData(xmlDefinition);

                var dirInfo = new DirectoryInfo(pmPath);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                if (newImageData.Data != null)
                {
                    using (var destFileStream = File.Create(pmPath + "/" + pngFilename))
                    {
                        using (var destBw = new BinaryWriter(destFileStream))
                        {
                            destBw.Write(newImageData.Data);
                            destBw.Flush();
                        }
                    }
                }
                else
                {
                    // With no image data the PNG is not written; the returned object still carries
                    // the image URL below.
                    Log.Error("ProcessMapImageData.Data is null. Data couldn't be created");
                }

                // The HTML file is written when it did not exist before this call or is older
                // than the XML definition.
                if (!htmlFileInfo.Exists || htmlFileInfo.LastWriteTime < xmlFileInfo.LastWriteTime)
                {
                    using (var destFileStream = File.Create(pmPath + "/" + htmlFilename))
                    {
                        using (var destSw = new StreamWriter(destFileStream))
                        {
                            destSw.Write(newImageData.Html);
                            destSw.Flush();
                        }
                    }
                }
            }
            else
            {
                // Only the HTML is read when both files are current; the returned object carries
                // no image bytes, and its alt text is filled from the XML below.
                newImageData = new ProcessMapImageData { Html = File.ReadAllText(pmPath + "/" + htmlFilename) };

            }

            // The timestamp and URL are set in both branches, and the URL points at the PNG name
            // even if it was not written.
            newImageData.LastModified = xmlFileInfo.LastWriteTime;
            newImageData.ImageUrl = pmVDir + "/" + pngFilename;

            if (String.IsNullOrEmpty(newImageData.AltText))
            {
                newImageData.AltText = ProcessMapUtil.GetAltText(xmlDefinition);
            }

            return newImageData;
        }

        // Translation
        protected static string GetTranslatedString(string name, string langId)
        {
            if (_rm == null)
            {
                _rm = new ResourceManager("ProcessMap.EPiServer7.Common.Resources.Translation", Assembly.GetExecutingAssembly());
            }
            return _rm.GetString(name, new CultureInfo(langId));
        }

        /// <summary>
        /// Page links come from the content tree here; every other link type is delegated to the
        /// subclass file implementation.
        /// </summary>
        public override List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage, string uiLanguage)
        {
            return contentLinkType == ContentLinkType.Page
                 ? GetPageContentLinks(parent, pageLanguage, uiLanguage)
                 : GetFileContentLinks(parent, ownerContentLink, pageLanguage, uiLanguage);
        }

        /// <summary>
        /// Lists published children of the parent, or of the root page when parent is null, using
        /// the requested language with fallback. Each child is marked with whether it has children
        /// of its own, which costs one extra query per child.
        /// </summary>
        private List<ContentLink> GetPageContentLinks(ContentLink parent, string pageLanguage, string uiLanguage)
        {
            var pageItems = new List<ContentLink>();
            if (parent == null)
            {
                var pd = ContentRepository.Get<IContent>(ContentReference.RootPage, LanguageSelector.Fallback(pageLanguage, true));
                parent = CreateContentLink(pd, pageLanguage);
            }
            var parentlink = new ContentReference(parent.Id);
            var rootpagesInPreferedLanguage = ContentRepository.GetChildren<PageData>(parentlink, LanguageSelector.Fallback(pageLanguage, true));
            foreach (var p in rootpagesInPreferedLanguage)
            {
                // Non-published children are left out, though HasChildren below counts children of
                // any status.
                if (p.Status != VersionStatus.Published)
                    continue;

                var cl = CreateContentLink(p, p.LanguageID);
                cl.HasChildren = ContentRepository.GetChildren<PageData>(p.ContentLink, LanguageSelector.Fallback(pageLanguage, true)).Any();
                cl.Information = CreatePageInformation(p, uiLanguage);
                cl.Language = p.LanguageID;
                pageItems.Add(cl);
            }

            return pageItems;
        }

        /// <summary>
        /// Builds two entries keyed by translated labels. Their values combine a date formatted in
        /// the UI culture with "By &lt;name&gt;" when a name is recorded; without a name the value
        /// is the date followed by a trailing space.
        /// </summary>
        private XmlSerializableDictionary<string, string> CreatePageInformation(PageData item, string uiLanguage)
        {
            var information = new XmlSerializableDictionary<string, string>
            {
                {
                    GetTranslatedString("Created", uiLanguage),
                    string.Format("{0} {1}", item.Created.ToString(new CultureInfo(uiLanguage)), (string.IsNullOrEmpty(item.CreatedBy) ? "" : GetTranslatedString("By", uiLanguage) + " " + item.CreatedBy))
                },
                {
                    GetTranslatedString("Changed", uiLanguage),
                    string.Format("{0} {1}", item.Changed.ToString(new CultureInfo(uiLanguage)), (string.IsNullOrEmpty(item.ChangedBy) ? "" : GetTranslatedString("By", uiLanguage) + " " + item.ChangedBy))
                }
            };
            return information;
        }

        /// <summary>
        /// An empty search string, or a link type other than page or file, returns null.
        /// </summary>
        public override ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage)
        {
            if (String.IsNullOrEmpty(searchString))
            {
                return null;
            }
            switch (contentLinkType)
            {
                case ContentLinkType.Page:
                    return SearchEPiPage(searchString);
                case ContentLinkType.File:
                    return SearchEPiFile(searchString, ownerContentLink);
            }

            return null;
        }

        /// <summary>
        /// A numeric string is first tried as a page ID. When that content is not found, the string
        /// falls through to a page-name wildcard search. Content that exists but lacks read access
        /// returns null at once without a name search.
        /// </summary>
        private ContentLinkReference SearchEPiPage(string searchString)
        {
            int id;
            if (Int32.TryParse(searchString, out id))
            {
                try
                {
                    var contentLink = new ContentReference(id);
                    var contentData = ContentRepository.Get<IContent>(contentLink);
                    if (!FilterAccess.QueryDistinctAccessEdit(contentData, EPiServer.Security.AccessLevel.Read)) return null;

                    return CreateContentLinkReference(contentData);

                }
                catch (ContentNotFoundException ex)
                {
                    Log.Debug("Search page for id " + id + " failed with ContentNotFound.", ex);
                    // not found
                }
            }

            // Matches PageName with a wildcard comparison across the tree below the root page.
            var critera = new PropertyCriteria()
            {
                Condition = EPiServer.Filters.CompareCondition.WildCard,
                Name = "PageName",
                Value = searchString,
                Required = true,
                Type = PropertyDataType.String
            };


            var pccoll = new PropertyCriteriaCollection { critera };

            var aService = ServiceLocator.Current.GetInstance<EPiServer.Core.IPageCriteriaQueryService>();
            try
            {
                var returnPageDatas = aService.FindPagesWithCriteria(ContentReference.RootPage, pccoll);
                // The first match the current user can read is returned; unreadable matches are
                // skipped.
                var data = returnPageDatas.FirstOrDefault(x => FilterAccess.QueryDistinctAccessEdit(x, EPiServer.Security.AccessLevel.Read));
                if (data != null)
                {
                    return CreateContentLinkReference(data);
                }
            }
            catch (IdentityNotMappedException ex)
            {
                Log.Error("FindPagesWithCritera Name: " + critera.Name + ", criteria.Value: " + critera.Value + "failed with IdentityNotMapped.", ex);
            }

            return null;
        }

        /// <summary>
        /// The ID is written with the invariant culture, and the parent chain is attached up to the
        /// root or up to stopAtParentLink.
        /// </summary>
        protected ContentLinkReference CreateContentLinkReference(IContent content, ContentReference stopAtParentLink = null)
        {
            var contentLinkReference = new ContentLinkReference { Id = content.ContentLink.ID.ToString(CultureInfo.InvariantCulture), Title = content.Name };
            PopulateParent(contentLinkReference, content.ParentLink, stopAtParentLink);
            return contentLinkReference;
        }

        /// <summary>
        /// Builds a linked chain of ancestors, nearest first. Page P under A under B under the root
        /// gives P.Parent = A and A.Parent = B. Passing A as stopAtParentLink stops after A is
        /// added.
        /// </summary>
        private void PopulateParent(ContentLinkReference clr, ContentReference parentLink, ContentReference stopAtParentLink = null)
        {
            while (true)
            {
                // The chain ends without adding the root page, a zero ID or a null reference.
                if (parentLink == null || parentLink.ID == 0 || parentLink == ContentReference.RootPage) return;

                IContent parent;
                try
                {
                    parent = ContentRepository.Get<IContent>(parentLink);
                }
                catch (ContentNotFoundException)
                {
                    // A missing ancestor ends the chain at the last one found rather than failing
                    // the call.
                    return;
                }
                if (parent == null) return;
                clr.Parent = new ContentLinkReference { Id = parent.ContentLink.ID.ToString(CultureInfo.InvariantCulture), Title = parent.Name };
                clr = clr.Parent;
                // The stop link is included in the chain before the walk ends.
                if (stopAtParentLink != null && parentLink == stopAtParentLink) return;
                parentLink = parent.ParentLink;
            }
        }

        /// <summary>
        /// Accepts a GUID or a numeric ID in the link's Id, tried in that order; "12" loads
        /// ContentReference 12. A null link, any other text, or missing content returns default(T).
        /// </summary>
        protected T GetContent<T>(ContentLink link) where T : IContentData
        {
            try
            {
                if (link == null) return default(T);
                Guid guid;
                if (Guid.TryParse(link.Id, out guid))
                {
                    return ContentRepository.Get<T>(guid);
                }
                int id;
                if (Int32.TryParse(link.Id, out id))
                {
                    var contentLink = new ContentReference(id);
                    return ContentRepository.Get<T>(contentLink);
                }
                return default(T);
            }
            catch (ContentNotFoundException)
            {
                return default(T);
            }
        }
    }
}
