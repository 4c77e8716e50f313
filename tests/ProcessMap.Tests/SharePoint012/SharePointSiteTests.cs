/*
 * Runs the SharePoint plug-in's own code inside a separate application domain set up by
 * SiteDomain, and checks activation and the link-rewriting job. Each test hands a static method to
 * SiteDomain.Run, which runs it in the other domain. The method works through
 * ServerDataFactory.Instance.DataService and leaves a string array in the domain's result data,
 * which the test then asserts on.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Xml;
using MindFusion.Diagramming;
using ProcessMap.Server;
using ProcessMap.SharePoint.Core;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.SharePoint012
{
    /// <summary>The plug-in's own jobs in-process, on the SharePoint stand-in: activation, link rewriting.</summary>
    public class SharePointSiteTests
    {
        private const string Main = SiteDomain.SiteUrl + "/Lists/Maps/Main";
        private const string Sub = SiteDomain.SiteUrl + "/Lists/Maps/Sub";

        [Fact]
        public void ActivationFillsTheSymbolLibraryAndFindsTheSiteWebConfigComplete()
        {
            // The result holds the template count, whether a Word icon exists, and web.config
            // before and after activation. Equal files mean activation left the site's
            // configuration as it was.
            var result = (string[])SiteDomain.Run(Activate);
            Assert.Equal("4", result[0]);
            Assert.Equal("True", result[1]);
            Assert.Equal(result[2], result[3]);
        }

        private static void Activate()
        {
            // HttpRuntime.AppDomainAppPath is the site root of the domain that SiteDomain set up,
            // so this reads that site's own web.config.
            string webConfig = Path.Combine(HttpRuntime.AppDomainAppPath, "web.config");
            string before = File.ReadAllText(webConfig);
            SiteDomain.CreateActivatedSite();
            IServerDataService service = ServerDataFactory.Instance.DataService;
            AppDomain.CurrentDomain.SetData("result", new[]
            {
                service.GetAllTemplates().Count.ToString(),
                (service.GetDocumentTypeImageData(DocumentTypes.Word) != null).ToString(),
                before,
                File.ReadAllText(webConfig)
            });
        }

        [Fact]
        public void RewritingTurnsMapLinksIntoShortLinksThatLeadToTheLinkedMap()
        {
            var result = (string[])SiteDomain.Run(Rewrite);
            // The short link is the site URL, then /ProcessMap/, then a 36-character hyphenated
            // GUID, then the link handler's name.
            Assert.Matches("^" + SiteDomain.SiteUrl + "/ProcessMap/[0-9a-f-]{36}/ProcessMapLink.axd$", result[0]);
            Assert.Equal(Sub, result[1]);
        }

        private static void Rewrite()
        {
            SiteDomain.CreateActivatedSite("Main", "Sub");
            IServerDataService service = ServerDataFactory.Instance.DataService;
            // Sub is saved first without a link, so Main's link points to a map that already
            // exists when the rewrite runs.
            service.SaveProcessMap(Sub, MapXml(null));
            service.SaveProcessMap(Main, MapXml(Sub));
            Assembly plugin = typeof(DataService).Assembly;
            // RewriteUrls is reached by reflection as a non-public static method without
            // parameters. Renaming it or changing its signature breaks this test.
            plugin.GetType("ProcessMap.SharePoint.LinkRewriteUtil").GetMethod("RewriteUrls", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            var doc = new XmlDocument();
            doc.LoadXml(service.LoadProcessMap(Main));
            // For this one-symbol map, the path picks the first node's first link, which is the
            // link to Sub.
            string shortUrl = doc.SelectSingleNode("/Diagram/Nodes/Node/Tag/ProcessItem/Links/ProcessItemLink/Url").InnerText;
            MethodInfo resolve = plugin.GetType("ProcessMap.SharePoint.Core.ProcessMapLinkHandler").GetMethod("GetActualUrl");
            // GetActualUrl gets only the absolute path of the short URL and must resolve it back
            // to Sub's full URL.
            AppDomain.CurrentDomain.SetData("result", new[] { shortUrl, (string)resolve.Invoke(null, new object[] { new Uri(shortUrl).AbsolutePath }) });
        }

        /// <summary>A map of one symbol; with a linked map's URL, the symbol links to it.</summary>
        private static string MapXml(string linkedMap)
        {
            using (var diagram = new Diagram())
            {
                var map = new ProcessMapEditor.Data.V3.ProcessMap(diagram);
                var item = new ProcessItem();
                // With a null map URL, the symbol gets no links, which is how Sub is saved.
                if (linkedMap != null)
                {
                    item.Links.Add(new ProcessItemLink { Url = linkedMap, Text = "Sub", Type = DocumentTypes.ProcessMap });
                }
                diagram.Factory.CreateShapeNode(0, 0, 60, 30).Tag = item;
                return map.SaveMap();
            }
        }
    }
}
