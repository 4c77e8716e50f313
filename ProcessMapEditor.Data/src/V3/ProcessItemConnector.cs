using System.Linq;

namespace ProcessMapEditor.Data.V3
{
	/// <summary>
	/// A kind of connector line the editor can offer; the names are the line types of
	/// EditorConfiguration.DefaultLineType.
	/// </summary>
	public class ProcessItemConnector
	{
		public static readonly ProcessItemConnector[] ProcessItemConnectorArr =
		{
			new ProcessItemConnector("Polyline"),
			new ProcessItemConnector("Bezier"),
			new ProcessItemConnector("Perpendicular")
		};

		private ProcessItemConnector(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>The connector of that name, or null.</summary>
		public static ProcessItemConnector GetProcessItemConnector(string name)
		{
			return ProcessItemConnectorArr.FirstOrDefault(c => c.Name == name);
		}
	}
}
