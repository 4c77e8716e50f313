using System;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;
using Beldavia.License;
using V3 = ProcessMapEditor.Data.V3;

namespace ProcessMap.Server
{
	/// <summary>
	/// 	An instance of this interface is used to represent a dataservice
	/// </summary>
	public partial interface IServerDataService
	{
		#region Methods

		/// <summary>
		/// 	Loads the process map.
		/// </summary>
		/// <param name = "identifier">The identifier.</param>
		string LoadProcessMap(string identifier);

		/// <summary>
		/// 	Saves the process map.
		/// </summary>
		/// <param name = "identifier">The identifier.</param>
        /// <param name="xmlDefinition">The XML definition.</param>
        string SaveProcessMap(string identifier, string xmlDefinition);

		/// <summary>
		/// 	Gets the configuration.
		/// </summary>
		EditorConfiguration GetConfiguration();

		/// <summary>
		/// Saves the configuration.
		/// </summary>
		void SaveConfiguration(EditorConfiguration configuration);

		/// <summary>
		/// 	Gets the template.
		/// </summary>
		/// <param name = "templateId">The template id.</param>
		V3.ProcessMapItemTemplate GetTemplate(int templateId);

		/// <summary>
		/// 	Gets the templates.
		/// </summary>
		/// <param name = "templateId">The template id.</param>
		V3.ProcessMapItemTemplate[] GetTemplates(int[] templateId);

		/// <summary>
		/// 	Gets the init object.
		/// </summary>
		/// <param name = "mapName">Name of the map.</param>
		V3.InitObject GetInitObject(string mapName);

		/// <summary>
		/// 	Gets all fonts.
		/// </summary>
		string[] GetAllFonts();

		/// <summary>
		/// 	Gets the name of the process map.
		/// </summary>
		/// <param name = "identifier">The identifier.</param>
		string GetProcessMapName(string identifier);

		/// <summary>
		/// Tests whether this dataservice is operating correctly
		/// </summary>
		string DiagnosticsTest();

		/// <summary>
		/// Gets the page collection.
		/// </summary>
		V3.ProcessMapPage[] GetPageCollection();

		/// <summary>
		/// Pings this instance.
		/// </summary>
		DateTime Ping();

		#endregion

		#region Properties

		/// <summary>
		/// 	Gets the process map XML data path.
		/// </summary>
		/// <value>The process map XML data path.</value>
		string ProcessMapXmlDataPath { get; }
        
		/// <summary>
		/// 	Gets the process map base path.
		/// </summary>
		/// <value>The process map base path.</value>
		string ProcessMapBasePath { get; }

		/// <summary>
		/// Gets all templates.
		/// </summary>
		V3.ProcessMapItemTemplateList GetAllTemplates();

		#region ProcessMapImage

		/// <summary>
		/// 	Gets the process map image data.
		/// </summary>
		/// <param name = "identifier">The identifier.</param>
		ProcessMapImageData GetProcessMapImageData(string identifier);

		/// <summary>
		/// Gets the document type image data.
		/// </summary>
		/// <param name="documentType">Type of the document.</param>
		ImageData GetDocumentTypeImageData(DocumentTypes documentType);

		/// <summary>
		/// Gets the license data.
		/// </summary>
		LicenseData GetLicenseData();

		/// <summary>
		/// Gets all languages.
		/// </summary>
		string[] GetAllLanguages();
		#endregion

		#endregion

        
	}

}
