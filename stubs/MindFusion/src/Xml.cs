// Stand-in for the diagram library's XML save and load: /Diagram/Nodes/Node, /Diagram/Links/Link, /Diagram/Groups/Group.
// Each item's Tag goes into its <Tag> element through the SerializeTag / DeserializeTag events. Written from the callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;
using Pen = MindFusion.Drawing.Pen;

namespace MindFusion.Diagramming
{
	public partial class Diagram
	{
		/// <summary>Removes every item and group (not recorded for undo).</summary>
		public void ClearAll()
		{
			suppressUndo++;
			try
			{
				Selection.Clear();
				items.list.Clear();
				groups.list.Clear();
				activeItem = null;
			}
			finally
			{
				suppressUndo--;
			}
		}

		/// <summary>The diagram as an XML document string.</summary>
		public string SaveToString()
		{
			return SaveToXml().OuterXml;
		}

		/// <summary>Replaces the diagram's content with the one in the XML string.</summary>
		public void LoadFromString(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			LoadFromXml(doc);
		}

		public XmlDocument SaveToXml()
		{
			var doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Diagram");
			doc.AppendChild(root);
			root.SetAttribute("Version", "1");
			SetRect(root, Bounds);
			root.SetAttribute("BackgroundImageAlign", BackgroundImageAlign.ToString());
			root.SetAttribute("LinkCrossings", LinkCrossings.ToString());
			root.SetAttribute("GridSizeX", F(GridSizeX));
			root.SetAttribute("GridSizeY", F(GridSizeY));
			root.SetAttribute("AlignToGrid", AlignToGrid.ToString());
			root.SetAttribute("ShowGrid", ShowGrid.ToString());
			root.SetAttribute("GridStyle", GridStyle.ToString());
			Text(root, "ToolTip", ToolTip);
			Text(root, "BackgroundImageUrl", BackgroundImageUrl);
			Graphic(root, "BackBrush", BackBrush);
			ImageElement(root, "BackgroundImage", BackgroundImage);
			WriteFont(root, "Font", Font);

			List<DiagramItem> all = items.list;
			XmlElement nodes = Child(root, "Nodes");
			XmlElement links = Child(root, "Links");
			for (int i = 0; i < all.Count; i++)
			{
				if (all[i] is ShapeNode)
					WriteNode(Child(nodes, "Node"), (ShapeNode)all[i], i);
				else if (all[i] is DiagramLink)
					WriteLink(Child(links, "Link"), (DiagramLink)all[i], i);
			}
			XmlElement groupsElement = Child(root, "Groups");
			foreach (Group g in groups.list.Where(g => all.Contains(g.MainItem)))
			{
				XmlElement ge = Child(groupsElement, "Group");
				ge.SetAttribute("MainItem", all.IndexOf(g.MainItem).ToString());
				ge.SetAttribute("FollowMasterRotation", g.FollowMasterRotation.ToString());
				ge.SetAttribute("AutoDeleteItems", g.AutoDeleteItems.ToString());
				foreach (DiagramNode n in g.attached.Where(all.Contains))
				{
					XmlElement a = Child(ge, "Attachment");
					a.SetAttribute("Node", all.IndexOf(n).ToString());
					RectangleF p = g.places[n];
					a.SetAttribute("Left", F(p.Left));
					a.SetAttribute("Top", F(p.Top));
					a.SetAttribute("Right", F(p.Right));
					a.SetAttribute("Bottom", F(p.Bottom));
				}
			}
			return doc;
		}

		public void LoadFromXml(XmlDocument doc)
		{
			XmlElement root = doc.DocumentElement;
			if (root == null || root.Name != "Diagram")
				throw new FormatException("Not a diagram document.");
			ClearAll();
			suppressUndo++;
			try
			{
				Bounds = GetRect(root);
				BackgroundImageAlign = Enum<ImageAlign>(root, "BackgroundImageAlign", ImageAlign.Center);
				LinkCrossings = Enum<LinkCrossings>(root, "LinkCrossings", LinkCrossings.Straight);
				GridSizeX = Float(root, "GridSizeX", GridSizeX);
				GridSizeY = Float(root, "GridSizeY", GridSizeY);
				AlignToGrid = root.GetAttribute("AlignToGrid") == "True";
				ShowGrid = root.GetAttribute("ShowGrid") == "True";
				GridStyle = Enum<GridStyle>(root, "GridStyle", GridStyle.Points);
				ToolTip = TextOf(root, "ToolTip");
				BackgroundImageUrl = TextOf(root, "BackgroundImageUrl");
				BackBrush = (GraphicObject.FromXml(root["BackBrush"]) as Brush) ?? BackBrush;
				BackgroundImage = ReadImage(root, "BackgroundImage");
				Font = ReadFont(root, "Font") ?? Font;

				var byId = new SortedDictionary<int, DiagramItem>();
				XmlElement nodes = root["Nodes"];
				if (nodes != null)
				{
					foreach (XmlElement e in nodes.ChildNodes.OfType<XmlElement>())
					{
						var node = new ShapeNode();
						node.diagram = this;
						ReadNode(e, node);
						byId[int.Parse(e.GetAttribute("Id"))] = node;
					}
				}
				XmlElement links = root["Links"];
				if (links != null)
				{
					foreach (XmlElement e in links.ChildNodes.OfType<XmlElement>())
					{
						var link = new DiagramLink();
						link.diagram = this;
						ReadLink(e, link, byId);
						byId[int.Parse(e.GetAttribute("Id"))] = link;
					}
				}
				foreach (DiagramItem item in byId.Values)
				{
					int z = item.zIndex;
					InsertItem(item);
					item.zIndex = z;
				}
				XmlElement groupsElement = root["Groups"];
				if (groupsElement != null)
				{
					foreach (XmlElement ge in groupsElement.ChildNodes.OfType<XmlElement>())
					{
						var g = new Group(byId[int.Parse(ge.GetAttribute("MainItem"))]);
						g.FollowMasterRotation = ge.GetAttribute("FollowMasterRotation") == "True";
						g.AutoDeleteItems = ge.GetAttribute("AutoDeleteItems") == "True";
						foreach (XmlElement a in ge.ChildNodes.OfType<XmlElement>())
						{
							g.Attach((DiagramNode)byId[int.Parse(a.GetAttribute("Node"))], RectangleF.FromLTRB(
								Float(a, "Left", 0), Float(a, "Top", 0), Float(a, "Right", 0), Float(a, "Bottom", 0)));
						}
						AddGroup(g);
					}
				}
			}
			finally
			{
				suppressUndo--;
			}
		}

		private void WriteItem(XmlElement e, DiagramItem item, int id)
		{
			e.SetAttribute("Id", id.ToString());
			e.SetAttribute("ZIndex", item.zIndex.ToString());
			e.SetAttribute("Locked", item.Locked.ToString());
			e.SetAttribute("ShadowOffsetX", F(item.ShadowOffsetX));
			e.SetAttribute("ShadowOffsetY", F(item.ShadowOffsetY));
			e.SetAttribute("Weight", F(item.Weight));
			Text(e, "HyperLink", item.HyperLink);
			Text(e, "ToolTip", item.ToolTip);
			Graphic(e, "Brush", item.Brush);
			Graphic(e, "Pen", item.Pen);
			Graphic(e, "ShadowBrush", item.ShadowBrush);
			WriteFont(e, "Font", item.Font);
			WriteTag(e, item, item.Tag);
		}

		private void ReadItem(XmlElement e, DiagramItem item)
		{
			item.zIndex = int.Parse(e.GetAttribute("ZIndex"));
			item.Locked = e.GetAttribute("Locked") == "True";
			item.ShadowOffsetX = Float(e, "ShadowOffsetX", 0);
			item.ShadowOffsetY = Float(e, "ShadowOffsetY", 0);
			item.Weight = Float(e, "Weight", 0);
			item.HyperLink = TextOf(e, "HyperLink");
			item.ToolTip = TextOf(e, "ToolTip");
			item.Brush = GraphicObject.FromXml(e["Brush"]) as Brush;
			item.Pen = (GraphicObject.FromXml(e["Pen"]) as Pen) ?? item.Pen;
			item.ShadowBrush = GraphicObject.FromXml(e["ShadowBrush"]) as Brush;
			item.Font = ReadFont(e, "Font") ?? Font;
			item.Tag = ReadTag(e, item);
		}

		private void WriteNode(XmlElement e, ShapeNode node, int id)
		{
			WriteItem(e, node, id);
			SetRect(e, node.bounds);
			e.SetAttribute("RotationAngle", F(node.RotationAngle));
			e.SetAttribute("Transparent", node.Transparent.ToString());
			e.SetAttribute("EnableStyledText", node.EnableStyledText.ToString());
			e.SetAttribute("PolygonalTextLayout", node.PolygonalTextLayout.ToString());
			e.SetAttribute("RotateText", node.RotateText.ToString());
			e.SetAttribute("KeepRatio", node.Constraints.KeepRatio.ToString());
			e.SetAttribute("TextColor", GraphicObject.ColorText(node.TextColor));
			e.SetAttribute("ImageAlign", node.ImageAlign.ToString());
			e.SetAttribute("TextAlignment", node.TextFormat.Alignment.ToString());
			e.SetAttribute("TextLineAlignment", node.TextFormat.LineAlignment.ToString());
			Text(e, "Text", node.Text);
			WriteShape(e, node.Shape);
			ImageElement(e, "Image", node.Image);
			if (node.AnchorPattern != null)
			{
				XmlElement ap = Child(e, "AnchorPattern");
				foreach (AnchorPoint p in node.AnchorPattern.Points)
				{
					XmlElement pe = Child(ap, "Point");
					pe.SetAttribute("X", F(p.X));
					pe.SetAttribute("Y", F(p.Y));
					pe.SetAttribute("AllowIncoming", p.AllowIncoming.ToString());
					pe.SetAttribute("AllowOutgoing", p.AllowOutgoing.ToString());
				}
			}
		}

		private void ReadNode(XmlElement e, ShapeNode node)
		{
			ReadItem(e, node);
			node.bounds = GetRect(e);
			node.RotationAngle = Float(e, "RotationAngle", 0);
			node.Transparent = e.GetAttribute("Transparent") == "True";
			node.EnableStyledText = e.GetAttribute("EnableStyledText") == "True";
			node.PolygonalTextLayout = e.GetAttribute("PolygonalTextLayout") == "True";
			node.RotateText = e.GetAttribute("RotateText") == "True";
			node.Constraints.KeepRatio = e.GetAttribute("KeepRatio") == "True";
			node.TextColor = GraphicObject.ParseColor(e.GetAttribute("TextColor"));
			node.ImageAlign = Enum<ImageAlign>(e, "ImageAlign", ImageAlign.Fit);
			node.TextFormat.Alignment = Enum<StringAlignment>(e, "TextAlignment", StringAlignment.Center);
			node.TextFormat.LineAlignment = Enum<StringAlignment>(e, "TextLineAlignment", StringAlignment.Center);
			node.Text = TextOf(e, "Text") ?? "";
			node.Shape = ReadShape(e["Shape"]) ?? Shape.Rectangle;
			node.Image = ReadImage(e, "Image");
			XmlElement ap = e["AnchorPattern"];
			if (ap != null)
			{
				node.AnchorPattern = new AnchorPattern(ap.ChildNodes.OfType<XmlElement>().Select(p => new AnchorPoint(
					Float(p, "X", 0), Float(p, "Y", 0), p.GetAttribute("AllowIncoming") == "True", p.GetAttribute("AllowOutgoing") == "True")).ToArray());
			}
		}

		private void WriteLink(XmlElement e, DiagramLink link, int id)
		{
			WriteItem(e, link, id);
			List<DiagramItem> all = items.list;
			e.SetAttribute("Origin", link.Origin is DummyNode || link.Origin == null ? "-1" : all.IndexOf(link.Origin).ToString());
			e.SetAttribute("Destination", link.Destination is DummyNode || link.Destination == null ? "-1" : all.IndexOf(link.Destination).ToString());
			e.SetAttribute("Style", link.Style.ToString());
			e.SetAttribute("SegmentCount", link.SegmentCount.ToString());
			e.SetAttribute("AutoRoute", link.AutoRoute.ToString());
			e.SetAttribute("HandlesStyle", link.HandlesStyle.ToString());
			e.SetAttribute("RetainForm", link.RetainForm.ToString());
			e.SetAttribute("TextColor", GraphicObject.ColorText(link.TextColor));
			e.SetAttribute("TextStyle", link.TextStyle.ToString());
			e.SetAttribute("HeadShapeSize", F(link.HeadShapeSize));
			e.SetAttribute("BaseShapeSize", F(link.BaseShapeSize));
			Text(e, "Text", link.Text);
			Graphic(e, "HeadPen", link.HeadPen);
			WriteShape(Child(e, "HeadShape"), link.HeadShape);
			WriteShape(Child(e, "BaseShape"), link.BaseShape);
			XmlElement pts = Child(e, "Points");
			foreach (PointF p in link.ControlPoints)
			{
				XmlElement pe = Child(pts, "Point");
				pe.SetAttribute("X", F(p.X));
				pe.SetAttribute("Y", F(p.Y));
			}
		}

		private void ReadLink(XmlElement e, DiagramLink link, SortedDictionary<int, DiagramItem> byId)
		{
			ReadItem(e, link);
			int o = int.Parse(e.GetAttribute("Origin")), d = int.Parse(e.GetAttribute("Destination"));
			link.SetEnds(o < 0 ? Dummy : (DiagramNode)byId[o], d < 0 ? Dummy : (DiagramNode)byId[d]);
			link.Style = Enum<LinkStyle>(e, "Style", LinkStyle.Polyline);
			link.SegmentCount = short.Parse(e.GetAttribute("SegmentCount"));
			link.AutoRoute = e.GetAttribute("AutoRoute") == "True";
			link.HandlesStyle = Enum<HandlesStyle>(e, "HandlesStyle", HandlesStyle.Thick);
			link.RetainForm = e.GetAttribute("RetainForm") == "True";
			link.TextColor = GraphicObject.ParseColor(e.GetAttribute("TextColor"));
			link.TextStyle = Enum<LinkTextStyle>(e, "TextStyle", LinkTextStyle.Center);
			link.HeadShapeSize = Float(e, "HeadShapeSize", 5);
			link.BaseShapeSize = Float(e, "BaseShapeSize", 5);
			link.Text = TextOf(e, "Text") ?? "";
			link.HeadPen = (GraphicObject.FromXml(e["HeadPen"]) as Pen) ?? link.HeadPen;
			link.HeadShape = ReadShape(e["HeadShape"]["Shape"]);
			link.BaseShape = ReadShape(e["BaseShape"]["Shape"]);
			foreach (XmlElement pe in e["Points"].ChildNodes.OfType<XmlElement>())
				link.ControlPoints.Add(new PointF(Float(pe, "X", 0), Float(pe, "Y", 0)));
		}

		private void WriteTag(XmlElement parent, DiagramItem item, object tag)
		{
			if (tag == null)
				return;
			XmlElement e = Child(parent, "Tag");
			var args = new SerializeTagEventArgs(item, tag, e);
			if (SerializeTag != null)
				SerializeTag(this, args);
			if (!args.Handled && e.ChildNodes.Count == 0)
			{
				e.SetAttribute("Type", tag.GetType().FullName);
				e.InnerText = Convert.ToString(tag, CultureInfo.InvariantCulture);
			}
		}

		private object ReadTag(XmlElement parent, DiagramItem item)
		{
			XmlElement e = parent["Tag"];
			if (e == null)
				return null;
			var args = new SerializeTagEventArgs(item, null, e);
			if (DeserializeTag != null)
				DeserializeTag(this, args);
			if (args.Tag == null && !args.Handled && e.HasAttribute("Type"))
			{
				Type t = Type.GetType(e.GetAttribute("Type"));
				if (t != null && (t.IsPrimitive || t == typeof(string)))
					return Convert.ChangeType(e.InnerText, t, CultureInfo.InvariantCulture);
			}
			return args.Tag;
		}

		private static void WriteShape(XmlElement parent, Shape shape)
		{
			if (shape != null)
				parent.AppendChild(ShapeXml(parent.OwnerDocument, shape));
		}

		private static XmlElement ShapeXml(XmlDocument doc, Shape shape)
		{
			XmlElement e = doc.CreateElement("Shape");
			if (shape.Id != null)
				e.SetAttribute("Id", shape.Id);
			e.SetAttribute("Closed", shape.Closed.ToString());
			if (shape.ImageLocation != null)
				e.SetAttribute("ImageLocation", shape.ImageLocation);
			foreach (ElementTemplate t in shape.Outline)
			{
				XmlElement te = Child(e, "Element");
				te.SetAttribute("Kind", t.Kind);
				te.SetAttribute("Values", string.Join(",", t.Values.Select(F)));
				te.SetAttribute("Color", GraphicObject.ColorText(t.Color));
				te.SetAttribute("DashStyle", t.DashStyle.ToString());
				te.SetAttribute("Width", F(t.Width));
			}
			ImageElement(e, "Image", shape.Image);
			return e;
		}

		/// <summary>A saved shape; a registered shape with the same id and outline is reused as it is.</summary>
		private static Shape ReadShape(XmlElement e)
		{
			if (e == null)
				return null;
			string id = e.HasAttribute("Id") ? e.GetAttribute("Id") : null;
			Shape known = Shape.FromId(id);
			if (known != null && ShapeXml(e.OwnerDocument, known).OuterXml == e.OuterXml)
				return known;
			ElementTemplate[] outline = e.ChildNodes.OfType<XmlElement>().Where(t => t.Name == "Element").Select(t =>
			{
				ElementTemplate et = ElementTemplate.Create(t.GetAttribute("Kind"), t.GetAttribute("Values").Split(',').Select(v => GraphicObject.ParseFloat(v)).ToArray());
				et.Color = GraphicObject.ParseColor(t.GetAttribute("Color"));
				et.DashStyle = Enum<DashStyle>(t, "DashStyle", DashStyle.Custom);
				et.Width = Float(t, "Width", -1);
				return et;
			}).ToArray();
			var shape = known != null ? (Shape)known.Clone() : new Shape(outline, e.GetAttribute("Closed") != "False", id);
			if (known != null)
				shape.SetOutline(outline, e.GetAttribute("Closed") != "False");
			shape.ImageLocation = e.HasAttribute("ImageLocation") ? e.GetAttribute("ImageLocation") : null;
			shape.Image = ReadImage(e, "Image");
			return shape;
		}

		private static void WriteFont(XmlElement parent, string name, Font font)
		{
			if (font == null)
				return;
			XmlElement e = Child(parent, name);
			e.SetAttribute("Name", font.Name);
			e.SetAttribute("Size", F(font.Size));
			e.SetAttribute("Style", font.Style.ToString());
			e.SetAttribute("Unit", font.Unit.ToString());
		}

		private static Font ReadFont(XmlElement parent, string name)
		{
			XmlElement e = parent[name];
			if (e == null)
				return null;
			return new Font(e.GetAttribute("Name"), Float(e, "Size", 10), Enum<FontStyle>(e, "Style", FontStyle.Regular), Enum<GraphicsUnit>(e, "Unit", GraphicsUnit.Point));
		}

		private static void ImageElement(XmlElement parent, string name, Image image)
		{
			if (image == null)
				return;
			using (var ms = new MemoryStream())
			{
				using (var copy = new Bitmap(image))
					copy.Save(ms, ImageFormat.Png);
				Text(parent, name, Convert.ToBase64String(ms.ToArray()));
			}
		}

		private static Image ReadImage(XmlElement parent, string name)
		{
			string text = TextOf(parent, name);
			if (string.IsNullOrEmpty(text))
				return null;
			using (var ms = new MemoryStream(Convert.FromBase64String(text)))
			using (var loaded = Image.FromStream(ms))
				return new Bitmap(loaded);
		}

		private static void Graphic(XmlElement parent, string name, GraphicObject obj)
		{
			if (obj != null)
				parent.AppendChild(GraphicObject.ToXml(parent.OwnerDocument, obj, name));
		}

		private static XmlElement Child(XmlElement parent, string name)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(name);
			parent.AppendChild(e);
			return e;
		}

		private static void Text(XmlElement parent, string name, string value)
		{
			if (value != null)
				Child(parent, name).InnerText = value;
		}

		private static string TextOf(XmlElement parent, string name)
		{
			XmlElement e = parent[name];
			return e == null ? null : e.InnerText;
		}

		private static void SetRect(XmlElement e, RectangleF r)
		{
			e.SetAttribute("X", F(r.X));
			e.SetAttribute("Y", F(r.Y));
			e.SetAttribute("Width", F(r.Width));
			e.SetAttribute("Height", F(r.Height));
		}

		private static RectangleF GetRect(XmlElement e)
		{
			return new RectangleF(Float(e, "X", 0), Float(e, "Y", 0), Float(e, "Width", 0), Float(e, "Height", 0));
		}

		private static string F(float f)
		{
			return GraphicObject.FloatText(f);
		}

		private static float Float(XmlElement e, string name, float fallback)
		{
			return e.HasAttribute(name) ? GraphicObject.ParseFloat(e.GetAttribute(name)) : fallback;
		}

		private static T Enum<T>(XmlElement e, string name, T fallback) where T : struct
		{
			T value;
			return System.Enum.TryParse(e.GetAttribute(name), out value) ? value : fallback;
		}
	}
}
