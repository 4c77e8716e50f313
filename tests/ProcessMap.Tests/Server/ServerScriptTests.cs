/*
 * Starts a ProcessMap server from a throwaway site folder through the shared start script. It then
 * saves a one-symbol map through the SOAP service and downloads the rendered image at a requested
 * size. The site gets every DLL of the test's base directory in bin, a web.config naming the
 * in-memory test data service factory, and an asmx page for the web service. The finally block
 * stops the server and deletes the folder whether the asserts pass or not.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security;
using MindFusion.Diagramming;
using ProcessMap.Tests.Support;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Server
{
	public class ServerScriptTests
	{
		[Fact]
		public void TheStartedServerSavesAMapThroughSoapAndServesItsImage()
		{
			// A fresh GUID folder per run keeps runs apart. The site sits one level below it
			// because the script is given the root.
			string root = Path.Combine(Path.GetTempPath(), "pm-site-" + Guid.NewGuid().ToString("N"));
			string site = Path.Combine(root, "server");
			Directory.CreateDirectory(Path.Combine(site, "bin"));
			foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				File.Copy(dll, Path.Combine(site, "bin", Path.GetFileName(dll)));
			}
			// The same web.config ServerDomain builds for in-domain tests, so the started server
			// uses TestDataServiceFactory and keeps maps in memory.
			File.WriteAllText(Path.Combine(site, "web.config"), ServerDomain.WebConfig("ProcessMap.Tests.Server.TestDataServiceFactory, ProcessMap.Tests"));
			File.WriteAllText(Path.Combine(site, "ProcessMapService.asmx"), "<%@ WebService Class=\"ProcessMap.Server.WebServices.ProcessMapService, ProcessMap.Server\" %>");
			try
			{
				Sites.Script("start", root, "PM_SERVER_PORT", "8099");
				string xml;
				using (var diagram = new Diagram())
				{
					diagram.Factory.CreateShapeNode(0, 0, 60, 30).Tag = new ProcessItem();
					xml = new ProcessMapEditor.Data.V3.ProcessMap(diagram).SaveMap();
				}
				// The map XML is escaped because it travels as text inside the xmlDefinition
				// element of the SOAP body. The identifier is the map's URL on this same server.
				string answer = Sites.Soap("http://127.0.0.1:8099/ProcessMapService.asmx", "SaveProcessMap",
					"<identifier>http://127.0.0.1:8099/maps/a</identifier><xmlDefinition>" + SecurityElement.Escape(xml) + "</xmlDefinition>");
				Assert.Contains("<SaveProcessMapResult>http://127.0.0.1:8099/maps/a</SaveProcessMapResult>", answer);

				// The image handler is reached below the map's URL. The returned PNG must have
				// exactly the width and height that were asked for.
				byte[] png = new WebClient().DownloadData("http://127.0.0.1:8099/maps/a/ProcessMapImage.axd?width=90&height=45&lastEdit=1");
				using (var image = new Bitmap(new MemoryStream(png)))
				{
					Assert.Equal(new Size(90, 45), image.Size);
				}
			}
			finally
			{
				Sites.Script("stop", root, "PM_SERVER_PORT", "8099");
				// Deleting comes after stopping so the folder is no longer served when it is
				// removed.
				Directory.Delete(root, true);
			}
		}
	}
}
