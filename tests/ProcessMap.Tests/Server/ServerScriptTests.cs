using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security;
using MindFusion.Diagramming;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Server
{
	public class ServerScriptTests
	{
		private const string WebConfig = @"<?xml version=""1.0""?>
<configuration>
  <configSections>
    <sectionGroup name=""se.beldavia"">
      <section name=""ProcessMap"" type=""ProcessMap.Server.Configuration.ProcessMapConfigurationSection, ProcessMap.Server""/>
    </sectionGroup>
  </configSections>
  <se.beldavia><ProcessMap><appSettings>
    <add key=""DataServiceFactory"" value=""ProcessMap.Tests.Server.TestDataServiceFactory, ProcessMap.Tests""/>
    <add key=""DefaultDataServiceIdentifier"" value=""default""/>
  </appSettings></ProcessMap></se.beldavia>
  <system.web>
    <httpHandlers><add verb=""GET,HEAD"" path=""*/ProcessMapImage.axd"" type=""ProcessMap.Server.ProcessMapImageHandler, ProcessMap.Server""/></httpHandlers>
  </system.web>
</configuration>";

		[Fact]
		public void TheStartedServerSavesAMapThroughSoapAndServesItsImage()
		{
			string root = Path.Combine(Path.GetTempPath(), "pm-site-" + Guid.NewGuid().ToString("N"));
			string site = Path.Combine(root, "server");
			Directory.CreateDirectory(Path.Combine(site, "bin"));
			foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				File.Copy(dll, Path.Combine(site, "bin", Path.GetFileName(dll)));
			}
			File.WriteAllText(Path.Combine(site, "web.config"), WebConfig);
			File.WriteAllText(Path.Combine(site, "ProcessMapService.asmx"), "<%@ WebService Class=\"ProcessMap.Server.WebServices.ProcessMapService, ProcessMap.Server\" %>");
			try
			{
				Script("start", root);
				string xml;
				using (var diagram = new Diagram())
				{
					diagram.Factory.CreateShapeNode(0, 0, 60, 30).Tag = new ProcessItem();
					xml = new ProcessMapEditor.Data.V3.ProcessMap(diagram).SaveMap();
				}
				const string ns = "http://beldavia.se/ProcessMap/v3/ProcessMapService/";
				var client = new WebClient();
				client.Headers.Add("Content-Type", "text/xml; charset=utf-8");
				client.Headers.Add("SOAPAction", "\"" + ns + "SaveProcessMap\"");
				string answer = client.UploadString("http://127.0.0.1:8099/ProcessMapService.asmx",
					"<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><SaveProcessMap xmlns=\"" + ns + "\">"
					+ "<identifier>http://127.0.0.1:8099/maps/a</identifier><xmlDefinition>" + SecurityElement.Escape(xml) + "</xmlDefinition>"
					+ "</SaveProcessMap></soap:Body></soap:Envelope>");
				Assert.Contains("<SaveProcessMapResult>http://127.0.0.1:8099/maps/a</SaveProcessMapResult>", answer);

				byte[] png = new WebClient().DownloadData("http://127.0.0.1:8099/maps/a/ProcessMapImage.axd?width=90&height=45&lastEdit=1");
				using (var image = new Bitmap(new MemoryStream(png)))
				{
					Assert.Equal(new Size(90, 45), image.Size);
				}
			}
			finally
			{
				Script("stop", root);
				Directory.Delete(root, true);
			}
		}

		private static void Script(string command, string root)
		{
			string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web/server.sh"));
			var info = new ProcessStartInfo("bash", script + " " + command) {UseShellExecute = false};
			info.EnvironmentVariables["PM_WEB_DIR"] = root;
			info.EnvironmentVariables["PM_RUN_DIR"] = Path.Combine(root, ".run");
			info.EnvironmentVariables["PM_SERVER_PORT"] = "8099";
			using (Process process = Process.Start(info))
			{
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
		}
	}
}
