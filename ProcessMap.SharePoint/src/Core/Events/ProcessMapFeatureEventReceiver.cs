/*
 * Sets up the ProcessMap feature on a SharePoint site collection. On activation it makes sure a
 * hidden symbol library exists on the root web, uploads the bundled symbol files and document-type
 * images, saves a default editor configuration if none exists, and then pushes application content
 * to the local server. GetWebModifications builds a shared set of web.config entries for the base
 * receiver. It then adds handler and module entries for the classic pipeline when the farm build
 * is below 13, or for the integrated pipeline otherwise. Deactivation only removes four .webpart
 * files from the gallery; the list, its files and the editor configuration stay.
 */
using System;
using System.Collections.Generic;
using Beldavia.Reflection;
using Beldavia.SharePoint;
using Beldavia.SharePoint.Events;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using ProcessMap.Server;
using ProcessMap.Server.Configuration;

namespace ProcessMap.SharePoint.Core.Events
{
    /// <summary>
    /// This class handles events raised during feature activation and deactivation.
    /// </summary>
    public class ProcessMapFeatureEventReceiver : BaseFeatureReceiver
    {
        /// <summary>
        /// Serves both as the feature name given to the base receiver and as the element name under
        /// se.beldavia, so renaming it renames that web.config node while the literal
        /// "&lt;ProcessMap/&gt;" markup and the "configuration/se.beldavia/ProcessMap" parent paths
        /// stay unchanged.
        /// </summary>
        internal const string ProcessMapFeatureName = "ProcessMap";

        /// <summary>
        /// The base receiver receives the feature name through this constructor; the constructor
        /// itself holds no other logic.
        /// </summary>
        public ProcessMapFeatureEventReceiver() : base(ProcessMapFeatureName)
        {
        }

        /// <summary>
        /// The symbol list is created and populated first; if that throws, the local server is not
        /// updated with application content.
        /// </summary>
        protected override void InnerFeatureActivated(SPFeatureReceiverProperties properties, SPSite site)
        {
            CreateAndPopulateProcessMapSymbolList(site);
            // Takes the farm's SPWebService and copies application content to the web applications
            // on this server only; other servers in the farm are not touched by this call.
            SPFarm.Local.Services.GetValue<SPWebService>().ApplyApplicationContentToLocalServer();
        }

        /// <summary>
        /// Which configuration files to configure and new httphandlers to add. Used in feature activation
        /// </summary>
        protected override IList<SPWebConfigModification> GetWebModifications(SPSite site)
        {
            // These types are captured so that every type attribute in the config entries comes
            // from the assembly identity of the current build, rather than from names typed by
            // hand.
            Type linkEditorConfigSectionType = typeof(global::BeldaviaLinkEditor.Config.BeldaviaLinkEditorConfigurationSection);
            Type processMapConfigSectionType = typeof(ProcessMapConfigurationSection);
            Type linkEditorPluginType = typeof(ProcessMap.SharePoint.BeldaviaLinkEditor.SharePointBeldaviaLinkEditorPlugin);
            Type serverDataFactoryType = typeof(DataServiceFactory);
            Type scriptResourceHandlerType = typeof(System.Web.Handlers.ScriptResourceHandler);
            Type processmapImageHandlerType = typeof(ProcessMapImageHandler);
            Type processmapLinkHandlerType = typeof(ProcessMapLinkHandler);
            Type processmapViewerWebPartType = typeof(ProcessMap.SharePoint.Core.WebParts.ProcessMapViewer);
            Type patchupModuleType = typeof(ProcessMap.Server.Services.WcfPatchupModule);

            // Name, public key token and version of the web part assembly feed the binding
            // redirect, whose XPath key matches on name, token and neutral culture but not on
            // version.
            string processmapViewerWebPartAssemblyName = processmapViewerWebPartType.Assembly.GetName().Name;
            string processmapViewerWebPartAssemblyPublicKeyToken = AssemblyUtil.GetAssemblyPublickKeyToken(processmapViewerWebPartType.Assembly);
            string processmapViewerWebPartAssemblyVersion = processmapViewerWebPartType.Assembly.GetName().Version.ToString();
            // Parents come before children in this list: the sectionGroup before its sections,
            // se.beldavia before BeldaviaLinkEditor and ProcessMap, each element before its
            // appSettings or plugins. Each entry pairs a parent path with an XPath name that
            // identifies an existing node, so a name that doesn't match the node it creates would
            // leave that node unmatched.
            List<SPWebConfigModification> configModifications = new List<SPWebConfigModification>()
            {
                // Section group, section and element for Link editor configuration
                CreateWebModification(site.ID, @"configuration/configSections", @"sectionGroup[@name='se.beldavia']", @"<sectionGroup name=""se.beldavia""/>"),
                CreateWebModification(site.ID, @"configuration/configSections/sectionGroup[@name='se.beldavia']", @"section[@name='BeldaviaLinkEditor']", string.Format(@"<section name=""BeldaviaLinkEditor"" type=""{0},{1}""/>", linkEditorConfigSectionType.FullName, linkEditorConfigSectionType.Assembly.FullName)),
                CreateWebModification(site.ID, @"configuration/configSections/sectionGroup[@name='se.beldavia']", @"section[@name='ProcessMap']", string.Format(@"<section name=""ProcessMap"" type=""{0},{1}""/>", processMapConfigSectionType.FullName, processMapConfigSectionType.Assembly.FullName)),
                
                // Root element for the two se.beldavia configuation sections
                CreateWebModification(site.ID, @"configuration", @"se.beldavia", "<se.beldavia/>"),

                // Link editor configuration
                CreateWebModification(site.ID, @"configuration/se.beldavia", @"BeldaviaLinkEditor", "<BeldaviaLinkEditor/>"),
                CreateWebModification(site.ID, @"configuration/se.beldavia/BeldaviaLinkEditor", @"plugins", "<plugins/>"),
                CreateWebModification(site.ID, @"configuration/se.beldavia/BeldaviaLinkEditor/plugins", string.Format(@"add[@typeName='{0}']", linkEditorPluginType.Assembly.FullName), string.Format(@"<add typeName=""{0}""/>", linkEditorPluginType.Assembly.FullName)),

                // ProcessMap configuration
                CreateWebModification(site.ID, @"configuration/se.beldavia", ProcessMapFeatureName, "<ProcessMap/>"),
                CreateWebModification(site.ID, @"configuration/se.beldavia/ProcessMap", @"appSettings", "<appSettings/>"),
                CreateWebModification(site.ID, @"configuration/se.beldavia/ProcessMap/appSettings", @"add[@key='DataServiceFactory']", string.Format(@"<add key=""DataServiceFactory"" value=""{0},{1}""/>", serverDataFactoryType.FullName, serverDataFactoryType.Assembly.FullName)),
                CreateWebModification(site.ID, @"configuration/se.beldavia/ProcessMap/appSettings", @"add[@key='DataServiceFactory']", string.Format(@"<add key=""DataServiceFactory"" value=""{0},{1}""/>", serverDataFactoryType.FullName, serverDataFactoryType.Assembly.FullName)),

                // Webparts
                CreateWebModification(site.ID, @"configuration/SharePoint/SafeControls", string.Format(@"SafeControl[@Assembly='{0}'][@Namespace='{1}']", processmapViewerWebPartType.Assembly.FullName, processmapViewerWebPartType.Namespace), string.Format(@"<SafeControl Assembly=""{0}"" Namespace=""{1}"" TypeName=""*"" Safe=""True"" AllowRemoteDesigner=""True"" />", processmapViewerWebPartType.Assembly.FullName, processmapViewerWebPartType.Namespace)),
                CreateWebModification(site.ID, @"configuration/SharePoint/SafeControls", @"SafeControl[@Assembly='ProcessMap.SharePoint, Version=1.0.0.0, Culture=neutral, PublicKeyToken=01f4840270d48493'][@Namespace='ProcessMap.SharePoint.Core.WebParts']", @"<SafeControl Assembly=""ProcessMap.SharePoint, Version=1.0.0.0, Culture=neutral, PublicKeyToken=01f4840270d48493"" Namespace=""ProcessMap.SharePoint.Core.WebParts"" TypeName=""*"" Safe=""True"" AllowRemoteDesigner=""True"" />"),
                CreateWebModification(site.ID, @"configuration/SharePoint/SafeControls", @"SafeControl[@Assembly='ProcessMap.SharePoint, Version=3.0.0.0, Culture=neutral, PublicKeyToken=01f4840270d48493'][@Namespace='ProcessMap.SharePoint.Core.WebParts']", @"<SafeControl Assembly=""ProcessMap.SharePoint, Version=3.0.0.0, Culture=neutral, PublicKeyToken=01f4840270d48493"" Namespace=""ProcessMap.SharePoint.Core.WebParts"" TypeName=""*"" Safe=""True"" AllowRemoteDesigner=""True"" />"),

                // All the trusted WCF assemblies must be linked to each serving assembly.
                CreateWebModification(site.ID, @"configuration/runtime/*[local-name()='assemblyBinding' and namespace-uri()='urn:schemas-microsoft-com:asm.v1']", string.Format(@"*[local-name()='dependentAssembly'][*/@name='{0}'][*/@publicKeyToken='{1}'][*/@culture='neutral']", processmapViewerWebPartAssemblyName, processmapViewerWebPartAssemblyPublicKeyToken), string.Format(@"<dependentAssembly><assemblyIdentity name='{0}' publicKeyToken='{1}' culture='neutral' /><bindingRedirect oldVersion='1.0.0.0-{2}' newVersion='{2}' /></dependentAssembly>", processmapViewerWebPartAssemblyName, processmapViewerWebPartAssemblyPublicKeyToken, processmapViewerWebPartAssemblyVersion)),
            };

            // Build major versions below 13 register the handlers and module in system.web
            // (classic pipeline); all other builds use system.webServer (integrated pipeline).
            if (site.WebApplication.Farm.BuildVersion.Major < 13)
            {
                // SharePoint 2007 specific entries
                // ScriptResource.axd
                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.web/httpHandlers", @"add[@verb='GET,HEAD'][@path='ScriptResource.axd']", string.Format(@"<add verb=""GET,HEAD"" path=""ScriptResource.axd"" validate=""false"" type=""{0},{1}""/>", scriptResourceHandlerType.FullName, scriptResourceHandlerType.Assembly.FullName)));

                // The service path under _layouts is mapped to ScriptHandlerFactory by an
                // assembly-qualified string that names System.Web.Extensions 3.5 directly, not by
                // a typeof.
                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.web/httpHandlers", @"add[@verb='*'][@path='_layouts/processmap/processmapviewerservice.asmx']",
                    string.Format(@"<add verb=""*"" path=""_layouts/processmap/processmapviewerservice.asmx"" validate=""false"" type=""{0}""/>", "System.Web.Script.Services.ScriptHandlerFactory, System.Web.Extensions, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35")));

                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.web/httpHandlers", string.Format(@"add[@verb='GET,HEAD'][@path='*/{0}']", "ProcessMapImage.axd"), string.Format(@"<add verb=""GET,HEAD"" path=""*/{0}"" validate=""false"" type=""{1},{2}""/>", "ProcessMapImage.axd", processmapImageHandlerType.FullName, processmapImageHandlerType.Assembly.FullName)));
                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.web/httpHandlers", string.Format(@"add[@verb='GET,HEAD'][@path='*/{0}']", "ProcessMapLink.axd"), string.Format(@"<add verb=""GET,HEAD"" path=""*/{0}"" validate=""false"" type=""{1},{2}""/>", "ProcessMapLink.axd", processmapLinkHandlerType.FullName, processmapLinkHandlerType.Assembly.FullName)));

                // The module's registered name WcfVirtualPathProvider is the lookup key; the type
                // it loads is WcfPatchupModule, and the same name is reused in the
                // integrated-pipeline branch.
                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.web/httpModules", @"add[@name='WcfVirtualPathProvider']", string.Format(@"<add name=""WcfVirtualPathProvider"" type=""{0},{1}""/>", patchupModuleType.FullName, patchupModuleType.Assembly.FullName)));
            }
            else
            {
                // SharePoint 2010 specific entries
                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.webServer/handlers", @"add[@verb='*'][@path='_layouts/processmap/processmapviewerservice.asmx']",
                    string.Format(@"<add name=""ProcessMapViewerService"" verb=""*"" path=""_layouts/processmap/processmapviewerservice.asmx""  type=""{0}""/>", "System.Web.Script.Services.ScriptHandlerFactory, System.Web.Extensions, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35")));

                // Integrated-pipeline handler entries carry a name attribute and drop validate,
                // but the XPath key still matches only verb and path, as in the classic branch.
                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.webServer/handlers", string.Format(@"add[@verb='GET,HEAD'][@path='*/{0}']", "ProcessMapImage.axd"), string.Format(@"<add name=""ProcessMapImage"" verb=""GET,HEAD"" path=""*/{0}"" type=""{1},{2}""/>", "ProcessMapImage.axd", processmapImageHandlerType.FullName, processmapImageHandlerType.Assembly.FullName)));
                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.webServer/handlers", string.Format(@"add[@verb='GET,HEAD'][@path='*/{0}']", "ProcessMapLink.axd"), string.Format(@"<add name=""ProcessMapLink"" verb=""GET,HEAD"" path=""*/{0}"" type=""{1},{2}""/>", "ProcessMapLink.axd", processmapLinkHandlerType.FullName, processmapLinkHandlerType.Assembly.FullName)));

                configModifications.Add(CreateWebModification(site.ID, @"configuration/system.webServer/modules", @"add[@name='WcfVirtualPathProvider']", string.Format(@"<add name=""WcfVirtualPathProvider"" type=""{0},{1}""/>", patchupModuleType.FullName, patchupModuleType.Assembly.FullName)));
            }
            // The returned list keeps insertion order: the shared entries come first, then the
            // entries from the version branch.
            return configModifications;
        }

        /// <summary>
        /// Runs again on each activation. An existing ProcessMapSymbols list is reused, and an
        /// existing editor configuration is kept rather than overwritten.
        /// </summary>
        private static void CreateAndPopulateProcessMapSymbolList(SPSite site)
        {
            SPWeb rootwebSite = site.RootWeb;
            // If the root web is missing, activation aborts with the site URL before any list or
            // file work starts.
            if (rootwebSite == null) throw new ApplicationException(string.Format("site {0} has no RootWeb", site.Url));

            SPList processMapSymbolsDoc = SharePointUtil.GetList(rootwebSite, "ProcessMapSymbols");
            if (processMapSymbolsDoc == null)
            {
                // Creates the list with the given title, description, URL, template feature id and
                // template number, and with quick launch turned off; Add returns the new list's
                // Guid.
                Guid processMapSymbolsListUid = rootwebSite.Lists.Add("ProcessMapSymbols", "ProcessMap symbol templates", "ProcessMapSymbols",
                                                                      "00BFEA71-E717-4E80-AA17-D0C71B360101", 101, "100",
                                                                      SPListTemplate.QuickLaunchOptions.Off);
                // The new list is read back by the Guid from Add, which gives a list object that
                // can be hidden and updated.
                processMapSymbolsDoc = rootwebSite.Lists[processMapSymbolsListUid];
                if (processMapSymbolsDoc == null)
                    throw new ApplicationException("Cannot find list with guid " + processMapSymbolsListUid);
                processMapSymbolsDoc.Hidden = true;
                // Update must follow setting Hidden, otherwise the Hidden flag is not stored.
                processMapSymbolsDoc.Update();
            }

            // Each key is used as the file path and each value as the file name passed to
            // AddFileToFolder; entries with an empty key are skipped.
            Dictionary<string, string> symbolFilePathFilenamePair = ResourceUtil.GetSymbolResourceFiles();
            foreach (KeyValuePair<string, string> pair in symbolFilePathFilenamePair)
            {
                if (string.IsNullOrEmpty(pair.Key)) continue;

                SharePointUtil.AddFileToFolder(processMapSymbolsDoc.RootFolder, pair.Key, pair.Value, false);
            }

            // Document-type images go into a DocumentTypeImages subfolder of the library root, so
            // they are kept apart from the symbol files.
            SPFolder documentTypeImages = SharePointUtil.GetFolder(processMapSymbolsDoc.RootFolder, "DocumentTypeImages", true);

            Dictionary<string, byte[]> documentTypeImagesRsc = ResourceUtil.GetDocumentTypeImages();

            foreach (KeyValuePair<string, byte[]> img in documentTypeImagesRsc)
            {
                string filename = img.Key;
                byte[] image = img.Value;

                // Images with an empty or null file name are skipped instead of being uploaded.
                if (string.IsNullOrEmpty(filename)) continue;
                SharePointUtil.AddFileToFolder(documentTypeImages, filename, image, false);
            }

            // A default EditorConfiguration is created and saved only when loading returns null.
            var editorConfiguration = SharePointUtil.LoadEditorConfiguration(site);
            if (editorConfiguration == null)
            {
                editorConfiguration = new ProcessMapEditor.Data.Configuration.EditorConfiguration();
                SharePointUtil.SaveEditorConfiguration(site, editorConfiguration);
            }
        }

        protected override void InnerFeatureDeactivated(SPFeatureReceiverProperties properties, SPSite site)
        {
            // Remove all webparts added to this site collection
            SPList webPartGallery = site.GetCatalog(SPListTemplateType.WebPartCatalog);
            // The gallery must exist; if it is missing, deactivation throws before any web part
            // file is removed.
            if (webPartGallery == null)
                throw new ApplicationException("Cannot find WebPartCatalog on site " + site.Url);
            // The four gallery entries are removed one by one by file name.
            webPartGallery.Remove("ProcessMapViewer.webpart");
            webPartGallery.Remove("ProcessMapBreadcrumb.webpart");
            webPartGallery.Remove("ProcessMapDescription.webpart");
            webPartGallery.Remove("ProcessMapLinkList.webpart");
        }
    }
}
