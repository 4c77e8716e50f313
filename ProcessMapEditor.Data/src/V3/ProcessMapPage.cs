using ProcessMapEditor.Data.Configuration;

namespace ProcessMapEditor.Data.V3
{
	/// <summary>
	/// A CMS page that holds a map.
	/// </summary>
	public class ProcessMapPage
	{
		/// <summary>The identifier of the map.</summary>
		public string FileName { get; set; }

		public string PageName { get; set; }

		public string BreadCrumb { get; set; }

		public string Language { get; set; }

		public string PropertyName { get; set; }
	}

	/// <summary>
	/// Everything the editor needs to start, fetched in one call.
	/// </summary>
	public class InitObject
	{
		public EditorConfiguration Configuration { get; set; }

		public ProcessMapItemTemplate[] SelectedTemplates { get; set; }

		public string MapXml { get; set; }
	}
}
