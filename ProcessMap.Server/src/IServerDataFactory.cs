using System;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Server
{
	/// <summary>
	/// Interface for data services.
	/// </summary>
	public interface IServerDataFactory : IContentLinkProvider
	{
		/// <summary>  
		/// Gets a <see cref="IDataService"/> for the <paramref name="url"/> given.
		/// </summary>
		/// <param name="url">The url to a <see cref="IDataService"/> web service. Not null</param>
		/// <returns>The specific instance; never <c>null</c>.</returns>
		/// <exception cref="ArgumentNullException">If the url is null</exception>
		IServerDataService GetService(string url);

        /// <summary>
        /// Gets the default <see cref="IDataService"/>
        /// </summary>
        IServerDataService DataService { get; }

		/// <summary>
		/// Gets the server side path on which processmaps are stored as xml
		/// </summary>
		string ProcessMapXmlDataPath
		{
			get;
		}

        /// <summary>
        /// Gets the server side path on which the images for processmaps are stored
        /// </summary>
		string ProcessMapBasePath
		{
			get;
		}

		/// <summary>
		/// Gets the configuration.
		/// </summary>
		/// <returns></returns>
		EditorConfiguration GetConfiguration();

		/// <summary>
		/// Saves the configuration.
		/// </summary>
		/// <param name="configuration">The configuration.</param>
		void SaveConfiguration(EditorConfiguration configuration);

        /// <summary>
        /// Gets a template by the ID
        /// </summary>
        /// <param name="templateId">The ID of the desired template</param>
        /// <returns>The template with the given Id</returns>
        ProcessMapItemTemplate GetTemplate(int templateId);

        /// <summary>
        /// Returns a collection of all Templates
        /// </summary>
        /// <returns>A collection of all templates</returns>
        ProcessMapItemTemplateList GetAllTemplates();

        /// <summary>
        /// Gets a processmap from the server.
        /// </summary>
        /// <param name="identifier">The identifier that uniquely identifies the process map.</param>
        /// <returns>The xml definition</returns>
        /// <exception cref="ArgumentException">If identifier is empty.</exception>
        /// <exception cref="ArgumentNullException">If identifier is null.</exception>
        string LoadProcessMap(string identifier);

        /// <summary>
        /// Save a processmap on the server.
        /// </summary>
        /// <param name="identifier">The identifier that uniquely identifies the process map.</param>
        /// <param name="xmlDefinition">The xml definition of the map.</param>
        /// <returns>The identifier of the processmap saved.</returns>
        /// <exception cref="ArgumentException">If identifier is empty.</exception>
        /// <exception cref="ArgumentNullException">If identifier is null or xmlDefinition is null.</exception>
        string SaveProcessMap(string identifier, string xmlDefinition);

		/// <summary>
		/// Gets the ImageData and the html map collected into a combined class <see cref="ProcessMapImageData"/>
		/// </summary>
		/// <param name="identifier">The identifier of the map to retrieve.</param>
		/// <returns>An initialized <see cref="ProcessMapImageData"/>.</returns>
		/// <exception cref="ArgumentException">If the <paramref name="identifier"/> is empty.</exception>
		/// <exception cref="ArgumentNullException">If the <paramref name="identifier"/> is null.</exception>
		ProcessMapImageData GetProcessMapImageData(string identifier);


		/// <summary>
		/// Creates a <see cref="ProcessMapImageData"/>.
		/// </summary>
		/// <param name="xmlDefinition">The xml definition. That is the processmap in Xml format</param>
		/// <returns>The image data returned as a azy-image thingy</returns>
		/// <exception cref="ArgumentNullException">If <paramref name="xmlDefinition"/> is null.</exception>
		ProcessMapImageData CreateProcessMapImageData(string xmlDefinition);


		/// <summary>
		/// Gets the image url identified by its documenttype key. </summary>
		/// <param name="type">The <see cref="DocumentTypes"/> value.</param>
		/// <returns>The image data</returns>
		string GetImageUrl(DocumentTypes type);

		/// <summary>
		/// Gets the image data from the web server, by its document type.
		/// </summary>
		/// <param name="type">The document to return.</param>
		/// <returns>The <see cref="ImageData"/></returns>
		ImageData GetDocumentTypeImageData(DocumentTypes type);

        /// <summary>
        /// Returns the name of a process map, given its id
        /// </summary>
        /// <param name="identifier">The unique id of the map</param>
        /// <returns>The name of the map with the given unique id</returns>
        string GetProcessMapName(string identifier);

        /// <summary>
        /// Get the collection of Pages available in this datasource
        /// </summary>
        /// <returns>A collection of Processmap pages</returns>
        ProcessMapPage[] GetPageCollection();

        /// <summary>
        /// Returns the time at the server site
        /// </summary>
        /// <returns>Current time</returns>
        DateTime Ping();

        string[] GetAllFonts();

        /// <summary>
        /// Gets all the available languages at the server. 
        /// </summary>
        /// <returns>An array of the locale strings representing the server-side languages available.</returns>
        string[] GetAllLanguages();
    }
}
