// Stand-in for the diagram library's drawing types (MindFusion.Drawing): brushes, pens, point lists and image alignment.
// Written from the callers in the editor and the server; it turns them into System.Drawing objects when painting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace MindFusion.Drawing
{
	/// <summary>Base of Brush and Pen; serialises to a small XML element.</summary>
	public abstract class GraphicObject : ICloneable
	{
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		internal abstract void Write(XmlElement e);

		internal abstract void Read(XmlElement e);

		public static string Serialize(GraphicObject obj)
		{
			if (obj == null)
				return null;
			var doc = new XmlDocument();
			doc.AppendChild(ToXml(doc, obj, "GraphicObject"));
			return doc.OuterXml;
		}

		public static GraphicObject Deserialize(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			var doc = new XmlDocument();
			doc.LoadXml(text);
			return FromXml(doc.DocumentElement);
		}

		internal static XmlElement ToXml(XmlDocument doc, GraphicObject obj, string name)
		{
			XmlElement e = doc.CreateElement(name);
			e.SetAttribute("Class", obj.GetType().Name);
			obj.Write(e);
			return e;
		}

		internal static GraphicObject FromXml(XmlElement e)
		{
			if (e == null || !e.HasAttribute("Class"))
				return null;
			GraphicObject obj;
			switch (e.GetAttribute("Class"))
			{
				case "SolidBrush": obj = new SolidBrush(Color.Empty); break;
				case "LinearGradientBrush": obj = new LinearGradientBrush(Color.Empty, Color.Empty); break;
				case "PathGradientBrush": obj = new PathGradientBrush(Color.Empty, Color.Empty); break;
				case "Pen": obj = new Pen(Color.Empty, 0); break;
				default: return null;
			}
			obj.Read(e);
			return obj;
		}

		internal static string ColorText(Color c)
		{
			return c.IsEmpty ? "" : c.ToArgb().ToString("X8");
		}

		internal static Color ParseColor(string s)
		{
			return string.IsNullOrEmpty(s) ? Color.Empty : Color.FromArgb(int.Parse(s, NumberStyles.HexNumber));
		}

		internal static string FloatText(float f)
		{
			return f.ToString("R", CultureInfo.InvariantCulture);
		}

		internal static float ParseFloat(string s)
		{
			return string.IsNullOrEmpty(s) ? 0 : float.Parse(s, CultureInfo.InvariantCulture);
		}

		internal static void WriteBlend(XmlElement e, ColorBlend blend)
		{
			if (blend == null)
				return;
			e.SetAttribute("Colors", string.Join(",", blend.Colors.Select(ColorText)));
			e.SetAttribute("Positions", string.Join(",", blend.Positions.Select(FloatText)));
		}

		internal static ColorBlend ReadBlend(XmlElement e)
		{
			if (!e.HasAttribute("Colors"))
				return null;
			var blend = new ColorBlend();
			blend.Colors = e.GetAttribute("Colors").Split(',').Select(ParseColor).ToArray();
			blend.Positions = e.GetAttribute("Positions").Split(',').Select(ParseFloat).ToArray();
			return blend;
		}

		internal static ColorBlend CopyBlend(ColorBlend blend)
		{
			if (blend == null)
				return null;
			var copy = new ColorBlend();
			copy.Colors = (Color[])blend.Colors.Clone();
			copy.Positions = (float[])blend.Positions.Clone();
			return copy;
		}

		/// <summary>System.Drawing takes a blend only when it runs from position 0 to 1 with one position per colour.</summary>
		internal static bool IsFullBlend(ColorBlend blend)
		{
			float[] p = blend.Positions;
			return p.Length == blend.Colors.Length && p[0] == 0 && p[p.Length - 1] == 1;
		}

		internal static ColorBlend TwoColors(Color c1, Color c2)
		{
			var blend = new ColorBlend(2);
			blend.Colors = new[] { c1, c2 };
			blend.Positions = new[] { 0f, 1f };
			return blend;
		}
	}

	/// <summary>A fill; creates the System.Drawing brush for a given area.</summary>
	public abstract class Brush : GraphicObject
	{
		internal abstract System.Drawing.Brush CreateGdiBrush(RectangleF bounds);
	}

	public class SolidBrush : Brush
	{
		public SolidBrush(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }

		internal override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
		{
			return new System.Drawing.SolidBrush(Color);
		}

		internal override void Write(XmlElement e)
		{
			e.SetAttribute("Color", ColorText(Color));
		}

		internal override void Read(XmlElement e)
		{
			Color = ParseColor(e.GetAttribute("Color"));
		}
	}

	public class LinearGradientBrush : Brush
	{
		public LinearGradientBrush(Color color1, Color color2)
			: this(color1, color2, 0)
		{
		}

		public LinearGradientBrush(Color color1, Color color2, float angle)
		{
			Angle = angle;
			InterpolationColors = TwoColors(color1, color2);
		}

		public float Angle { get; set; }

		public ColorBlend InterpolationColors { get; set; }

		public override object Clone()
		{
			var copy = (LinearGradientBrush)base.Clone();
			copy.InterpolationColors = CopyBlend(InterpolationColors);
			return copy;
		}

		internal override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
		{
			if (bounds.Width <= 0 || bounds.Height <= 0)
				bounds = new RectangleF(bounds.X, bounds.Y, Math.Max(bounds.Width, 1), Math.Max(bounds.Height, 1));
			Color[] colors = InterpolationColors.Colors;
			var brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, colors[0], colors[colors.Length - 1], Angle);
			if (colors.Length > 2 && IsFullBlend(InterpolationColors))
				brush.InterpolationColors = InterpolationColors;
			return brush;
		}

		internal override void Write(XmlElement e)
		{
			e.SetAttribute("Angle", FloatText(Angle));
			WriteBlend(e, InterpolationColors);
		}

		internal override void Read(XmlElement e)
		{
			Angle = ParseFloat(e.GetAttribute("Angle"));
			InterpolationColors = ReadBlend(e) ?? InterpolationColors;
		}
	}

	public class PathGradientBrush : Brush
	{
		public PathGradientBrush(Color color1, Color color2)
		{
			InterpolationColors = TwoColors(color1, color2);
		}

		public ColorBlend InterpolationColors { get; set; }

		public override object Clone()
		{
			var copy = (PathGradientBrush)base.Clone();
			copy.InterpolationColors = CopyBlend(InterpolationColors);
			return copy;
		}

		internal override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
		{
			var path = new GraphicsPath();
			path.AddEllipse(bounds.X, bounds.Y, Math.Max(bounds.Width, 1), Math.Max(bounds.Height, 1));
			var brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
			Color[] colors = InterpolationColors.Colors;
			brush.CenterColor = colors[colors.Length - 1];
			brush.SurroundColors = new[] { colors[0] };
			if (colors.Length > 2 && IsFullBlend(InterpolationColors))
				brush.InterpolationColors = InterpolationColors;
			return brush;
		}

		internal override void Write(XmlElement e)
		{
			WriteBlend(e, InterpolationColors);
		}

		internal override void Read(XmlElement e)
		{
			InterpolationColors = ReadBlend(e) ?? InterpolationColors;
		}
	}

	/// <summary>An outline: colour or brush, width, dashes and joins.</summary>
	public class Pen : GraphicObject
	{
		public Pen(Color color, float width)
		{
			Color = color;
			Width = width;
			DashStyle = DashStyle.Solid;
			LineJoin = LineJoin.Miter;
		}

		public Pen(Brush brush, float width)
			: this(Color.Black, width)
		{
			Brush = brush;
		}

		public Color Color { get; set; }

		public Brush Brush { get; set; }

		public float Width { get; set; }

		public DashStyle DashStyle { get; set; }

		public LineJoin LineJoin { get; set; }

		public float[] CompoundArray { get; set; }

		public override object Clone()
		{
			var copy = (Pen)base.Clone();
			if (Brush != null)
				copy.Brush = (Brush)Brush.Clone();
			if (CompoundArray != null)
				copy.CompoundArray = (float[])CompoundArray.Clone();
			return copy;
		}

		internal System.Drawing.Pen CreateGdiPen(RectangleF bounds)
		{
			System.Drawing.Pen pen;
			if (Brush != null)
			{
				using (var b = Brush.CreateGdiBrush(bounds))
					pen = new System.Drawing.Pen(b, Width);
			}
			else
			{
				pen = new System.Drawing.Pen(Color, Width);
			}
			if (DashStyle != DashStyle.Custom)
				pen.DashStyle = DashStyle;
			pen.LineJoin = LineJoin;
			if (CompoundArray != null && CompoundArray.Length >= 2 && CompoundArray.Length % 2 == 0)
			{
				try { pen.CompoundArray = CompoundArray; }
				catch (Exception) { }
			}
			return pen;
		}

		internal override void Write(XmlElement e)
		{
			e.SetAttribute("Color", ColorText(Color));
			e.SetAttribute("Width", FloatText(Width));
			e.SetAttribute("DashStyle", DashStyle.ToString());
			e.SetAttribute("LineJoin", LineJoin.ToString());
			if (CompoundArray != null)
				e.SetAttribute("CompoundArray", string.Join(",", CompoundArray.Select(FloatText)));
			if (Brush != null)
				e.AppendChild(ToXml(e.OwnerDocument, Brush, "Brush"));
		}

		internal override void Read(XmlElement e)
		{
			Color = ParseColor(e.GetAttribute("Color"));
			Width = ParseFloat(e.GetAttribute("Width"));
			DashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), e.GetAttribute("DashStyle"));
			LineJoin = (LineJoin)Enum.Parse(typeof(LineJoin), e.GetAttribute("LineJoin"));
			if (e.HasAttribute("CompoundArray"))
				CompoundArray = e.GetAttribute("CompoundArray").Split(',').Select(ParseFloat).ToArray();
			Brush = FromXml(e["Brush"]) as Brush;
		}
	}

	/// <summary>How an image is placed in a rectangle.</summary>
	public enum ImageAlign
	{
		TopLeft, TopCenter, TopRight, MiddleLeft, Center, MiddleRight, BottomLeft, BottomCenter, BottomRight, Fit, Stretch, Tile
	}

	/// <summary>The list behind the stand-in's collections: count, index and enumeration.</summary>
	public class ListCollection<T> : IEnumerable<T>
	{
		internal readonly List<T> list = new List<T>();

		public int Count
		{
			get { return list.Count; }
		}

		public T this[int index]
		{
			get { return list[index]; }
		}

		public IEnumerator<T> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	/// <summary>The points of a link.</summary>
	public class PointCollection : ListCollection<PointF>
	{
		public new PointF this[int index]
		{
			get { return list[index]; }
			set { list[index] = value; }
		}

		public void Add(PointF point)
		{
			list.Add(point);
		}

		public void AddRange(PointCollection other)
		{
			list.AddRange(other.list);
		}

		public void Clear()
		{
			list.Clear();
		}

		public PointCollection Clone()
		{
			var copy = new PointCollection();
			copy.list.AddRange(list);
			return copy;
		}

		internal PointF[] ToArray()
		{
			return list.ToArray();
		}
	}
}
