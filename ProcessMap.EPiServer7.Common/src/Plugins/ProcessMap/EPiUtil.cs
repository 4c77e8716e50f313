/*
 * Works out and caches the physical and virtual directories that hold pending and published
 * process map data, and checks them against the values configured in web.config. Each virtual
 * directory uses the configured value if MapPath accepts it, and otherwise a default under
 * ProcessMapExtensionVirtualDir. Each physical path is mapped from its virtual directory the first
 * time it is read. All results are kept in static fields shared by the whole application, so the
 * first value worked out stays in use unless a setter replaces a physical path. CheckFilePaths
 * reads these properties, which triggers that resolution, and reports the first mismatch.
 */
using System;
using EPiServer.Framework.Configuration;
using EPiServer.Framework.Localization;
using EPiServer.Web;
using EPiServer.Web.Routing;
using ProcessMap.EPiServerX.Common.Extensions.ProcessMapExtension;

namespace ProcessMap.EPiServer7.Common.Plugins.ProcessMap
{
    public class EPiUtil : BaseEPiUtil
    {

        /// <summary>
        /// Static caches for the properties below; null means not yet resolved.
        /// </summary>
        private static string _pendingPath;
        private static string _processMapExtensionVirtualDir;
        private static string _publishedPath;
        private static string _publishedVirtualDir;
        private static string _pendingVirtualDir = null;

        /// <summary>
        /// Tests in a fixed order: XML data path, pending path, published path, pending virtual
        /// dir, then published virtual dir. It returns the translated message for the first one
        /// whose configured value is non-empty and differs from the resolved value. An empty string
        /// means every configured value matches or none is set.
        /// </summary>
        public static string CheckFilePaths()
        {
            if (!string.IsNullOrEmpty(WebConfigXMLDataPath) && XMLDataPath != WebConfigXMLDataPath)
            {
                return Translate("/ProcessMapExtension/Edit/ErrorMessageXMLDataPath");
            }
            if (!string.IsNullOrEmpty(WebConfigPendingPath) && PendingPath != WebConfigPendingPath)
            {
                return Translate("/ProcessMapExtension/Edit/ErrorMessagePendingPath");
            }
            if (!string.IsNullOrEmpty(WebConfigPublishedPath) && PublishedPath != WebConfigPublishedPath)
            {
                return Translate("/ProcessMapExtension/Edit/ErrorMessagePublishedPath");
            }
            if (!string.IsNullOrEmpty(WebConfigPendingVirtualDir) && PendingVirtualDir != WebConfigPendingVirtualDir)
            {
                return Translate("/ProcessMapExtension/Edit/ErrorMessagePendingVirtualDirPath");
            }
            if (!string.IsNullOrEmpty(WebConfigPublishedVirtualDir) && PublishedVirtualDir != WebConfigPublishedVirtualDir)
            {
                return Translate("/ProcessMapExtension/Edit/ErrorMessagePublishedVirtualDirPath");
            }
            return "";
        }

        public static string PendingPath
        {
            get
            {
                // Needs HttpContext.Current on the first read. A value given through the setter
                // skips the mapping, and CheckFilePaths then compares the configured path with
                // that value.
                if (_pendingPath == null)
                {
                    _pendingPath = System.Web.HttpContext.Current.Server.MapPath(PendingVirtualDir);
                }
                return _pendingPath;
            }
            set
            {
                _pendingPath = value;
            }
        }
        public static string ProcessMapExtensionVirtualDir
        {
            get
            {
                if (_processMapExtensionVirtualDir == null)
                {
                    // The concatenation assumes ApplicationVirtualDir ends with a slash; for "/"
                    // this yields "/Plugins/ProcessMap/".
                    _processMapExtensionVirtualDir = ApplicationVirtualDir + "Plugins/ProcessMap/";
                }

                return _processMapExtensionVirtualDir;
            }
        }

        public static string PublishedPath
        {
            get
            {
                if (_publishedPath == null)
                {
                    // Mapped once from PublishedVirtualDir, so it follows whichever directory that
                    // property settled on.
                    _publishedPath = System.Web.HttpContext.Current.Server.MapPath(PublishedVirtualDir);
                }
                return _publishedPath;
            }
            set
            {
                _publishedPath = value;
            }
        }

        public static string PublishedVirtualDir
        {
            get
            {
                if (_publishedVirtualDir != null)
                {
                    return _publishedVirtualDir;
                }
                // Only null selects the default here; an empty configured string goes through the
                // MapPath test below.
                if (WebConfigPublishedVirtualDir == null)
                {
                    _publishedVirtualDir = ProcessMapExtensionVirtualDir + @"ProcessMapData/ProcessMap_published";
                }
                else
                {
                    try
                    {
                        // The mapped result is discarded; the call only tests that the configured
                        // directory can be mapped, and any exception selects the default.
                        System.Web.HttpContext.Current.Server.MapPath(WebConfigPublishedVirtualDir);
                        _publishedVirtualDir = WebConfigPublishedVirtualDir;
                    }
                    catch
                    {
                        _publishedVirtualDir = ProcessMapExtensionVirtualDir + @"ProcessMapData/ProcessMap_published";
                    }
                }
                return _publishedVirtualDir;
            }
        }


		/// <summary>
		/// Gets the common pending virtual dir.
		/// 
		/// If not set in the web.config, or the configured dir cannot be mapped,
		/// falls back to the default ProcessMapData/ProcessMap_pending
		/// </summary>
		/// <returns></returns>
		public static string PendingVirtualDir
		{
			get
			{
				if (_pendingVirtualDir != null)
				{
					return _pendingVirtualDir;
				}

				// Same resolution as PublishedVirtualDir, with the pending default directory.
				if (WebConfigPendingVirtualDir == null)
				{
					_pendingVirtualDir = ProcessMapExtensionVirtualDir + @"ProcessMapData/ProcessMap_pending";

					return _pendingVirtualDir;
				}

				//test paths and use this if OK
				try
				{
					// As with the published directory, the mapped result is ignored and only a
					// thrown exception matters.
					System.Web.HttpContext.Current.Server.MapPath(WebConfigPendingVirtualDir);
					_pendingVirtualDir = WebConfigPendingVirtualDir;
				}
				catch (Exception)
				{
					// The configured dir could not be mapped, so fall back to the default.
					_pendingVirtualDir = ProcessMapExtensionVirtualDir + @"ProcessMapData/ProcessMap_pending";
				}
				return _pendingVirtualDir;

			}
		}

		public static string Translate(string key, string defaultValue)
        {
            return LocalizationService.Current.GetString(key, defaultValue);
        }

        /// <summary>
        /// Overload without a fallback text, used by CheckFilePaths for its error messages.
        /// </summary>
        public static string Translate(string key)
        {
            return LocalizationService.Current.GetString(key);
        }
    }


}
