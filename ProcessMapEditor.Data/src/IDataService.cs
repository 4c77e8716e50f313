using System;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMapEditor.Data
{
	/// <summary>
	/// The data contract between the clients and the server: maps, configuration and templates.
	/// Implemented by the server's web service, the platform data services and the client's SOAP proxy.
	/// </summary>
	public interface IDataService
	{
		/// <summary>Returns the XML definition of the map.</summary>
		string LoadProcessMap(string identifier);

		/// <summary>Saves the map and returns the identifier actually used, which may differ from the one given.</summary>
		string SaveProcessMap(string identifier, string xmlDefinition);

		EditorConfiguration GetConfiguration();

		void SaveConfiguration(EditorConfiguration configuration);

		ProcessMapItemTemplate GetTemplate(int templateId);

		ProcessMapItemTemplate[] GetTemplates(int[] templateIdArray);

		/// <summary>Configuration, selected templates and (with a map name) the map XML in one call.</summary>
		InitObject GetInitObject(string mapName);

		ProcessMapItemTemplateList GetAllTemplates();

		string[] GetAllFonts();

		string[] GetAllLanguages();

		string GetProcessMapName(string identifier);

		string DiagnosticsTest();

		ProcessMapPage[] GetPageCollection();

		DateTime Ping();
	}
}
