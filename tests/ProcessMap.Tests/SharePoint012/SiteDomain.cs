using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using ProcessMap.SharePoint.Core;
using ProcessMap.SharePoint.Core.Events;

namespace ProcessMap.Tests.SharePoint012
{
    /// <summary>
    /// Runs test code in an ASP.NET application domain over a temporary copy of the site (its web.config, which names
    /// the plug-in's DataServiceFactory, and the test's assemblies as its bin), with a fresh in-memory farm whose web
    /// application is that folder. The code returns its result through SetData("result", ...).
    /// </summary>
    internal static class SiteDomain
    {
        /// <summary>Where the domain's requests (SimpleWorkerRequest) lie, so the site collection there is theirs.</summary>
        public const string SiteUrl = "http://127.0.0.1";

        /// <summary>The site folder of the repository (web/sharepoint).</summary>
        public static string SiteFolder
        {
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web/sharepoint")); }
        }

        public static object Run(CrossAppDomainDelegate action)
        {
            string site = Path.Combine(Path.GetTempPath(), "pm-sp-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "App_GlobalResources"));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(dll, Path.Combine(site, "bin", Path.GetFileName(dll)));
            }
            File.Copy(Path.Combine(SiteFolder, "web.config"), Path.Combine(site, "web.config"));
            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
            try
            {
                return host.Run(action);
            }
            finally
            {
                host.Unload();
                Directory.Delete(site, true);
            }
        }

        public class Host : MarshalByRefObject
        {
            public object Run(CrossAppDomainDelegate action)
            {
                action();
                return AppDomain.CurrentDomain.GetData("result");
            }

            public void Unload()
            {
                HttpRuntime.UnloadAppDomain();
            }
        }

        /// <summary>
        /// In the test domain: the site collection at SiteUrl with the ProcessMap feature activated and a ProcessMap
        /// list holding the given (empty) maps; the request context then lies in that site. Returns the list.
        /// </summary>
        public static SPList CreateActivatedSite(params string[] maps)
        {
            SPSite site = SPFarm.Local.Services.GetValue<SPWebService>().WebApplications.First().Sites.Add(SiteUrl + "/", "Test");
            new ProcessMapFeatureEventReceiver().FeatureActivated(new SPFeatureReceiverProperties(new SPFeature(site)));
            SPWeb web = site.RootWeb;
            SPList list = web.Lists[web.Lists.Add("Maps", "", "Lists/Maps", SharePointUtil.ProcessMapFeatureId.ToString(), 10001, null, SPListTemplate.QuickLaunchOptions.Default)];
            foreach (string map in maps)
            {
                list.RootFolder.SubFolders.Add(map);
            }
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("default.aspx", "", TextWriter.Null));
            return list;
        }
    }
}
