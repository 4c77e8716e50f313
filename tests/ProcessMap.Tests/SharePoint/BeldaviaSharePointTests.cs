/*
 * Exercises the shared SharePoint helpers. These are a feature receiver base class that writes
 * web.config modifications, copies resources and registers event receivers, and list extensions
 * that find and remove items by name. Each test creates its own site collection under a GUID URL
 * with a Pages document library. The feature test activates twice to show nothing is duplicated.
 * It then deactivates and checks that the web.config entries, the stored modifications and the
 * event receiver are gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Beldavia.SharePoint;
using Beldavia.SharePoint.Events;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Xunit;

namespace ProcessMap.Tests.SharePoint
{
    public class BeldaviaSharePointTests
    {
        /// <summary>A site-scoped feature as the plug-in builds one: two web.config entries and an event receiver on a list.</summary>
        private class TestFeatureReceiver : BaseFeatureReceiver
        {
            /// <summary>
            /// The test expects the name given to the base class to select the resource file, so
            /// activation copies Test.sv-SE.resx into App_GlobalResources.
            /// </summary>
            public TestFeatureReceiver() : base("Test")
            {
            }

            /// <summary>
            /// One entry goes under configSections and one under configuration. Both are tied to
            /// site.ID, and after deactivation the test checks that no modification with an owner
            /// ending in that ID remains.
            /// </summary>
            protected override IList<SPWebConfigModification> GetWebModifications(SPSite site)
            {
                return new List<SPWebConfigModification>
                {
                    CreateWebModification(site.ID, "configuration/configSections", "sectionGroup[@name='test']", "<sectionGroup name=\"test\"/>"),
                    CreateWebModification(site.ID, "configuration", "test", "<test/>"),
                };
            }

            protected override void InnerFeatureActivated(SPFeatureReceiverProperties properties, SPSite site)
            {
                // Registers this class itself as the ItemUpdated handler named Watch. The test
                // later checks both the name and the class.
                SetEventReceiverDefinition(site.RootWeb.Lists["Pages"], "Watch", typeof(TestFeatureReceiver), SPEventReceiverType.ItemUpdated);
            }

            protected override void InnerFeatureDeactivated(SPFeatureReceiverProperties properties, SPSite site)
            {
                // Removal finds the receiver by its name alone.
                DeleteEventReceiverDefinition(site.RootWeb.Lists["Pages"], "Watch");
            }
        }

        private static SPSite NewSite()
        {
            // A GUID in the URL gives each call a new site collection on the first web
            // application.
            SPSite site = SPFarm.Local.Services.GetValue<SPWebService>().WebApplications.First().Sites.Add("http://127.0.0.1/sites/" + Guid.NewGuid().ToString("N"), "Test");
            // Both tests rely on a document library named Pages on the root web.
            site.RootWeb.Lists.Add("Pages", "", "Pages", null, (int)SPListTemplateType.DocumentLibrary, "101", SPListTemplate.QuickLaunchOptions.Off);
            return site;
        }

        [Fact]
        public void FeatureActivationWritesWebConfigCopiesResourcesAndDeactivationTakesThemOut()
        {
            SPSite site = NewSite();
            string appDir = site.WebApplication.IisSettings[SPUrlZone.Default].Path.FullName;
            string webConfig = Path.Combine(appDir, "web.config");
            string resource = Path.Combine(SPUtility.GetGenericSetupPath("Resources"), "Test.sv-SE.resx");
            string copied = Path.Combine(appDir, "App_GlobalResources", "Test.sv-SE.resx");
            // The file starts with an empty configSections element, so the sectionGroup entry has
            // a parent to attach to.
            File.WriteAllText(webConfig, "<configuration><configSections/></configuration>");
            File.WriteAllText(resource, "<root/>");
            Directory.CreateDirectory(Path.GetDirectoryName(copied));
            try
            {
                var receiver = new TestFeatureReceiver();
                // The properties wrap a feature on a second SPSite object for the same URL, while
                // the asserts read through the first one.
                var properties = new SPFeatureReceiverProperties(new SPFeature(new SPSite(site.Url)));
                receiver.FeatureActivated(properties);
                // Activating twice must still leave one copy of each web.config entry and one
                // event receiver, as the asserts below require.
                receiver.FeatureActivated(properties);

                var doc = new XmlDocument();
                doc.Load(webConfig);
                Assert.Equal(1, doc.SelectNodes("configuration/configSections/sectionGroup[@name='test']").Count);
                Assert.Equal(1, doc.SelectNodes("configuration/test").Count);
                Assert.True(File.Exists(copied));
                Assert.Equal(new[] { "Watch" }, site.RootWeb.Lists["Pages"].EventReceivers.Select(e => e.Name).ToArray());
                Assert.Equal(typeof(TestFeatureReceiver).FullName, site.RootWeb.Lists["Pages"].EventReceivers.First().Class);

                receiver.FeatureDeactivating(properties);

                doc.Load(webConfig);
                Assert.Null(doc.SelectSingleNode("configuration/test"));
                Assert.Null(doc.SelectSingleNode("configuration/configSections/sectionGroup"));
                Assert.Empty(site.WebApplication.WebConfigModifications.Where(m => m.Owner.EndsWith(site.ID.ToString())));
                Assert.Empty(site.RootWeb.Lists["Pages"].EventReceivers);
            }
            finally
            {
                // Removes the files this test wrote, whatever the asserts did, so a rerun starts
                // from the same state.
                File.Delete(webConfig);
                File.Delete(resource);
                File.Delete(copied);
            }
        }

        [Fact]
        public void ItemsAreFoundAndRemovedByNameIgnoringCase()
        {
            SPList list = NewSite().RootWeb.Lists["Pages"];
            // Two files go in the root folder, and a third with the same name as Links.webpart but
            // in lower case goes in the Old subfolder.
            list.RootFolder.Files.Add(list.RootFolder.Url + "/Viewer.webpart", Encoding.UTF8.GetBytes("v"), false);
            list.RootFolder.Files.Add(list.RootFolder.Url + "/Links.webpart", Encoding.UTF8.GetBytes("l"), false);
            SPFolder old = list.RootFolder.SubFolders.Add("Old");
            old.Files.Add(old.Url + "/links.webpart", Encoding.UTF8.GetBytes("o"), false);

            // Lookup ignores case, and a name with no item gives null rather than throwing.
            Assert.Equal("Viewer.webpart", list.GetItemByName("VIEWER.WEBPART").Name);
            Assert.Null(list.GetItemByName("Missing.webpart"));

            // Only the root folder's Links.webpart is removed. The lower-case file in Old stays,
            // as the final assert shows.
            list.Remove("LINKS.webpart");

            Assert.Equal(new[] { "Viewer.webpart", "links.webpart" }, list.Items.Cast<SPListItem>().Select(i => i.Name).ToArray());
        }
    }
}
