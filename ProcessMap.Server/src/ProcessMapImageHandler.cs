using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Caching;
using log4net;
using Beldavia;
using Beldavia.Configuration;
using Beldavia.Drawing;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;

namespace ProcessMap.Server
{
	/// <summary>
	/// 	An instance of this class is used to render images on request
	/// 	to a specific url.
	/// </summary>
	public class ProcessMapImageHandler : IHttpHandler
	{
		/// <summary>
		/// 	The Log4Net logger for this class
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof (ProcessMapImageHandler));

		/// <summary>
		/// 	Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
		/// </summary>
		/// <returns>true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.
		/// </returns>
		public bool IsReusable
		{
			// Reusable is fine because the handler keeps no per-request state; everything is
			// static or local.
			get { return true; }
		}

		/// <summary>
		/// 	Enables processing of HTTP Web requests by a custom HttpHandler 
		/// 	that implements the <see cref="T:System.Web.IHttpHandler"/> interface.
		/// </summary>
		/// <param name = "context">
		/// 	An <see cref="T:System.Web.HttpContext"/> 
		/// 	object that provides references to the intrinsic server objects 
		/// 	(for example, Request, Response, Session, and Server) used to service HTTP requests.</param>
		public void ProcessRequest(HttpContext context)
		{
			try
			{
				Log.DebugFormat("ProcessRequest(\"{0}\")", context.Request.Url);
				// The user is read only when debug logging is on, and any exception from it is
				// swallowed so logging can never fail the request.
				if (Log.IsDebugEnabled)
				{
					try
					{
						Log.DebugFormat("ProcessRequest(\"{0}\") : CurrentUser={1}",
						                context.Request.Url,
						                context.User.Identity.IsAuthenticated ? context.User.Identity.Name : "Anonymous");
					}
					catch (Exception)
					{
						// ignore any exceptions here, it is just logging after all
					}
				}
				var querypart = context.Request.Url.Query;

				if (!string.IsNullOrEmpty(querypart))
				{
					if (querypart.StartsWith("?"))
					{
						// Url.Query contains the leading "?", which the parameter parser is not
						// given.
						querypart = querypart.Substring(1);
					}
				}

				var transformationParameters = new ProcessMapImageParameters(querypart);
				// A document type parameter takes precedence; the map image and its resizing are
				// then not used.
				var imageData = transformationParameters.DocumentType.HasValue
                                    ? GetDocumentTypeImageData(context, transformationParameters.DocumentType.Value)
				                    : GetProcessMapImageData(context, transformationParameters);
				var response = context.Response;
				// Null data and an empty array both count as not found.
				if ((imageData == null) || (imageData.Data == null) || (imageData.Data.Length == 0))
				{
					response.Clear();
					response.StatusCode = 404;
					response.StatusDescription = "Image file not found";
					Log.DebugFormat(response.StatusDescription);
					return;
				}

				response.Clear();
				// Public caching lets proxies store the image; any per-user difference in images
				// would be shared.
				response.CacheControl = "public";
				response.AppendHeader("Accept-Ranges", "bytes");
				response.ContentType = imageData.ContentType;
				response.BinaryWrite(imageData.Data);
			}
			catch (Exception ex)
			{
				// Errors are only logged, so the client gets whatever response state was there
				// when it failed, not an error status set here.
				Log.Error(ex);
			}
		}

        private static ImageData GetDocumentTypeImageData(HttpContext context, DocumentTypes documentType)
        {
            return ServerDataFactory.Instance.GetDocumentTypeImageData(documentType);
        }
		/// <summary>
		/// 	Gets the process map image data.
		/// </summary>
		/// <param name = "context">The context.</param>
		/// <param name = "transformationParameters">The transformation parameters.</param>
		private static ImageData GetProcessMapImageData(HttpContext context, ProcessMapImageParameters transformationParameters)
		{
			if ((context == null) || (context.Request == null) || (context.Request.Url == null))
			{
				return null;
			}

			// Everything in the URL before "/ProcessMapImage.axd", scheme and host included,
			// becomes the map identifier.
			var match = Regex.Match(context.Request.Url.ToString(), @"^(.+)/ProcessMapImage.axd");
			if (!match.Success)
			{
				throw new ApplicationException(string.Format("Error parsing url '{0}'. Could not find handler name {1}", context.Request.Url, "ProcessMapImage.axd"));
			}

			string identifier = match.Groups[1].Value;

			var imageData = ServerDataFactory.Instance.GetProcessMapImageData(identifier);
			if (imageData == null)
			{
				return null;
			}
			
			var data = imageData.Data;
			if (data == null)
			{
				throw new ApplicationException("The ImageData could not be created for the image.");
			}

			imageData.Data = PerformTransformation(data, imageData.ContentType, transformationParameters);
			return imageData;
		}

		private static byte[] PerformTransformation(byte[] imageData, string contentType, ProcessMapImageParameters transformationParameters)
		{
			// Without width or height the stored bytes are returned unchanged and contentType is
			// not used.
			if (!transformationParameters.Height.HasValue && !transformationParameters.Width.HasValue)
			{
				return imageData;
			}

			Image bitmap = null;
			MemoryStream stream = null;
			try
			{
				// The stream stays open while the image is in use and is disposed after it.
				stream = new MemoryStream(imageData);
				bitmap = Image.FromStream(stream);

				bool keepProportions = transformationParameters.KeepProportions ?? false;
				// A missing dimension is passed as 0; how 0 is handled is up to
				// ImageUtil.ResizeImage.
				int width = transformationParameters.Width ?? 0;
				int height = transformationParameters.Height ?? 0;

				using (Image resizedImage = ImageUtil.ResizeImage(bitmap, width, height, keepProportions))
				{
					return Drawer.GetImageBytes(resizedImage, contentType);
				}
			}
			finally
			{
				if (bitmap != null)
				{
					bitmap.Dispose();
				}
				if (stream != null)
				{
					stream.Dispose();
				}
			}
		}
	}
}
