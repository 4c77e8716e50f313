/*
 * Holds process-wide static state for the process map extension: paths read from
 * ProcessMapConfigurationSection, virtual and physical data folders, the editor configuration, the
 * item templates and an optional log file. Most values are computed on first read and cached in
 * static fields. Setting ApplicationVirtualDir clears the virtual folders built from it. Setting
 * XMLDataPath or SvgImagePath replaces a FileSystemWatcher whose events clear the cached
 * configuration or templates, so the next read reloads them from disk. Host code must set these
 * paths before the getters built on them are used, and several getters call HttpContext.Current
 * and so need a current request.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using ProcessMap.Server.Communication;
using ProcessMap.Server.Configuration;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;
using System.Diagnostics;


namespace ProcessMap.EPiServerX.Common.Extensions.ProcessMapExtension {
    public abstract class BaseEPiUtil {
        

        /// <summary>
        /// Resolved once by the LogFile getter; a null value means WriteToLog writes nothing.
        /// </summary>
        private static FileInfo _logFile = null;
        private static Boolean _logFilePathRead = false;
        private static readonly object LogFileLock = new object();
        /// <summary>
        /// The two-letter language of the current UI culture in upper case, e.g. "EN" for en-US.
        /// </summary>
        public static String ContextLanguage {
            get {
                return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
            }
        }

        internal static System.Configuration.KeyValueConfigurationCollection Config {
            get {
                return ProcessMapConfigurationSection.Instance.AppSettings;
            }
        }

        ///<summary>The FileInfo object for the logfile</summary>
        private static FileInfo LogFile {
            get {
                // The flag is set before the setting is read, so a missing LogFilePath, or an
                // exception while reading it, is not retried and logging stays off for the life of
                // the process.
                if (!_logFilePathRead) {
                    _logFilePathRead = true;
                    //Read the path once
                    try {
                        if (Config["LogFilePath"] != null) {
                            String logFilePath = Config["LogFilePath"].Value;
                            if (logFilePath != null) {
                                _logFile = new FileInfo(logFilePath);
                            }
                        }
                    } catch { }
                }
                return _logFile;
            }
        }

        private static String _applicationVirtualDir;
        public static String ApplicationVirtualDir {
            get { return _applicationVirtualDir; }
            set {
                // Only a real change clears the three virtual folders derived from the root, so
                // each is rebuilt from the new value on its next read.
                if (_applicationVirtualDir != value) {
                    _applicationVirtualDir = value;
                    _publishedVirtualDir = null;
                    _pendingVirtualDir = null;
                    _processMapExtensionVirtualDir = null;
                }
            }
        }

        private static String _processMapExtensionVirtualDir;
        public static String ProcessMapExtensionVirtualDir {
            get {
                if (_processMapExtensionVirtualDir == null) {
                    // Plain concatenation with no separator added: a root of "/site/" gives
                    // "/site/Extensions/ProcessMapExtension/", and a null root gives
                    // "Extensions/ProcessMapExtension/".
                    _processMapExtensionVirtualDir = ApplicationVirtualDir + "Extensions/ProcessMapExtension/";
                }
                return _processMapExtensionVirtualDir;
            }
        }

        private static String _publishedVirtualDir;
        public static String PublishedVirtualDir {
            get {
                if (_publishedVirtualDir == null) {
                    //Not yet initialized. Check if HttpContext is available, then set published path
                    if (WebConfigPublishedVirtualDir != null) {
                        // The configured folder is used only if MapPath accepts it. Any exception,
                        // including one caused by a missing current request, selects the default
                        // folder under the extension directory instead. The choice is cached until
                        // ApplicationVirtualDir changes.
                        try {
                            //Try to map server, to see if valid path
                            HttpContext.Current.Server.MapPath(WebConfigPublishedVirtualDir);
                            _publishedVirtualDir = WebConfigPublishedVirtualDir;
                        } catch {
                            _publishedVirtualDir = ProcessMapExtensionVirtualDir + "ProcessMapData/ProcessMap_published";
                        }
                    } else {
                        _publishedVirtualDir = ProcessMapExtensionVirtualDir + "ProcessMapData/ProcessMap_published";
                    }
                }
                return _publishedVirtualDir;
            }
        }

        private static String _pendingVirtualDir;
        public static String PendingVirtualDir {
            get {
                if (_pendingVirtualDir == null) {
                    //Not yet initialized. Check if HttpContext is available, then set pending path
                    if (WebConfigPendingVirtualDir != null) {
                        // Follows the same rule as PublishedVirtualDir, with ProcessMap_pending as
                        // the default folder.
                        try {
                            //Try to map server, to see if valid path
                            HttpContext.Current.Server.MapPath(WebConfigPendingVirtualDir);
                            _pendingVirtualDir = WebConfigPendingVirtualDir;
                        } catch {
                            _pendingVirtualDir = ProcessMapExtensionVirtualDir + "ProcessMapData/ProcessMap_pending";
                        }
                    } else {
                        _pendingVirtualDir = ProcessMapExtensionVirtualDir + "ProcessMapData/ProcessMap_pending";
                    }
                }
                return _pendingVirtualDir;
            }
        }

        private static String _applicationPath;
        public static String ApplicationPath {
            get { return _applicationPath; }
            set { _applicationPath = value; }
        }

        private static String _publishedPath;
        public static String PublishedPath {
            get {
                // Mapped to a physical path on first read, which needs a current request; the
                // setter can supply the path directly instead. Changing ApplicationVirtualDir does
                // not clear this cached value.
                if (_publishedPath == null) {
                    _publishedPath = HttpContext.Current.Server.MapPath(PublishedVirtualDir);
                }
                return _publishedPath;
            }
            set { _publishedPath = value; }
        }

        private static string _pendingPath;
        public static String PendingPath {
            get {
                // Mapped the same way as PublishedPath, but from PendingVirtualDir, and likewise
                // kept after ApplicationVirtualDir changes.
                if (_pendingPath == null) {
                    _pendingPath = HttpContext.Current.Server.MapPath(PendingVirtualDir);
                }
                return _pendingPath;
            }
            set { _pendingPath = value; }
        }

        /// <summary>
        /// Each watcher lives as long as its path setting; the setters disable and dispose the old
        /// one before creating the next.
        /// </summary>
        private static FileSystemWatcher TemplateWatcher = null;
        private static FileSystemWatcher ConfigurationWatcher = null;


        private static string _xmlDataPath;
        public static String XMLDataPath {
            get { return _xmlDataPath; }
            set {
                // On a change, the old watcher is stopped and the folder is created if missing. A
                // new watcher then reports create, change, delete and rename events for
                // Configuration.xml only. The cached configuration is cleared last, so the next
                // read loads from the new folder. Setting null leaves no watcher.
                if (_xmlDataPath != value) {
                    _xmlDataPath = value;
                    //Set configuration watcher
                    if (ConfigurationWatcher != null) {
                        ConfigurationWatcher.EnableRaisingEvents = false;
                        ConfigurationWatcher.Dispose();
                        ConfigurationWatcher = null;
                    }
                    if (_xmlDataPath != null) {
                        DirectoryInfo dataPathInfo = new DirectoryInfo(_xmlDataPath);
                        if (!dataPathInfo.Exists) {
                            dataPathInfo.Create();
                        }
                        ConfigurationWatcher = new FileSystemWatcher(XMLDataPath);
                        ConfigurationWatcher.Filter = "Configuration.xml";
                        ConfigurationWatcher.Changed += new FileSystemEventHandler(Configuration_Changed);
                        ConfigurationWatcher.Deleted += new FileSystemEventHandler(Configuration_Changed);
                        ConfigurationWatcher.Created += new FileSystemEventHandler(Configuration_Changed);
                        ConfigurationWatcher.Renamed += new RenamedEventHandler(Configuration_Renamed);
                        ConfigurationWatcher.EnableRaisingEvents = true;
                    }
                    _configuration = null;
                }
            }
        }

        private static String _svgImagePath;
        public static String SvgImagePath {
            get { return _svgImagePath; }
            set {
                // Unlike XMLDataPath, this folder is not created, and FileSystemWatcher throws if
                // it does not exist. The watcher has no filter, so any file event in the folder
                // clears the cached templates. The path change itself does not clear them.
                if (_svgImagePath != value) {
                    _svgImagePath = value;
                    //Set template watcher
                    if (TemplateWatcher != null) {
                        TemplateWatcher.EnableRaisingEvents = false;
                        TemplateWatcher.Dispose();
                        TemplateWatcher = null;
                    }
                    if (_svgImagePath != null) {
                        TemplateWatcher = new FileSystemWatcher(SvgImagePath);
                        TemplateWatcher.Changed += new FileSystemEventHandler(TemplateWatcher_Changed);
                        TemplateWatcher.Deleted += new FileSystemEventHandler(TemplateWatcher_Changed);
                        TemplateWatcher.Created += new FileSystemEventHandler(TemplateWatcher_Changed);
                        TemplateWatcher.Renamed += new RenamedEventHandler(TemplateWatcher_Renamed);
                        TemplateWatcher.EnableRaisingEvents = true;
                    }
                }
            }
        }

        private static EditorConfiguration _configuration;
        /// <summary>
        /// Joined with a backslash, so D:\Data gives D:\Data\Configuration.xml.
        /// </summary>
        public static String ConfigurationFilePath { get { return XMLDataPath + "\\Configuration.xml"; } }

        private static String _webConfigXMLDataPath;
        public static String WebConfigXMLDataPath {
            get {
                // A "~/" setting is resolved against the application root on the first read
                // (which needs a current request) and then cached.
                if (_webConfigXMLDataPath == null && Config["XMLDataPath"] != null) {
                    // FullName turns a relative setting into an absolute path. While the setting
                    // is missing, nothing is cached and it is looked up again on each read.
                    _webConfigXMLDataPath = ParsePath(Config["XMLDataPath"].Value).FullName;
                }
                return _webConfigXMLDataPath;
            }
        }

        private static String _templateFolderPath;
        public static String TemplateFolderPath {
            get {
                // Resolved the same way as WebConfigXMLDataPath. GetAllTemplates and the document
                // type images in EPiServerDataServiceBase read from this folder.
                if (_templateFolderPath == null && Config["TemplateFolder"] != null) {
                    _templateFolderPath = ParsePath(Config["TemplateFolder"].Value).FullName;
                }
                return _templateFolderPath;
            }
        }

        private static String _webConfigPendingPath;
        /// <summary>
        /// These four getters cache the raw setting string without resolving "~/" or mapping it,
        /// and they keep looking the setting up while it is absent.
        /// </summary>
        public static String WebConfigPendingPath {
            get {
                if (_webConfigPendingPath == null) {
                    if (Config["PendingPath"] != null) {
                        _webConfigPendingPath = Config["PendingPath"].Value;
                    }
                }
                return _webConfigPendingPath;
            }
        }

        private static String _webConfigPublishedPath;
        public static String WebConfigPublishedPath {
            get {
                if (_webConfigPublishedPath == null) {
                    if (Config["PublishedPath"] != null) {
                        _webConfigPublishedPath = Config["PublishedPath"].Value;
                    }
                }
                return _webConfigPublishedPath;
            }
        }

        private static String _webConfigPublishedVirtualDir;
        /// <summary>
        /// Read by PublishedVirtualDir, which tests it with MapPath before use; PendingVirtualDir
        /// does the same with WebConfigPendingVirtualDir.
        /// </summary>
        public static String WebConfigPublishedVirtualDir {
            get {
                if (_webConfigPublishedVirtualDir == null) {
                    if (Config["PublishedVirtualDir"] != null) {
                        _webConfigPublishedVirtualDir = Config["PublishedVirtualDir"].Value;
                    }
                }
                return _webConfigPublishedVirtualDir;
            }
        }

        private static String _webConfigPendingVirtualDir;
        public static String WebConfigPendingVirtualDir {
            get {
                if (_webConfigPendingVirtualDir == null) {
                    if (Config["PendingVirtualDir"] != null) {
                        _webConfigPendingVirtualDir = Config["PendingVirtualDir"].Value;
                    }
                }
                return _webConfigPendingVirtualDir;
            }
        }

        ///<summary>The configuration for this editor</summary>
        public static EditorConfiguration Configuration {
            get {
                // There are three cases. An existing file is parsed, and a parse failure gives a
                // default that stays in memory only. A missing file gets a default written to disk
                // and read back, so the cached object matches the saved form. Watcher events set
                // the field back to null to force a reload.
                if (_configuration == null) {
                    if (File.Exists(ConfigurationFilePath)) {
                        try {
                            _configuration = EditorConfiguration.GetFromXmlFile(ConfigurationFilePath);
                        } catch {
                            _configuration = new EditorConfiguration();
                        }
                    } else {
                        _configuration = new EditorConfiguration();
                        SaveConfiguration(_configuration);
                        _configuration = EditorConfiguration.GetFromXmlFile(ConfigurationFilePath);
                    }
                }
                return _configuration;
            }
        }

        /// <summary>
        /// Any failure is rethrown as ApplicationException naming the file and the original
        /// message, with the original kept as the inner exception. When a configuration watcher is
        /// set, writing the file also raises its events, which clear the cached copy.
        /// </summary>
        public static void SaveConfiguration(EditorConfiguration configuration) {
            try {
                configuration.SaveToXmlFile(ConfigurationFilePath);
            } catch (Exception ex) {
                throw new ApplicationException("Unable to save configuration " + ConfigurationFilePath + ". " + ex.Message, ex);
            }
        }

        private static ProcessMapItemTemplateList _templates;
        ///<summary>The templates to use</summary>
        public static ProcessMapItemTemplateList Templates {
            get {
                // Loaded from SvgImagePath on first read and kept until a template watcher event
                // clears it.
                if (_templates == null) {
                    _templates = LoadTemplates();
                }
                return _templates;
            }
        }

        /// <summary>
        /// Watcher handlers run on thread-pool threads and only drop the cache; the next read of
        /// Templates reloads it.
        /// </summary>
        private static void TemplateWatcher_Changed(object sender, FileSystemEventArgs e) {
            _templates = null;
        }

        private static void TemplateWatcher_Renamed(object sender, RenamedEventArgs e) {
            _templates = null;
        }

        /// <summary>
        /// Any create, change, delete or rename of Configuration.xml empties the cached
        /// configuration, so Configuration re-reads or recreates the file.
        /// </summary>
        private static void Configuration_Changed(object sender, FileSystemEventArgs e) {
            _configuration = null;
        }

        private static void Configuration_Renamed(object sender, RenamedEventArgs e) {
            _configuration = null;
        }

        ///<summary>Load a processmap from an xml file</summary>
        ///<param name="filename">The filename to load</param>
        ///<returns>The xml encoded map as a string</returns>
        public static String LoadProcessMap(String filename) {
            String contents = null;
            // The name is joined to XMLDataPath, and the result must sit directly in that folder.
            // For example, "map.xml" is read, while "sub/map.xml" or "..\map.xml" resolves
            // elsewhere and returns null, as does a file that does not exist.
            DirectoryInfo di = new DirectoryInfo(XMLDataPath);
            FileInfo fi = new FileInfo(di.FullName + "/" + filename);
            if (fi.DirectoryName == di.FullName && fi.Exists) { //Ensure that file is only on same level as basedirectory
                StreamReader sr = fi.OpenText();
                contents = sr.ReadToEnd();
                sr.Close();
            }
            return contents;
        }

        ///<summary>Save a processmap to an xml file</summary>
        ///<param name="filename">The filename to use. if invalid, a filename will be generated</param>
        ///<param name="xmlDefinition">The xml file content to save</param>
        ///<param name="overwrite">Wheter or not to overwrite a file if it has content</param>
        ///<returns>The filename of the saved file</returns>
        public static String SaveProcessMap(String filename, String xmlDefinition, Boolean overwrite) {
            // A null name, or one not ending in ".xml", is replaced by a generated name, and
            // overwrite is turned off for it. The test is case-sensitive, so "MAP.XML" also fails.
            if (filename == null || !filename.EndsWith(".xml")) { //filename did not contain an xml file
                filename = GenerateFileName();
                overwrite = false;
            }
            DirectoryInfo di = new DirectoryInfo(XMLDataPath);
            FileInfo fi = new FileInfo(di.FullName + "/" + filename);
            // Example: with overwrite false and "a.xml" already present, the call recurses with a
            // null name, and the map is saved under a new GUID name, which is what the caller gets
            // back.
            if (fi.DirectoryName != di.FullName || (fi.Exists && !overwrite)) { //Filename is not at correct level 
                // or file exists, but should not be overwritten.Filename must be generated
                return SaveProcessMap(null, xmlDefinition, overwrite);
            }
            // FileMode.Create truncates an existing file, FileShare.None keeps other readers out
            // while writing, and Encoding.UTF8 writes a byte order mark before the text.
            StreamWriter sw = new StreamWriter(fi.Open(FileMode.Create, FileAccess.Write, FileShare.None), System.Text.Encoding.UTF8);
            sw.Write(xmlDefinition);
            sw.Close();
            return filename;
        }

        ///<summary>Generates a file name for an xml document</summary>
        ///<returns>The generated filename</returns>
        private static String GenerateFileName() {
            // A new GUID plus ".xml", so the name passes the checks in SaveProcessMap.
            return Guid.NewGuid().ToString() + ".xml";
        }

        public static string GetImageUrl(DocumentTypes type) {
            throw new NotImplementedException("GetImageUrl in EPiUtil is not implemented");
        }

        /// <summary>
        /// Does nothing unless LogFilePath is configured. Each line is tab-separated and holds a
        /// timestamp in yyyy-MM-dd HH:mm:ss form, the caller taken from stack frame 1 (the method
        /// that called WriteToLog), and the message.
        /// </summary>
        public static void WriteToLog(string message) {
            if (LogFile != null) {
                String callerInfo = null;
                try {
                    //Create a new stackTrace
                    StackTrace t = new StackTrace();
                    //Get information about the caller would be t.GetFrame(1)
                    StackFrame st = t.GetFrame(1);
                    System.Reflection.MethodBase mb = st.GetMethod();
                    callerInfo = mb.DeclaringType.FullName + "." + mb.Name; //Full path + method name
                } catch {
                    callerInfo = "No caller info available";
                }
                // Opens in append mode for each message, one writer at a time.
                lock (LogFileLock) {
                    StreamWriter log = new StreamWriter(LogFile.FullName, true);
                    log.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + callerInfo + "\t" + message);
                    log.Close();
                }
            }
        }

        private static ProcessMapItemTemplateList LoadTemplates() {
            //Read all template xml files
            ProcessMapItemTemplateList templates = new ProcessMapItemTemplateList();
            // Reads every *.xml file in SvgImagePath, and the folder itself must exist. Files that
            // cannot be opened or deserialized are skipped.
            DirectoryInfo didir = new DirectoryInfo(SvgImagePath);
            FileInfo[] fis = didir.GetFiles("*.xml");
            foreach (FileInfo fi in fis) {
                try {
                    XmlSerializer xs = new XmlSerializer(typeof(ProcessMapItemTemplate));
                    using (StreamReader sr = fi.OpenText()) {
                        ProcessMapItemTemplate template = (ProcessMapItemTemplate)xs.Deserialize(sr);
                        templates.Add(template);
                    }
                } catch { }
            }
            return templates;
        }

        private static DirectoryInfo ParsePath(String path) {
            // Null or empty input throws ArgumentException. A path without "~/" is taken as it is,
            // so a relative one resolves against the process's current directory when FullName is
            // read.
            if (String.IsNullOrEmpty(path)) throw new ArgumentException("No path was supplied", "path");
            if (path.StartsWith("~/")) {
                // Resolved against the application root, which needs a current request.
                path = Path.Combine(HttpContext.Current.Server.MapPath("~/"), path.Substring(2));
            }
            return new DirectoryInfo(path);
        }
    }
}
