// Stand-in for the diagram library's painting: the diagram, its nodes, links, text and grid drawn with System.Drawing,
// Diagram.CreateImage() and the HTML image map (HtmlBuilder). Written from the callers; drawing is kept plain.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
	public partial class Diagram
	{
		/// <summary>Pixels per millimetre at 96 dpi: document units are millimetres.</summary>
		internal const float PixelsPerUnit = 96f / 25.4f;

		/// <summary>The diagram's bounds drawn into a bitmap (96 dpi, one millimetre = 3.78 pixels).</summary>
		public Image CreateImage()
		{
			RectangleF b = Bounds;
			var bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(b.Width * PixelsPerUnit)), Math.Max(1, (int)Math.Ceiling(b.Height * PixelsPerUnit)));
			bmp.SetResolution(96, 96);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				g.ScaleTransform(PixelsPerUnit, PixelsPerUnit);
				g.TranslateTransform(-b.X, -b.Y);
				Draw(g, b, false);
			}
			return bmp;
		}

		/// <summary>Draws background, grid, items and (for a view) the selection handles onto g, whose transform maps document units.</summary>
		internal void Draw(Graphics g, RectangleF area, bool showSelection)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			RectangleF b = Bounds;
			if (BackBrush != null)
			{
				using (System.Drawing.Brush brush = BackBrush.CreateGdiBrush(b))
					g.FillRectangle(brush, b);
			}
			if (BackgroundImage != null)
				Renderer.DrawImage(g, BackgroundImage, b, BackgroundImageAlign);
			RaiseDrawBackground(g);
			if (ShowGrid)
				DrawGrid(g, RectangleF.Intersect(b, area));
			List<DiagramItem> ordered = items.list.Select((item, i) => new { item, i })
				.OrderBy(x => x.item.zIndex).ThenBy(x => x.i).Select(x => x.item).ToList();
			if (SelectionOnTop && showSelection)
				ordered = ordered.Where(i => !Selection.Items.Contains(i)).Concat(ordered.Where(Selection.Items.Contains)).ToList();
			foreach (DiagramItem item in ordered)
				item.Draw(g);
			if (showSelection)
			{
				foreach (DiagramItem item in Selection.Items)
				{
					if (item.ItemHandlesStyle != HandlesStyle.Invisible)
						item.DrawHandles(g);
					RaiseDrawAdjustmentHandles(item, g);
				}
			}
		}

		private void DrawGrid(Graphics g, RectangleF r)
		{
			if (GridSizeX <= 0 || GridSizeY <= 0 || r.Width <= 0 || r.Height <= 0)
				return;
			float x0 = (float)Math.Ceiling(r.Left / GridSizeX) * GridSizeX, y0 = (float)Math.Ceiling(r.Top / GridSizeY) * GridSizeY;
			if (GridStyle == GridStyle.Lines)
			{
				using (var pen = new System.Drawing.Pen(GridColor, 0))
				{
					for (float x = x0; x <= r.Right; x += GridSizeX)
						g.DrawLine(pen, x, r.Top, x, r.Bottom);
					for (float y = y0; y <= r.Bottom; y += GridSizeY)
						g.DrawLine(pen, r.Left, y, r.Right, y);
				}
			}
			else
			{
				float dot = 0.3f;
				using (var brush = new System.Drawing.SolidBrush(GridColor))
				{
					for (float x = x0; x <= r.Right; x += GridSizeX)
						for (float y = y0; y <= r.Bottom; y += GridSizeY)
							g.FillRectangle(brush, x - dot / 2, y - dot / 2, dot, dot);
				}
			}
		}
	}

	public abstract partial class DiagramItem
	{
		internal abstract void Draw(Graphics g);

		internal virtual void DrawHandles(Graphics g)
		{
			RectangleF r = GetBounds();
			foreach (PointF p in Renderer.HandlePoints(r))
				Renderer.DrawHandle(g, p, Locked);
		}
	}

	public partial class ShapeNode
	{
		/// <summary>The outline in document coordinates, turned by the rotation angle.</summary>
		internal GraphicsPath CreatePath()
		{
			GraphicsPath path = (Shape ?? Shape.Rectangle).CreatePath(bounds);
			if (path.PointCount == 0)
				path.AddRectangle(bounds);
			Rotate(path);
			return path;
		}

		private void Rotate(GraphicsPath path)
		{
			if (RotationAngle == 0)
				return;
			using (var m = new Matrix())
			{
				m.RotateAt(RotationAngle, Center);
				path.Transform(m);
			}
		}

		internal override bool HitTest(PointF p)
		{
			if (RotationAngle == 0)
				return bounds.Contains(p);
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(Corners());
				return path.IsVisible(p);
			}
		}

		internal override void Draw(Graphics g)
		{
			using (GraphicsPath path = CreatePath())
			{
				if (!Transparent && (ShadowOffsetX != 0 || ShadowOffsetY != 0) && ShadowBrush != null)
				{
					GraphicsState state = g.Save();
					g.TranslateTransform(ShadowOffsetX, ShadowOffsetY);
					using (System.Drawing.Brush shadow = ShadowBrush.CreateGdiBrush(bounds))
						g.FillPath(shadow, path);
					g.Restore(state);
				}
				if (!Transparent && Brush != null && Shape.Closed)
				{
					using (System.Drawing.Brush fill = Brush.CreateGdiBrush(bounds))
						g.FillPath(fill, path);
				}
				Image image = Image ?? (Shape != null ? Shape.Image : null);
				if (image != null)
				{
					GraphicsState state = g.Save();
					RotateGraphics(g);
					Renderer.DrawImage(g, image, bounds, ImageAlign);
					g.Restore(state);
				}
				if (!Transparent)
					DrawOutline(g, path);
			}
			if (!string.IsNullOrEmpty(Text))
			{
				GraphicsState state = g.Save();
				if (RotateText)
					RotateGraphics(g);
				string text = EnableStyledText ? Renderer.PlainText(Text) : Text;
				using (var brush = new System.Drawing.SolidBrush(TextColor))
				using (Font world = Renderer.WorldFont(Font))
				using (Font font = new Font(world, world.Style | (EnableStyledText ? Renderer.TagStyle(Text) : FontStyle.Regular)))
					g.DrawString(text, font, brush, bounds, TextFormat);
				g.Restore(state);
			}
		}

		private void RotateGraphics(Graphics g)
		{
			if (RotationAngle == 0)
				return;
			PointF c = Center;
			g.TranslateTransform(c.X, c.Y);
			g.RotateTransform(RotationAngle);
			g.TranslateTransform(-c.X, -c.Y);
		}

		/// <summary>The whole outline with the node's pen, or element by element where elements have their own colour, dash or width.</summary>
		private void DrawOutline(Graphics g, GraphicsPath path)
		{
			if (Pen == null)
				return;
			ElementTemplate[] outline = Shape != null ? Shape.Outline : new ElementTemplate[0];
			if (outline.All(e => e.Color.IsEmpty && e.DashStyle == DashStyle.Custom && e.Width == -1))
			{
				using (System.Drawing.Pen pen = Pen.CreateGdiPen(bounds))
					g.DrawPath(pen, path);
				return;
			}
			foreach (ElementTemplate e in outline)
			{
				using (var part = new GraphicsPath())
				using (System.Drawing.Pen pen = Pen.CreateGdiPen(bounds))
				{
					e.AddTo(part, bounds);
					Rotate(part);
					if (!e.Color.IsEmpty)
						pen.Color = e.Color;
					if (e.DashStyle != DashStyle.Custom)
						pen.DashStyle = e.DashStyle;
					if (e.Width != -1)
						pen.Width = e.Width;
					g.DrawPath(pen, part);
				}
			}
		}

		internal override void DrawHandles(Graphics g)
		{
			PointF[] c = Corners();
			using (var pen = new System.Drawing.Pen(Color.Gray, 0) { DashStyle = DashStyle.Dot })
				g.DrawPolygon(pen, c);
			base.DrawHandles(g);
		}
	}

	public partial class DiagramLink
	{
		internal override void Draw(Graphics g)
		{
			PointF[] pts = points.ToArray();
			if (pts.Length < 2)
				return;
			if (Pen != null)
			{
				using (System.Drawing.Pen pen = Pen.CreateGdiPen(GetBounds()))
				{
					if (ShadowBrush != null && (ShadowOffsetX != 0 || ShadowOffsetY != 0))
					{
						using (System.Drawing.Brush sb = ShadowBrush.CreateGdiBrush(GetBounds()))
						using (var shadowPen = new System.Drawing.Pen(sb, pen.Width))
							DrawLine(g, shadowPen, pts.Select(p => new PointF(p.X + ShadowOffsetX, p.Y + ShadowOffsetY)).ToArray());
					}
					DrawLine(g, pen, pts);
				}
			}
			DrawHead(g, HeadShape, HeadShapeSize, pts[pts.Length - 1], pts[pts.Length - 2]);
			DrawHead(g, BaseShape, BaseShapeSize, pts[0], pts[1]);
			if (!string.IsNullOrEmpty(Text))
			{
				int longest = 0;
				for (int i = 1; i + 1 < pts.Length; i++)
				{
					if (Distance(pts[i], pts[i + 1]) > Distance(pts[longest], pts[longest + 1]))
						longest = i;
				}
				int seg = TextStyle == LinkTextStyle.Center ? (pts.Length - 2) / 2 : longest;
				var mid = new PointF((pts[seg].X + pts[seg + 1].X) / 2, (pts[seg].Y + pts[seg + 1].Y) / 2);
				using (var brush = new System.Drawing.SolidBrush(TextColor))
				using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far })
				using (Font font = Renderer.WorldFont(Font))
					g.DrawString(Text, font, brush, mid, format);
			}
		}

		private void DrawLine(Graphics g, System.Drawing.Pen pen, PointF[] pts)
		{
			if (Style == LinkStyle.Bezier && pts.Length >= 4 && (pts.Length - 1) % 3 == 0)
				g.DrawBeziers(pen, pts);
			else
				g.DrawLines(pen, pts);
		}

		private static float Distance(PointF a, PointF b)
		{
			return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
		}

		/// <summary>Draws an arrow head shape at tip, pointing away from the previous point.</summary>
		private void DrawHead(Graphics g, Shape shape, float size, PointF tip, PointF from)
		{
			if (shape == null || shape.Outline.Length == 0 || size <= 0 || (tip.X == from.X && tip.Y == from.Y))
				return;
			using (GraphicsPath path = shape.CreatePath(new RectangleF(-size / 2, 0, size, size)))
			using (var m = new Matrix())
			{
				double angle = Math.Atan2(tip.Y - from.Y, tip.X - from.X) * 180 / Math.PI;
				m.Translate(tip.X, tip.Y);
				m.Rotate((float)angle + 90);
				path.Transform(m);
				if (shape.Closed && Brush != null)
				{
					using (System.Drawing.Brush fill = Brush.CreateGdiBrush(path.GetBounds()))
						g.FillPath(fill, path);
				}
				if (HeadPen != null)
				{
					using (System.Drawing.Pen pen = HeadPen.CreateGdiPen(path.GetBounds()))
						g.DrawPath(pen, path);
				}
			}
		}

		internal override void DrawHandles(Graphics g)
		{
			foreach (PointF p in points)
				Renderer.DrawHandle(g, p, Locked);
		}
	}

	internal static class Renderer
	{
		internal const float HandleSize = 1.6f;

		/// <summary>The font sized in document units (millimetres), for graphics scaled to document units.</summary>
		internal static Font WorldFont(Font font)
		{
			return new Font(font.FontFamily, font.SizeInPoints * 25.4f / 72, font.Style, GraphicsUnit.World);
		}

		internal static PointF[] HandlePoints(RectangleF r)
		{
			float cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
			return new[]
			{
				new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom),
				new PointF(cx, r.Top), new PointF(r.Right, cy), new PointF(cx, r.Bottom), new PointF(r.Left, cy)
			};
		}

		internal static void DrawHandle(Graphics g, PointF p, bool locked)
		{
			var r = new RectangleF(p.X - HandleSize / 2, p.Y - HandleSize / 2, HandleSize, HandleSize);
			using (var fill = new System.Drawing.SolidBrush(locked ? Color.LightGray : Color.White))
			using (var pen = new System.Drawing.Pen(Color.Black, 0))
			{
				g.FillRectangle(fill, r);
				g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
			}
		}

		/// <summary>Places an image in r as the alignment says.</summary>
		internal static void DrawImage(Graphics g, Image image, RectangleF r, ImageAlign align)
		{
			float dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, dpiY = image.VerticalResolution > 0 ? image.VerticalResolution : 96;
			SizeF size = new SizeF(image.Width / dpiX * 25.4f, image.Height / dpiY * 25.4f);
			switch (align)
			{
				case ImageAlign.Stretch:
					g.DrawImage(image, r);
					return;
				case ImageAlign.Fit:
					float scale = Math.Min(r.Width / size.Width, r.Height / size.Height);
					var fit = new SizeF(size.Width * scale, size.Height * scale);
					g.DrawImage(image, new RectangleF(r.X + (r.Width - fit.Width) / 2, r.Y + (r.Height - fit.Height) / 2, fit.Width, fit.Height));
					return;
				case ImageAlign.Tile:
					GraphicsState state = g.Save();
					g.SetClip(r);
					for (float x = r.Left; x < r.Right; x += size.Width)
						for (float y = r.Top; y < r.Bottom; y += size.Height)
							g.DrawImage(image, new RectangleF(x, y, size.Width, size.Height));
					g.Restore(state);
					return;
			}
			int n = (int)align;
			float left = n % 3 == 0 ? r.Left : n % 3 == 1 ? r.X + (r.Width - size.Width) / 2 : r.Right - size.Width;
			float top = n / 3 == 0 ? r.Top : n / 3 == 1 ? r.Y + (r.Height - size.Height) / 2 : r.Bottom - size.Height;
			g.DrawImage(image, new RectangleF(left, top, size.Width, size.Height));
		}

		/// <summary>Styled (HTML-like) text without its tags: line breaks for br and paragraph ends, entities decoded.</summary>
		/// <summary>The styles the b, i and u tags of a styled text ask for, drawn plainly over the whole text.</summary>
		internal static FontStyle TagStyle(string styled)
		{
			// Any b, i or u tag anywhere in the text sets that style for the whole string.
			// MindFusion's styled text instead formats only the runs inside each tag, so mixed
			// plain and bold text looks different in this stub.
			return (Regex.IsMatch(styled, @"<b>", RegexOptions.IgnoreCase) ? FontStyle.Bold : FontStyle.Regular)
				| (Regex.IsMatch(styled, @"<i>", RegexOptions.IgnoreCase) ? FontStyle.Italic : FontStyle.Regular)
				| (Regex.IsMatch(styled, @"<u>", RegexOptions.IgnoreCase) ? FontStyle.Underline : FontStyle.Regular);
		}

		internal static string PlainText(string styled)
		{
			// Only br and closing p or div tags become line breaks. Every other tag, such as
			// color, is dropped with its styling. MindFusion's styled text applies those tags to
			// the text they enclose.
			string text = Regex.Replace(styled, @"<\s*br\s*/?>|</\s*(p|div)\s*>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<[^>]*>", "");
			return WebUtility.HtmlDecode(text).Trim('\n');
		}
	}

	/// <summary>Writes the HTML image map of a diagram's items that carry a hyperlink, in the coordinates of CreateImage().</summary>
	public class HtmlBuilder
	{
		private readonly Diagram diagram;

		public HtmlBuilder(Diagram diagram)
		{
			this.diagram = diagram;
		}

		/// <summary>&lt;MAP NAME=..&gt; with one &lt;AREA SHAPE="POLY" COORDS=.. HREF=.. TARGET=.. TITLE=..&gt; per item, topmost first.</summary>
		public string CreateImageMap(string mapName)
		{
			var sb = new StringBuilder();
			sb.AppendFormat("<MAP NAME=\"{0}\">", mapName).AppendLine();
			List<DiagramItem> all = diagram.Items.ToList();
			IEnumerable<DiagramItem> top = all.Select((item, i) => new { item, i }).OrderByDescending(x => x.item.zIndex)
				.ThenByDescending(x => x.i).Select(x => x.item);
			foreach (DiagramItem item in top.Where(i => !string.IsNullOrEmpty(i.HyperLink)))
			{
				PointF[] poly = Outline(item);
				RectangleF b = diagram.Bounds;
				string coords = string.Join(",", poly.Select(p => string.Format(CultureInfo.InvariantCulture, "{0},{1}",
					(int)Math.Round((p.X - b.X) * Diagram.PixelsPerUnit), (int)Math.Round((p.Y - b.Y) * Diagram.PixelsPerUnit))));
				sb.AppendFormat("<AREA SHAPE=\"POLY\" COORDS=\"{0}\" HREF=\"{1}\" TARGET=\"_self\" TITLE=\"{2}\">",
					coords, item.HyperLink.Replace("\"", "&quot;"), WebUtility.HtmlEncode(item.ToolTip ?? "")).AppendLine();
			}
			sb.Append("</MAP>");
			return sb.ToString();
		}

		private static PointF[] Outline(DiagramItem item)
		{
			var node = item as ShapeNode;
			if (node != null)
				return node.Corners();
			RectangleF r = item.GetBounds();
			r.Inflate(1, 1);
			return new[] { r.Location, new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) };
		}
	}
}
