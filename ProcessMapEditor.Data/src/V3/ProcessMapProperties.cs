using System.Collections.Generic;
using System.Linq;
using MindFusion.Diagramming;

namespace ProcessMapEditor.Data.V3
{
	/// <summary>
	/// The symbols of a map with their links, read from the map XML without drawing it.
	/// </summary>
	public class ProcessMapProperties
	{
		private readonly List<object> _tags;

		private ProcessMapProperties(List<object> tags)
		{
			_tags = tags;
		}

		/// <summary>The ProcessItem of the diagram item at that index (the index the viewer's links use), or null.</summary>
		public ProcessItem this[int symbolIndex]
		{
			get { return AsSymbol(_tags[symbolIndex]); }
		}

		/// <summary>The ProcessItems of all symbols, in diagram order.</summary>
		public IEnumerable<ProcessItem> Items
		{
			get { return _tags.Select(AsSymbol).Where(item => item != null); }
		}

		public static ProcessMapProperties LoadProcessMapProperties(string xmlDefinition)
		{
			using (var diagram = new Diagram())
			{
				new ProcessMap(diagram) { DataService = null }.LoadMap(xmlDefinition);
				return new ProcessMapProperties(diagram.Items.Cast<DiagramItem>().Select(item => item.Tag).ToList());
			}
		}

		private static ProcessItem AsSymbol(object tag)
		{
			return tag != null && tag.GetType() == typeof(ProcessItem) ? (ProcessItem)tag : null;
		}
	}

	/// <summary>
	/// Helpers that read map XML.
	/// </summary>
	public static class ProcessMapUtil
	{
		/// <summary>The map's alt text: the diagram's tooltip.</summary>
		public static string GetAltText(string xmlDefinition)
		{
			if (string.IsNullOrEmpty(xmlDefinition))
				return null;
			using (var diagram = new Diagram())
			{
				diagram.LoadFromString(xmlDefinition);
				return diagram.ToolTip;
			}
		}
	}
}
