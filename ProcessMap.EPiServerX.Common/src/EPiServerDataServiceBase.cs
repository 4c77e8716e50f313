/*
 * Serves the process map editor's server-side data from files on disk. It reads and saves editor
 * configuration through BaseEPiUtil, loads document type images and item templates from the
 * configured template folder, and assembles the start-up object the editor requests. Document type
 * images are read once into a shared dictionary and reused. Templates are read fresh from their
 * XML files on every request. GetInitObject ties the parts together: it fetches the configuration
 * first and then the templates that configuration selects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ProcessMap.EPiServerX.Common.Extensions.ProcessMapExtension;
using ProcessMap.Server;
using ProcessMap.Server.Communication;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Beldavia.License;


namespace ProcessMap.EpiserverX.Common {
    public abstract class EPiServerDataServiceBase : ServerDataServiceBase {
        /// <summary>
        /// Null until first use and only ever assigned once after that, so images added to the
        /// folder later are not seen by this instance.
        /// </summary>
        private volatile Dictionary<DocumentTypes, ImageData> _documentTypeImages = null;
        private readonly object _documentTypeImagesLock = new object();
        private string _webConfigXmlDataPath;

        /// <summary>
        /// Double-checked lazy load: the lock stops two threads from reading the folder at once.
        /// The dictionary is assigned only after it is filled, so a reader outside the lock
        /// never sees it partly filled.
        /// </summary>
        private Dictionary<DocumentTypes, ImageData> DocumentTypeImages {
            get {
                if (_documentTypeImages == null) {
                    lock (_documentTypeImagesLock) {
                        //Validate again if other thread initialized the dictionary
                        if (_documentTypeImages == null) {
                            Dictionary<DocumentTypes, ImageData> images = new Dictionary<DocumentTypes, ImageData>();
                            DirectoryInfo imageFolder = new DirectoryInfo(
                                Path.Combine(BaseEPiUtil.TemplateFolderPath, "DocumentTypeImages"));
                            // Every file in the DocumentTypeImages subfolder is read whole into
                            // memory and handed to AddImage together with its file name.
                            FileInfo[] fis = imageFolder.GetFiles("*.*");
                            foreach (FileInfo fi in fis) {
                                if (fi != null) {
                                    using (FileStream fis2 = fi.OpenRead()) {
                                        byte[] dataBytes = new byte[fis2.Length];
                                        fis2.Read(dataBytes, 0, (int)fis2.Length);
                                        images.AddImage(fi.Name, dataBytes);
                                    }
                                }
                            }    
                            _documentTypeImages = images;
                        }
                    }
                }
                return _documentTypeImages;
            }
        }

        public override String ProcessMapXmlDataPath {
            get {
                // The setting is re-read from BaseEPiUtil on every call and is expected to be
                // present. Trailing slashes and backslashes are then removed, so a value such as
                // D:\Maps\ comes back as D:\Maps.
                _webConfigXmlDataPath = BaseEPiUtil.WebConfigXMLDataPath;
                while (_webConfigXmlDataPath.EndsWith("\\") || _webConfigXmlDataPath.EndsWith("/")) {
                    _webConfigXmlDataPath = _webConfigXmlDataPath.Substring(0, _webConfigXmlDataPath.Length - 1);
                }
                return _webConfigXmlDataPath;
            }
        }

        public override EditorConfiguration GetConfiguration() {
            return BaseEPiUtil.Configuration; 
        }

        public override void SaveConfiguration(EditorConfiguration configuration) { 
            BaseEPiUtil.SaveConfiguration(configuration); 
        }

        /// <summary>
        /// Looks up the requested type first, then falls back to the image stored for
        /// DocumentTypes.Other, and returns null when neither is present.
        /// </summary>
        public override ImageData GetDocumentTypeImageData(DocumentTypes documentType) {
            if (DocumentTypeImages.ContainsKey(documentType)) {
                return DocumentTypeImages[documentType];
            }
            //Not defined, use default image
            if (DocumentTypeImages.ContainsKey(DocumentTypes.Other)) {
                return DocumentTypeImages[DocumentTypes.Other];
            }
            return null;
        }

        public override LicenseData GetLicenseData() {
            // The license is validated before its data is read, and both calls pass null.
            LicenseRuntime.ValidateLicense(null);
            return LicenseRuntime.GetLicenseData(null);
        }

        public override String GetProcessMapName(String identifier) { throw new NotImplementedException(); }
        public override String DiagnosticsTest() { throw new NotImplementedException(); }
        /// <summary>
        /// Returns the local server time.
        /// </summary>
        public override DateTime Ping() { return DateTime.Now; }

        /// <summary>
        /// Each call deserializes every template file again through GetAllTemplates, so
        /// GetTemplates costs one full folder read per requested id.
        /// </summary>
        public override ProcessMapItemTemplate GetTemplate(Int32 templateId) {
            return GetAllTemplates().GetItemById(templateId);
        }

        public override ProcessMapItemTemplate[] GetTemplates(Int32[] templateIdArray) {
            List<ProcessMapItemTemplate> templates = new List<ProcessMapItemTemplate>();
            foreach (Int32 templateId in templateIdArray) {
                templates.Add(GetTemplate(templateId));
            }
            return templates.ToArray();
        }

        public override InitObject GetInitObject(String mapName) {
            InitObject initObject = new InitObject();
            initObject.Configuration = GetConfiguration();
            // Configuration must be loaded first because the ids of the templates to send come
            // from its SelectedTemplates.
            initObject.SelectedTemplates = GetTemplates(initObject.Configuration.SelectedTemplates);
            // Map XML is loaded only for a non-empty name; otherwise MapXml keeps its default.
            if (! String.IsNullOrEmpty(mapName)) {
                initObject.MapXml = LoadProcessMap(mapName);
            }
            return initObject;
        }

        public override ProcessMapItemTemplateList GetAllTemplates() {
            // Deserializes each *.xml file in the template folder. A file that cannot be opened or
            // parsed is skipped without notice, so the list holds only the readable templates.
            // Nothing is cached.
            DirectoryInfo di = new DirectoryInfo(BaseEPiUtil.TemplateFolderPath);
            FileInfo[] fis = di.GetFiles("*.xml");
            ProcessMapItemTemplateList templates = new ProcessMapItemTemplateList();
            foreach (FileInfo fi in fis) {
                StreamReader sr = null;
                try {
                    XmlSerializer xs = new XmlSerializer(typeof(ProcessMapItemTemplate));
                    sr = fi.OpenText();
                    ProcessMapItemTemplate template = (ProcessMapItemTemplate)xs.Deserialize(sr);
                    templates.Add(template);
                } catch { 
                } finally {
                    if (sr != null) { sr.Close(); }
                }
            }
            return templates;
        }

        /// <summary>
        /// Keeps the part before the first "|", so "map.xml|2_3_name" gives "map.xml". Input
        /// without "|", as well as null or empty input, comes back unchanged.
        /// </summary>
        public static String ParseFilename(String identifier) {
            if (String.IsNullOrEmpty(identifier)) return identifier;
            //Identifier on format filename|row_column_name
            //Parse out filename only
            if (identifier.Contains("|")) {
                identifier = identifier.Substring(0, identifier.IndexOf("|"));
            }
            return identifier;
        }
    }
}
