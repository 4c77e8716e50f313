/*
 * Serves document type icons over WCF web HTTP. The DataService property picks the data service
 * lazily: it sends the full request URI to ServerDataFactory.Instance.GetService and keeps the
 * result in _dataService, so later calls on the same instance reuse it. GetIcon turns a key such
 * as "DocumentTypes.Word" into a DocumentTypes value and asks that service for the image. It
 * answers with a 404 status and a null stream when nothing is found. Other errors are logged and
 * rethrown.
 */
using System;
using System.IO;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using log4net;
using Beldavia;
using Beldavia.Configuration;
using Beldavia.Drawing;
using Beldavia.Extensions.Collections;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;
using ProcessMap.Server.Configuration;

namespace ProcessMap.Server.Services
{
	/// <summary>
	/// 	The WCF service implementation for interface IProcessMapService
	/// </summary>
	public class ProcessMapService : IProcessMapService
	{
		/// <summary>
		/// 	The logging system
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof (ProcessMapService));

		/// <summary>
		/// 	Gets the DataService for interacting with the database
		/// </summary>
		private IServerDataService _dataService;

		/// <summary>
		/// Gets the DataService based on the request URI
		/// </summary>
        private IServerDataService DataService
        {
            get
            {
                // The cache belongs to this service object, so the URI of the first request that
                // touches the property decides the data service for every later call on it.
                if (_dataService == null)
                {
                    if (WebOperationContext.Current == null)
                    {
                        log.Error("DataService_get() WebOperationContext.Current is null");
                        throw new ApplicationException("DataService_get() WebOperationContext.Current is null");
                    }

                    // The whole request URI, not a name segment taken from it, is the key
                    // GetService receives.
                    string dataServiceName = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.ToString();
                    try
                    {
                        _dataService = ServerDataFactory.Instance.GetService(dataServiceName);
                    }
                    catch (Exception ex)
                    {
                        string msg = "Error creating dataservice for service " + dataServiceName;
                        log.Error(msg, ex);
                        // The message of the inner exception is appended, and the exception itself
                        // is kept as InnerException.
                        throw new ApplicationException(msg + Environment.NewLine + ex.Message, ex);
                    }
                }
                return _dataService;
            }
        }

		/// <summary>
		/// Get Icon image for document type
		/// </summary>
		/// <param name="iconKey">DocumentTypes.[DocumentType name]</param>
		/// <returns>Icon Stream</returns>
		public Stream GetIcon(string iconKey)
		{
			if (WebOperationContext.Current == null)
			{
				string msg = "GetIcon(" + iconKey + ") WebOperationContext.Current is null";
				log.Error(msg);
				throw new ApplicationException(msg);
			}
			try
			{
			    ImageData imageData = null;

			    // "DocumentTypes.Word" captures "Word". A key with another prefix, or with nothing
			    // after the dot, fails the match and ends in the not-found branch.
			    var matchDocumentTypeImage = Regex.Match(iconKey, @"^DocumentTypes\.(.+)$");  
                if(matchDocumentTypeImage.Success)
                {
                    string documentTypeName = matchDocumentTypeImage.Groups[1].Value;
                    DocumentTypes? documentTypeEnum = (DocumentTypes?) EnumUtil.ParseValidEnum(typeof(DocumentTypes), documentTypeName);
                    if(documentTypeEnum.HasValue)
                    {
                        imageData = DataService.GetDocumentTypeImageData(documentTypeEnum.Value);
                    }
                }
                // This covers a failed match, a name the enum parse gives no value for, and a null
                // result from the data service.
                if (imageData == null)
                {
                    WebOperationContext.Current.OutgoingResponse.SetStatusAsNotFound("No Icon with key '" + iconKey + "' where found");
                    return null;
                }

                WebOperationContext.Current.OutgoingResponse.ContentType = imageData.ContentType;
                
                // The content type is already set at this point, so the exception follows a
                // response whose header has been changed.
                if (imageData.Data == null)
                {
                    throw new ApplicationException("imageData.Data is null");
                }

                // The stream wraps the image array without copying it and cannot be written to, so
                // a caller cannot change the service's image bytes through it.
                var resultStream = new MemoryStream(imageData.Data, false);
                return resultStream;
			}
			catch (Exception ex)
			{
			    log.Error("GetIcon(" + iconKey + ")", ex);
			    throw;
            }
		}
	}
}
