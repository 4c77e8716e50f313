/*
 * Builds MindFusion diagrams whose nodes carry process item tags, saves them with SaveMap, and
 * checks the raw XML and what LoadMap or ProcessMapProperties make of it. The first test
 * round-trips two symbols, a group node and a link, and checks that a loaded item gets the very
 * template object from the list. The second checks that the viewer properties are indexed by node,
 * with null for a node whose tag is not a process item.
 */
using System.Drawing;
using System.Linq;
using System.Xml;
using MindFusion.Diagramming;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Data
{
	public class ProcessMapTests
	{
		[Fact]
		public void MapWithShapesLinksAndGroupRoundTripsThroughXml()
		{
			var template = new ProcessMapItemTemplate { Id = 7, Name = "Activity", BaseShape = "RoundRect" };
			string xml;
			using (var diagram = new Diagram())
			{
				// The same template list is given when loading, and the loaded item resolves to
				// that very object.
				var map = new ProcessMapEditor.Data.V3.ProcessMap(diagram) { SymbolTemplates = new ProcessMapItemTemplateList { template } };
				ShapeNode a = diagram.Factory.CreateShapeNode(new RectangleF(10, 10, 30, 20), template.ShapePlaceholder.Shape);
				a.Text = "Start";
				var item = new ProcessItem { ProcessMapTemplate = template };
				item.Links.Add(new ProcessItemLink { Url = "http://127.0.0.1/doc.docx", Text = "Doc", Type = DocumentTypes.Word });
				item.Links[0].PropertySet["Approved"] = true;
				a.Tag = item;
				ShapeNode b = diagram.Factory.CreateShapeNode(new RectangleF(60, 10, 30, 20), template.ShapePlaceholder.Shape);
				b.Tag = new ProcessItem { ProcessMapTemplate = template };
				// The group frame uses the default template's shape and is marked by GroupTag
				// instead of a ProcessItem, so it is not counted among the symbols.
				ShapeNode g = diagram.Factory.CreateShapeNode(new RectangleF(5, 5, 90, 30), Templates.DefaultTemplate.ShapePlaceholder.Shape);
				g.Tag = ProcessItemTag.GroupTag;
				// Only node a is attached, spanning the frame from 0 to 100 percent each way; b
				// stays outside the group.
				diagram.Factory.CreateGroup(g).AttachProportional(a, 0, 0, 100, 100);
				var link = new DiagramLink();
				link.Origin = a;
				link.Destination = b;
				diagram.Items.Add(link);
				xml = map.SaveMap();
			}

			var doc = new XmlDocument();
			doc.LoadXml(xml);
			Assert.Equal("http://127.0.0.1/doc.docx", doc.SelectSingleNode("/Diagram/Nodes/Node/Tag/ProcessItem/Links/ProcessItemLink/Url").InnerText);
			// Two, because only a and b carry ProcessItem tags.
			Assert.Equal(2, doc.SelectNodes("/Diagram/Nodes/Node/Tag/ProcessItem").Count);

			using (var diagram = new Diagram())
			{
				var map = new ProcessMapEditor.Data.V3.ProcessMap(diagram) { SymbolTemplates = new ProcessMapItemTemplateList { template } };
				Assert.True(map.LoadMap(xml));
				// Tags are matched by exact type, so only plain ProcessItem tags count.
				var symbols = diagram.Nodes.Cast<DiagramNode>().Where(n => n.Tag.GetType() == typeof(ProcessItem)).Select(n => (ProcessItem)n.Tag).ToList();
				Assert.Equal(2, symbols.Count);
				// Only the first symbol had a link, so this finds it without relying on node
				// order.
				ProcessItem loaded = symbols.Single(s => s.Links.Count == 1);
				Assert.Same(template, loaded.ProcessMapTemplate);
				Assert.Equal("Doc", loaded.Links[0].Text);
				Assert.Equal(DocumentTypes.Word, loaded.Links[0].Type);
				Assert.True(loaded.Links[0].PropertySet["Approved"]);
				DiagramNode groupNode = diagram.Nodes.Cast<DiagramNode>().Single(n => n.Tag.Equals(ProcessItemTag.GroupTag));
				Assert.Equal(1, groupNode.SubordinateGroup.AttachedNodes.Count);
				Assert.Equal(1, diagram.Links.Count);
				// The origin's shape id is the template id 7, showing the link was reconnected to
				// the templated node a.
				Assert.Equal("7", ((ShapeNode)diagram.Links[0].Origin).Shape.Id);
			}
		}

		[Fact]
		public void ViewerPropertiesIndexSymbolsByDiagramItem()
		{
			string xml;
			using (var diagram = new Diagram())
			{
				var map = new ProcessMapEditor.Data.V3.ProcessMap(diagram);
				diagram.ToolTip = "Overview";
				// This node's group link tag holds no process item, so properties[0] is null and
				// Items counts only the second node.
				diagram.Factory.CreateShapeNode(0, 0, 10, 10).Tag = ProcessItemTag.GroupLinkTag;
				var item = new ProcessItem();
				item.Links.Add(new ProcessItemLink { Url = "x.xml", Type = DocumentTypes.ProcessMap });
				diagram.Factory.CreateShapeNode(20, 0, 10, 10).Tag = item;
				xml = map.SaveMap();
			}
			ProcessMapProperties properties = ProcessMapProperties.LoadProcessMapProperties(xml);
			Assert.Null(properties[0]);
			Assert.Equal("x.xml", properties[1].Links[0].Url);
			Assert.Single(properties.Items);
			// The diagram's tooltip is what the saved map gives as alt text.
			Assert.Equal("Overview", ProcessMapUtil.GetAltText(xml));
		}
	}
}
