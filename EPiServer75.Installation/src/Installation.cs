/*
 * Copies the installer's bundled protected-module files into an EPiServer site during the
 * shared-file copy step. The step runs only if the bundled folder exists next to the installer
 * executable and the site reports version 7.5 or later. The destination folder comes from the
 * site's web.config: GetProtectedModulesPhysicalPath reads the ProtectedAddons provider's
 * physicalPath and resolves it to an absolute directory. Started and done events bracket the copy.
 */
using System;
using System.IO;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using Beldavia.Core;
using Beldavia.IO;
using Beldavia.Installation;
using EPiServer.Installation.Data;
using EPiServer.Framework.Configuration;
using System.Web.Configuration;

namespace EPiServer75.Installation
{
    public class Installation : InstallationBaseClass
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Installation));
        #region public old-fashioned overrides

        /// <summary>
        /// Called for each InstallationProcedureStep. On the step "Copy shared files" the files in the "Files\EPiProtectedModules"
        /// subfolder are copied into the protected modules folder of the website, provided the site runs EPiServer 7.5 or later.
        /// </summary>
        public override void PerformInstallationStep(InstallationProcedureSteps step)
        {
            Log.Debug("Performing installation step: " + step);
            if (step != InstallationProcedureSteps.CopySharedFiles)
            {
                return;
            }

            var searchPath = Application.StartupPath + "\\Files\\EPiProtectedModules";

            // A missing source folder only logs a warning and returns before any step event is
            // raised, so the installer sees no step at all.
            if (!Directory.Exists(searchPath))
            {
                Log.Warn("No EPiProtectedModules folder was found in the installation program. Skipping step.");
                return;
            }

            var epiUtil = new EPiUtil(InstallationHelper.PhysicalPath);
            // The version string must parse as a Version. For example, "7.19" passes the check
            // (major 7, minor 19), "7.4" is skipped, and "8.0" passes on its major number.
            var searchVersion = new Version(epiUtil.EPiVersion);
            if (searchVersion.Major < 7 || (searchVersion.Major == 7 && searchVersion.Minor < 5))
            {
                Log.Warn("This was not installed on an EPiServer 7.5 or later. Skipping step.");
                return;
            }

            var args = new InstallationStepEventArgs
            {
                Title = "Copy files for epi7.5",
                Success = false
            };
            // The started event is raised before the destination checks. If either exception below
            // is thrown, OnInstallationStepDone is never reached for this step.
            OnInstallationStepStarted(args);
            var sourceProtectedModulesPath = new DirectoryInfo(Path.Combine(Application.StartupPath, "Files\\EPiProtectedModules"));
            var destinationProtectedModulesPath = GetProtectedModulesPhysicalPath(Path.Combine(InstallationHelper.PhysicalPath, "web.config"));
            if (string.IsNullOrEmpty(destinationProtectedModulesPath))
            {
                throw new ApplicationException(string.Format("No protected modules physical path was found."));
            }
            if (!Directory.Exists(destinationProtectedModulesPath))
            {
                throw new ApplicationException(string.Format("Cannot find the supplied protected Modules Physical Path '{0}'", destinationProtectedModulesPath));
            }
            var protectedModulesPath = new DirectoryInfo(destinationProtectedModulesPath);
            IOUtil.CopyDirectory(sourceProtectedModulesPath, protectedModulesPath, true, true);
            args.Success = true;
            OnInstallationStepDone(args);
        }
        #endregion
        internal string GetProtectedModulesPhysicalPath(string configPath)
        {
            // A relative configPath is resolved against the process's current directory.
            string configSource = Path.GetFullPath(configPath);

            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            // Opening web.config as a mapped configuration file lets it be read from a desktop
            // process without a running web server (Mono's mapped web configuration ignores the file).
            map.ExeConfigFilename = configSource;

            System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            // The cast yields null when the section is missing or is not an
            // EPiServerFrameworkSection, and both cases end in the exception below.
            EPiServerFrameworkSection framework = config.GetSection("episerver.framework") as EPiServerFrameworkSection;
            if (framework == null)
            {
                throw new ApplicationException("EPiServer.Framework configuration could not be found!");
            }

            string physicalPath = framework.VirtualPathProviders["ProtectedAddons"].Parameters["physicalPath"];

            // The placeholder match ignores case. For example, "[AppDataPath]\Modules" with a
            // BasePath of "C:\Data" becomes "C:\Data\Modules".
            physicalPath = Regex.Replace(physicalPath, @"\[appdatapath\]", framework.AppData.BasePath, RegexOptions.IgnoreCase);
            if (!Path.IsPathRooted(physicalPath))
            {
                // A relative path is based on the folder holding web.config, not on the current
                // directory. For example, "modules\_protected" with configPath
                // "C:\Site\web.config" gives "C:\Site\modules\_protected".
                string baseDirectory = Path.GetDirectoryName(configPath);
                if (string.IsNullOrEmpty(baseDirectory))
                {
                    throw new ApplicationException("DirectoryName could not be found for configPath '" + configPath + "'");
                }
                physicalPath = Path.GetFullPath(Path.Combine(baseDirectory, physicalPath));
            }

            return physicalPath;
        }
    }
}
