using System;
using System.Collections.Generic;
using System.Web;
using ProcessMap.Server.Common;
using ProcessMap.Server.Configuration;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Server
{
	/// <summary>
	/// The one data factory of the server. It creates the configured DataServiceFactory
	/// (se.beldavia/ProcessMap appSettings "DataServiceFactory") and hands every call to the data
	/// service that factory gives.
	/// </summary>
	public class ServerDataFactory : IServerDataFactory
	{
		private static volatile ServerDataFactory _instance;
		private static readonly object InstanceLock = new object();
		private readonly IServerDataServiceFactory _serviceFactory;

		private ServerDataFactory(IServerDataServiceFactory serviceFactory)
		{
			_serviceFactory = serviceFactory;
		}

		/// <summary>
		/// Gets the data factory of this application, created on first use from the configuration.
		/// </summary>
		/// <exception cref="System.Configuration.ConfigurationErrorsException">If no valid DataServiceFactory is configured.</exception>
		public static ServerDataFactory Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (InstanceLock)
					{
						if (_instance == null)
						{
							var section = ProcessMapConfigurationSection.Instance;
							Type factoryType = section.DataServiceFactoryType;
							var serviceFactory = factoryType == null ? null : (IServerDataServiceFactory) Activator.CreateInstance(factoryType);
							section.EnsureDataServiceFactoryIsCorrectlyConfigured(serviceFactory);
							_instance = new ServerDataFactory(serviceFactory);
						}
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// Gets the data service the configured factory gives for <paramref name="url"/>.
		/// </summary>
		public IServerDataService GetService(string url)
		{
			if (url == null)
			{
				throw new ArgumentNullException("url");
			}
			return _serviceFactory.GetService(url);
		}

		/// <summary>
		/// Gets the default data service: the one named by the configured DefaultDataServiceIdentifier,
		/// else the one of the current request's url.
		/// </summary>
		public IServerDataService DataService
		{
			get
			{
				string url = ProcessMapConfigurationSection.Instance.DefaultDataServiceIdentifier;
				if (url == null && HttpContext.Current != null)
				{
					url = HttpContext.Current.Request.Url.ToString();
				}
				return GetService(url ?? string.Empty);
			}
		}

		/// <summary>
		/// Gets the server side path on which processmaps are stored as xml
		/// </summary>
		public string ProcessMapXmlDataPath
		{
			get { return DataService.ProcessMapXmlDataPath; }
		}

		/// <summary>
		/// Gets the server side path on which the images for processmaps are stored
		/// </summary>
		public string ProcessMapBasePath
		{
			get { return DataService.ProcessMapBasePath; }
		}

		/// <summary>
		/// Gets the configuration.
		/// </summary>
		public EditorConfiguration GetConfiguration()
		{
			return DataService.GetConfiguration();
		}

		/// <summary>
		/// Saves the configuration.
		/// </summary>
		public void SaveConfiguration(EditorConfiguration configuration)
		{
			DataService.SaveConfiguration(configuration);
		}

		/// <summary>
		/// Gets a template by the ID
		/// </summary>
		public ProcessMapItemTemplate GetTemplate(int templateId)
		{
			return DataService.GetTemplate(templateId);
		}

		/// <summary>
		/// Returns a collection of all Templates
		/// </summary>
		public ProcessMapItemTemplateList GetAllTemplates()
		{
			return DataService.GetAllTemplates();
		}

		/// <summary>
		/// Gets a processmap from the server.
		/// </summary>
		public string LoadProcessMap(string identifier)
		{
			return DataService.LoadProcessMap(identifier);
		}

		/// <summary>
		/// Save a processmap on the server.
		/// </summary>
		public string SaveProcessMap(string identifier, string xmlDefinition)
		{
			return DataService.SaveProcessMap(identifier, xmlDefinition);
		}

		/// <summary>
		/// Gets the ImageData and the html map of a stored map.
		/// </summary>
		public ProcessMapImageData GetProcessMapImageData(string identifier)
		{
			return DataService.GetProcessMapImageData(identifier);
		}

		/// <summary>
		/// Draws the map <paramref name="xmlDefinition"/> with <see cref="Drawer"/>.
		/// </summary>
		public ProcessMapImageData CreateProcessMapImageData(string xmlDefinition)
		{
			return Drawer.CreateProcessMapImageData(xmlDefinition);
		}

		/// <summary>
		/// Gets the url of the document type's icon: the image handler under the ProcessMap base path,
		/// asked for the document type.
		/// </summary>
		public string GetImageUrl(DocumentTypes type)
		{
			string basePath = ProcessMapBasePath.TrimEnd('/');
			if (!Uri.IsWellFormedUriString(basePath, UriKind.Absolute))
			{
				basePath = (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/') + "/" + basePath.TrimStart('/');
			}
			var parameters = new ProcessMapImageParameters(null) {DocumentType = type};
			return basePath + "/ProcessMapImage.axd?" + parameters.ToQueryParameters();
		}

		/// <summary>
		/// Gets the image data of a document type.
		/// </summary>
		public ImageData GetDocumentTypeImageData(DocumentTypes type)
		{
			return DataService.GetDocumentTypeImageData(type);
		}

		/// <summary>
		/// Returns the name of a process map, given its id
		/// </summary>
		public string GetProcessMapName(string identifier)
		{
			return DataService.GetProcessMapName(identifier);
		}

		/// <summary>
		/// Get the collection of Pages available in this datasource
		/// </summary>
		public ProcessMapPage[] GetPageCollection()
		{
			return DataService.GetPageCollection();
		}

		/// <summary>
		/// Returns the time at the server site
		/// </summary>
		public DateTime Ping()
		{
			return DataService.Ping();
		}

		/// <summary>
		/// Gets the names of the fonts on the server.
		/// </summary>
		public string[] GetAllFonts()
		{
			return DataService.GetAllFonts();
		}

		/// <summary>
		/// Gets all the available languages at the server.
		/// </summary>
		public string[] GetAllLanguages()
		{
			return DataService.GetAllLanguages();
		}

		/// <summary>
		/// Gets the content links below <paramref name="parent"/>.
		/// </summary>
		public List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage, string uiLanguage)
		{
			return DataService.GetContentLinks(parent, contentLinkType, ownerContentLink, pageLanguage, uiLanguage);
		}

		/// <summary>
		/// Searches for content.
		/// </summary>
		public ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage)
		{
			return DataService.SearchForContent(searchString, contentLinkType, ownerContentLink, pageLanguage);
		}
	}
}
