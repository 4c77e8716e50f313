using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Beldavia.Drawing;
using MindFusion.Diagramming;

namespace ProcessMap.Client
{
	/// <summary>
	/// Small images for the pickers: colours, gradients, line styles and arrow heads.
	/// </summary>
	public static class IconUtil
	{
		private const int Size = 16;

		/// <summary>A swatch of the colour with a grey frame.</summary>
		public static Image GetColorImage(Color color)
		{
			var image = new Bitmap(Size, Size);
			using (Graphics g = Graphics.FromImage(image))
			using (var brush = new SolidBrush(color))
			{
				g.FillRectangle(brush, 0, 0, Size - 1, Size - 1);
				g.DrawRectangle(Pens.Gray, 0, 0, Size - 1, Size - 1);
			}
			return image;
		}

		/// <summary>A swatch of a gradient brush (linear or path); other brushes give a white swatch.</summary>
		public static Image GetGradientBrushImage(MindFusion.Drawing.Brush brush)
		{
			var image = new Bitmap(Size, Size);
			var bounds = new Rectangle(0, 0, Size - 1, Size - 1);
			var linear = brush as MindFusion.Drawing.LinearGradientBrush;
			var path = brush as MindFusion.Drawing.PathGradientBrush;
			using (Graphics g = Graphics.FromImage(image))
			{
				g.FillRectangle(Brushes.White, bounds);
				ColorBlend blend = linear != null ? linear.InterpolationColors : path != null ? path.InterpolationColors : null;
				if (blend != null && blend.Colors.Length > 0)
				{
					Color first = blend.Colors[0], last = blend.Colors.Last();
					if (linear != null)
					{
						using (var gdi = new LinearGradientBrush(bounds, first, last, linear.Angle))
							g.FillRectangle(gdi, bounds);
					}
					else
					{
						using (var ellipse = new GraphicsPath())
						{
							ellipse.AddEllipse(bounds);
							using (var back = new SolidBrush(first))
							using (var gdi = new PathGradientBrush(ellipse) { CenterColor = last, SurroundColors = new[] { first } })
							{
								g.FillRectangle(back, bounds);
								g.FillPath(gdi, ellipse);
							}
						}
					}
				}
				g.DrawRectangle(Pens.Gray, bounds);
			}
			return image;
		}

		/// <summary>A horizontal line drawn with the dash style or, without one, the compound lines.</summary>
		public static Image GetLineStyleImage(DashStyle? dashStyle, float[] compoundArray)
		{
			var image = new Bitmap(Size * 4, Size);
			using (Graphics g = Graphics.FromImage(image))
			using (var pen = new Pen(Color.Black, compoundArray != null ? Size / 2 : 2))
			{
				if (dashStyle.HasValue)
					pen.DashStyle = dashStyle.Value;
				if (compoundArray != null)
					pen.CompoundArray = compoundArray;
				g.DrawLine(pen, 0, Size / 2, Size * 4, Size / 2);
			}
			return image;
		}

		/// <summary>The arrow head drawn by the diagram, tip up.</summary>
		public static Image GetArrowHeadImage(Shape arrowHead)
		{
			const float side = Size * 25.4f / 96;
			using (var diagram = new Diagram())
			{
				diagram.Bounds = new RectangleF(0, 0, side, side);
				ShapeNode node = diagram.Factory.CreateShapeNode(new RectangleF(side / 8, side / 8, side * 3 / 4, side * 3 / 4), arrowHead);
				node.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
				node.Pen = new MindFusion.Drawing.Pen(Color.Black, 0);
				using (Image image = diagram.CreateImage())
				{
					return ImageUtil.ResizeImage(image, Size, Size, false);
				}
			}
		}
	}
}
