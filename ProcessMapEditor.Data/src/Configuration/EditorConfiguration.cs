using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MindFusion.Diagramming;
using ProcessMapEditor.Data.Property;
using ProcessMapEditor.Data.Util;

namespace ProcessMapEditor.Data.Configuration
{
	/// <summary>
	/// The site-wide settings of the editor and the viewer. Stored as XML (a file, a list item or
	/// a SOAP message), always through XmlSerializer. A new instance holds the defaults.
	/// </summary>
	public class EditorConfiguration
	{
		private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(EditorConfiguration));

		public EditorConfiguration()
		{
			GeneratedDataIsValidSince = DateTime.MinValue;
			SelectedTemplates = new int[0];
			DefaultLineType = "Polyline";
			ArrowSize = 5;
			GridMode = GridMode.Dots;
			GridSize = 4;
			ShapeColors = new[] { "#FFFFFFFF", "#FFFFFF99", "#FFCCFFCC", "#FFCCE5FF", "#FFFFCC99", "#FFE0E0E0" };
			LineColors = new[] { "#FF000000", "#FF808080", "#FF000080", "#FF800000" };
			TextColors = new[] { "#FF000000", "#FF808080", "#FF000080", "#FF800000" };
			BackgroundColors = new[] { "#FFFFFFFF", "#FFF5F5F5", "#FFFFFFE0" };
			ChangeLineColor = true;
			ChangeFont = true;
			ChangeTextColor = true;
			ChangeShapeColor = true;
			ChangeBackgroundColor = true;
			ChangeAltText = true;
			ChangeGrid = true;
			ChangeLinkCrossing = true;
			LinkCrossing = LinkCrossings.Straight;
			PropertyRules = new List<PropertyRule>();
			LinkProperties = new List<string>();
		}

		#region Settings

		/// <summary>Generated map images older than this are regenerated.</summary>
		public DateTime GeneratedDataIsValidSince { get; set; }

		/// <summary>The ids of the templates offered in the editor, in order; -1 entries are skipped.</summary>
		public int[] SelectedTemplates { get; set; }

		/// <summary>The names of the connector types offered in the editor (see ProcessItemConnector).</summary>
		public string[] SelectedLines { get; set; }

		/// <summary>"Polyline", "Bezier" or "Perpendicular".</summary>
		public string DefaultLineType { get; set; }

		public int ArrowSize { get; set; }

		/// <summary>The names of the allowed arrow heads; none means all.</summary>
		public string[] ArrowHeads { get; set; }

		public LinkCrossings LinkCrossing { get; set; }

		public GridMode GridMode { get; set; }

		public int GridSize { get; set; }

		/// <summary>The font families offered in the editor; none means all.</summary>
		public string[] Fonts { get; set; }

		public string[] ShapeColors { get; set; }

		public string[] LineColors { get; set; }

		public string[] TextColors { get; set; }

		public string[] BackgroundColors { get; set; }

		public bool ChangeLineColor { get; set; }

		public bool ChangeFont { get; set; }

		public bool ChangeTextColor { get; set; }

		public bool ChangeShapeColor { get; set; }

		public bool ChangeBackgroundColor { get; set; }

		public bool ChangeAltText { get; set; }

		public bool ChangeGrid { get; set; }

		public bool ChangeLinkCrossing { get; set; }

		/// <summary>Show the link menu even for a symbol with a single link.</summary>
		public bool MenuAlwaysShow { get; set; }

		/// <summary>Make symbols without links clickable too.</summary>
		public bool MakeAllAreasClickable { get; set; }

		/// <summary>The rules that restyle symbols in the viewer, applied in this order.</summary>
		public List<PropertyRule> PropertyRules { get; set; }

		/// <summary>The property names a link can be flagged with.</summary>
		public List<string> LinkProperties { get; set; }

		public string PreviewPageUrl { get; set; }

		/// <summary>A stylesheet that replaces the bundled one.</summary>
		public string CssPath { get; set; }

		/// <summary>The default alt text of map images.</summary>
		public string AltText { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// The arrow heads the editor offers: those named in <see cref="ArrowHeads"/>, or all.
		/// </summary>
		public IEnumerable<Shape> GetAllowedArrowHeads()
		{
			IEnumerable<string> names = ArrowHeads != null && ArrowHeads.Length > 0 ? (IEnumerable<string>)ArrowHeads : MindFusionHelper.ArrowHeadNames;
			return names.Select(MindFusionHelper.GetArrorHeadFromName).Where(s => s != null).ToList();
		}

		/// <summary>
		/// Marks the generated map images as out of date, so they are made again with the changed settings.
		/// </summary>
		public void MarkCacheAsDirty()
		{
			GeneratedDataIsValidSince = DateTime.Now;
		}

		/// <summary>A deep copy.</summary>
		public EditorConfiguration Clone()
		{
			var sb = new StringBuilder();
			using (var writer = XmlWriter.Create(sb))
			{
				Save(writer);
			}
			using (var reader = XmlReader.Create(new StringReader(sb.ToString())))
			{
				return Load(reader);
			}
		}

		public static EditorConfiguration Load(XmlReader reader)
		{
			return (EditorConfiguration)Serializer.Deserialize(reader);
		}

		/// <summary>Writes the configuration and flushes the writer.</summary>
		public void Save(XmlWriter writer)
		{
			Serializer.Serialize(writer, this);
			writer.Flush();
		}

		public static EditorConfiguration GetFromXmlFile(string path)
		{
			using (var reader = XmlReader.Create(path))
			{
				return Load(reader);
			}
		}

		public void SaveToXmlFile(string path)
		{
			using (var writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
			{
				Save(writer);
			}
		}

		#endregion
	}

	/// <summary>How the editor's grid is shown.</summary>
	public enum GridMode
	{
		Dots,
		Hidden,
		None
	}
}
