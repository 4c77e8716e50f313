// Stand-in for SharePoint: the farm, its services and the web application that hosts the site collections.
namespace Microsoft.SharePoint.Administration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Web;

    [Serializable]
    public sealed class SPFarm
    {
        private readonly SPWebService webService;

        internal SPFarm()
        {
            this.webService = new SPWebService(this);
        }

        /// <summary>The one farm of this machine, read from the store.</summary>
        public static SPFarm Local
        {
            get { return SPStore.Farm; }
        }

        public SPServiceCollection Services
        {
            get { return new SPServiceCollection(this); }
        }

        /// <summary>The stand-in is a 12.x farm: its handlers and modules are registered under system.web, which Mono reads.</summary>
        public Version BuildVersion
        {
            get { return new Version(12, 0, 0, 0); }
        }

        internal SPWebService WebService
        {
            get { return this.webService; }
        }
    }

    [Serializable]
    public class SPService
    {
    }

    public sealed class SPServiceCollection
    {
        private readonly SPFarm farm;

        internal SPServiceCollection(SPFarm farm)
        {
            this.farm = farm;
        }

        public T GetValue<T>() where T : SPService
        {
            return this.farm.WebService as T;
        }
    }

    public sealed class SPWebServiceCollection : IEnumerable<SPWebService>
    {
        private readonly SPFarm farm;

        public SPWebServiceCollection(SPFarm farm)
        {
            this.farm = farm;
        }

        public IEnumerator<SPWebService> GetEnumerator()
        {
            yield return this.farm.WebService;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    [Serializable]
    public sealed class SPWebService : SPService
    {
        private readonly SPWebApplicationCollection webApplications = new SPWebApplicationCollection();

        /// <summary>
        /// The farm starts with one web application, named by appSettings "SharePoint.WebApplicationName" and served
        /// from the folder "SharePoint.WebApplicationPath" (default: the running ASP.NET application's folder).
        /// </summary>
        internal SPWebService(SPFarm farm)
        {
            string name = SPStore.WebApplicationName ?? "SharePoint";
            string path = SPStore.WebApplicationPath;
            path = string.IsNullOrEmpty(path)
                ? (HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory)
                : Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
            this.webApplications.Items.Add(new SPWebApplication(farm, name, path));
        }

        public SPWebApplicationCollection WebApplications
        {
            get { return this.webApplications; }
        }

        /// <summary>Writes every web application's modifications into the web.config of each of its zones.</summary>
        public void ApplyWebConfigModifications()
        {
            foreach (SPWebApplication webApp in this.webApplications)
            {
                webApp.ApplyWebConfigModifications();
            }
            SPStore.Save();
        }

        /// <summary>The stand-in farm is this one server and serves its content from the folders it was set up in: nothing to copy.</summary>
        public void ApplyApplicationContentToLocalServer()
        {
        }
    }

    [Serializable]
    public sealed class SPWebApplicationCollection : IEnumerable<SPWebApplication>
    {
        internal readonly List<SPWebApplication> Items = new List<SPWebApplication>();

        public IEnumerator<SPWebApplication> GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public enum SPUrlZone
    {
        Default = 0,
        Intranet = 1,
        Internet = 2,
        Custom = 3,
        Extranet = 4
    }

    [Serializable]
    public sealed class SPIisSettings
    {
        private readonly string path;

        internal SPIisSettings(string path)
        {
            this.path = path;
        }

        /// <summary>The folder the zone's web site is served from (its web.config and App_GlobalResources).</summary>
        public DirectoryInfo Path
        {
            get { return new DirectoryInfo(this.path); }
        }
    }
}
