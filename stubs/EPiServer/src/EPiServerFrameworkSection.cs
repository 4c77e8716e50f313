// Stand-in for EPiServer.Framework's configuration section (episerver.framework in web.config).
using System.Configuration;

namespace EPiServer.Framework.Configuration
{
    /// <summary>Stand-in: the episerver.framework section: appData and the virtual path providers.</summary>
    public class EPiServerFrameworkSection : ConfigurationSection
    {
        [ConfigurationProperty("appData")]
        public AppDataElement AppData
        {
            get { return (AppDataElement)base["appData"]; }
        }

        [ConfigurationProperty("virtualPathProviders")]
        public ProviderSettingsCollection VirtualPathProviders
        {
            get { return (ProviderSettingsCollection)base["virtualPathProviders"]; }
        }
    }

    /// <summary>Stand-in: the appData element, whose basePath is the site's data folder.</summary>
    public class AppDataElement : ConfigurationElement
    {
        [ConfigurationProperty("basePath")]
        public string BasePath
        {
            get { return (string)base["basePath"]; }
        }
    }
}
