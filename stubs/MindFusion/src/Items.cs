// Stand-in for the diagram library's items: DiagramItem, nodes (ShapeNode, DummyNode), DiagramLink and Group.
// Written from the callers in the editor and the server. Document units are millimetres.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Pen = MindFusion.Drawing.Pen;

namespace MindFusion.Diagramming
{
	/// <summary>Anything placed on a diagram.</summary>
	public abstract partial class DiagramItem
	{
		internal Diagram diagram;
		internal int zIndex;

		protected DiagramItem()
		{
			Pen = new Pen(Color.Black, 0);
			Brush = new SolidBrush(Color.White);
			ShadowBrush = new SolidBrush(Color.FromArgb(128, Color.Gray));
			Font = new Font("Microsoft Sans Serif", 10f);
		}

		public object Tag { get; set; }

		public string HyperLink { get; set; }

		public string ToolTip { get; set; }

		public bool Locked { get; set; }

		public Brush Brush { get; set; }

		public Pen Pen { get; set; }

		public Font Font { get; set; }

		public Brush ShadowBrush { get; set; }

		public float ShadowOffsetX { get; set; }

		public float ShadowOffsetY { get; set; }

		public float Weight { get; set; }

		/// <summary>Draw order: the item's place among the diagram's items, higher drawn later (on top); setting it
		/// moves the item to that place, the others keeping their order.</summary>
		public int ZIndex
		{
			get
			{
				int at = diagram == null ? -1 : ZOrder().IndexOf(this);
				return at < 0 ? zIndex : at;
			}
			set
			{
				List<DiagramItem> order = diagram == null ? null : ZOrder();
				if (order == null || !order.Remove(this))
				{
					zIndex = value;
					return;
				}
				order.Insert(Math.Max(0, Math.Min(value, order.Count)), this);
				for (int n = 0; n < order.Count; n++)
					order[n].zIndex = n;
			}
		}

		private List<DiagramItem> ZOrder()
		{
			return diagram.Items.Select((item, i) => new { item, i }).OrderBy(x => x.item.zIndex).ThenBy(x => x.i).Select(x => x.item).ToList();
		}

		/// <summary>The group whose main item this is, or null.</summary>
		public Group SubordinateGroup
		{
			get { return diagram == null ? null : diagram.Groups.FirstOrDefault(g => g.MainItem == this); }
		}

		internal virtual HandlesStyle ItemHandlesStyle
		{
			get { return HandlesStyle.Thick; }
		}

		public abstract RectangleF GetBounds();

		internal abstract bool HitTest(PointF p);

		internal abstract void Offset(float dx, float dy);

		/// <summary>Called after an undo/redo restored the fields.</summary>
		internal virtual void Restored()
		{
		}

		public DiagramItem Clone(bool clipboard)
		{
			var copy = (DiagramItem)MemberwiseClone();
			CopyFields(this, copy);
			copy.diagram = null;
			return copy;
		}

		/// <summary>Copies every field (brushes, pens, points and formats as copies), keeping the target's diagram.</summary>
		internal static void CopyFields(DiagramItem from, DiagramItem to)
		{
			for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType == typeof(Diagram))
						continue;
					object v = f.GetValue(from);
					if (v is GraphicObject)
						v = ((GraphicObject)v).Clone();
					else if (v is PointCollection)
						v = ((PointCollection)v).Clone();
					else if (v is StringFormat)
						v = ((StringFormat)v).Clone();
					else if (v is NodeConstraints)
						v = ((NodeConstraints)v).Clone();
					f.SetValue(to, v);
				}
			}
		}

		public void ZTop()
		{
			if (diagram != null)
				zIndex = diagram.Items.Max(i => i.zIndex) + 1;
		}

		public void ZBottom()
		{
			if (diagram != null)
				zIndex = diagram.Items.Min(i => i.zIndex) - 1;
		}

		public void ZLevelUp()
		{
			SwapZ(diagram == null ? null : diagram.Items.Where(i => i.zIndex > zIndex).OrderBy(i => i.zIndex).FirstOrDefault());
		}

		public void ZLevelDown()
		{
			SwapZ(diagram == null ? null : diagram.Items.Where(i => i.zIndex < zIndex).OrderByDescending(i => i.zIndex).FirstOrDefault());
		}

		private void SwapZ(DiagramItem other)
		{
			if (other == null)
				return;
			int z = other.zIndex;
			other.zIndex = zIndex;
			zIndex = z;
		}
	}

	/// <summary>Node size rules.</summary>
	public class NodeConstraints
	{
		public bool KeepRatio { get; set; }

		internal NodeConstraints Clone()
		{
			return (NodeConstraints)MemberwiseClone();
		}
	}

	/// <summary>A box on the diagram that links connect to.</summary>
	public abstract partial class DiagramNode : DiagramItem
	{
		internal RectangleF bounds;

		public RectangleF Bounds
		{
			get { return bounds; }
			set { SetBounds(value); }
		}

		public override RectangleF GetBounds()
		{
			return bounds;
		}

		public void Move(float x, float y)
		{
			SetBounds(new RectangleF(x, y, bounds.Width, bounds.Height));
		}

		/// <summary>Sets the box; links follow and the nodes of the group it leads are laid out again.</summary>
		internal virtual void SetBounds(RectangleF r)
		{
			bounds = r;
			BoundsChanged();
		}

		internal void BoundsChanged()
		{
			if (diagram == null)
				return;
			foreach (DiagramLink link in GetAllLinks())
				link.NodeMoved(this);
			Group group = SubordinateGroup;
			if (group != null)
				group.Layout();
			diagram.Grow(bounds);
		}

		internal override void Restored()
		{
			BoundsChanged();
		}

		internal override bool HitTest(PointF p)
		{
			return bounds.Contains(p);
		}

		internal override void Offset(float dx, float dy)
		{
			Move(bounds.X + dx, bounds.Y + dy);
		}

		public DiagramLinkCollection GetAllLinks()
		{
			return LinksWhere(l => l.Origin == this || l.Destination == this);
		}

		public DiagramLinkCollection IncomingLinks
		{
			get { return LinksWhere(l => l.Destination == this); }
		}

		public DiagramLinkCollection OutgoingLinks
		{
			get { return LinksWhere(l => l.Origin == this); }
		}

		private DiagramLinkCollection LinksWhere(Func<DiagramLink, bool> test)
		{
			var result = new DiagramLinkCollection();
			if (diagram != null)
			{
				foreach (DiagramLink link in diagram.Items.OfType<DiagramLink>().Where(test))
					result.Add(link);
			}
			return result;
		}

		internal PointF Center
		{
			get { return new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2); }
		}

		/// <summary>Where a link towards <paramref name="toward"/> meets this node: the nearest anchor point, else the box edge.</summary>
		internal virtual PointF GetLinkPoint(PointF toward)
		{
			PointF c = Center;
			float dx = toward.X - c.X, dy = toward.Y - c.Y;
			if (dx == 0 && dy == 0)
				return c;
			float tx = dx == 0 ? float.MaxValue : bounds.Width / 2 / Math.Abs(dx);
			float ty = dy == 0 ? float.MaxValue : bounds.Height / 2 / Math.Abs(dy);
			float t = Math.Min(tx, ty);
			return new PointF(c.X + dx * t, c.Y + dy * t);
		}
	}

	/// <summary>The free end of a link: a link whose end is the diagram's Dummy keeps its end point as it is.</summary>
	public class DummyNode : DiagramNode
	{
		internal override bool HitTest(PointF p)
		{
			return false;
		}

		internal override void Draw(Graphics g)
		{
		}
	}

	/// <summary>A node drawn as a shape outline with fill, text and image.</summary>
	public partial class ShapeNode : DiagramNode
	{
		private float rotationAngle;

		public ShapeNode()
		{
			Shape = Shape.Rectangle;
			Text = "";
			TextColor = Color.Black;
			TextFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			ImageAlign = ImageAlign.Fit;
			Constraints = new NodeConstraints();
		}

		public Shape Shape { get; set; }

		public string Text { get; set; }

		public Color TextColor { get; set; }

		public StringFormat TextFormat { get; set; }

		public Image Image { get; set; }

		public ImageAlign ImageAlign { get; set; }

		/// <summary>A transparent node draws neither outline nor fill, only its text and image.</summary>
		public bool Transparent { get; set; }

		/// <summary>The text carries simple HTML-like markup; it is drawn without the tags.</summary>
		public bool EnableStyledText { get; set; }

		public bool PolygonalTextLayout { get; set; }

		/// <summary>The text turns with the node.</summary>
		public bool RotateText { get; set; }

		public float RotationAngle
		{
			get { return rotationAngle; }
			set
			{
				float old = rotationAngle;
				rotationAngle = value % 360;
				if (rotationAngle < 0)
					rotationAngle += 360;
				if (rotationAngle != old)
					BoundsChanged();
			}
		}

		public NodeConstraints Constraints { get; private set; }

		public AnchorPattern AnchorPattern { get; set; }

		public float GetRotationAngle()
		{
			return rotationAngle;
		}

		/// <summary>The box that holds the node once turned by its rotation angle.</summary>
		public RectangleF GetRotatedBounds()
		{
			if (rotationAngle == 0)
				return bounds;
			PointF[] pts = Corners();
			float minX = pts.Min(p => p.X), minY = pts.Min(p => p.Y);
			return RectangleF.FromLTRB(minX, minY, pts.Max(p => p.X), pts.Max(p => p.Y));
		}

		internal PointF[] Corners()
		{
			var pts = new[] { bounds.Location, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Left, bounds.Bottom) };
			if (rotationAngle != 0)
			{
				using (var m = new System.Drawing.Drawing2D.Matrix())
				{
					m.RotateAt(rotationAngle, Center);
					m.TransformPoints(pts);
				}
			}
			return pts;
		}

		public override RectangleF GetBounds()
		{
			return bounds;
		}

		public void SetRect(RectangleF rect, bool updateLinks)
		{
			SetBounds(rect);
		}

		internal override PointF GetLinkPoint(PointF toward)
		{
			if (AnchorPattern == null || AnchorPattern.Points.Count == 0)
				return base.GetLinkPoint(toward);
			PointF best = PointF.Empty;
			double bestDist = double.MaxValue;
			foreach (AnchorPoint ap in AnchorPattern.Points)
			{
				var p = new PointF(bounds.X + bounds.Width * ap.X / 100, bounds.Y + bounds.Height * ap.Y / 100);
				double d = Math.Pow(p.X - toward.X, 2) + Math.Pow(p.Y - toward.Y, 2);
				if (d < bestDist)
				{
					bestDist = d;
					best = p;
				}
			}
			return best;
		}
	}

	/// <summary>A connector between two nodes (or a free end on the diagram's Dummy), drawn through its control points.</summary>
	public partial class DiagramLink : DiagramItem
	{
		private DiagramNode origin;
		private DiagramNode destination;
		private readonly PointCollection points = new PointCollection();

		public DiagramLink()
		{
			Style = LinkStyle.Polyline;
			SegmentCount = 1;
			Text = "";
			TextColor = Color.Black;
			HeadPen = new Pen(Color.Black, 0);
			Brush = new SolidBrush(Color.Black);
			HeadShape = ArrowHeads.Arrow;
			BaseShape = ArrowHeads.None;
			HeadShapeSize = 5;
			BaseShapeSize = 5;
			HandlesStyle = HandlesStyle.Thick;
		}

		public DiagramNode Origin
		{
			get { return origin; }
			set
			{
				origin = value;
				FitEnd(true);
			}
		}

		public DiagramNode Destination
		{
			get { return destination; }
			set
			{
				destination = value;
				FitEnd(false);
			}
		}

		/// <summary>Sets both ends without touching the points (copies and loading).</summary>
		internal void SetEnds(DiagramNode originNode, DiagramNode destinationNode)
		{
			origin = originNode;
			destination = destinationNode;
		}

		public PointCollection ControlPoints
		{
			get { return points; }
		}

		public LinkStyle Style { get; set; }

		public short SegmentCount { get; set; }

		public bool AutoRoute { get; set; }

		public HandlesStyle HandlesStyle { get; set; }

		/// <summary>The link keeps its form: when an end node moves, the whole link is shifted instead of re-routed.</summary>
		public bool RetainForm { get; set; }

		public string Text { get; set; }

		public Color TextColor { get; set; }

		public LinkTextStyle TextStyle { get; set; }

		public Pen HeadPen { get; set; }

		public Shape HeadShape { get; set; }

		public Shape BaseShape { get; set; }

		public float HeadShapeSize { get; set; }

		public float BaseShapeSize { get; set; }

		internal override HandlesStyle ItemHandlesStyle
		{
			get { return HandlesStyle; }
		}

		public RectangleF Bounds
		{
			get { return GetBounds(); }
		}

		public override RectangleF GetBounds()
		{
			if (points.Count == 0)
				return RectangleF.Empty;
			float minX = points.Min(p => p.X), minY = points.Min(p => p.Y);
			return RectangleF.FromLTRB(minX, minY, points.Max(p => p.X), points.Max(p => p.Y));
		}

		/// <summary>Takes the control points as they were set; the segment count follows them.</summary>
		public void UpdateFromPoints()
		{
			if (points.Count > 1)
				SegmentCount = (short)(Style == LinkStyle.Bezier ? (points.Count - 1) / 3 : points.Count - 1);
			if (diagram != null)
				diagram.Grow(GetBounds());
		}

		/// <summary>Lays the link out again between its end nodes: orthogonal (three segments) for cascading
		/// links, one segment for polylines, one curve for Bezier links.</summary>
		public void Route()
		{
			PointF a = origin == null || origin is DummyNode ? FirstPoint : origin.Center;
			PointF b = destination == null || destination is DummyNode ? LastPoint : destination.Center;
			if (origin != null && !(origin is DummyNode))
				a = origin.GetLinkPoint(b);
			if (destination != null && !(destination is DummyNode))
				b = destination.GetLinkPoint(a);
			points.Clear();
			points.Add(a);
			if (Style == LinkStyle.Cascading)
			{
				float midX = (a.X + b.X) / 2;
				points.Add(new PointF(midX, a.Y));
				points.Add(new PointF(midX, b.Y));
			}
			else if (Style == LinkStyle.Bezier)
			{
				points.Add(new PointF(a.X + (b.X - a.X) / 3, a.Y));
				points.Add(new PointF(b.X - (b.X - a.X) / 3, b.Y));
			}
			points.Add(b);
			UpdateFromPoints();
		}

		private PointF FirstPoint
		{
			get { return points.Count > 0 ? points[0] : PointF.Empty; }
		}

		private PointF LastPoint
		{
			get { return points.Count > 0 ? points[points.Count - 1] : PointF.Empty; }
		}

		/// <summary>Puts one end onto its node's edge, towards the neighbouring point.</summary>
		internal void FitEnd(bool originEnd)
		{
			DiagramNode node = originEnd ? origin : destination;
			if (node == null || node is DummyNode)
				return;
			if (points.Count < 2)
			{
				if (origin != null && destination != null)
					Route();
				return;
			}
			int i = originEnd ? 0 : points.Count - 1;
			int n = originEnd ? 1 : points.Count - 2;
			PointF toward = points.Count == 2 ? (originEnd ? OtherCenter(destination, LastPoint) : OtherCenter(origin, FirstPoint)) : points[n];
			points[i] = node.GetLinkPoint(toward);
		}

		private static PointF OtherCenter(DiagramNode node, PointF fallback)
		{
			return node == null || node is DummyNode ? fallback : node.Center;
		}

		/// <summary>An end node moved: forms kept shift along, cascading links re-route, others move their ends.</summary>
		internal void NodeMoved(DiagramNode node)
		{
			if (RetainForm && points.Count > 0)
			{
				int i = node == origin ? 0 : points.Count - 1;
				PointF target = node.GetLinkPoint(node.Center);
				PointF old = points[i];
				if (node is ShapeNode && ((ShapeNode)node).AnchorPattern != null)
					target = node.GetLinkPoint(old);
				Offset(target.X - old.X, target.Y - old.Y);
				return;
			}
			if (Style == LinkStyle.Cascading && points.Count >= 4)
			{
				Route();
				return;
			}
			FitEnd(true);
			FitEnd(false);
			if (diagram != null)
				diagram.Grow(GetBounds());
		}

		internal override void Restored()
		{
			if (diagram != null)
				diagram.Grow(GetBounds());
		}

		internal override void Offset(float dx, float dy)
		{
			for (int i = 0; i < points.Count; i++)
				points[i] = new PointF(points[i].X + dx, points[i].Y + dy);
		}

		/// <summary>Moves the inner points and the free ends; ends on real nodes stay where they are.</summary>
		internal void OffsetFree(float dx, float dy)
		{
			for (int i = 0; i < points.Count; i++)
			{
				if (i == 0 && origin != null && !(origin is DummyNode) || i == points.Count - 1 && destination != null && !(destination is DummyNode))
					continue;
				points[i] = new PointF(points[i].X + dx, points[i].Y + dy);
			}
		}

		internal override bool HitTest(PointF p)
		{
			PointF[] pts = points.ToArray();
			for (int i = 0; i + 1 < pts.Length; i++)
			{
				if (DistanceToSegment(p, pts[i], pts[i + 1]) <= 1.5f)
					return true;
			}
			return false;
		}

		internal static float DistanceToSegment(PointF p, PointF a, PointF b)
		{
			float dx = b.X - a.X, dy = b.Y - a.Y;
			float len = dx * dx + dy * dy;
			float t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
			float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
			return (float)Math.Sqrt(x * x + y * y);
		}
	}

	/// <summary>A main item with nodes attached to it; the attached nodes keep their place (in percent of the main item's box).</summary>
	public class Group
	{
		internal readonly Dictionary<DiagramNode, RectangleF> places = new Dictionary<DiagramNode, RectangleF>();
		internal readonly DiagramNodeCollection attached = new DiagramNodeCollection();

		internal Group(DiagramItem mainItem)
		{
			MainItem = mainItem;
		}

		public DiagramItem MainItem { get; private set; }

		public DiagramNodeCollection AttachedNodes
		{
			get { return attached; }
		}

		public bool FollowMasterRotation { get; set; }

		/// <summary>Deleting the main item deletes the attached nodes too.</summary>
		public bool AutoDeleteItems { get; set; }

		/// <summary>Attaches a node by its box in percent (left, top, right, bottom) of the main item's box; one undo record.</summary>
		public void AttachProportional(DiagramNode node, float left, float top, float right, float bottom)
		{
			var place = RectangleF.FromLTRB(left, top, right, bottom);
			Attach(node, place);
			Diagram d = MainItem.diagram;
			if (d != null)
				d.Record(new Commands.ActionCmd("Attach", () => Detach(node), () => Attach(node, place)));
		}

		internal void Attach(DiagramNode node, RectangleF place)
		{
			if (!attached.Contains(node))
				attached.Add(node);
			places[node] = place;
		}

		public void Detach(DiagramNode node)
		{
			attached.Remove(node);
			places.Remove(node);
		}

		/// <summary>Puts every attached node back into its place in the main item's box.</summary>
		internal void Layout()
		{
			RectangleF m = MainItem.GetBounds();
			foreach (DiagramNode node in attached.ToList())
			{
				RectangleF p = places[node];
				var r = RectangleF.FromLTRB(m.X + m.Width * p.Left / 100, m.Y + m.Height * p.Top / 100,
					m.X + m.Width * p.Right / 100, m.Y + m.Height * p.Bottom / 100);
				if (r != node.bounds)
					node.SetBounds(r);
			}
		}
	}
}
