using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using Beldavia.License;

namespace ProcessMap.Server
{
	/// <summary>
	/// Interface for ProcessMap web services.
	/// </summary>
	public interface IServerDataService : IDataService, IContentLinkProvider
	{
		/// <summary>
		/// Gets the Server side path for xml for processmaps. Normally this is used when using a file processmap service. But to make it easier to use links etc. all it's implementations must provide this value. 
		/// </summary>
		string ProcessMapXmlDataPath
		{
			get;
		}

		/// <summary>
		/// Gets the Server side path for images for processmaps. Normally this is used when using a file processmap service. But to make it easier to use links etc. all it's implementations must provide this value. 
		/// </summary>
		string ProcessMapBasePath
		{
			get;
		}

		/// <summary>
		/// Gets the ImageData and the html map collected into a combined class <see cref="ProcessMapImageData"/>
		/// </summary>
		/// <param name="identifier">The identifier of the map to retrieve.</param>
		/// <returns>An initialized <see cref="ProcessMapImageData"/>.</returns>
		ProcessMapImageData GetProcessMapImageData(string identifier);

		/// <summary>
		/// Gets the image data from the web server, by its document type.
		/// </summary>
		/// <param name="documentType">The document to return.</param>
		/// <returns>The <see cref="ImageData"/></returns>
		ImageData GetDocumentTypeImageData(DocumentTypes documentType);

		/// <summary>
		/// Drawer reads this to decide on the image warning. A LicenseException is reported as an
		/// unregistered version, and any other exception as a validation error.
		/// </summary>
		LicenseData GetLicenseData();

        string[] GetAllFonts();
    }
}
