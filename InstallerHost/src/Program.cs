/*
 * A console harness whose exit code tells how far a run got: 2 for a wrong argument count, a
 * missing configuration or an unknown site name, 1 when an installer's validation throws, and 0
 * once all steps have been tried, even if some failed. Installers share the chosen folder through
 * the static InstallationHelper.PhysicalPath, which is set before validation. They report progress
 * only through the three events wired when each one is created. A Windows Forms timer answers the
 * folder dialogs that steps open, so a run needs no user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Beldavia.Installation;
using Installation.Configuration;
using log4net;
using log4net.Config;
using Microsoft.Web.Administration;

namespace InstallerHost
{
    /// <summary>
    /// Does the installer wizard's part for the installer plug-ins: loads an installation configuration,
    /// creates its installer classes, shows which IIS sites each accepts, hands them the chosen site,
    /// validates it and calls every installation step in order, printing what each step reports.
    /// Folder dialogs the steps open are answered with the path they suggest, as a user pressing OK would.
    /// Usage: InstallerHost.exe configuration.xml siteName
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            BasicConfigurator.Configure();
            // Only warnings and errors from log4net reach the console, so the step lines stay
            // readable.
            LogManager.GetRepository().Threshold = log4net.Core.Level.Warn;
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: InstallerHost.exe configuration.xml siteName");
                return 2;
            }
            InstallationConfiguration configuration = InstallationConfiguration.LoadConfiguration(args[0]);
            if (configuration == null)
            {
                Console.WriteLine("No installation configuration at " + args[0]);
                return 2;
            }
            List<InstallationBaseClass> installers = new List<InstallationBaseClass>();
            foreach (string className in configuration.InstallerClasses)
            {
                // Type.GetType with throwOnError true throws for a name it can't resolve, and the
                // cast throws for a class that is not an InstallationBaseClass; neither is caught
                // here. Each class needs a public parameterless constructor.
                InstallationBaseClass installer = (InstallationBaseClass)Activator.CreateInstance(Type.GetType(className, true));
                installer.InstallationConfiguration = configuration;
                installer.InstallationStepStarted += (s, e) => Console.WriteLine("  started: " + e.Title);
                installer.InstallationStepDone += (s, e) => Console.WriteLine("  done: " + e.Title + (e.Success ? " (success)" : " (failed)"));
                installer.ErrorOccuredInInstallation += (s, e) => Console.WriteLine("  error: " + e.Message);
                installers.Add(installer);
            }

            List<Site> sites = new ServerManager().Sites;
            Site site = sites.Find(s => s.Name == args[1]);
            foreach (InstallationBaseClass installer in installers)
            {
                // Each installer gets its own copy of the list, so the shared list stays as read
                // from IIS. This runs before the name check, so a wrong name still shows which
                // sites are offered.
                Console.WriteLine(installer.GetType().FullName + " offers the sites: "
                    + string.Join(", ", installer.FilterWebServers(new List<Site>(sites)).ConvertAll(s => s.Name)));
            }
            if (site == null)
            {
                Console.WriteLine("No site named " + args[1]);
                return 2;
            }
            // The first virtual directory of the site's first application is taken as the site's
            // folder.
            VirtualDirectory folder = site.Applications[0].VirtualDirectories[0];
            // This is set before validation because installers read it statically; DataFactory,
            // for one, puts it in its error message.
            InstallationHelper.PhysicalPath = folder.PhysicalPath;
            Console.WriteLine("Selected site " + site.Name + " at " + folder.PhysicalPath);
            foreach (InstallationBaseClass installer in installers)
            {
                try
                {
                    installer.ValidateSelectedWebServer(site, folder);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Refused by " + installer.GetType().FullName + ": " + ex.Message);
                    // One refusal ends the run before any step is performed.
                    return 1;
                }
            }

            // This timer ticks through the thread's message loop, and a modal ShowDialog runs that
            // loop, so ticks arrive while a step waits on a dialog.
            Timer confirm = new Timer { Interval = 200 };
            confirm.Tick += (s, e) => ConfirmDialogs();
            confirm.Start();
            // Steps run in the order of the enum's values. Within a step, installers run in
            // configuration order, so every installer finishes a step before any starts the next.
            // A step that throws is printed, and the run goes on.
            foreach (InstallationProcedureSteps step in Enum.GetValues(typeof(InstallationProcedureSteps)))
            {
                Console.WriteLine("Step " + step);
                foreach (InstallationBaseClass installer in installers)
                {
                    try
                    {
                        installer.PerformInstallationStep(step);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("  failed in " + installer.GetType().FullName + ": " + ex.Message);
                    }
                }
            }
            confirm.Stop();
            return 0;
        }

        /// <summary>Presses OK on each open dialog, printing its title and the folder it shows.</summary>
        private static void ConfirmDialogs()
        {
            // The snapshot keeps forms that close during the walk from changing the collection
            // being walked.
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal)
                    continue;
                // SelectedPath is read by reflection, as VerifyFolderLocationDialogControl
                // declares it.
                Console.WriteLine("  confirmed: " + form.Text + ": " + form.GetType().GetProperty("SelectedPath").GetValue(form, null));
                // Setting DialogResult on a modal form ends its ShowDialog with OK, so the step
                // carries on with the path shown.
                form.DialogResult = DialogResult.OK;
            }
        }
    }
}
