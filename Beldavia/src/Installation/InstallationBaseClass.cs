using System;
using System.Collections.Generic;
using Beldavia.DirectoryServices.IIs;
using Microsoft.Web.Administration;

namespace Beldavia.Installation
{
    /// <summary>
    /// The steps of an installation run, in the order the installer host calls them. The host does its own
    /// part of each "After..." step first (copying files, changing web.config, creating the database).
    /// </summary>
    public enum InstallationProcedureSteps
    {
        CopySharedFiles,
        AfterFilesCopied,
        AfterWebConfigurationModified,
        AfterDatabaseCreated
    }

    /// <summary>
    /// What an installer reports about a step: its title, whether it succeeded and an error message.
    /// </summary>
    public class InstallationStepEventArgs : EventArgs
    {
        public string Title { get; set; }

        public bool Success { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Base of the installer plug-ins that the installer host loads. The host sets the configuration and
    /// <see cref="InstallationHelper.PhysicalPath"/>, lets the installer filter the web servers offered and
    /// validate the selected one (a thrown exception rejects it), then calls
    /// <see cref="PerformInstallationStep"/> once per step and listens to the step events.
    /// </summary>
    public abstract class InstallationBaseClass
    {
        public event EventHandler<InstallationStepEventArgs> InstallationStepStarted;
        public event EventHandler<InstallationStepEventArgs> InstallationStepDone;
        public event EventHandler<InstallationStepEventArgs> ErrorOccuredInInstallation;

        /// <summary>
        /// The installation configuration the host loaded; a missing key reads as null.
        /// </summary>
        public IConfigurationList InstallationConfiguration { get; set; }

        public abstract void PerformInstallationStep(InstallationProcedureSteps step);

        /// <summary>IIS 6: throws if the selected folder cannot be installed to. Accepts any folder by default.</summary>
        public virtual void ValidateSelectedWebServer(IIsWebServer server, IIsWebFolder folder)
        {
        }

        /// <summary>IIS 7+: throws if the selected virtual directory cannot be installed to. Accepts any by default.</summary>
        public virtual void ValidateSelectedWebServer(Site site, VirtualDirectory virtualDirectory)
        {
        }

        /// <summary>IIS 6: the servers offered for selection. All by default.</summary>
        public virtual IIsWebServer[] FilterWebServers(IIsWebServer[] servers)
        {
            return servers;
        }

        /// <summary>IIS 7+: the sites offered for selection. All by default.</summary>
        public virtual List<Site> FilterWebServers(List<Site> servers)
        {
            return servers;
        }

        /// <summary>IIS 7+: the virtual directories offered for selection. All by default.</summary>
        public virtual List<VirtualDirectory> FilterWebVirtualDirs(List<VirtualDirectory> virtualDirectories)
        {
            return virtualDirectories;
        }

        /// <summary>IIS 6: the web folders offered for selection. All by default.</summary>
        public virtual IIsWebFolder[] FilterWebFolders(IIsWebFolder[] folders)
        {
            return folders;
        }

        protected virtual void OnInstallationStepStarted(InstallationStepEventArgs e)
        {
            if (InstallationStepStarted != null) InstallationStepStarted(this, e);
        }

        protected virtual void OnInstallationStepDone(InstallationStepEventArgs e)
        {
            if (InstallationStepDone != null) InstallationStepDone(this, e);
        }

        protected virtual void OnErrorOccuredInInstallation(InstallationStepEventArgs e)
        {
            if (ErrorOccuredInInstallation != null) ErrorOccuredInInstallation(this, e);
        }
    }
}
