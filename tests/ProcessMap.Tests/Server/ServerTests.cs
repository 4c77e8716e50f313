using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using MindFusion.Diagramming;
using ProcessMap.Server;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Server
{
	public class ServerTests
	{
		[Fact]
		public void ImageParametersRoundTripAndIgnoreWhatTheyDoNotKnow()
		{
			var parsed = new ProcessMapImageParameters(new ProcessMapImageParameters(250, 120, true).ToQueryParameters());
			Assert.Equal(250, parsed.Width);
			Assert.Equal(120, parsed.Height);
			Assert.True(parsed.KeepProportions.Value);
			Assert.Null(parsed.DocumentType);

			var icon = new ProcessMapImageParameters("DOCUMENTTYPE=Word&lastEdit=634512&width=x");
			Assert.Equal(DocumentTypes.Word, icon.DocumentType);
			Assert.Null(icon.Width);
			Assert.Equal("documentType=Word", icon.ToQueryParameters());
		}

		[Fact]
		public void DrawerDrawsAStoredMapWithTheUnlicensedText()
		{
			var result = (object[]) ServerDomain.Run(DrawStoredMap);
			var html = (string) result[1];
			using (var image = new Bitmap(new MemoryStream((byte[]) result[0])))
			{
				bool red = false;
				for (int x = 0; x < image.Width && !red; x++)
					for (int y = 0; y < image.Height && !red; y++)
					{
						Color c = image.GetPixel(x, y);
						red = c.R > 200 && c.G < 80 && c.B < 80;
					}
				Assert.True(red, "the red licence text is drawn over the map");
			}
			Assert.Contains("<map", html);
			Assert.Contains("${OpenLink('http://127.0.0.1/docs/order.pdf','_blank')}", html);
		}

		private static void DrawStoredMap()
		{
			string xml;
			using (var diagram = new Diagram())
			{
				ShapeNode node = diagram.Factory.CreateShapeNode(10, 10, 40, 20);
				node.Text = "Approve order";
				var item = new ProcessItem();
				item.Links.Add(new ProcessItemLink {Url = "http://127.0.0.1/docs/order.pdf", Target = "_blank", Text = "Order", Type = DocumentTypes.Pdf});
				node.Tag = item;
				xml = new ProcessMapEditor.Data.V3.ProcessMap(diagram).SaveMap();
			}
			ServerDataFactory.Instance.SaveProcessMap("order", xml);
			ProcessMapImageData data = ServerDataFactory.Instance.GetProcessMapImageData("order");
			AppDomain.CurrentDomain.SetData("result", new object[] {data.Data, data.Html});
		}

		[Fact]
		public void ServerDataFactoryHandsCallsToTheConfiguredFactorysService()
		{
			var result = (string[]) ServerDomain.Run(UseFactory);
			Assert.Equal(new[] {"default", "<map/>", "<map/>"}, result);
		}

		private static void UseFactory()
		{
			ServerDataFactory.Instance.SaveProcessMap("a", "<map/>");
			TestDataService service = TestDataServiceFactory.Services.Values.Single();
			AppDomain.CurrentDomain.SetData("result", new[] {service.Url, service.Maps["a"], ServerDataFactory.Instance.DataService.LoadProcessMap("a")});
		}

		[Fact]
		public void AFactoryTypeThatIsNoDataServiceFactoryIsRefused()
		{
			var result = (string) ServerDomain.Run(CreateFactory, "ProcessMap.Tests.Server.TestDataService, ProcessMap.Tests");
			Assert.Equal(typeof (ConfigurationErrorsException).Name, result);
		}

		private static void CreateFactory()
		{
			try
			{
				AppDomain.CurrentDomain.SetData("result", ServerDataFactory.Instance.ToString());
			}
			catch (Exception e)
			{
				AppDomain.CurrentDomain.SetData("result", e.GetType().Name);
			}
		}

		[Fact]
		public void ClientUrlLaunchesTheEditorWithItsParameters()
		{
			var url = (string) ServerDomain.Run(EditorUrl);
			Assert.Equal("http://127.0.0.1:8081/sites/a/_layouts/ProcessMap/client/ProcessMap3.application?itemName=http%3a%2f%2f127.0.0.1%3a8081%2fsites%2fa%2fmap+1.xml"
			             + "&serverUrl=http%3a%2f%2f127.0.0.1%3a8081%2fsites%2fa%2f_layouts%2fProcessMap&lang=sv", url);
		}

		private static void EditorUrl()
		{
			var parameters = new Dictionary<string, string> {{"itemName", "http://127.0.0.1:8081/sites/a/map 1.xml"}};
			AppDomain.CurrentDomain.SetData("result", ClientUtil.GetClientApplicationUrl(new Uri("http://127.0.0.1:8081/sites/a"), ClientApplication.ProcessMapEditor, "sv", parameters));
		}

		[Fact]
		public void DefaultSymbolsAreTemplatesAndDocumentTypeImages()
		{
			var templates = ResourceUtil.GetSymbolResourceFiles().Values.Select(x => ProcessMapItemTemplate.Load(XmlReader.Create(new StringReader(x)))).ToList();
			Assert.True(templates.Count >= 3);
			Assert.Equal(templates.Count, templates.Select(t => t.Id).Distinct().Count());
			var images = new Dictionary<DocumentTypes, ImageData>();
			Assert.All(ResourceUtil.GetDocumentTypeImages(), p => Assert.True(images.AddImage(p.Key, p.Value), p.Key));
			Assert.Equal(Enum.GetValues(typeof (DocumentTypes)).Length, images.Count);
		}
	}
}
