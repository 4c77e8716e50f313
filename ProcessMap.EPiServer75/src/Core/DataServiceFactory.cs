namespace ProcessMap.EPiServer75.Core
{
    using System.Web;

    using global::ProcessMap.EPiServer7.Common.Plugins.ProcessMap;
    using global::ProcessMap.EPiServerX.Common.Extensions.ProcessMapExtension;
    using global::ProcessMap.Server;

    /// <summary>
    /// The EPiServer data service factory, named by the "DataServiceFactory" setting of the se.beldavia/ProcessMap
    /// section. The site has one data service, whatever the url.
    /// </summary>
    public class DataServiceFactory : IServerDataServiceFactory
    {
        /// <summary>
        /// Guards the start.
        /// </summary>
        private static readonly object StartLock = new object();

        #region public
        /// <summary>
        /// Gets the data service of the site, starting it on first use.
        /// </summary>
        /// <param name="serviceUrl">
        /// Url to the service.
        /// </param>
        /// <returns>
        /// The <see cref="IServerDataService"/> of the site.
        /// </returns>
        public IServerDataService GetService(string serviceUrl)
        {
            return Start();
        }

        /// <summary>
        /// Starts the plug-in once: sets the paths of <see cref="BaseEPiUtil"/> and <see cref="EPiUtil"/> from the
        /// configuration and creates the data service that <c>DataService.Instance</c> gives.
        /// </summary>
        /// <returns>
        /// The data service of the site.
        /// </returns>
        public static global::ProcessMap.EPiServer7.Common.Core.DataService Start()
        {
            lock (StartLock)
            {
                if (global::ProcessMap.EPiServer7.Common.Core.DataService.Instance == null)
                {
                    BaseEPiUtil.ApplicationVirtualDir = VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath ?? "/");
                    BaseEPiUtil.XMLDataPath = BaseEPiUtil.WebConfigXMLDataPath;
                    BaseEPiUtil.SvgImagePath = BaseEPiUtil.TemplateFolderPath;
                    if (BaseEPiUtil.WebConfigPendingPath != null)
                    {
                        EPiUtil.PendingPath = BaseEPiUtil.WebConfigPendingPath;
                    }

                    if (BaseEPiUtil.WebConfigPublishedPath != null)
                    {
                        EPiUtil.PublishedPath = BaseEPiUtil.WebConfigPublishedPath;
                    }

                    global::ProcessMap.EPiServer7.Common.Core.DataService.Instance = new DataService();
                }

                return global::ProcessMap.EPiServer7.Common.Core.DataService.Instance;
            }
        }
        #endregion public
    }
}
