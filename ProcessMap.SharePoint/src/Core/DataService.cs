/*
 * Serves the map editor and server with data kept in one SharePoint site collection, named by the
 * GUID passed in. It loads and saves map XML through SPProcessMap, and it keeps the editor
 * configuration, symbol templates, document type images and generated image data. It also lists
 * maps as pages and content links. Three lazily built caches are filled under double-checked
 * locking: document type images, configuration and templates. Saving a map also stores freshly
 * drawn image data. Reading image data regenerates and stores it when the stored copy is missing
 * or older than the configuration's GeneratedDataIsValidSince.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text;
using log4net;
using Beldavia;
using Beldavia.License;
using Beldavia.Security;
using Beldavia.SharePoint;
using Microsoft.SharePoint;
using ProcessMap.Server;
using ProcessMap.Server.Common;
using ProcessMap.SharePoint.Core.Data;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using System.Web;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.SharePoint.Core
{
    /// <summary>
    /// Primary access interface towards SharePoint's document library.
    /// </summary>
    public class DataService : IServerDataService, IDataService
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(DataService));

        /// <summary>
        /// Stays null until the first read of DocumentTypeImages. After that it holds the images
        /// for the life of this instance and is never rebuilt.
        /// </summary>
        private Dictionary<DocumentTypes, ImageData> _documentTypeImages = null;

        /// <summary>
        /// Builds the map from the files of the site's document type image list. Each file's leaf
        /// name and bytes go to AddImage, and AddImage reports whether the file became an entry.
        /// </summary>
        private Dictionary<DocumentTypes, ImageData> DocumentTypeImages
        {
            get
            {
                if (_documentTypeImages == null)
                {
                    lock (_documentTypeImagesLock)
                    {
                        // Since we've aquired the lock the value could have been created in between.
                        if (_documentTypeImages == null)
                        {
                            // The dictionary is filled before it is assigned, so a thread that
                            // skips the lock never sees a partly filled dictionary.
                            var images = new Dictionary<DocumentTypes, ImageData>();

                            // The site is opened from the stored id only while building the map,
                            // and the using block disposes it afterwards.
                            using (SPSite site = new SPSite(_siteId))
                            {
                                Log.Debug("Searching for DocumentTypeImages in site " + site.Url);
                                SPListItemCollection imageItems = SharePointUtil.GetDocumentTypeImages(site);
                                Log.Debug("Found " + imageItems.Count + " files");

                                foreach (SPListItem item in imageItems)
                                {
                                    Log.Debug("Parsing file " + item.Url);

                                    // Items without a file, such as folders, are skipped.
                                    if (item.File != null)
                                    {
                                        string fileName = item["FileLeafRef"].ToString();
                                        byte[] data = item.File.OpenBinary();
                                        if (images.AddImage(fileName, data))
                                        {
                                            Log.Debug("Added image file " + fileName + " as a document type image");
                                        }
                                    }
                                }
                            }
                            // The filled dictionary is published only here, so a thread that skips
                            // the lock never sees a partial map.
                            _documentTypeImages = images;
                        }
                  
                    }
                }
                return _documentTypeImages;
            }
        }

        /// <summary>
        /// This lock is per instance. ProcessMapConfigurationLock below is static, so it is shared
        /// by every DataService.
        /// </summary>
        private readonly object _documentTypeImagesLock = new object();
        private readonly Guid _siteId;
        /// <summary>
        /// Set either by GetConfiguration or by SaveConfiguration. Once set, it is reused until
        /// SaveConfiguration replaces it.
        /// </summary>
        private EditorConfiguration _editorConfiguration;

        public DataService(Guid siteId)
        {
            _siteId = siteId;
        }

        /// <summary>
        /// Runs once per AppDomain, before the first use of the type. It routes log output to the
        /// event log at the errors, warnings and data level.
        /// </summary>
        static DataService()
        {
            LogUtil.LogToEventLog("ProcessMap", LogLevel.ErrorAndWarningsAndData);
        }

        /// <summary>
        /// Always the same relative layouts path as ProcessMapBasePath.
        /// </summary>
        public string ProcessMapXmlDataPath
        {
            get { return ProcessMapBasePath; }
        }

        public string ProcessMapBasePath
        {
            get { return "_layouts/ProcessMap"; }
        }

        /// <summary>
        /// The identifier is URL-decoded before the item is opened. The SPProcessMap is disposed
        /// once its XML has been read.
        /// </summary>
        public string LoadProcessMap(string identifier)
        {
            using (var pm = new SPProcessMap(HttpUtility.UrlDecode(identifier)))
            {
                return pm.XmlDefinition;
            }
        }

        /// <summary>
        /// Stores the XML and image data drawn from that same XML in one Update, so the stored
        /// image data matches the saved definition. Returns the identifier as passed in, still
        /// encoded.
        /// </summary>
        public string SaveProcessMap(string identifier, string xmlDefinition)
        {
            Log.InfoFormat("SaveProcessMap {0}", identifier);

            try
            {
                using (var pm = new SPProcessMap(HttpUtility.UrlDecode(identifier)))
                {
                    pm.XmlDefinition = xmlDefinition;
                    pm.ProcessMapImageData = Drawer.CreateProcessMapImageData(xmlDefinition);

                    pm.Update();

                    Log.InfoFormat("SaveProcessMap {0} Completed", identifier);

                    return identifier;
                }
            }
            catch (Exception ex)
            {
                Log.Error("SaveProcessMap Error", ex);
                // A bare throw rethrows after logging and keeps the original stack trace.
                throw;
            }
        }

        private static readonly object ProcessMapConfigurationLock = new object();
        /// <summary>
        /// When nothing is stored, a new default EditorConfiguration is cached. That default is not
        /// saved back to the site.
        /// </summary>
        public EditorConfiguration GetConfiguration()
        {
            if (_editorConfiguration == null)
            {
                lock (ProcessMapConfigurationLock)
                {
                    if (_editorConfiguration == null)
                    {
                        _editorConfiguration = SharePointUtil.LoadEditorConfiguration(_siteId) ??
                                                new EditorConfiguration();
                    }
                }
            }

            return _editorConfiguration;
        }

        /// <summary>
        /// The configuration is persisted first and cached second. If saving throws, the cache
        /// keeps its previous value.
        /// </summary>
        public void SaveConfiguration(EditorConfiguration configuration)
        {
            lock (ProcessMapConfigurationLock)
            {
                SharePointUtil.SaveEditorConfiguration(_siteId, configuration);
                _editorConfiguration = configuration;
            }
        }

        /// <summary>
        /// Holds the symbol list's modification key from the last template build. Both keys are
        /// typed object, so != compares them by reference.
        /// </summary>
        private object _oldKey;
        private ProcessMapItemTemplateList _templates;
        private readonly object _templatesLock = new object();

        /// <summary>
        /// Reads the symbol list's key on every call. When nothing is cached or the key differs, it
        /// rebuilds the list under the lock. A template file that fails to load is logged and left
        /// out, and the build goes on.
        /// </summary>
        public ProcessMapItemTemplateList GetAllTemplates()
        {
            using (SPSite site = new SPSite(_siteId))
            {
                object newKey = SharePointUtil.GetListModifiedKey(SharePointUtil.GetProcessMapSymbolList(site));
                if (_templates == null || _oldKey != newKey)
                {
                    lock (_templatesLock)
                    {
                        if (_templates == null || _oldKey != newKey)
                        {
                            var templates = new ProcessMapItemTemplateList();

                            SPList list = SharePointUtil.GetProcessMapSymbolList(site);
                            // Only items directly in the root folder are read; subfolders are not
                            // searched.
                            SPQuery query = new SPQuery { Folder = list.RootFolder };
                            SPListItemCollection collection = list.GetItems(query);

                            foreach (SPListItem item in collection)
                            {
                                // The extension test ignores case, so both "Task.xml" and
                                // "TASK.XML" are loaded.
                                if (item.File != null && item.File.Name.EndsWith(".xml", true,
                                    CultureInfo.InvariantCulture))
                                {
                                    try
                                    {
                                        // With XmlResolver null, external DTDs and entities in a
                                        // template are not fetched.
                                        using (XmlReader reader = new XmlTextReader(item.File.OpenBinaryStream()) { XmlResolver = null })
                                        {
                                            ProcessMapItemTemplate template =
                                                ProcessMapItemTemplate.Load(reader);
                                            templates.Add(template);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogUtil.Log("Error loading template " + item.File.Name, ex);
                                    }
                                }
                            }
                            // The list is assigned only after it is complete, and the key is
                            // stored after it.
                            _templates = templates;
                            _oldKey = newKey;
                        }
                        return _templates;
                    }
                }

                return _templates;
            }
        }

        public ProcessMapItemTemplate GetTemplate(int templateId)
        {
            return GetAllTemplates().GetItemById(templateId);
        }

        /// <summary>
        /// Get the ProcessMapImageData from the ProcessMap item with the specified identifier.
        /// </summary>
        /// <param name="identifier">Identifies the item.</param>
        /// <returns></returns>
        public ProcessMapImageData GetProcessMapImageData(string identifier)
        {
            // Unlike LoadProcessMap and SaveProcessMap, this method does not URL-decode the
            // identifier.
            using (SPProcessMap processMap = new SPProcessMap(identifier))
            {
                ProcessMapImageData imageData = null;

                DateTime? cachedDataModified = processMap.CachedDataModified;
                // If the CachedDataModified property has NOT been set it will mean the following:
                //  - The ProcessMap item has been created but never saved.
                //  - The ProcessMapImageData was deleted when a previous Diagram was saved.
                if (cachedDataModified.HasValue)
                {
                    DateTime isValidSince = GetConfiguration().GeneratedDataIsValidSince;
                    // The comparison is lifted over DateTime? and an equal time counts as valid.
                    // For example, data cached an hour after the valid-since time is reused, and
                    // data cached an hour before it is regenerated.
                    if (isValidSince <= cachedDataModified)
                    {
                        imageData = processMap.ProcessMapImageData;
                    }
                }

                // Generate the ProcessMapImageData in two cases:
                //  - If the ProcessMapImageData is outdated.
                //  - When the ProcessMapImageData couldn't be retrieved from the item.
                if (imageData == null)
                {
                    string xmlDefinition = processMap.XmlDefinition;
                    if (string.IsNullOrEmpty(xmlDefinition))
                    {
                        // In this case the user have probably created an item, but not yet
                        // saved a Diagram.
                        return null;
                    }

                    imageData = ServerDataFactory.Instance.CreateProcessMapImageData(xmlDefinition);
                    processMap.ProcessMapImageData = imageData;
                    // A read thus writes to the item, so the next call finds valid stored data.
                    processMap.Update();
                }

                return imageData;
            }
        }

        public string[] GetAllLanguages()
        {
            return null;
        }

        /// <summary>
        /// First tries an exact match, then DocumentTypes.Default. If neither exists, it logs the
        /// count and keys and returns null. For example, a type with no image file gets the Default
        /// image when one was loaded.
        /// </summary>
        public ImageData GetDocumentTypeImageData(DocumentTypes documentType)
        {
            if (DocumentTypeImages.ContainsKey(documentType))
            {
                return DocumentTypeImages[documentType];
            }

            // In case the image for the document type couldn't be found, search for the
            // Default image.
            if (DocumentTypeImages.ContainsKey(DocumentTypes.Default))
            {
                return DocumentTypeImages[DocumentTypes.Default];
            }

            var builder = new StringBuilder("Missing Default DocumentTypeImage. " +
                "Contains #" + DocumentTypeImages.Count + " images. ");

            if (DocumentTypeImages.Count > 0)
            {
                foreach (DocumentTypes type in DocumentTypeImages.Keys)
                {
                    // Each key is followed by ';', giving text such as "Default;Word;".
                    builder.Append(type + ";");
                }
            }

            Log.Error(builder.ToString());
            // We couldn't find any image to return. Return null.
            return null;
        }

        public string GetProcessMapName(string identifier)
        {
            using (SPProcessMap processMap = new SPProcessMap(identifier))
            {
                return processMap.Title;
            }
        }

        /// <summary>
        /// The license is validated before its data is read.
        /// </summary>
        public LicenseData GetLicenseData()
        {
            LicenseRuntime.ValidateLicense(null);
            return LicenseRuntime.GetLicenseData(null);
        }

        /// <summary>
        /// Builds a text report of the current identity, and of whether beldaviaLicense.config
        /// exists in the AppDomain base directory. Existence is checked twice, once through
        /// FileInfo and once through File.Exists. The report ends with the license ID and name, or
        /// the exception text. The license is read through ServerDataFactory's data service rather
        /// than this instance.
        /// </summary>
        public string DiagnosticsTest()
        {
            var sb = new StringBuilder();

            sb.AppendLine("Current user: " + Impersonator.GetUserIdentityDiagnostics());
            const string configrelativepath = "beldaviaLicense.config";

            string configabsolutepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configrelativepath);

            var fi = new FileInfo(configabsolutepath);

            sb.AppendLine(string.Format("FileInfo.Exists({0}){1}", fi.FullName, fi.Exists ? "[Exists]" : "[Missing]"));

            sb.AppendLine();
            sb.AppendLine(string.Format("File.Exists({0}){1}", configabsolutepath, File.Exists(configabsolutepath) ? "[Exists]" : "[Missing]"));
            sb.AppendLine();

            sb.AppendLine("Checking license");
            try
            {
                var data = ServerDataFactory.Instance.DataService.GetLicenseData();
                sb.AppendLine(string.Format("License ID:{0} Name:{1}", data.LicenseId, data.Name));
            }
            catch (Exception ex)
            {
                sb.AppendLine(Beldavia.BaseException.ExceptionToString(ex, "Exception caugth when getting license"));
            }
            sb.AppendLine();

            Log.Debug(sb.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// Builds one page per map in the site collection. FileName is the web URL, "/", then the
        /// item URL. Language is the current thread's culture, not the map's own.
        /// </summary>
        public ProcessMapPage[] GetPageCollection()
        {
            var pageCollection = new List<ProcessMapPage>();

            List<SPProcessMap> processMapCollection = SharePointUtil.GetAllProcessMaps(_siteId);
            try
            {
                foreach (SPProcessMap processMap in processMapCollection)
                {
                    var page = new ProcessMapPage
                               {
                                   FileName = processMap.Item.Web.Url + "/" + processMap.Item.Url,
                                   PageName = processMap.Item.Title,
                                   BreadCrumb = SharePointUtil.CalculateItemPathFromSite(processMap.Item),
                                   Language = CultureInfo.CurrentCulture.Name
                               };
                    pageCollection.Add(page);
                }
            }
            finally
            {
                // Every map is disposed in finally, even when building a page throws.
                foreach (SPProcessMap processMap in processMapCollection)
                {
                    processMap.Dispose();
                }
            }
            return pageCollection.ToArray();
        }

        public DateTime Ping()
        {
            return DateTime.Now;
        }

        public string[] GetAllFonts()
        {
            // Lists the font families installed where this code runs.
            return FontFamily.Families.Select(x => x.Name).ToArray();
        }

        public ProcessMapItemTemplate[] GetTemplates(int[] templateIdArray)
        {
            // Ids of -1 mark empty slots and are skipped.
            return templateIdArray.Where(id => id != -1).Select(GetTemplate).ToArray();
        }

        /// <summary>
        /// Always includes the configuration and its selected templates. Map XML is loaded only
        /// when a name is given.
        /// </summary>
        public InitObject GetInitObject(string mapName)
        {
            var initObject = new InitObject();
            initObject.Configuration = GetConfiguration();
            initObject.SelectedTemplates = GetTemplates(initObject.Configuration.SelectedTemplates);
            if (!string.IsNullOrEmpty(mapName))
            {
                initObject.MapXml = LoadProcessMap(mapName);
            }
            return initObject;
        }

        /// <summary>
        /// The content offered for linking: the maps of the site collection, as one flat level of pages.
        /// There are no files and no deeper levels.
        /// </summary>
        public List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage, string uiLanguage)
        {
            var links = new List<ContentLink>();
            // Only a request for root-level pages returns entries. Any parent, or any other link
            // type, yields an empty list.
            if (parent != null || contentLinkType != ContentLinkType.Page)
            {
                return links;
            }
            foreach (ProcessMapPage page in GetPageCollection())
            {
                links.Add(new ContentLink { Id = page.FileName, Title = page.PageName, Url = page.FileName, Type = "ProcessMap", Language = page.Language });
            }
            return links;
        }

        /// <summary>
        /// Finds the first map whose title matches the search string (a trailing '*' matches any ending).
        /// </summary>
        public ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage)
        {
            if (string.IsNullOrEmpty(searchString) || contentLinkType != ContentLinkType.Page)
            {
                return null;
            }
            // TrimEnd removes every trailing '*', so "Ord**" searches as the prefix "Ord".
            // Matching ignores case: "order*" matches "Order handling", while "order" matches only
            // a title equal to "Order". The first hit in page order wins.
            bool prefix = searchString.EndsWith("*");
            string text = searchString.TrimEnd('*');
            foreach (ProcessMapPage page in GetPageCollection())
            {
                if (prefix ? page.PageName.StartsWith(text, StringComparison.OrdinalIgnoreCase) : string.Equals(page.PageName, text, StringComparison.OrdinalIgnoreCase))
                {
                    return new ContentLinkReference { Id = page.FileName, Title = page.PageName };
                }
            }
            return null;
        }
    }
}
