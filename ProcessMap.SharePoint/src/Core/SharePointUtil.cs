/*
 * Gives static helpers over the SharePoint object model. They resolve the request's web, site and
 * list from an HttpContext, and walk or create folders from slash-separated paths. They find files
 * by FileLeafRef through CAML queries, store and load EditorSettings.xml in the ProcessMapSymbols
 * list of the root web, list the process maps across every web of a site, and build cache keys.
 * Settings load and save pass through GetProcessMapSymbolList, then GetFolder, then
 * GetFileByFileLeafRef or AddFileToFolder, which both rest on GetItemsByFieldLeafRef. No mutable
 * state is shared; only the logger and the constants are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Web;
using System.Xml;

using log4net;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

using Beldavia.SharePoint;

using ProcessMap.SharePoint.Core.Data;

using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;

namespace ProcessMap.SharePoint.Core {
    // SharePoint specific helpers
    public static class SharePointUtil {
        #region Properties
        
        /// <summary>
        /// The trailing slash lets callers append a relative path directly; "/sites/a" becomes
        /// "/sites/a/", while "/" is left as it is.
        /// </summary>
        public static string WebServerRelativeUrl {
            get {
                if (HttpContext.Current == null) {
                    throw new ApplicationException("You need a HttpContext to access the ServerRelativeWebUrl");
                }
                SPWeb web = Microsoft.SharePoint.WebControls.SPControl.GetContextWeb(HttpContext.Current);
                if (web == null) {
                    throw new ApplicationException("No SPWeb was found on the current HttpContext");
                }
                string url = web.ServerRelativeUrl;
                if (!url.EndsWith("/")) {
                    url += "/";
                }
                return url;
            }
        }

        public static readonly Guid ProcessMapFeatureId = new Guid("{09E13300-C1EB-4606-AB74-4EBE99399A0D}");

        #endregion


        #region List helpers

        internal const string ProcessMapSymbolsListName = "ProcessMapSymbols";
        internal const int ProcessMapListTemplateId = 10001;

        /// <summary>
        /// Both tests must pass: the list's template feature must be ProcessMapFeatureId and its
        /// base template number must be 10001. A list with template 10001 that comes from another
        /// feature does not match.
        /// </summary>
        public static bool IsProcessMapList(SPList list) {
            return list.TemplateFeatureId == ProcessMapFeatureId && (int)list.BaseTemplate == ProcessMapListTemplateId;
        }

        #endregion


        #region Query helpers

        private static readonly ILog Log = LogManager.GetLogger(typeof(SharePointUtil));

        /// <summary>
        /// Opens the site by id and scans the lists of every web in AllWebs. Only lists that pass
        /// IsProcessMapList and are not hidden count, and each entry in such a list's Folders
        /// collection becomes one SPProcessMap built from its short url. Returns an empty list when
        /// nothing matches.
        /// </summary>
        public static List<SPProcessMap> GetAllProcessMaps(Guid siteId) {
            Log.Debug("siteId: " + siteId);
            List<SPProcessMap> list = new List<SPProcessMap>();
            using (SPSite site = new SPSite(siteId)) {
                foreach (SPWeb web in site.AllWebs) {
                    // AllWebs hands out SPWeb objects that the caller must dispose, so each web is
                    // disposed at the end of its own iteration.
                    using (web) {
                    foreach (SPList lst in web.Lists) {
                        if (IsProcessMapList(lst) && !lst.Hidden) {
                            foreach (SPListItem item in lst.Folders) {
                                string url = SPUrl.CreateShortUrl(item);
                                Log.Debug("Get SPProcessMap for url: " + url);
                                SPProcessMap map = new SPProcessMap(url);
                                Log.Debug("Adding SPProcessMap, Title: " + map.Title);
                                list.Add(map);
                            }
                        }
                    }
                    }
                }
            }
            return list;
        }

        #endregion

        #region Folder helpers

        /// <summary>
        /// In SharePoint, indexing Lists by a title that does not exist throws ArgumentException.
        /// That exception is turned into a null return, so callers test for null instead of
        /// catching.
        /// </summary>
        public static SPList GetList(SPWeb web, string listName) {
            if (web == null) {
                throw new ArgumentNullException("web");
            }
            if (listName == null) {
                throw new ArgumentNullException("listName");
            }
            try {
                return web.Lists[listName];
            }
            catch (ArgumentException) {
                return null;
            }
        }

        /// <summary>
        /// Drops the last segment of the request path; for example,
        /// "/sites/a/Lists/Maps/AllItems.aspx" gives "/sites/a/Lists/Maps".
        /// </summary>
        public static string GetListUrl(HttpContext context) {
            string url = context.Request.Url.LocalPath;
            url = url.Substring(0, url.LastIndexOf("/"));
            return url;
        }

        public static SPWeb GetCurrentWeb(HttpContext context) {
            if (context == null) {
                throw new ArgumentNullException("context");
            }
            SPWeb web = Microsoft.SharePoint.WebControls.SPControl.GetContextWeb(context);
            if (web == null) {
                throw new ApplicationException("Cannot get the current web for the current Context");
            }
            return web;
        }

        public static SPSite GetCurrentSite(HttpContext context) {
            if (context == null) {
                throw new ArgumentNullException("context");
            }
            SPSite site = Microsoft.SharePoint.WebControls.SPControl.GetContextSite(context);
            if (site == null) {
                throw new ApplicationException("Cannot get the Current site for the current context");
            }
            return site;
        }

        /// <summary>
        /// The context web is owned by the request and is left open, so the message in the
        /// exception can read its Url.
        /// </summary>
        public static SPList GetCurrentList(HttpContext context) {
            SPWeb web = GetCurrentWeb(context);
            string url = GetListUrl(context);
            // The list is resolved from the folder url derived from the current page's path.
            SPList list = web.GetList(url);
            if (list == null) {
                throw new ApplicationException("Cannot find a list on the supplied url. " + web.Url + url);
            }
            return list;
        }

        /// <summary>
        /// Normalizes the path in a fixed order: strip the web's server-relative url, then a
        /// leading slash, then the list's root folder url, then another slash. The remainder is
        /// walked under the root folder without creating anything. Example: web "/sites/a", root
        /// folder "Maps", path "/sites/a/Maps/Sub/Deep" goes to "/Maps/Sub/Deep", "Maps/Sub/Deep",
        /// "/Sub/Deep", "Sub/Deep". An empty or fully consumed path returns the root folder.
        /// </summary>
        public static SPFolder GetFolder(SPList list, string path) {
            if (string.IsNullOrEmpty(path)) {
                return list.RootFolder;
            }

            if (path.StartsWith(list.ParentWeb.ServerRelativeUrl)) {
                path = path.Substring(list.ParentWeb.ServerRelativeUrl.Length);
            }
            if(path.StartsWith("/")) {
                path = path.Substring(1);
            }
            if (path.StartsWith(list.RootFolder.Url)) {
                path = path.Substring(list.RootFolder.Url.Length);
            }
            if (path.StartsWith("/")) {
                path = path.Substring(1);
            }
            if (!string.IsNullOrEmpty(path)) {
                return GetFolder(list.RootFolder, path);
            }
            return list.RootFolder;
        }

        public static SPFolder GetFolder(SPFolder baseFolder, string path) {
            return GetFolder(baseFolder, path, false);
        }

        /// <summary>
        /// Consumes one segment per pass. A leading slash is dropped, so "A//B" acts like "A/B".
        /// The text before the first slash is resolved through GetOrCreateFolder, and the rest
        /// becomes the new path. A segment with no slash is the last one and is returned directly.
        /// A missing folder with createIfMissing false makes baseFolder null, which returns null on
        /// the next pass. An empty path returns the current folder.
        /// </summary>
        public static SPFolder GetFolder(SPFolder baseFolder, string path, bool createIfMissing) {
            while(true) {
                if(baseFolder == null) {
                    return null;
                }
                if(string.IsNullOrEmpty(path)) {
                    return baseFolder;
                }
                if (path.StartsWith("/")) {
                    path = path.Substring(1);
                } else {
                    int ix = path.IndexOf("/");
                    if (ix < 0) {
                        return GetOrCreateFolder(baseFolder, path, createIfMissing);
                    } else {
                        string folderName = path.Substring(0, ix);
                        string restPath = path.Substring(ix + 1);
                        baseFolder = GetOrCreateFolder(baseFolder, folderName, createIfMissing);
                        path = restPath;
                    }
                }
            }
        }

        /// <summary>
        /// A missing name surfaces as ArgumentException from the SubFolders indexer. With
        /// createIfMissing the folder is added and a null result raises ApplicationException;
        /// without it, null is returned.
        /// </summary>
        private static SPFolder GetOrCreateFolder(SPFolder baseFolder, string folderName, bool createIfMissing) {
            try {
                baseFolder.Update();
                return baseFolder.SubFolders[folderName];
            }
            catch (ArgumentException) {
                if (!createIfMissing) {
                    return null;
                }
                SPFolder folder = CreateFolder(baseFolder, folderName);
                if (folder == null) {
                    throw new ApplicationException(string.Format("Cannot create the folder {0} in {1}", folderName, baseFolder.Url));
                }
                return folder;
            }
        }

        public static SPFolder CreateFolder(SPFolder parentFolder, string folderName) {
            if (parentFolder == null) {
                throw new ArgumentNullException("parentFolder");
            }
            if (folderName == null) {
                throw new ArgumentNullException("folderName");
            }
            return parentFolder.SubFolders.Add(folderName);
        }

        #endregion

        #region ProcessMapSymbol helpers

        /// <summary>
        /// The list is looked up by title on the site's root web, so each site collection has one.
        /// A missing list is logged and thrown, never returned as null.
        /// </summary>
        public static SPList GetProcessMapSymbolList(SPSite site) {
            if (site == null) {
                throw new ArgumentNullException("site");
            }
            SPList list = GetList(site.RootWeb, ProcessMapSymbolsListName);
            if (list == null) {
                ApplicationException e = new ApplicationException("Cannot find ProcessMapSymbols list");
                LogUtil.Log(e);
                throw e;
            }
            return list;
        }

        #endregion // ProcessMapSymbol helpers

        #region File helpers

        public static SPListItem GetFileByFileLeafRef(SPList list, string filename) {
            if (list == null) {
                throw new ArgumentNullException("list");
            }
            return GetFileByFileLeafRef(list.RootFolder, filename);
        }

        /// <summary>
        /// Applies a single-match rule: no match returns null, and more than one match is logged
        /// and thrown as ApplicationException.
        /// </summary>
        public static SPListItem GetFileByFileLeafRef(SPFolder folder, string filename) {
            if (filename == null) {
                throw new ArgumentNullException("filename");
            }
            if (folder == null) {
                throw new ArgumentNullException("folder");
            }

            SPListItemCollection coll = GetItemsByFieldLeafRef(null, folder, filename);
            if (coll == null || coll.Count == 0) {
                return null;
            }
            if (coll.Count > 1) {
                ApplicationException e = new ApplicationException(string.Format("Found multiple items with the same name ({0}) in list ({1})", filename, folder.Url));
                LogUtil.Log(e);
                throw e;
            }
            return coll[0];
        }

        /// <summary>
        /// At least one of list or folder must be given, and the missing one is derived from the
        /// other. The folder defaults to the list's root folder, and the list is found through the
        /// folder's ParentListId. The name is XML-escaped with SecurityElement.Escape so characters
        /// such as &amp; or &lt; cannot break the CAML. query.Folder limits the search to that
        /// folder.
        /// </summary>
        public static SPListItemCollection GetItemsByFieldLeafRef(SPList list, SPFolder folder, string fileName) {
            if (folder == null && list == null) {
                throw new ArgumentException("Neither list or folder is supplied");
            }
            if (folder == null) {
                folder = list.RootFolder;
            }
            if (list == null) {
                list = folder.ParentWeb.Lists[folder.ParentListId];
            }
            SPQuery query = new SPQuery();
            query.Query = string.Format("<Where><Eq><FieldRef Name='FileLeafRef'/><Value Type='Text'>{0}</Value></Eq></Where>", SecurityElement.Escape(fileName));
            query.Folder = folder;
            return list.GetItems(query);
        }

        public static SPListItem AddFileToFolder(SPFolder folder, string filename, string contents, bool overwrite) {
            // Encoding.UTF8.GetBytes emits no byte-order mark, so the stored file starts directly
            // with the content.
            byte[] bytes = Encoding.UTF8.GetBytes(contents);
            return AddFileToFolder(folder, filename, bytes, overwrite);
        }

        /// <summary>
        /// When the name already exists and overwrite is false, returns null without writing. When
        /// more than one item matches, throws. Otherwise adds the file at folder.Url + "/" +
        /// filename, replacing any existing file, and returns its list item.
        /// </summary>
        public static SPListItem AddFileToFolder(SPFolder folder, string filename, byte[] bytes, bool overwrite) {
            if (folder == null) {
                throw new ArgumentNullException("folder");
            }
            if (filename == null) {
                throw new ArgumentNullException("filename");
            }

            SPListItemCollection itemCollection = GetItemsByFieldLeafRef(null, folder, filename);
            bool exists = itemCollection != null && itemCollection.Count > 0;
            if (exists && !overwrite) {
                return null;
            } else if (exists && itemCollection.Count > 1) {
                throw new ArgumentException(string.Format("Multiple files matches the FileLeafRef {0} in the folder {1}", filename, folder.Url));
            }

            SPFile file = folder.Files.Add(folder.Url + "/" + filename, bytes, true);
            return file.Item;
        }

        /// <summary>
        /// Searches the list's root folder only. Returns false when there is no match, throws when
        /// more than one item matches, and deletes only a single exact match.
        /// </summary>
        public static bool DeleteFileFromList(SPList list, string filename) {
            if (list == null) {
                throw new ArgumentNullException("list");
            }
            if (filename == null) {
                throw new ArgumentNullException("filename");
            }
            SPListItemCollection itemCollection = GetItemsByFieldLeafRef(list, null, filename);
            bool exists = itemCollection != null && itemCollection.Count > 0;
            if (!exists) {
                return false;
            } else if (itemCollection.Count > 1) {
                throw new ArgumentException("Multiple files matches the FileLeafRef " + filename + " in the list " + list.RootFolder.Url);
            }
            itemCollection[0].Delete();
            return true;
        }

        #endregion

        #region DocumentTypeSymbol helpers

        internal const string DocumentTypeImageFolderName = "DocumentTypeImages";

        /// <summary>
        /// createIfMissing is true, so the DocumentTypeImages folder is created on first call; the
        /// query then returns the items directly inside it.
        /// </summary>
        public static SPListItemCollection GetDocumentTypeImages(SPSite site) {
            SPList list = GetProcessMapSymbolList(site);
            if (list == null) {
                return null;
            }
            SPFolder folder = GetFolder(list.RootFolder, DocumentTypeImageFolderName, true);
            SPQuery query = new SPQuery();
            query.Folder = folder;
            return list.GetItems(query);
        }

        #endregion // DocumentTypeSymbol helpers

        #region EditorSettings helpers

        internal const string EditorSettingsFileName = "EditorSettings.xml";
        internal const string SettingsFolderName = "Settings";

        /// <summary>
        /// The site is opened here and disposed when the load returns.
        /// </summary>
        public static EditorConfiguration LoadEditorConfiguration(Guid siteId) {
            using (SPSite site = new SPSite(siteId)) {
                return LoadEditorConfiguration(site);
            }
        }
        /// <summary>
        /// Reading never creates anything. A missing Settings folder or a missing
        /// EditorSettings.xml yields null.
        /// </summary>
        internal static EditorConfiguration LoadEditorConfiguration(SPSite site) {
            SPList list = GetProcessMapSymbolList(site);
            if (list == null) {
                return null;
            }
            SPFolder folder = GetFolder(list.RootFolder, SettingsFolderName);
            if (folder == null) {
                return null;
            }
            SPListItem item = GetFileByFileLeafRef(folder, EditorSettingsFileName);
            if (item == null) {
                return null;
            }
            // The configuration is parsed straight from the file's binary stream, and the reader
            // is disposed afterward.
            using (XmlReader reader = new XmlTextReader(item.File.OpenBinaryStream())) {
                return EditorConfiguration.Load(reader);
            }
        }
        internal static void SaveEditorConfiguration(Guid siteId, EditorConfiguration configuration) {
            using (SPSite site = new SPSite(siteId)) {
                SaveEditorConfiguration(site, configuration);
            }
        }
        /// <summary>
        /// Unlike loading, saving creates the Settings folder if needed and overwrites any existing
        /// EditorSettings.xml.
        /// </summary>
        internal static void SaveEditorConfiguration(SPSite site, EditorConfiguration configuration) {
            SPList list = GetProcessMapSymbolList(site);
            if (list == null) {
                throw new ProcessMapException("Cannot find the ProcessMapSymbol list for site " + site.Url, null);
            }
            SPFolder folder = GetFolder(list.RootFolder, SettingsFolderName, true);
            if (folder == null) {
                throw new ProcessMapException(string.Format("Cannot save configuration. Cannot find/create folder {0} in list {1}", SettingsFolderName, list.RootFolder.Url), null);
            }
            byte[] bytes;
            using (MemoryStream stream = new MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(new StreamWriter(stream, Encoding.UTF8))) {
                configuration.Save(writer);
                bytes = stream.ToArray();
            }
            AddFileToFolder(folder, EditorSettingsFileName, bytes, true);
        }

        #endregion // EditoSettings helpers

        #region Cache invalidation

        /// <summary>
        /// Returns one string that joins the last modified date, the last deleted date and the item
        /// count; a null list gives a null key. An add, edit or delete changes at least one part,
        /// so entries cached under an older key stop matching.
        /// </summary>
        public static object GetListModifiedKey(SPList list) {
            if (list == null) {
                return null;
            }
            return list.LastItemModifiedDate.ToString() + list.LastItemDeletedDate + list.ItemCount;
        }

        /// <summary>
        /// Builds a path relative to the site collection: the web's Name plus "/" when the list is
        /// not on the root web, then the item url without its last segment. Example: item
        /// "Lists/Maps/F/Item" in web "team" gives "team/Lists/Maps/F"; on the root web it gives
        /// "Lists/Maps/F". An item url with no slash after position 0 adds nothing.
        /// </summary>
        public static string CalculateItemPathFromSite(SPListItem item) {
            StringBuilder url = new StringBuilder("");

            SPList list = item.ParentList;
            // Compares the ids of the SPWeb objects, since each is a distinct instance.
            if(list.ParentWeb.ID != list.ParentWeb.Site.RootWeb.ID) {
                url.Append(list.ParentWeb.Name + "/");
            }

            string itemUrl = item.Url;
            int i = itemUrl.LastIndexOf("/");
            if (i > 0) {
                url.Append(itemUrl.Substring(0, i));
            }
            return url.ToString();
        }

        #endregion

    }
}
