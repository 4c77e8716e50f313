using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MindFusion.Diagramming;

namespace ProcessMapEditor.Data.Util
{
	/// <summary>
	/// Names of the diagram library's arrow heads, as their shapes print themselves.
	/// </summary>
	public static class MindFusionHelper
	{
		private static readonly List<Shape> arrowHeads = typeof(ArrowHeads)
			.GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.FieldType == typeof(Shape))
			.Select(f => (Shape)f.GetValue(null))
			.ToList();

		/// <summary>The names of all arrow heads.</summary>
		public static IList<string> ArrowHeadNames
		{
			get { return arrowHeads.Select(s => s.ToString()).ToList(); }
		}

		/// <summary>The arrow head with the given name, or null.</summary>
		public static Shape GetArrorHeadFromName(string name)
		{
			return arrowHeads.FirstOrDefault(s => s.ToString() == name);
		}
	}
}
