using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security;
using System.Xml;
using Xunit;

namespace ProcessMap.Tests.SharePoint012
{
    /// <summary>The SharePoint site as the server script starts it (on port 8181, over a copy of web/sharepoint).</summary>
    public class SharePointServerTests
    {
        private const string Site = "http://127.0.0.1:8181";
        private const string Ns = "http://beldavia.se/ProcessMap/v3/ProcessMapService/";

        [Fact]
        public void TheSiteIsSetUpSavesAndLoadsAMapThroughSoapAndShowsItInTheViewer()
        {
            string root = Path.Combine(Path.GetTempPath(), "pm-sp-site-" + Guid.NewGuid().ToString("N"));
            Copy(SiteDomain.SiteFolder, Path.Combine(root, "sharepoint"));
            try
            {
                Script("start", root);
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
                Script("stop", root);
                Directory.Delete(root, true);
            }
        }

        private static string Soap(string method, string body)
        {
            var client = new WebClient();
            client.Headers.Add("Content-Type", "text/xml; charset=utf-8");
            client.Headers.Add("SOAPAction", "\"" + Ns + method + "\"");
            return client.UploadString(Site + "/_layouts/ProcessMap/ProcessMapService.asmx",
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + method + " xmlns=\"" + Ns + "\">"
                + body + "</" + method + "></soap:Body></soap:Envelope>");
        }

        /// <summary>Copies the site without its run-time folders, following links (the setup resources).</summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                string name = Path.GetFileName(dir);
                if (name != "bin" && name != "App_Data")
                {
                    Copy(dir, Path.Combine(to, name));
                }
            }
        }

        private static void Script(string command, string root)
        {
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web/server.sh"));
            var info = new ProcessStartInfo("bash", script + " " + command) { UseShellExecute = false };
            info.EnvironmentVariables["PM_WEB_DIR"] = root;
            info.EnvironmentVariables["PM_RUN_DIR"] = Path.Combine(root, ".run");
            info.EnvironmentVariables["PM_SHAREPOINT_PORT"] = "8181";
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
