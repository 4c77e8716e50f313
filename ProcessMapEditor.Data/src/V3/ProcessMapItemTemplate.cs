using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Beldavia.Drawing;
using MindFusion.Diagramming;

namespace ProcessMapEditor.Data.V3
{
	/// <summary>
	/// A symbol template: the outline, size limits and styling of one kind of symbol. Stored as
	/// an XML file per template, e.g.
	/// <code>
	/// &lt;ProcessMapItemTemplate&gt;&lt;Id&gt;1&lt;/Id&gt;&lt;Name&gt;Activity&lt;/Name&gt;&lt;BaseShape&gt;RoundRect&lt;/BaseShape&gt;
	///   &lt;MinimumWidth&gt;20&lt;/MinimumWidth&gt;...&lt;FillColor&gt;#FFCCE5FF&lt;/FillColor&gt;&lt;/ProcessMapItemTemplate&gt;
	/// </code>
	/// The outline is a predefined shape (BaseShape: Rectangle, Ellipse, RoundRect, Decision, Triangle,
	/// Parallelogram) or a polygon (Outline: "x,y x,y ..." in percent of the node's box).
	/// </summary>
	public class ProcessMapItemTemplate
	{
		private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ProcessMapItemTemplate));
		private ShapePlaceholder _shapePlaceholder;

		public ProcessMapItemTemplate()
		{
			BaseShape = "Rectangle";
			MinimumWidth = 2;
			MinimumHeight = 2;
			MaximumWidth = 1000;
			MaximumHeight = 1000;
			Resizable = true;
			Rotate = true;
			Shadow = true;
		}

		public int Id { get; set; }

		public string Name { get; set; }

		/// <summary>The name of the predefined outline, used when there is no Outline.</summary>
		public string BaseShape { get; set; }

		/// <summary>A polygon outline: "x,y" points in percent of the node's box, separated by spaces.</summary>
		public string Outline { get; set; }

		public int MinimumWidth { get; set; }

		public int MinimumHeight { get; set; }

		public int MaximumWidth { get; set; }

		public int MaximumHeight { get; set; }

		/// <summary>Width divided by height; 0 for none.</summary>
		public float AspectRatio { get; set; }

		public bool Resizable { get; set; }

		/// <summary>Whether symbols of this template may be rotated.</summary>
		public bool Rotate { get; set; }

		/// <summary>Whether symbols of this template may have a shadow.</summary>
		public bool Shadow { get; set; }

		/// <summary>Whether symbols of this template can have no links.</summary>
		public bool LinksDisabled { get; set; }

		/// <summary>Colours (see ImageUtil.ParseColor); empty leaves the node's own.</summary>
		public string FillColor { get; set; }

		public string BorderColor { get; set; }

		public string TextColor { get; set; }

		/// <summary>The shape that nodes of this template are drawn with (its id is the template id).</summary>
		[XmlIgnore]
		public ShapePlaceholder ShapePlaceholder
		{
			get { return _shapePlaceholder ?? (_shapePlaceholder = new ShapePlaceholder(this)); }
		}

		/// <summary>Puts the template's shape and styling on the node.</summary>
		public void ApplyTemplate(ShapeNode node)
		{
			node.Shape = ShapePlaceholder.Shape;
			node.Constraints.KeepRatio = AspectRatio > 0;
			Color color = ImageUtil.ParseColor(FillColor);
			if (color != Color.Empty)
				node.Brush = new MindFusion.Drawing.SolidBrush(color);
			color = ImageUtil.ParseColor(BorderColor);
			if (color != Color.Empty)
				node.Pen = new MindFusion.Drawing.Pen(color, node.Pen != null ? node.Pen.Width : 0);
			color = ImageUtil.ParseColor(TextColor);
			if (color != Color.Empty)
				node.TextColor = color;
		}

		public static ProcessMapItemTemplate Load(XmlReader reader)
		{
			return (ProcessMapItemTemplate)Serializer.Deserialize(reader);
		}

		internal Shape CreateShape()
		{
			string id = Id.ToString(CultureInfo.InvariantCulture);
			if (!string.IsNullOrEmpty(Outline))
			{
				List<float[]> points = Outline.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)
					.Select(p => p.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToList();
				var lines = new List<ElementTemplate>();
				for (int i = 0; i < points.Count; i++)
				{
					float[] a = points[i], b = points[(i + 1) % points.Count];
					lines.Add(new LineTemplate(a[0], a[1], b[0], b[1]));
				}
				return new Shape(lines.ToArray(), id);
			}
			Shape baseShape = Shape.FromId(BaseShape ?? "Rectangle") ?? Shape.FromId("Rectangle");
			return new Shape(baseShape.Outline, baseShape.Closed, id);
		}
	}

	/// <summary>
	/// Holds the diagram shape of a template.
	/// </summary>
	public class ShapePlaceholder
	{
		private readonly ProcessMapItemTemplate _template;
		private Shape _shape;

		public ShapePlaceholder(ProcessMapItemTemplate template)
		{
			_template = template;
		}

		public Shape Shape
		{
			get { return _shape ?? (_shape = _template.CreateShape()); }
		}
	}

	/// <summary>
	/// A list of templates.
	/// </summary>
	public class ProcessMapItemTemplateList : List<ProcessMapItemTemplate>
	{
		public ProcessMapItemTemplateList()
		{
		}

		public ProcessMapItemTemplateList(IEnumerable<ProcessMapItemTemplate> templates)
			: base(templates)
		{
		}

		/// <summary>The template with the id, or null.</summary>
		public ProcessMapItemTemplate GetItemById(int id)
		{
			return this.FirstOrDefault(t => t != null && t.Id == id);
		}

		public bool ContainsID(int id)
		{
			return GetItemById(id) != null;
		}

		public void SortByName()
		{
			Sort((a, b) => string.Compare(a.Name, b.Name, System.StringComparison.CurrentCulture));
		}
	}

	/// <summary>
	/// Templates built into the data layer.
	/// </summary>
	public static class Templates
	{
		/// <summary>
		/// The plain rectangle used for the invisible nodes of groups (id -1, no template).
		/// </summary>
		public static readonly ProcessMapItemTemplate DefaultTemplate = new ProcessMapItemTemplate { Id = -1, Name = "Default" };
	}
}
