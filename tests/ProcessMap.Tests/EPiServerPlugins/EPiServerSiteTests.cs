/*
 * Copies the sample CMS site into a temporary folder and rewrites its web.config, pointing the
 * mail port at a local mail server and a configured path at that folder. It then starts the site
 * on port 8098 and drives it end to end over HTTP and SOAP. The one long test covers a stored map,
 * the rendered page, image and icons, content lookups, the admin launcher, configuration reload
 * and a redirect. It also covers the broken link job's report and mail, page data, and a map saved
 * from edit mode. The finally block stops the site and the mail server and deletes the folder.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using ProcessMap.Tests.Support;
using Xunit;

namespace ProcessMap.Tests.EPiServerPlugins
{
	public class EPiServerSiteTests
	{
		private const string Ns = "http://beldavia.se/ProcessMap/v3/ProcessMapService/";
		private const string Site = "http://127.0.0.1:8098/";

		[Fact]
		public void TheStartedSiteStoresRendersLinksAndChecksAMap()
		{
			string root = Path.Combine(Path.GetTempPath(), "pm-epi-site-" + Guid.NewGuid().ToString("N"));
			string site = Path.Combine(root, "episerver");
			Sites.Copy(Path.Combine(Sites.Repository, "web", "episerver"), site, "bin", "ProcessMapData");
			var smtp = new TcpListener(IPAddress.Loopback, 0);
			// Started and stopped only to learn a port with nothing listening on it, giving a dead
			// link for the broken link job to find.
			var closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			string dead = "http://127.0.0.1:" + ((IPEndPoint) closed.LocalEndpoint).Port + "/gone";
			closed.Stop();
			smtp.Start();
			var mail = new StringBuilder();
			new Thread(() => EPiServerPluginTests.Serve(smtp, mail)) {IsBackground = true}.Start();
			Replace(Path.Combine(site, "web.config"), "port=\"2525\"", "port=\"" + ((IPEndPoint) smtp.LocalEndpoint).Port + "\"");
			Replace(Path.Combine(site, "web.config"), "/tmp/processmap-episerver", root);
			// The Returns page's last change is attributed to visitor instead of editor; the later
			// job check relies on this user having no profile.
			Replace(Path.Combine(site, "App_Data/EPiServer.xml"), "name=\"Returns\" lang=\"en\" createdBy=\"editor\" changedBy=\"editor\"", "name=\"Returns\" lang=\"en\" createdBy=\"editor\" changedBy=\"visitor\"");
			try
			{
				// A script starts the site with its port in PM_EPISERVER_PORT; the same call with
				// stop in finally ends it.
				Sites.Script("start", root, "PM_EPISERVER_PORT", "8098");
				// One link is a relative path on the site and the other the dead url; the broken
				// link job reports both later.
				string xml = EPiServerPluginTests.Map("/gone/", dead);
				// The map XML is escaped into the xmlDefinition element; the service answers with
				// the identifier it stored the map under.
				Assert.Equal("order-process.xml", Soap("SaveProcessMap", "<identifier>order-process.xml</identifier><xmlDefinition>" + SecurityElement.Escape(xml) + "</xmlDefinition>"));
				Assert.Equal(xml, Soap("LoadProcessMap", "<identifier>order-process.xml</identifier>"));

				string page = new WebClient().DownloadString(Site + "order-process/");
				Assert.Contains("<img src=\"/Plugins/ProcessMap/ProcessMapData/ProcessMap_published/order-process.png?lastEdit=", page);
				Assert.Contains("<area shape=\"poly\"", page);
				Assert.Contains("href=\"javascript:OpenSingleLink('/gone/','_self')\"", page);
				using (var image = new Bitmap(new MemoryStream(new WebClient().DownloadData(Site + "Plugins/ProcessMap/ProcessMapData/ProcessMap_published/order-process.png"))))
				{
					Assert.True(image.Width > 100);
				}
				Assert.Equal(File.ReadAllBytes(Path.Combine(site, "App_Data/ProcessMap/Templates/DocumentTypeImages/Word.png")),
					new WebClient().DownloadData(Site + "Plugins/ProcessMap/ProcessMapImage.axd?documentType=Word"));
				Assert.Equal(File.ReadAllBytes(Path.Combine(site, "App_Data/ProcessMap/Templates/DocumentTypeImages/Word.png")),
					new WebClient().DownloadData(Site + "Plugins/ProcessMap/ProcessMapService.svc/icons/DocumentTypes.Word"));

				// Soap returns the concatenated text of the result element, so ids, names and urls
				// run together in these expected strings.
				Assert.Contains("order-process.xmlOrderprocessStart/sv", Soap("GetPageCollection", ""));
				Assert.Matches("^2Start.*trueCreated.* by editorChanged", Soap("GetContentLinks", "<contentLinkType>Page</contentLinkType><pageLanguage>en</pageLanguage><uiLanguage>en</uiLanguage>"));
				Assert.Contains("130Order process/content-assets/order-process/", Soap("GetContentLinks", "<contentLinkType>File</contentLinkType><ownerContentLink><Id>3</Id></ownerContentLink><pageLanguage>en</pageLanguage><uiLanguage>en</uiLanguage>"));
				Assert.Equal("3Order process2Start", Soap("SearchForContent", "<searchString>Order*</searchString><contentLinkType>Page</contentLinkType><pageLanguage>en</pageLanguage>"));
				Assert.Equal("111handbook.pdf110Documents100Global assets", Soap("SearchForContent", "<searchString>handbook*</searchString><contentLinkType>File</contentLinkType><ownerContentLink><Id>3</Id></ownerContentLink><pageLanguage>en</pageLanguage>"));
				Assert.Contains(Site + "Plugins/ProcessMap/client/ProcessMap.Admin.application?serverUrl=http%3a%2f%2f127.0.0.1%3a8098%2fPlugins%2fProcessMap",
					new WebClient().DownloadString(Site + "Plugins/ProcessMap/OpenAdminClient.aspx?Debug=1"));
				// A saved configuration is read back at once: the site watches its file.
				string shown = Setting("MenuAlwaysShow"), changed = shown == "true" ? "false" : "true";
				Call("SaveConfiguration", "<configuration><MenuAlwaysShow>" + changed + "</MenuAlwaysShow></configuration>");
				// Polls up to 50 times at 100 ms, about five seconds, for the site to pick up the
				// changed file.
				for (int i = 0; i < 50 && Setting("MenuAlwaysShow") == shown; i++) Thread.Sleep(100);
				Assert.Equal(changed, Setting("MenuAlwaysShow"));

				var request = (HttpWebRequest) WebRequest.Create(Site + "default.aspx?id=3");
				// Redirects are not followed, so the status and Location of the id url can be
				// checked.
				request.AllowAutoRedirect = false;
				using (var response = (HttpWebResponse) request.GetResponse())
				{
					Assert.Equal(HttpStatusCode.Found, response.StatusCode);
					Assert.Equal("/order-process/", response.Headers["Location"]);
				}

				// The job runs through its admin page and writes exactly one report file into
				// BrokenLinks under the temporary root.
				Assert.Contains("2 pages was checked. Found 2 broken links found in 1 pages",
					new WebClient().DownloadString(Site + "EPiServer/Admin/ScheduledJob.aspx?job=ProcessMapBrokenLinkReporter"));
				string report = File.ReadAllText(Directory.GetFiles(Path.Combine(root, "BrokenLinks")).Single());
				// A single head element shows the report is one HTML document.
				Assert.Single(Regex.Matches(report, "<head>"));
				Assert.Contains("href=\"" + Site + "gone/\"", report);
				Assert.Contains("href=\"" + Site + "order-process/?", report);
				// The mail server thread may still be appending, so the builder is read under its
				// lock.
				lock (mail)
				{
					Assert.Contains("RCPT TO:<webmaster@localhost>", mail.ToString());
					Assert.Contains(dead, mail.ToString());
					Assert.Equal(2, Regex.Matches(mail.ToString(), "<html><head>").Count);
				}

				// Se.Beldavia.EPiServer.Data in the site: a page's data, and the library's answer for a missing page.
				Assert.Contains("<dd id=\"status\">Published (Published)</dd>", new WebClient().DownloadString(Site + "Templates/PageInfo.aspx?pageId=3"));
				// The request for the missing page fails, and the error body carries the exception
				// text.
				var missing = Assert.Throws<WebException>(() => new WebClient().DownloadString(Site + "Templates/PageInfo.aspx?pageId=99"));
				Assert.Contains("ContentNotFoundException: Content with id 99 was not found.", new StreamReader(missing.Response.GetResponseStream()).ReadToEnd());

				// A page without a map gets the one saved under its editor link's name when it is saved in edit mode.
				string name = Regex.Match(new WebClient().DownloadString(Site + "returns/?editmode=true"), "name=\"ProcessMap\" value=\"([^\"]+)\"").Groups[1].Value;
				Assert.Equal(name, Soap("SaveProcessMap", "<identifier>" + name + "</identifier><xmlDefinition>" + SecurityElement.Escape(xml) + "</xmlDefinition>"));
				new WebClient().UploadValues(Site + "returns/?editmode=true", new NameValueCollection {{"ProcessMap", name}});
				Assert.Contains("ProcessMap_published/" + name.Replace(".xml", ".png"), new WebClient().DownloadString(Site + "returns/"));
				// Its last editor has no profile, and the job still reports.
				Assert.Contains("Found 4 broken links found in 2 pages",
					new WebClient().DownloadString(Site + "EPiServer/Admin/ScheduledJob.aspx?job=ProcessMapBrokenLinkReporter"));
			}
			finally
			{
				// Stop runs even when an assertion fails, so the site does not keep port 8098 for
				// later runs.
				Sites.Script("stop", root, "PM_EPISERVER_PORT", "8098");
				smtp.Stop();
				Directory.Delete(root, true);
			}
		}

		private static string Soap(string method, string body)
		{
			// Picks the single <method>Result element in the service namespace and returns its
			// text.
			return XDocument.Parse(Call(method, body)).Descendants(XName.Get(method + "Result", Ns)).Single().Value;
		}

		private static string Setting(string name)
		{
			// Finds the named setting anywhere in the returned configuration by element name.
			return XDocument.Parse(Call("GetConfiguration", "")).Descendants(XName.Get(name, Ns)).Single().Value;
		}

		private static string Call(string method, string body)
		{
			return Sites.Soap(Site + "Plugins/ProcessMap/ProcessMapService.asmx", method, body);
		}

		private static void Replace(string file, string text, string by)
		{
			// Plain text replace over the whole file; a text not found leaves the file unchanged.
			File.WriteAllText(file, File.ReadAllText(file).Replace(text, by));
		}
	}
}
