using System.IO;

namespace Beldavia.Installation
{
    /// <summary>
    /// The web site the installation goes to, as chosen by the installer host.
    /// </summary>
    public static class InstallationHelper
    {
        private static string _physicalPath;
        private static WebConfigurationUtil _webConfigurationUtil;

        /// <summary>
        /// The physical folder of the selected web site. Setting it points
        /// <see cref="WebConfigurationUtil"/> at that folder's web.config.
        /// </summary>
        public static string PhysicalPath
        {
            get { return _physicalPath; }
            set
            {
                _physicalPath = value;
                _webConfigurationUtil = new WebConfigurationUtil(Path.Combine(value, "web.config"));
            }
        }

        /// <summary>Reads and changes the selected site's web.config.</summary>
        public static WebConfigurationUtil WebConfigurationUtil
        {
            get { return _webConfigurationUtil; }
        }
    }
}
