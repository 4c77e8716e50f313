using System;
using System.Collections.Generic;
using log4net;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;
using System.Web.Services;
using V3 = ProcessMapEditor.Data.V3;

namespace ProcessMap.Server.WebServices
{
	/// <summary>
	/// Exposes the functionality of the ProcessMap server as a Web Service
	/// </summary>
	[WebService(Namespace = "http://beldavia.se/ProcessMap/v3/ProcessMapService/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	public class ProcessMapService : System.Web.Services.WebService, IDataService, IContentLinkProvider
	{
		#region Fields

		/// <summary>
		/// The log4net logging system Log
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof (ProcessMapService));

		#endregion

		#region Public Methods / WebMethods

		/// <summary>
		/// Gets the template.
		/// </summary>
		/// <param name="templateId">The template id.</param>
		[WebMethod]
		public V3.ProcessMapItemTemplate GetTemplate(int templateId)
		{
			return ServerDataFactory.Instance.GetTemplate(templateId);
		}

		/// <summary>
		/// Gets the templates.
		/// </summary>
		/// <param name="templateIdArray">The template id array.</param>
		[WebMethod]
		public V3.ProcessMapItemTemplate[] GetTemplates(int[] templateIdArray)
		{
			var templateResultList = new List<V3.ProcessMapItemTemplate>();
			// A null array throws NullReferenceException. Ids of -1 are skipped, so the result can
			// be shorter than the input and its positions do not match the input.
			foreach (int templateId in templateIdArray)
			{
				if (templateId != -1)
				{
					templateResultList.Add(ServerDataFactory.Instance.GetTemplate(templateId));
				}
			}
			return templateResultList.ToArray();
		}

		#region IDataService Members

		/// <summary>
		/// Gets the init object.
		/// </summary>
		/// <param name="mapName">The map name.</param>
		[WebMethod]
		public V3.InitObject GetInitObject(string mapName)
		{
			var result = new V3.InitObject();
			result.Configuration = GetConfiguration();
			// The selected template ids come from the configuration just loaded, so a failing
			// GetConfiguration fails the whole init call before any map loads.
			result.SelectedTemplates = GetTemplates(result.Configuration.SelectedTemplates);
			// With no map name, MapXml stays unset and only configuration and templates are
			// returned.
			if (!string.IsNullOrEmpty(mapName))
			{
				result.MapXml = LoadProcessMap(mapName);
			}
			return result;
		}

		/// <summary>
		/// Gets the all templates.
		/// </summary>
		[WebMethod]
		public V3.ProcessMapItemTemplateList GetAllTemplates()
		{
			return ServerDataFactory.Instance.GetAllTemplates();
		}

		/// <summary>
		/// Loads the process map.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		[WebMethod]
		public string LoadProcessMap(string identifier)
		{
			try
			{
				return ServerDataFactory.Instance.LoadProcessMap(identifier);
			}
			catch (Exception ex)
			{
				// Errors are logged here and rethrown, so the client still gets a SOAP fault.
				Log.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// Saves the process map.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="xmlDefinition">The XML definition.</param>
		[WebMethod]
		public string SaveProcessMap(string identifier, string xmlDefinition)
		{
			try
			{
                return ServerDataFactory.Instance.SaveProcessMap(identifier, xmlDefinition);
			}
			catch (Exception ex)
			{
				Log.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// Gets the configuration.
		/// </summary>
		[WebMethod]
		public EditorConfiguration GetConfiguration()
		{
			return ServerDataFactory.Instance.GetConfiguration();
		}

		/// <summary>
		/// Saves the configuration.
		/// </summary>
		/// <param name="configuration">The configuration.</param>
		[WebMethod]
		public void SaveConfiguration(EditorConfiguration configuration)
		{
			ServerDataFactory.Instance.SaveConfiguration(configuration);
		}

		/// <summary>
		/// Gets all fonts.
		/// </summary>
		[WebMethod]
		public string[] GetAllFonts()
		{
			return ServerDataFactory.Instance.GetAllFonts();
		}

		/// <summary>
		/// Gets all languages.
		/// </summary>
		[WebMethod]
		public string[] GetAllLanguages()
		{
			return ServerDataFactory.Instance.GetAllLanguages();
		}

		/// <summary>
		/// Gets the name of the process map.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		[WebMethod]
		public string GetProcessMapName(string identifier)
		{
			try
			{
				return ServerDataFactory.Instance.GetProcessMapName(identifier);
			}
			catch (Exception ex)
			{
				Log.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// Diagnoses the test.
		/// </summary>
		[WebMethod]
		public string DiagnosticsTest()
		{
			try
			{
				Log.Info("DiagnosticsTest()");
				// Goes to the data service directly instead of through a ServerDataFactory
				// wrapper.
				return ServerDataFactory.Instance.DataService.DiagnosticsTest();
			}
			catch (Exception ex)
			{
				Log.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// Gets the page collection.
		/// </summary>
		[WebMethod]
		public ProcessMapPage[] GetPageCollection()
		{
			try
			{
				return ServerDataFactory.Instance.GetPageCollection();
			}
			catch (Exception ex)
			{
				Log.Error("Error invoking GetPageCollection", ex);
				throw;
			}
		}

		/// <summary>
		/// Pings this instance.
		/// </summary>
		[WebMethod]
		public DateTime Ping()
		{
			try
			{
				return ServerDataFactory.Instance.Ping();
			}
			catch (Exception ex)
			{
				Log.Error("Error invoking ping", ex);
				throw;
			}
		}

		#endregion

		/// <summary>
		/// Exceptions are logged and rethrown, as in the other web methods.
		/// </summary>
		[WebMethod]
        public List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage, string uiLanguage)
		{
			try
			{
				return ServerDataFactory.Instance.GetContentLinks(parent, contentLinkType, ownerContentLink, pageLanguage, uiLanguage);
			}
			catch (Exception ex)
			{
				Log.Error("Error calling GetContentLinks", ex);
				throw;
			}
		}

		[WebMethod]
        public ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage)
		{
			try
			{
				return ServerDataFactory.Instance.SearchForContent(searchString, contentLinkType, ownerContentLink, pageLanguage);
			}
			catch (Exception ex)
			{
				Log.Error("Error calling SearchForContent", ex);
				throw;
			}
		}
		#endregion
	}

}
