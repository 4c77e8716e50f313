/*
 * Runs the installer host as an external process against three prepared sites, then checks its
 * console output, its exit codes and the files and web.config it leaves behind. InstallerHostRuns
 * is an xUnit class fixture, so the site-making script and the three host runs happen once, before
 * the tests in InstallerHostTests. Every test then reads the same dictionaries and folders. The
 * last test skips the processes and calls the installer's web-server filter directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Beldavia.DirectoryServices.IIs;
using Installation.Configuration;
using Xunit;

namespace ProcessMap.Tests.Installers
{
    /// <summary>
    /// Makes the sample sites beside the installer host and runs the host once on each of them.
    /// </summary>
    public class InstallerHostRuns
    {
        /// <summary>
        /// All paths are resolved from the folder of the host assembly, which is also the working
        /// directory of every process started.
        /// </summary>
        public readonly string Folder = Path.GetDirectoryName(typeof(InstallerHost.Program).Assembly.Location);
        /// <summary>
        /// Keyed by site folder name. Filled once in the constructor and only read by the tests
        /// afterwards.
        /// </summary>
        public readonly Dictionary<string, string> Output = new Dictionary<string, string>();
        public readonly Dictionary<string, int> ExitCode = new Dictionary<string, int>();

        public InstallerHostRuns()
        {
            // make-sites.sh must finish before any host run because it creates the sites the runs
            // work on. Run waits only for bash.
            Run("bash", "make-sites.sh");
            foreach (string site in new[] { "Site4", "Site52", "Site75" })
            {
                Process process = Run("mono", "InstallerHost.exe installation.xml " + site);
                // Standard output is read to the end before WaitForExit, because waiting first
                // could block once the host fills the redirected pipe.
                Output[site] = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // ExitCode is only available after the process has exited, which is why the wait
                // comes first.
                ExitCode[site] = process.ExitCode;
            }
        }

        public string Site(string site, string path)
        {
            // Empty site and path arguments drop out of Path.Combine and yield the sites folder
            // itself, which the IIS test uses as a parent folder.
            return Path.Combine(Folder, "sites", site, path);
        }

        private Process Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // MONO_IOMAP=all makes Mono ignore case and accept backslashes in file paths, which
            // the host and script paths may need on a case-sensitive file system.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process process = Process.Start(start);
            // Only the bash script is awaited here. Host processes are returned still running so
            // the caller can drain their output before waiting.
            if (program == "bash")
                process.WaitForExit();
            return process;
        }
    }

    public class InstallerHostTests : IClassFixture<InstallerHostRuns>
    {
        private readonly InstallerHostRuns _runs;

        public InstallerHostTests(InstallerHostRuns runs)
        {
            _runs = runs;
        }

        [Fact]
        public void SiteOutsideTheVersionRangeIsRefusedAndOneInsideAccepted()
        {
            // Site4 is below the minimum version, so the host is expected to exit with 1 and print
            // the refusal. The Site52 run lists both newer sites as candidates.
            Assert.Equal(1, _runs.ExitCode["Site4"]);
            Assert.Contains("Refused by EPiServer.Installation.Installation: This installation is restricted to EPiServer version 5.0.0.0 or greater.", _runs.Output["Site4"]);
            Assert.Contains("EPiServer.Installation.Installation offers the sites: Site52, Site75", _runs.Output["Site52"]);
            Assert.Equal(0, _runs.ExitCode["Site52"]);
        }

        [Fact]
        public void WebConfigGetsTheRedirectsToTheInstalledVersionMerged()
        {
            string config = File.ReadAllText(_runs.Site("Site52", "web.config"));
            // The old 4.x range must be merged into a redirect to the installed version.
            Assert.Contains("<bindingRedirect oldVersion=\"4.0.0.0-4.65535.65535.65535\" newVersion=\"5.2.375.236\" />", config);
            Assert.Contains("name=\"EPiServer.Scheduler\"", config);
            // Splitting on the name attribute gives exactly two parts only when it occurs once, so
            // the merge must not duplicate the EPiServer entry.
            Assert.Equal(2, config.Split(new[] { "name=\"EPiServer\"" }, StringSplitOptions.None).Length);
            // A helper marker used while merging must not remain in the written file.
            Assert.DoesNotContain("_uniqueElementInParent", config);
            Assert.Contains("newVersion=\"1.2.10.0\"", config);
        }

        [Fact]
        public void FilesLandInTheAdminEditThemeAndModuleFolders()
        {
            Assert.True(File.Exists(_runs.Site("Site52", "UI/Admin/ProcessMap/admin.txt")));
            Assert.True(File.Exists(_runs.Site("Site52", "UI/Edit/ProcessMap/edit.txt")));
            Assert.True(File.Exists(_runs.Site("Site52", "App_Themes/Blue/ProcessMap/processmap.css")));
            // The 7.5 site uses different target folders for admin files and themes than the 5.2
            // site, as these paths show.
            Assert.True(File.Exists(_runs.Site("Site75", "EPiServer/CMS/ProcessMap/admin.txt")));
            Assert.True(File.Exists(_runs.Site("Site75", "App_Themes/Default/ProcessMap/processmap.css")));
            Assert.True(File.Exists(_runs.Site("Site75", "App_Data/Modules/ProcessMap/module.txt")));
            Assert.Contains("done: Copy files for epi (success)", _runs.Output["Site52"]);
        }

        [Fact]
        public void ProtectedModulesAreCopiedFor75AndAnOlderSiteIsLeftAlone()
        {
            Assert.True(File.Exists(_runs.Site("Site75", "App_Data/Modules/_Protected/ProcessMap/module.config")));
            Assert.Contains("done: Copy files for epi7.5 (success)", _runs.Output["Site75"]);
            Assert.DoesNotContain("epi7.5", _runs.Output["Site52"]);
            // The 7.5-only copy step must not run for Site52, and no App_Data folder may be
            // created there.
            Assert.False(Directory.Exists(_runs.Site("Site52", "App_Data")));
        }

        [Fact]
        public void DatabaseStepStopsWhereNoSqlServerAnswers()
        {
            Assert.Contains("started: Add data to EPiServer database", _runs.Output["Site75"]);
            // No SQL Server answers in the test environment, so the database step is expected to
            // log an error and report failure while the run still reaches its done line.
            Assert.Contains("error: Error : Failed to run EPiDB Installation scripts.", _runs.Output["Site75"]);
            Assert.Contains("done: Add data to EPiServer database (failed)", _runs.Output["Site75"]);
        }

        [Fact]
        public void IIs6ServerIsKeptForACompatibleDirectWebFolderButNotForADeeperOne()
        {
            global::EPiServer.Installation.Installation installer = new global::EPiServer.Installation.Installation();
            InstallationConfiguration configuration = new InstallationConfiguration();
            // Only the minimum version is configured, and that is all FilterWebServers needs here.
            configuration.Values.Add(new Beldavia.Installation.ApplicationConfigurationValue { Key = "EPiServerMinVersion", Value = "5.0.0.0" });
            installer.InstallationConfiguration = configuration;
            IIsWebFolder site52 = new IIsWebFolder(_runs.Site("Site52", ""));
            // direct has the sites folder as its root, with Site52 directly below. deeper puts the
            // host folder above the sites folder, one level further from Site52. Only direct is
            // expected to pass the filter.
            IIsWebServer direct = new IIsWebServer(new IIsWebFolder(_runs.Site("", ""), site52));
            IIsWebServer deeper = new IIsWebServer(new IIsWebFolder(_runs.Folder, new IIsWebFolder(_runs.Site("", ""), site52)));

            Assert.Equal(new[] { direct }, installer.FilterWebServers(new[] { direct, deeper }));
        }
    }
}
