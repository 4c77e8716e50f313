/*
 * Hands out one data service per SharePoint site collection, keyed by the collection's ID and kept
 * for the factory's lifetime. The key comes from the current SPContext site. Without a context it
 * comes from the configured default identifier. A missing key is an error.
 */
using System;
using System.Collections.Generic;

namespace ProcessMap.SharePoint.Core
{
    /// <summary>
    /// Services are cached for as long as this factory instance lives, and every later call for the
    /// same site returns the same instance.
    /// </summary>
    public class DataServiceFactory : ProcessMap.Server.IServerDataServiceFactory
    {
        private readonly Dictionary<Guid, ProcessMap.Server.IServerDataService> _serviceCache = new Dictionary<Guid, ProcessMap.Server.IServerDataService>();
        private readonly object _serviceLock = new object();

        /// <summary>
        /// The serviceUrl argument is not read, so only the context or the configuration chooses
        /// the service.
        /// </summary>
        public ProcessMap.Server.IServerDataService GetService(string serviceUrl)
        {
            Guid siteGuid = Guid.Empty;
            if (Microsoft.SharePoint.SPContext.Current == null || Microsoft.SharePoint.SPContext.Current.Site == null)
            {
                // With no context and an empty default identifier, siteGuid stays empty and the
                // exception below is thrown.
                if (!string.IsNullOrEmpty(ProcessMap.Server.Configuration.ProcessMapConfigurationSection.Instance.DefaultDataServiceIdentifier))
                {
                    siteGuid = new Guid(ProcessMap.Server.Configuration.ProcessMapConfigurationSection.Instance.DefaultDataServiceIdentifier);
                }
            }
            else
            {
                siteGuid = Microsoft.SharePoint.SPContext.Current.Site.ID;
            }

            if (siteGuid == Guid.Empty)
            {
                throw new ApplicationException("Cannot get service with no current SPContext");
            }
            lock (_serviceLock)
            {
                // The check, the add and the read happen under one lock, so concurrent callers never
                // create two services for the same site nor read while another adds.
                if (!_serviceCache.ContainsKey(siteGuid))
                {
                    _serviceCache.Add(siteGuid, new DataService(siteGuid));
                }
                return _serviceCache[siteGuid];
            }
        }
    }
}
