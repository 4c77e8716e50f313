using System.ServiceModel;
using System.ServiceModel.Description;
using System.Web;
using System.Web.Hosting;
using Beldavia.Drawing;

namespace ProcessMap.Server.Services
{
	/// <summary>
	/// 	Class used to register, once per application, the virtual path provider 
	/// 	that serves the WCF service files.
	/// </summary>
	public class WcfPatchupModule : IHttpModule
	{
		private static bool virtualPathProviderInitialized;
		private static readonly object virtualPathProviderInitializedSyncLock = new object();

		/// <summary>
		/// 	Disposes of the resources (other than memory) used by the module that implements <see cref="T:System.Web.IHttpModule"/>.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// 	Initializes a module and prepares it to handle requests.
		/// </summary>
		/// <param name = "context">
		/// 	An <see cref = "T:System.Web.HttpApplication"/> 
		/// 	that provides access to the methods, properties, and events common to all application objects within an ASP.NET application
		/// </param>
		public void Init(HttpApplication context)
		{
			// The unlocked check avoids taking the lock for every HttpApplication instance created
			// after the first registration.
			if (virtualPathProviderInitialized)
			{
				return;
			}
			lock (virtualPathProviderInitializedSyncLock)
			{
				// Checked again under the lock so that applications starting at the same time
				// register the provider only once.
				if (virtualPathProviderInitialized)
				{
					return;
				}

			    var serviceRelativeVpp = new WcfVirtualPathProvider();

				HostingEnvironment.RegisterVirtualPathProvider(serviceRelativeVpp);
				// The flag is set only after registration succeeds, so a throw lets a later Init
				// try again.
				virtualPathProviderInitialized = true;
			}
		}
	}
}
