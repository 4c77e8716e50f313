/*
 * Each test hands a static method to EPiSiteDomain.Run, which runs it against ServerDataFactory or
 * the map property. The method stores its findings in the current AppDomain's data under "result",
 * and the test asserts on the array Run returns. Map builds the two-symbol map XML that these
 * tests and the site tests store. Serve is a minimal mail server that the site test points the
 * site at.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Text;
using EPiServer;
using EPiServer.Core;
using EPiServer.ServiceLocation;
using EPiServer.Web.Routing;
using MindFusion.Diagramming;
using ProcessMap.EPiServer7.Common;
using ProcessMap.Server;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.EPiServerPlugins
{
	public class EPiServerPluginTests
	{
		/// <summary>A map of two symbols, each with one link.</summary>
		internal static string Map(string url1, string url2, string altText = null)
		{
			// The tooltip is saved with the map and becomes the image's alt text, as
			// RenderProperty checks.
			using (var diagram = new Diagram {ToolTip = altText})
			{
				for (int i = 0; i < 2; i++)
				{
					// Nodes are 60 by 30 at x 10 and x 100, so the two symbols do not overlap.
					ShapeNode node = diagram.Factory.CreateShapeNode(10 + 90 * i, 10, 60, 30);
					node.Text = "Step " + i;
					var item = new ProcessItem();
					item.Links.Add(new ProcessItemLink {Url = i == 0 ? url1 : url2, Text = "Link " + i, Type = DocumentTypes.Other, Target = "_self"});
					node.Tag = item;
				}
				return new ProcessMapEditor.Data.V3.ProcessMap(diagram).SaveMap();
			}
		}

		private static string Site
		{
			// Folder given to this AppDomain under "site"; StoreAndDraw looks for drawn images in
			// its published subfolder.
			get { return (string) AppDomain.CurrentDomain.GetData("site"); }
		}

		[Fact]
		public void TheDataServiceStoresMapsAsFilesAndDrawsThemOnce()
		{
			var r = (object[]) EPiSiteDomain.Run(StoreAndDraw);
			string name = (string) r[0];
			Guid guid;
			// The name passed to SaveProcessMap is not the file name: the stored name is a GUID
			// followed by .xml.
			Assert.True(name.EndsWith(".xml") && Guid.TryParse(name.Substring(0, name.Length - 4), out guid));
			Assert.True((bool) r[1]);
			// Loading a path that climbs out of the map folder gives null.
			Assert.Null(r[2]);
			using (var image = new Bitmap(new MemoryStream((byte[]) r[3])))
			{
				Assert.True(image.Width > 100);
			}
			// The image url is the published folder plus the map's name with .png in place of
			// .xml.
			Assert.Equal("/Plugins/ProcessMap/ProcessMapData/ProcessMap_published/" + name.Replace(".xml", ".png"), r[4]);
			Assert.True((bool) r[5]);
			// The second request returns no image data but the same HTML, so the image is drawn
			// once and then served from the stored file.
			Assert.Null(r[6]);
			Assert.Equal(r[7], r[8]);
			// Saving the map again makes the next request draw anew (r[9]) and the one after it
			// draw nothing (r[10]), with HTML that holds the new first link.
			Assert.NotNull(r[9]);
			Assert.Null(r[10]);
			Assert.Contains("http://127.0.0.1:1/b", (string) r[11]);
		}

		private static void StoreAndDraw()
		{
			ServerDataFactory factory = ServerDataFactory.Instance;
			string xml = Map("http://127.0.0.1:1/a", "/default.aspx?id=4");
			string name = factory.SaveProcessMap("a new map", xml);
			// Compared as strings: the stored file must give back exactly the saved XML.
			bool loaded = factory.LoadProcessMap(name) == xml;
			string outside = factory.LoadProcessMap("../web.config");
			// The first lookup passes a full url and the later ones only the published__ name, so
			// both forms reach the same map.
			ProcessMapImageData drawn = factory.GetProcessMapImageData("http://127.0.0.1/Plugins/ProcessMap/published__" + name);
			ProcessMapImageData cached = factory.GetProcessMapImageData("published__" + name);
			factory.SaveProcessMap(name, Map("http://127.0.0.1:1/b", "/default.aspx?id=4"));
			ProcessMapImageData redrawn = factory.GetProcessMapImageData("published__" + name);
			ProcessMapImageData cachedAgain = factory.GetProcessMapImageData("published__" + name);
			// Index order: 0 name, 1 loaded, 2 outside, 3 and 4 the first drawing's data and url,
			// 5 the png on disk, 6 cached data, 7 and 8 the two HTML texts, 9 redrawn data, 10 and
			// 11 the second cached data and HTML.
			AppDomain.CurrentDomain.SetData("result", new object[]
				{
					name, loaded, outside, drawn.Data, drawn.ImageUrl,
					File.Exists(Path.Combine(Site, "published", name.Replace(".xml", ".png"))), cached.Data, drawn.Html, cached.Html,
					redrawn.Data, cachedAgain.Data, cachedAgain.Html
				});
		}

		[Fact]
		public void ThePropertyRendersTheImageOfItsPageVersionWithTheImageMap()
		{
			var r = (string[]) EPiSiteDomain.Run(RenderProperty);
			// The part of the saved name before the dot is the id used for the image, map and area
			// names.
			string id = r[0].Substring(0, r[0].IndexOf('.'));
			Assert.Contains("<script src=\"/Plugins/ProcessMap/script/pm-property.js\"", r[1]);
			Assert.Contains("<img src=\"/Plugins/ProcessMap/ProcessMapData/ProcessMap_published/" + id + ".png?lastEdit=", r[1]);
			// The quotes and the ampersand of the alt text come out entity-escaped in the
			// attribute.
			Assert.Contains("alt=\"Order &quot;fast&quot; &amp; safe\" usemap=\"#" + id + "_Map\"", r[1]);
			Assert.Contains("<map id=\"" + id + "_MapId\" name=\"" + id + "_Map\">", r[1]);
			Assert.Contains("href=\"javascript:OpenSingleLink('http://127.0.0.1:1/a','_self')\"", r[1]);
			// With the page checked out, the same value renders the pending image instead of the
			// published one.
			Assert.Contains("/ProcessMap_pending/" + id + ".png?lastEdit=", r[2]);
			// GetHtml with no file name renders nothing.
			Assert.Equal(string.Empty, r[3]);
		}

		private static void RenderProperty()
		{
			string name = ServerDataFactory.Instance.SaveProcessMap(null, Map("http://127.0.0.1:1/a", "/default.aspx?id=4", "Order \"fast\" & safe"));
			var page = new PageData {PageLink = new PageReference(3), Status = VersionStatus.Published};
			((ServiceContainer) ServiceLocator.Current).Register(new PageRouteHelper {Page = page});
			var value = (ProcessMapDataType) new ProcessMap.EPiServer75.Property.PropertyProcessMap().ParseToObject("{\"Filename\":\"" + name + "\"}").Value;
			string published = value.ToHtml();
			// The page object is shared with the route helper, so changing its status switches the
			// next ToHtml to the pending image.
			page.Status = VersionStatus.CheckedOut;
			string pending = value.ToHtml();
			AppDomain.CurrentDomain.SetData("result", new[] {name, published, pending, ProcessMapDataType.GetHtml(null, VersionStatus.Published, "x")});
		}

		/// <summary>Answers every connection as a mail server that keeps what it is sent in <paramref name="mail"/>.</summary>
		internal static void Serve(TcpListener listener, StringBuilder mail)
		{
			try
			{
				// One connection at a time; the loop ends only when Stop makes AcceptTcpClient
				// throw.
				while (true)
				{
					using (TcpClient client = listener.AcceptTcpClient())
					using (NetworkStream stream = client.GetStream())
					{
						var reader = new StreamReader(stream, Encoding.ASCII);
						var writer = new StreamWriter(stream, Encoding.ASCII) {AutoFlush = true, NewLine = "\r\n"};
						// The greeting goes first, since a mail client waits for it before sending
						// any command.
						writer.WriteLine("220 localhost");
						bool data = false;
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							// The test thread locks the same builder, so reading never overlaps an
							// append.
							lock (mail)
							{
								mail.AppendLine(line);
							}
							// Inside DATA, lines are only recorded until a line holding a single
							// dot ends the message.
							if (data)
							{
								if (line == ".")
								{
									data = false;
									writer.WriteLine("250 OK");
								}
							}
							else if (line.StartsWith("DATA"))
							{
								data = true;
								writer.WriteLine("354 Go on");
							}
							else if (line.StartsWith("QUIT"))
							{
								writer.WriteLine("221 Bye");
								break;
							}
							else
							{
								// Any other command is accepted with 250.
								writer.WriteLine("250 OK");
							}
						}
					}
				}
			}
			catch (SocketException)
			{
				// the listener was stopped
			}
			catch (ObjectDisposedException)
			{
			}
		}
	}
}
