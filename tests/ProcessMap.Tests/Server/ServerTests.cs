/*
 * Server-side tests. The drawing and factory tests run their code in a separate domain through
 * ServerDomain, whose configuration names the test data service factory and TestLinkPlugin, and
 * read back the value the code stored under "result". The symbol test reads only the embedded
 * resources.
 */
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
		public void DrawerDrawsAStoredMapWithTheUnlicensedText()
		{
			// DrawStoredMap returns the image bytes first and the image map HTML second.
			var result = (object[]) ServerDomain.Run(DrawStoredMap);
			var html = (string) result[1];
			using (var image = new Bitmap(new MemoryStream((byte[]) result[0])))
			{
				bool red = false;
				for (int x = 0; x < image.Width && !red; x++)
					for (int y = 0; y < image.Height && !red; y++)
					{
						Color c = image.GetPixel(x, y);
						// Stops at the first strongly red pixel: red above 200, green and blue
						// below 80.
						red = c.R > 200 && c.G < 80 && c.B < 80;
					}
				Assert.True(red, "the red licence text is drawn over the map");
			}
			Assert.Contains("<map", html);
			Assert.Contains("${OpenLink('http://127.0.0.1/docs/order.pdf','_blank')}", html);
			// A PluginLink is rendered by TestLinkPlugin, which wraps its Url "42" into a shop
			// link.
			Assert.Contains("${OpenLink('/shop/?item=42','_self')}", html);
		}

		/// <summary>
		/// Runs in the other domain, so it reaches that domain's ServerDataFactory and returns its
		/// results with SetData.
		/// </summary>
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
				ShapeNode shop = diagram.Factory.CreateShapeNode(60, 10, 40, 20);
				shop.Tag = new ProcessItem();
				((ProcessItem) shop.Tag).Links.Add(new ProcessItemLink {Url = "42", Text = "Shop", Type = DocumentTypes.PluginLink, Argument = "custom:Shop:item"});
				// The map is serialised while the diagram is still alive, before the using block
				// disposes it.
				xml = new ProcessMapEditor.Data.V3.ProcessMap(diagram).SaveMap();
			}
			ServerDataFactory.Instance.SaveProcessMap("order", xml);
			ProcessMapImageData data = ServerDataFactory.Instance.GetProcessMapImageData("order");
			AppDomain.CurrentDomain.SetData("result", new object[] {data.Data, data.Html});
		}

		[Fact]
		public void AFactoryTypeThatIsNoDataServiceFactoryIsRefused()
		{
			// The configured type is a data service, not a factory, so building the factory must
			// fail with a configuration error.
			var result = (string) ServerDomain.Run(CreateFactory, "ProcessMap.Tests.Server.TestDataService, ProcessMap.Tests");
			Assert.Equal(typeof (ConfigurationErrorsException).Name, result);
		}

		private static void CreateFactory()
		{
			try
			{
				// Returns only a string, either the factory's text or the exception's type name,
				// so the test compares names rather than receiving the exception itself.
				AppDomain.CurrentDomain.SetData("result", ServerDataFactory.Instance.ToString());
			}
			catch (Exception e)
			{
				AppDomain.CurrentDomain.SetData("result", e.GetType().Name);
			}
		}

		[Fact]
		public void DefaultSymbolsAreTemplatesAndDocumentTypeImages()
		{
			var templates = ResourceUtil.GetSymbolResourceFiles().Values.Select(x => ProcessMapItemTemplate.Load(XmlReader.Create(new StringReader(x)))).ToList();
			// At least three symbol templates, and no two of them share an Id.
			Assert.True(templates.Count >= 3);
			Assert.Equal(templates.Count, templates.Select(t => t.Id).Distinct().Count());
			var images = new Dictionary<DocumentTypes, ImageData>();
			// Every document-type image must be accepted, and the count below requires one image
			// for each DocumentTypes value.
			Assert.All(ResourceUtil.GetDocumentTypeImages(), p => Assert.True(images.AddImage(p.Key, p.Value), p.Key));
			Assert.Equal(Enum.GetValues(typeof (DocumentTypes)).Length, images.Count);
		}
	}

	/// <summary>The link plug-in that the tests' configuration names: it links to the shop's item page.</summary>
	public class TestLinkPlugin : ILinkPlugin
	{
		public string Name
		{
			// This name is the one that links of type PluginLink are matched against in the
			// drawing test.
			get { return "Shop"; }
		}

		public string CreateLink(ProcessItemLink link)
		{
			// Url "42" gives ${OpenLink('/shop/?item=42','_self')}.
			return "${OpenLink('/shop/?item=" + link.Url + "','_self')}";
		}

		/// <summary>
		/// Adds no controls.
		/// </summary>
		public void CreateChildControls(System.Web.UI.Control control)
		{
		}
	}
}
