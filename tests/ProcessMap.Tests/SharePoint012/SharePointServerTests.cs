using System;
using System.IO;
using System.Net;
using System.Security;
using System.Xml;
using ProcessMap.Tests.Support;
using Xunit;

namespace ProcessMap.Tests.SharePoint012
{
    /// <summary>The SharePoint site as the server script starts it (on port 8181, over a copy of web/sharepoint).</summary>
    public class SharePointServerTests
    {
        private const string Site = "http://127.0.0.1:8181";

        [Fact]
        public void TheSiteIsSetUpSavesAndLoadsAMapThroughSoapAndShowsItInTheViewer()
        {
            string root = Path.Combine(Path.GetTempPath(), "pm-sp-site-" + Guid.NewGuid().ToString("N"));
            Sites.Copy(SiteDomain.SiteFolder, Path.Combine(root, "sharepoint"), "bin", "App_Data");
            try
            {
                Sites.Script("start", root, "PM_SHAREPOINT_PORT", "8181");
                string setup = new WebClient().DownloadString(Site + "/setup.aspx?activate=1&list=Maps&map=M");
                Assert.Contains("feature activated", setup);
                string map = Site + "/Lists/Maps/M";
                string xml = File.ReadAllText(Path.Combine(SiteDomain.SiteFolder, "jobs/sub.xml"));
                Assert.Contains("<SaveProcessMapResult>" + map + "</SaveProcessMapResult>",
                    Soap("SaveProcessMap", "<identifier>" + map + "</identifier><xmlDefinition>" + SecurityElement.Escape(xml) + "</xmlDefinition>"));
                var answer = new XmlDocument();
                answer.LoadXml(Soap("LoadProcessMap", "<identifier>" + map + "</identifier>"));
                Assert.Equal(xml, answer.GetElementsByTagName("LoadProcessMapResult")[0].InnerText);
                Assert.Contains("<img id=\"Viewer_Image\" src=\"" + map + "/ProcessMapImage.axd\"", new WebClient().DownloadString(Site + "/default.aspx?map=" + map));
                var client = new WebClient();
                byte[] icon = client.DownloadData(Site + "/_layouts/ProcessMap/ProcessMapService.svc/icons/DocumentTypes.Word");
                Assert.Equal("image/png", client.ResponseHeaders["Content-Type"]);
                Assert.Equal(0x89, icon[0]);
            }
            finally
            {
                Sites.Script("stop", root, "PM_SHAREPOINT_PORT", "8181");
                Directory.Delete(root, true);
            }
        }

        private static string Soap(string method, string body)
        {
            return Sites.Soap(Site + "/_layouts/ProcessMap/ProcessMapService.asmx", method, body);
        }
    }
}
