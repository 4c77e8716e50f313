// Stand-in for the diagram library's shapes (node outlines and arrow heads), anchor points, enums and event arguments.
// Written from the callers in the editor and the server; outlines are element lists in percent of the node's box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace MindFusion.Diagramming
{
	/// <summary>
	/// One element of a shape outline, in percent (0-100) of the node's bounding box. An empty Color,
	/// DashStyle.Custom and Width -1 mean "use the node's pen".
	/// </summary>
	public abstract class ElementTemplate
	{
		protected ElementTemplate()
		{
			Color = Color.Empty;
			DashStyle = DashStyle.Custom;
			Width = -1;
		}

		public Color Color { get; set; }

		public DashStyle DashStyle { get; set; }

		public float Width { get; set; }

		internal abstract void AddTo(GraphicsPath path, RectangleF r);

		internal abstract string Kind { get; }

		internal abstract float[] Values { get; }

		internal ElementTemplate Copy()
		{
			return (ElementTemplate)MemberwiseClone();
		}

		internal static PointF At(RectangleF r, float x, float y)
		{
			return new PointF(r.X + r.Width * x / 100, r.Y + r.Height * y / 100);
		}

		internal static ElementTemplate Create(string kind, float[] v)
		{
			switch (kind)
			{
				case "Line": return new LineTemplate(v[0], v[1], v[2], v[3]);
				case "Arc": return new ArcTemplate(v[0], v[1], v[2], v[3], v[4], v[5]);
				case "Bezier": return new BezierTemplate(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
				default: throw new ArgumentException("Unknown outline element " + kind);
			}
		}
	}

	/// <summary>A straight outline segment.</summary>
	public class LineTemplate : ElementTemplate
	{
		private readonly float x1, y1, x2, y2;

		public LineTemplate(float x1, float y1, float x2, float y2)
		{
			this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
		}

		internal override void AddTo(GraphicsPath path, RectangleF r)
		{
			path.AddLine(At(r, x1, y1), At(r, x2, y2));
		}

		internal override string Kind { get { return "Line"; } }

		internal override float[] Values { get { return new[] { x1, y1, x2, y2 }; } }
	}

	/// <summary>An elliptic arc inside the box (x, y, w, h), angles in degrees.</summary>
	public class ArcTemplate : ElementTemplate
	{
		private readonly float x, y, w, h, start, sweep;

		public ArcTemplate(float x, float y, float w, float h, float startAngle, float sweepAngle)
		{
			this.x = x; this.y = y; this.w = w; this.h = h; start = startAngle; sweep = sweepAngle;
		}

		internal override void AddTo(GraphicsPath path, RectangleF r)
		{
			PointF p = At(r, x, y);
			float aw = r.Width * w / 100, ah = r.Height * h / 100;
			if (aw > 0 && ah > 0)
				path.AddArc(p.X, p.Y, aw, ah, start, sweep);
		}

		internal override string Kind { get { return "Arc"; } }

		internal override float[] Values { get { return new[] { x, y, w, h, start, sweep }; } }
	}

	/// <summary>A cubic Bezier outline segment.</summary>
	public class BezierTemplate : ElementTemplate
	{
		private readonly float[] v;

		public BezierTemplate(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			v = new[] { x1, y1, x2, y2, x3, y3, x4, y4 };
		}

		internal override void AddTo(GraphicsPath path, RectangleF r)
		{
			path.AddBezier(At(r, v[0], v[1]), At(r, v[2], v[3]), At(r, v[4], v[5]), At(r, v[6], v[7]));
		}

		internal override string Kind { get { return "Bezier"; } }

		internal override float[] Values { get { return (float[])v.Clone(); } }
	}

	/// <summary>
	/// A node outline or arrow head. Shapes made with an id are registered, so <see cref="FromId"/> finds them
	/// (the predefined ones: Rectangle, Ellipse, RoundRect, Decision, Parallelogram and the ArrowHeads fields by name).
	/// </summary>
	public class Shape : ICloneable
	{
		private static readonly Dictionary<string, Shape> registry = new Dictionary<string, Shape>();

		public Shape(ElementTemplate[] outline, string id)
			: this(outline, true, id)
		{
		}

		/// <summary>A closed outline is filled; an open one (e.g. a line arrow head) is only stroked.</summary>
		public Shape(ElementTemplate[] outline, bool closed, string id)
		{
			Outline = outline ?? new ElementTemplate[0];
			Closed = closed;
			Id = id;
			if (id != null)
			{
				lock (registry)
					registry[id] = this;
			}
		}

		public string Id { get; private set; }

		internal void SetOutline(ElementTemplate[] outline, bool closed)
		{
			Outline = outline;
			Closed = closed;
		}

		public ElementTemplate[] Outline { get; private set; }

		public bool Closed { get; private set; }

		public Image Image { get; set; }

		public string ImageLocation { get; set; }

		/// <summary>The registered shape with this id, or null.</summary>
		public static Shape FromId(string id)
		{
			Shape shape = ArrowHeads.None;
			lock (registry)
				return id != null && registry.TryGetValue(id, out shape) ? shape : null;
		}

		public object Clone()
		{
			var copy = (Shape)MemberwiseClone();
			copy.Outline = Outline.Select(e => e.Copy()).ToArray();
			return copy;
		}

		public override string ToString()
		{
			return Id ?? "";
		}

		/// <summary>The outline laid into r; closed shapes get a closed figure.</summary>
		internal GraphicsPath CreatePath(RectangleF r)
		{
			var path = new GraphicsPath();
			foreach (ElementTemplate e in Outline)
				e.AddTo(path, r);
			if (Closed && path.PointCount > 0)
				path.CloseFigure();
			return path;
		}

		internal static readonly Shape Rectangle = new Shape(Lines(0, 0, 100, 0, 100, 100, 0, 100, 0, 0), "Rectangle");
		internal static readonly Shape Ellipse = new Shape(new ElementTemplate[] { new ArcTemplate(0, 0, 100, 100, 0, 360) }, "Ellipse");
		internal static readonly Shape RoundRect = new Shape(new ElementTemplate[]
		{
			new ArcTemplate(0, 0, 20, 20, 180, 90), new LineTemplate(10, 0, 90, 0), new ArcTemplate(80, 0, 20, 20, 270, 90),
			new LineTemplate(100, 10, 100, 90), new ArcTemplate(80, 80, 20, 20, 0, 90), new LineTemplate(90, 100, 10, 100),
			new ArcTemplate(0, 80, 20, 20, 90, 90), new LineTemplate(0, 90, 0, 10)
		}, "RoundRect");
		internal static readonly Shape Decision = new Shape(Lines(50, 0, 100, 50, 50, 100, 0, 50, 50, 0), "Decision");
		internal static readonly Shape Parallelogram = new Shape(Lines(20, 0, 100, 0, 80, 100, 0, 100, 20, 0), "Parallelogram");

		/// <summary>Line elements joining the given x,y pairs in order.</summary>
		internal static ElementTemplate[] Lines(params float[] xy)
		{
			var list = new List<ElementTemplate>();
			for (int i = 0; i + 3 < xy.Length; i += 2)
				list.Add(new LineTemplate(xy[i], xy[i + 1], xy[i + 2], xy[i + 3]));
			return list.ToArray();
		}
	}

	/// <summary>
	/// Arrow head shapes. Their outline is drawn in a box of HeadShapeSize with the tip at (50, 0) pointing
	/// along the link, the box centred on the line.
	/// </summary>
	public static class ArrowHeads
	{
		public static readonly Shape None = new Shape(new ElementTemplate[0], false, "None");
		public static readonly Shape Triangle = new Shape(Shape.Lines(50, 0, 100, 100, 0, 100, 50, 0), "Triangle");
		public static readonly Shape Arrow = new Shape(Shape.Lines(0, 100, 50, 0, 100, 100), false, "Arrow");
		public static readonly Shape PointerArrow = new Shape(Shape.Lines(50, 0, 100, 100, 50, 70, 0, 100, 50, 0), "PointerArrow");
		public static readonly Shape Rhombus = new Shape(Shape.Lines(50, 0, 100, 50, 50, 100, 0, 50, 50, 0), "Rhombus");
		public static readonly Shape Circle = new Shape(new ElementTemplate[] { new ArcTemplate(0, 0, 100, 100, 0, 360) }, "Circle");
		public static readonly Shape Tetragon = new Shape(Shape.Lines(0, 0, 100, 0, 100, 100, 0, 100, 0, 0), "Tetragon");
	}

	/// <summary>A point where links attach, in percent of the node's box.</summary>
	public class AnchorPoint
	{
		public AnchorPoint(float x, float y, bool allowIncoming, bool allowOutgoing)
		{
			X = x;
			Y = y;
			AllowIncoming = allowIncoming;
			AllowOutgoing = allowOutgoing;
			Color = Color.Black;
		}

		public float X { get; private set; }

		public float Y { get; private set; }

		public bool AllowIncoming { get; private set; }

		public bool AllowOutgoing { get; private set; }

		public Color Color { get; set; }
	}

	public class AnchorPointCollection : MindFusion.Drawing.ListCollection<AnchorPoint>
	{
		internal AnchorPointCollection(IEnumerable<AnchorPoint> points)
		{
			list.AddRange(points);
		}
	}

	public class AnchorPattern
	{
		public AnchorPattern(AnchorPoint[] points)
		{
			Points = new AnchorPointCollection(points);
		}

		public AnchorPointCollection Points { get; private set; }
	}

	/// <summary>Alias target only: no member is used.</summary>
	public class Label
	{
	}

	public enum Behavior { Modify, DrawShapes, DrawLinks }

	public enum LinkStyle { Cascading, Polyline, Bezier }

	public enum LinkCrossings { Straight, Arcs, Cut }

	public enum LinkTextStyle { Center, Follow, Segment, Rotate, OverLongestSegment }

	public enum HandlesStyle { Thick, Invisible }

	public enum HitTestPriority { NodesBeforeLinks }

	public enum AutoResize { None, GrowOnly }

	public enum DelKeyAction { None, DeleteSelectedItems }

	public enum ModificationStart { SelectedOnly }

	public enum MouseButtonActions { None, Pan }

	public enum ControlMouseAction { TemporaryClickAction }

	public enum GridStyle { Points, Lines }

	public enum RulerUnit { Pixel, Millimeter }

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(DiagramNode node) { Node = node; }
		public DiagramNode Node { get; private set; }
	}

	public class NodeValidationEventArgs : EventArgs
	{
		public NodeValidationEventArgs(DiagramNode node) { Node = node; }
		public DiagramNode Node { get; private set; }
	}

	public class LinkEventArgs : EventArgs
	{
		public LinkEventArgs(DiagramLink link) { Link = link; }
		public DiagramLink Link { get; private set; }
	}

	public class ValidationEventArgs : EventArgs
	{
	}

	public class AnchorPointEventArgs : EventArgs
	{
		public AnchorPointEventArgs(DiagramLink link) { Link = link; }
		public DiagramLink Link { get; private set; }
	}

	public class DrawItemEventArgs : EventArgs
	{
		public DrawItemEventArgs(DiagramItem item, Graphics graphics) { Item = item; Graphics = graphics; }
		public DiagramItem Item { get; private set; }
		public Graphics Graphics { get; private set; }
	}

	public class DiagramEventArgs : EventArgs
	{
		public DiagramEventArgs(Graphics graphics) { Graphics = graphics; }
		public Graphics Graphics { get; private set; }
	}

	/// <summary>
	/// Raised while saving (Tag to XML) and loading (XML to Tag). Saving: write into <see cref="Element"/>
	/// (the &lt;Tag&gt; element) and set Handled. Loading: read <see cref="Element"/> and set <see cref="Tag"/>.
	/// </summary>
	public class SerializeTagEventArgs : EventArgs
	{
		public SerializeTagEventArgs(DiagramItem item, object tag, System.Xml.XmlElement element)
		{
			Item = item;
			Tag = tag;
			Element = element;
		}

		/// <summary>The item whose tag is written or read.</summary>
		public DiagramItem Item { get; private set; }

		public object Tag { get; set; }

		public System.Xml.XmlElement Element { get; private set; }

		public bool Handled { get; set; }
	}
}
