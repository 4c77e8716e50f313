using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using ProcessMap.Server.Configuration;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;
using System.Linq;
using Beldavia.License;
using V3 = ProcessMapEditor.Data.V3;

namespace ProcessMap.Server
{
	/// <summary>
	/// 	An instance of this class is used as a base class to create specialized
	/// 	DataServices
	/// </summary>
    public abstract class ServerDataServiceBase : IServerDataService, IDataService, IContentLinkProvider
    {
        /// <summary>
        /// Gets all fonts.
        /// </summary>
        public string[] GetAllFonts()
        {
			// Lists the font families installed on the server, not the client.
			return FontFamily.Families.Select(x => x.Name).ToArray();
        }
        #region Methods

        /// <summary>
        /// 	Loads the process map.
        /// </summary>
        /// <param name = "identifier">The identifier.</param>
        public abstract string LoadProcessMap(string identifier);

		/// <summary>
		/// 	Saves the process map.
		/// </summary>
		/// <param name = "identifier">The identifier.</param>
        /// <param name="xmlDefinition">The XML definition.</param>
        public abstract string SaveProcessMap(string identifier, string xmlDefinition);

        #endregion

        #region UserProvidedData

        #region UserProvidedDataDefaults

        /// <summary>
		/// 	Gets the configuration.
		/// </summary>
		public abstract EditorConfiguration GetConfiguration();

		/// <summary>
		/// Saves the configuration.
		/// </summary>
		/// <param name="configuration">The configuration.</param>
		public abstract void SaveConfiguration(EditorConfiguration configuration);

		/// <summary>
		/// 	Gets the template.
		/// </summary>
		/// <param name = "templateId">The template id.</param>
		public abstract V3.ProcessMapItemTemplate GetTemplate(int templateId);

		/// <summary>
		/// 	Gets the templates.
		/// </summary>
		/// <param name = "templateId">The template id.</param>
		public abstract V3.ProcessMapItemTemplate[] GetTemplates(int[] templateId);

		/// <summary>
		/// 	Gets the init object.
		/// </summary>
		/// <param name = "mapName">Name of the map.</param>
		public abstract V3.InitObject GetInitObject(string mapName);

		/// <summary>
		/// 	Gets the name of the process map.
		/// </summary>
		/// <param name = "identifier">The identifier.</param>
		public abstract string GetProcessMapName(string identifier);

		/// <summary>
		/// Tests whether this dataservice is operating correctly
		/// </summary>
        public abstract string DiagnosticsTest();
		#endregion



		/// <summary>
		/// Gets the page collection.
		/// </summary>
		public abstract V3.ProcessMapPage[] GetPageCollection();

		/// <summary>
		/// Pings this instance.
		/// </summary>
		public abstract DateTime Ping();

		#endregion

		#region Properties

		/// <summary>
		/// 	Gets the process map XML data path.
		/// </summary>
		/// <value>The process map XML data path.</value>
		public abstract string ProcessMapXmlDataPath { get; }
        
		/// <summary>
		/// 	Gets the process map base path.
		/// </summary>
		/// <value>The process map base path.</value>
		public abstract string ProcessMapBasePath { get; }

		/// <summary>
		/// Gets all templates.
		/// </summary>
		public abstract V3.ProcessMapItemTemplateList GetAllTemplates();

		#region ProcessMapImage

		/// <summary>
		/// 	Gets the process map image data.
		/// </summary>
		/// <param name = "identifier">The identifier.</param>
		public abstract ProcessMapImageData GetProcessMapImageData(string identifier);

		/// <summary>
		/// Gets the document type image data.
		/// </summary>
		/// <param name="documentType">Type of the document.</param>
		public abstract ImageData GetDocumentTypeImageData(DocumentTypes documentType);


		/// <summary>
		/// Gets the license data.
		/// </summary>
		public abstract LicenseData GetLicenseData();

		/// <summary>
		/// Gets all languages.
		/// </summary>
		public abstract string[] GetAllLanguages();

		#endregion

		#endregion



		#region IContentLinkProvider Members

		/// <summary>
		/// Content link operations are left to each concrete service; the web service passes its
		/// arguments through unchanged.
		/// </summary>
		public abstract List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, String pageLanguage, String uiLanguage);

		public abstract ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, String pageLanguage);


		#endregion
	}
}
