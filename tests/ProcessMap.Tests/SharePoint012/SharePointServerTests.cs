/*
 * Drives a running SharePoint site over HTTP. Each test starts the site with the shared script on
 * port 8181 over a fresh copy of the site folder, then prepares it through setup.aspx. From there
 * it works through the SOAP service, the viewer page, the web part edit form, the link editor page
 * and the list item form. OnSite always stops the site and deletes the copy. The map used
 * throughout is M in the Maps list, saved from jobs/sub.xml.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;
using ProcessMap.Tests.Support;
using Xunit;

namespace ProcessMap.Tests.SharePoint012
{
    /// <summary>The SharePoint site as the server script starts it (on port 8181, over a copy of web/sharepoint).</summary>
    public class SharePointServerTests
    {
        /// <summary>
        /// All URLs, including the map identifier itself, are built on the fixed port the start
        /// script is given.
        /// </summary>
        private const string Site = "http://127.0.0.1:8181";
        private const string Map = Site + "/Lists/Maps/M";

        [Fact]
        public void TheSiteIsSetUpSavesAndLoadsAMapThroughSoapAndShowsItInTheViewer()
        {
            OnSite(root =>
            {
                // setup.aspx with these parameters is expected to activate the feature and prepare
                // the Maps list and map M.
                Assert.Contains("feature activated", Get("/setup.aspx?activate=1&list=Maps&map=M"));
                string xml = File.ReadAllText(Path.Combine(SiteDomain.SiteFolder, "jobs/sub.xml"));
                Assert.Contains("<SaveProcessMapResult>" + Map + "</SaveProcessMapResult>", SaveMap());
                var answer = new XmlDocument();
                answer.LoadXml(Soap("LoadProcessMap", "<identifier>" + Map + "</identifier>"));
                // Loading must return exactly the saved text. It is compared as the inner text of
                // the parsed result element, so escaping in the answer does not matter.
                Assert.Equal(xml, answer.GetElementsByTagName("LoadProcessMapResult")[0].InnerText);
                Assert.Contains("<img id=\"Viewer_Image\" src=\"" + Map + "/ProcessMapImage.axd\"", Get("/default.aspx?map=" + Map));
                var client = new WebClient();
                byte[] icon = client.DownloadData(Site + "/_layouts/ProcessMap/ProcessMapService.svc/icons/DocumentTypes.Word");
                Assert.Equal("image/png", client.ResponseHeaders["Content-Type"]);
                // The icon service is expected to answer with a PNG, and 0x89 is the first byte of
                // the PNG signature.
                Assert.Equal(0x89, icon[0]);
            });
        }

        [Fact]
        public void TheMapChosenInEditModeIsShownByTheNextPlainView()
        {
            OnSite(root =>
            {
                Get("/setup.aspx?activate=1&list=Maps&map=M");
                SaveMap();
                string edit = Get("/default.aspx?edit=1");
                // Before any choice, the web part's edit form shows the placeholder text in the
                // map text box.
                Assert.Contains("value=\"(no map selected)\" name=\"Viewer_editorPart$ctl00$MapToDisplayTextBox\"", edit);
                // The postback carries the page's view state, cut from the edit response with a
                // regex, the chosen map in the text box, and the OK button.
                var form = new NameValueCollection
                {
                    { "__VIEWSTATE", Regex.Match(edit, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value },
                    { "Viewer_editorPart$ctl00$MapToDisplayTextBox", Map },
                    { "OkButton", "OK" }
                };
                new WebClient().UploadValues(Site + "/default.aspx?edit=1", form);
                // A plain view with no query string shows the map picked in edit mode, so the
                // choice is kept by the site rather than carried in the URL.
                Assert.Contains("<img id=\"Viewer_Image\" src=\"" + Map + "/ProcessMapImage.axd\"", Get("/default.aspx"));
            });
        }

        [Fact]
        public void TheLinkEditorPluginsAcceptAndRefuseThroughTheirValidateUrl()
        {
            OnSite(root =>
            {
                Get("/setup.aspx?activate=1&list=Maps&map=M");
                Assert.EndsWith("accepted", Validate("SharePointBeldaviaLinkEditorPlugin", "SharePointValueInputID", Map));
                // The same list path on another host is refused, so the plugin checks the host and
                // not just the path.
                Assert.EndsWith("refused", Validate("SharePointBeldaviaLinkEditorPlugin", "SharePointValueInputID", "http://example.com/Lists/Maps/M"));
                Assert.EndsWith("accepted", Validate("CustomRelativeLinkPlugin", "SpRelativeLinkPluginInput", "/relative"));
                // An empty relative link is refused.
                Assert.EndsWith("refused", Validate("CustomRelativeLinkPlugin", "SpRelativeLinkPluginInput", ""));
            });
        }

        [Fact]
        public void TheItemFormShowsTheThumbnailOfASavedMapOnly()
        {
            OnSite(root =>
            {
                Get("/setup.aspx?activate=1&list=Maps&map=M");
                Get("/setup.aspx?list=Maps&map=Unsaved");
                SaveMap();
                // Item 1 is M, which has a saved map, and shows a 250 by 250 thumbnail that keeps
                // proportions. Item 2, Unsaved, gets an image element with no src.
                Assert.Contains("<img src=\"" + Map + "/ProcessMapImage.axd?width=250&height=250&keepProportions=true\"", Get("/Lists/Maps/DispForm.aspx?ID=1"));
                Assert.Matches("<img id=\"\\w+_ProcessMapImage\" alt=\"ProcessMap image\" />", Get("/Lists/Maps/DispForm.aspx?ID=2"));
            });
        }

        [Fact]
        public void DeactivationTakesTheFeatureEntriesOutOfWebConfigAndActivationWritesThemBack()
        {
            OnSite(root =>
            {
                string webConfig = Path.Combine(root, "sharepoint", "web.config");
                string before = File.ReadAllText(webConfig);
                // Deactivation must remove every trace of the feature. Because the second
                // activation must restore a file identical to the copy's, the copied web.config
                // already holds the activated entries.
                Get("/setup.aspx?activate=1");
                Assert.Contains("feature deactivated", Get("/setup.aspx?deactivate=1"));
                Assert.DoesNotContain("se.beldavia", File.ReadAllText(webConfig));
                Assert.DoesNotContain("ProcessMap.SharePoint", File.ReadAllText(webConfig));
                Get("/setup.aspx?activate=1");
                Assert.Equal(before, File.ReadAllText(webConfig));
            });
        }

        /// <summary>Starts the site over a copy of web/sharepoint, runs the test (given the copy's root), stops it.</summary>
        private static void OnSite(Action<string> test)
        {
            // A GUID folder per test keeps copies apart. The site lives in its sharepoint
            // subfolder, where the web.config test also reads.
            string root = Path.Combine(Path.GetTempPath(), "pm-sp-site-" + Guid.NewGuid().ToString("N"));
            Sites.Copy(SiteDomain.SiteFolder, Path.Combine(root, "sharepoint"), "bin", "App_Data");
            try
            {
                Sites.Script("start", root, "PM_SHAREPOINT_PORT", "8181");
                test(root);
            }
            finally
            {
                // Stopping first means the folder is no longer served when it is deleted.
                Sites.Script("stop", root, "PM_SHAREPOINT_PORT", "8181");
                Directory.Delete(root, true);
            }
        }

        private static string Get(string path)
        {
            return new WebClient().DownloadString(Site + path);
        }

        /// <summary>Saves the map of jobs/sub.xml as M through the SOAP service.</summary>
        private static string SaveMap()
        {
            string xml = File.ReadAllText(Path.Combine(SiteDomain.SiteFolder, "jobs/sub.xml"));
            // The map XML is escaped because it is sent as the text of the xmlDefinition element.
            return Soap("SaveProcessMap", "<identifier>" + Map + "</identifier><xmlDefinition>" + SecurityElement.Escape(xml) + "</xmlDefinition>");
        }

        /// <summary>What the link editor page answers when the plug-in's tab sends the value: the text after its OK button.</summary>
        private static string Validate(string plugin, string input, string value)
        {
            string page = Get("/linkeditor.aspx?plugin=" + plugin + "&" + input + "=" + Uri.EscapeDataString(value));
            // Captures the text between the plugin's OK button and the next tag. With no match the
            // group is empty, which fails the EndsWith asserts.
            return Regex.Match(page, "value=\"" + plugin + "\" form=\"check\">OK</button>([^<]*)").Groups[1].Value;
        }

        private static string Soap(string method, string body)
        {
            return Sites.Soap(Site + "/_layouts/ProcessMap/ProcessMapService.asmx", method, body);
        }
    }
}
