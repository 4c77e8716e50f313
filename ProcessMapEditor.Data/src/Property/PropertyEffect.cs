using System.Drawing;
using System.Xml.Serialization;
using MindFusion.Diagramming;
using ProcessMapEditor.Data.V3;

namespace ProcessMapEditor.Data.Property
{
	/// <summary>
	/// A change a property rule makes to a symbol.
	/// </summary>
	[XmlInclude(typeof(ColorPropertyEffect)), XmlInclude(typeof(ShadowPropertyEffect)), XmlInclude(typeof(HideLinkEffect))]
	public abstract class PropertyEffect
	{
		public abstract void Apply(ShapeNode node);
	}

	/// <summary>
	/// Paints the symbol's background or border in a colour.
	/// </summary>
	public class ColorPropertyEffect : PropertyEffect
	{
		public enum Locations
		{
			Background,
			Border
		}

		public ColorPropertyEffect()
		{
		}

		public ColorPropertyEffect(Locations location, Color color)
		{
			Location = location;
			Color = color;
		}

		public Locations Location { get; set; }

		[XmlIgnore]
		public Color Color { get; set; }

		/// <summary>The colour in HTML notation, the form in which it is stored.</summary>
		[XmlElement("Color")]
		public string HtmlColor
		{
			get { return ColorTranslator.ToHtml(Color); }
			set { Color = string.IsNullOrEmpty(value) ? Color.Empty : ColorTranslator.FromHtml(value); }
		}

		public override void Apply(ShapeNode node)
		{
			if (Location == Locations.Background)
			{
				node.Brush = new MindFusion.Drawing.SolidBrush(Color);
			}
			else
			{
				node.Pen = new MindFusion.Drawing.Pen(Color, node.Pen != null ? node.Pen.Width : 0);
			}
		}
	}

	/// <summary>
	/// Turns the symbol's shadow on or off.
	/// </summary>
	public class ShadowPropertyEffect : PropertyEffect
	{
		public ShadowPropertyEffect()
		{
		}

		public ShadowPropertyEffect(bool enabled)
		{
			Enabled = enabled;
		}

		public bool Enabled { get; set; }

		public override void Apply(ShapeNode node)
		{
			// A shadow is drawn at the node's shadow offset; no offset means no shadow.
			float offset = Enabled ? 1 : 0;
			if (Enabled && node.ShadowBrush == null)
				node.ShadowBrush = new MindFusion.Drawing.SolidBrush(Color.FromArgb(128, Color.Gray));
			node.ShadowOffsetX = offset;
			node.ShadowOffsetY = offset;
		}
	}

	/// <summary>
	/// Removes the links of the symbol, so that it is not clickable in the viewer.
	/// </summary>
	public class HideLinkEffect : PropertyEffect
	{
		public HideLinkEffect()
		{
		}

		public HideLinkEffect(bool enabled)
		{
			Enabled = enabled;
		}

		public bool Enabled { get; set; }

		public override void Apply(ShapeNode node)
		{
			var item = node.Tag as ProcessItem;
			if (Enabled && item != null)
			{
				item.Links.Clear();
				node.HyperLink = null;
			}
		}
	}
}
