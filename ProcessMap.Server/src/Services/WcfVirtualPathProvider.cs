using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace ProcessMap.Server.Services
{
	/// <summary>
	/// 	Serves the WCF service file ProcessMapService.svc under any path of the site, so that the
	/// 	service url (which names the data service) can sit below every web. Files that exist are
	/// 	left to the previous provider.
	/// </summary>
	public class WcfVirtualPathProvider : VirtualPathProvider
	{
		private const string ServiceFileName = "/ProcessMapService.svc";

		// The endpoint (webHttpBinding with the webHttp behaviour) is configured in system.serviceModel.
		private static readonly string ServiceFileContent = string.Format(
			"<%@ ServiceHost Service=\"{0}, {1}\" %>",
			typeof (ProcessMapService).FullName, typeof (ProcessMapService).Assembly.GetName().Name);

		private bool IsServiceFile(string virtualPath)
		{
			return VirtualPathUtility.ToAbsolute(virtualPath).EndsWith(ServiceFileName, StringComparison.OrdinalIgnoreCase)
			       && !Previous.FileExists(virtualPath);
		}

		/// <summary>
		/// 	Gets whether the file exists; ProcessMapService.svc always does.
		/// </summary>
		public override bool FileExists(string virtualPath)
		{
			return IsServiceFile(virtualPath) || Previous.FileExists(virtualPath);
		}

		/// <summary>
		/// 	Gets the file; ProcessMapService.svc is made up here.
		/// </summary>
		public override VirtualFile GetFile(string virtualPath)
		{
			return IsServiceFile(virtualPath) ? new ServiceFile(virtualPath) : Previous.GetFile(virtualPath);
		}

		/// <summary>
		/// 	Gets the cache dependency of the file; a made up file has none.
		/// </summary>
		public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
		{
			return IsServiceFile(virtualPath) ? null : Previous.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart);
		}

		private class ServiceFile : VirtualFile
		{
			public ServiceFile(string virtualPath) : base(virtualPath)
			{
			}

			public override Stream Open()
			{
				return new MemoryStream(Encoding.UTF8.GetBytes(ServiceFileContent), false);
			}
		}
	}
}
