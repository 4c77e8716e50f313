/*
 * Base SharePoint feature receiver that derived features build with a feature name and extend
 * through the Inner hooks and GetWebModifications. On activation it registers event-log logging
 * under the feature name and resolves the owning site collection. It then adds the derived class's
 * web.config modifications under a per-site owner, copies matching resource files into every IIS
 * zone's App_GlobalResources folder, and calls the activation hook. Deactivation removes those
 * modifications before its hook runs. Each lifecycle override logs success, or logs the failure
 * and rethrows it, and static helpers add, find and delete list event receivers by name.
 */
namespace Beldavia.SharePoint.Events
{
    using System;
    using System.Collections.Generic;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.Security;
    using Microsoft.SharePoint.Utilities;

    [CLSCompliant(false)]
    public class BaseFeatureReceiver : SPFeatureReceiver
    {
        private readonly string _featureName;

        protected string FeatureName
        {
            get
            {
                return _featureName;
            }
        }

        /// <summary>
        /// File search pattern for Directory.GetFiles: with FeatureName "Foo" it is "Foo.*resx",
        /// which matches names such as Foo.resx and Foo.en-US.resx.
        /// </summary>
        protected string ResourceName
        {
            get
            {
                return FeatureName + ".*resx";
            }
        }

        /// <summary>
        /// Prefix for web.config modification owners; UpdateWebConfig appends the site ID so each
        /// site collection's entries can be found and removed on their own.
        /// </summary>
        protected string WebConfigurationModificationOwnerName
        {
            get
            {
                return "Feature" + FeatureName;
            }
        }

        protected BaseFeatureReceiver(string featureName)
        {
            _featureName = featureName;
        }

        /// <summary>
        /// Returning null or an empty list makes activation skip web.config changes entirely; any
        /// returned item has its Owner overwritten with the per-site owner before it is added.
        /// </summary>
        protected virtual IList<SPWebConfigModification> GetWebModifications(SPSite site)
        {
            return null;
        }

        [CLSCompliant(false)]
        protected virtual void InnerFeatureActivated(SPFeatureReceiverProperties properties, SPSite site)
        {            
        }

        [CLSCompliant(false)]
        protected virtual void InnerFeatureDeactivated(SPFeatureReceiverProperties properties, SPSite site)
        {            
        }

        [CLSCompliant(false)]
        protected virtual void InnerFeatureInstalled(SPFeatureReceiverProperties properties)
        {            
        }

        [CLSCompliant(false)]
        protected virtual void InnerFeatureUninstalled(SPFeatureReceiverProperties properties)
        {
        }

        [CLSCompliant(false)]
        [SharePointPermission(System.Security.Permissions.SecurityAction.LinkDemand, ObjectModel = true)]
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Placeholder so the error message still names something when the failure happens
            // before the site URL is known.
            string site = "<unknown>";
            try
            {
                // Registered first so that later failures, including the argument checks below,
                // reach the event log.
                LogUtil.LogToEventLog(FeatureName, LogLevel.All);

                if (properties == null)
                {
                    throw new ArgumentNullException("properties");
                }

                if (properties.Feature == null)
                {
                    throw new ArgumentException("properties has no Feature set");
                }

                // The direct cast throws InvalidCastException if the parent is not an SPSite; the
                // null check below handles a null parent.
                SPSite currentSite = (SPSite)properties.Feature.Parent;
                if (currentSite == null)
                {
                    throw new ArgumentException("properties.Features.Parent is no SPSite or is null");
                }

                site = currentSite.Url;

                // Web.config changes and resource files are in place before the derived hook runs,
                // so the hook can rely on them.
                UpdateWebConfig(currentSite, false); 
                CopyResourceFiles(currentSite.WebApplication);
                InnerFeatureActivated(properties, currentSite);

                LogUtil.Log(FeatureName + "Feature activated on site " + site);
            }
            catch (Exception ex)
            {
                LogUtil.Log("Error activating " + FeatureName + "Feature on site " + site, ex);
                // A bare throw keeps the original stack trace, and SharePoint still sees the
                // activation fail.
                throw;
            }
        }

        [CLSCompliant(false)]
        [SharePointPermission(System.Security.Permissions.SecurityAction.LinkDemand, ObjectModel = true)]
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
            string site = "<unknown>";
            try
            {
                LogUtil.LogToEventLog(FeatureName, LogLevel.All);

                if (properties == null)
                {
                    throw new ArgumentNullException("properties");
                }

                if (properties.Feature == null)
                {
                    throw new ArgumentException("properties has no Feature set");
                }

                SPSite currentSite = (SPSite)properties.Feature.Parent;
                if (currentSite == null)
                {
                    throw new ArgumentException("properties.Features.Parent is no SPSite or is null");
                }

                site = currentSite.Url;

                // Only the web.config entries are undone here; resource files copied on activation
                // stay in App_GlobalResources.
                UpdateWebConfig(currentSite, true);
                InnerFeatureDeactivated(properties, currentSite);

                LogUtil.Log(FeatureName + "Feature deactivated on site " + site);
            }
            catch (Exception ex)
            {
                LogUtil.Log("Error deactivating " + FeatureName + "Feature on site " + site, ex);
                throw;
            }
        }

        [CLSCompliant(false)]
        [SharePointPermission(System.Security.Permissions.SecurityAction.LinkDemand, ObjectModel = true)]
        public override void FeatureInstalled(SPFeatureReceiverProperties properties)
        {
            try
            {
                LogUtil.LogToEventLog(FeatureName, LogLevel.All);
                // Unlike activation, properties is not checked here, and the derived hook receives
                // it as passed.
                InnerFeatureInstalled(properties);                
                LogUtil.Log(FeatureName + "Feature installed");
            }
            catch (Exception ex)
            {
                LogUtil.Log("Error installing " + FeatureName + "Feature", ex);
                throw;
            }
        }

        [CLSCompliant(false)]
        [SharePointPermission(System.Security.Permissions.SecurityAction.LinkDemand, ObjectModel = true)]
        public override void FeatureUninstalling(SPFeatureReceiverProperties properties)
        {
            try
            {
                LogUtil.LogToEventLog(FeatureName, LogLevel.All);
                InnerFeatureUninstalled(properties);                
                LogUtil.Log(FeatureName + "Feature uninstalled"); 
            }
            catch (Exception ex)
            {
                LogUtil.Log("Error uninstalling " + FeatureName + "Feature", ex);
                throw;
            }
        }

        [CLSCompliant(false)]
        protected SPWebConfigModification CreateWebModification(Guid parentId, string xpath, string name, string value)
        {
            // EnsureChildNode adds the node given in Value under the Path XPath if it is not
            // already there. The Owner set here is replaced by UpdateWebConfig when the
            // modification is returned from GetWebModifications.
            return new SPWebConfigModification
                       {
                           Name = name,
                           Path = xpath,
                           Type = SPWebConfigModification.SPWebConfigModificationType.EnsureChildNode,
                           Value = value,
                           Owner = WebConfigurationModificationOwnerName + parentId
                       };
        }

        private void UpdateWebConfig(SPSite site, bool removeModification)
        {
            IList<SPWebConfigModification> modifications;
            SPWebApplication webApp = site.WebApplication;
            string owner = WebConfigurationModificationOwnerName + site.ID;

            // Removal gathers the matches into a separate list first, since removing from
            // WebConfigModifications while enumerating it would invalidate the enumerator. Both
            // the bare prefix and the prefix plus this site's ID count as matches.
            if (removeModification)
            {
                modifications = new List<SPWebConfigModification>();
                foreach (SPWebConfigModification modification in webApp.WebConfigModifications)
                {
                    if (modification.Owner == WebConfigurationModificationOwnerName || modification.Owner == owner)
                    {
                        modifications.Add(modification);
                    }
                }
            }
            else
            {
                modifications = GetWebModifications(site);
            }

            if (modifications == null || modifications.Count == 0)
            {
                return;
            }

            foreach (SPWebConfigModification modification in modifications)
            {
                if (removeModification)
                {
                    webApp.WebConfigModifications.Remove(modification);
                }
                else
                {
                    // Tagging each entry with the prefix plus the site ID lets deactivation on
                    // this site find exactly these entries.
                    modification.Owner = owner;
                    webApp.WebConfigModifications.Add(modification);
                }
            }

            // Update persists the changed collection, and ApplyWebConfigModifications then writes
            // the changes into the web.config files across the farm.
            webApp.Update();
            webApp.Farm.Services.GetValue<SPWebService>().ApplyWebConfigModifications();
        }

        private void CopyResourceFiles(SPWebApplication webApp)
        {
            if (string.IsNullOrEmpty(ResourceName))
            {
                return;
            }

            // Searches the SharePoint setup Resources folder; when nothing matches, there is
            // nothing to copy.
            string[] files = System.IO.Directory.GetFiles(SPUtility.GetGenericSetupPath("Resources"), ResourceName);
            if (files == null || files.Length <= 0)
            {
                return;
            }

            // Each zone of the web application has its own IIS directory, so every file goes to
            // every zone, and existing files are overwritten.
            foreach (SPUrlZone urlZone in webApp.IisSettings.Keys)
            {
                SPIisSettings iisSettings = webApp.IisSettings[urlZone];

                string destinationDir = System.IO.Path.Combine(iisSettings.Path.ToString(), "App_GlobalResources");
                foreach (string file in files)
                {
                    string destinationFile = System.IO.Path.GetFileName(file);
                    System.IO.File.Copy(file, System.IO.Path.Combine(destinationDir, destinationFile), true);
                }
            }
        }

        [CLSCompliant(false)]
        protected static void SetEventReceiverDefinition(SPList list, string name, Type type, SPEventReceiverType receiverType)
        {
            // Reuses a receiver with the same name, so repeated calls update it rather than add a
            // duplicate; GetEventReceiverDefinition throws on a null list before anything is
            // added.
            SPEventReceiverDefinition spErDef = GetEventReceiverDefinition(list, name) ?? list.EventReceivers.Add();

            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            spErDef.Name = name;
            spErDef.Type = receiverType;
            spErDef.SequenceNumber = 100;
            spErDef.Assembly = type.Assembly.FullName;
            spErDef.Class = type.FullName;
            spErDef.Update();
        }

        [CLSCompliant(false)]
        protected static void DeleteEventReceiverDefinition(SPList list, string name)
        {
            SPEventReceiverDefinition spErDef = GetEventReceiverDefinition(list, name);
            if (spErDef != null)
            {
                spErDef.Delete();
            }
        }

        [CLSCompliant(false)]
        protected static SPEventReceiverDefinition GetEventReceiverDefinition(SPList list, string name)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // The name comparison is ordinal and case-sensitive; the first match wins, and null
            // means no receiver has that name.
            foreach (SPEventReceiverDefinition erdef in list.EventReceivers)
            {
                if (string.Equals(erdef.Name, name))
                {
                    return erdef;
                }
            }

            return null;
        }
    }
}
