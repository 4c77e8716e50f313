using System.Net;
using ProcessMap.Client;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMapEditor.Data
{
	/// <summary>
	/// The clients' way to the server: the web service client for the launch url's server, the
	/// credentials it uses and the data fetched at start.
	/// </summary>
	public class DataFactory
	{
		private static readonly DataFactory instance = new DataFactory();

		private ProcessMapServiceClient _dataService;
		private ICredentials _credentials;
		private EditorConfiguration _configuration;

		public static DataFactory Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The web service client, made on first use. Setting null drops it, so the next use makes a new one.
		/// </summary>
		public ProcessMapServiceClient DataService
		{
			get
			{
				if (_dataService == null && ClientApplication.ServiceUrl == null)
					throw new System.InvalidOperationException("The launch url names no server (serverUrl is missing), so the process map cannot be loaded.");
				return _dataService ?? (_dataService = new ProcessMapServiceClient(ClientApplication.ServiceUrl)
				{
					Credentials = Credentials ?? CredentialCache.DefaultCredentials
				});
			}
			set { _dataService = value; }
		}

		/// <summary>
		/// The credentials of the web service calls. Changing them drops the current connection.
		/// </summary>
		public ICredentials Credentials
		{
			get { return _credentials; }
			set
			{
				_credentials = value;
				_dataService = null;
			}
		}

		/// <summary>What <see cref="Init"/> fetched: configuration, selected templates and map XML.</summary>
		public InitObject InitObject { get; private set; }

		/// <summary>The editor configuration, fetched from the server on first use unless Init fetched it.</summary>
		public EditorConfiguration Configuration
		{
			get { return _configuration ?? (_configuration = DataService.GetConfiguration()); }
		}

		/// <summary>Fetches configuration, templates and the map in one call.</summary>
		public void Init(string filename)
		{
			InitObject = DataService.GetInitObject(filename);
			_configuration = InitObject.Configuration;
		}
	}
}
