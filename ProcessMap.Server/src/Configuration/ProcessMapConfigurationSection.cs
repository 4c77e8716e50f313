using System;
using System.Configuration;
using Beldavia.Reflection;

namespace ProcessMap.Server.Configuration
{
	/// <summary>
	/// 	An instance of this class represent the configuration
	/// 	section "se.beldavia/ProcessMap"
	/// </summary>
	public class ProcessMapConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// Service Installation obtain ProcessMap editor Manifest File Url
		/// </summary>
		public const string ProcessMapApplicationManifestFileName = "ProcessMap3.application";

		/// <summary>
		/// Admin Client ManifestFile name
		/// </summary>
		public const string ProcessMapAdminClientManifestFileName = "ProcessMap.Admin.application";
		
		/// <summary>
		/// 	The name of the configuration section described by this class
		/// </summary>
		private const string ConfigurationSectionName = "se.beldavia/ProcessMap";

		/// <summary>
		/// 	Cache for the Instance property
		/// </summary>
		private static ProcessMapConfigurationSection _instance;

		/// <summary>
		/// 	Synchronizes the creation of the Instance property
		/// </summary>
		private static readonly object _instanceLock = new object();

		/// <summary>
		/// 	Gets the configuration section that has been configured
		/// </summary>
		public static ProcessMapConfigurationSection Instance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (_instance == null)
				{
					// Double-checked locking: the outer test skips the lock once the section is
					// cached, the inner test stops a second thread that waited on the lock from
					// reading the section again.
					lock (_instanceLock)
					{
						if (_instance == null)
						{
							_instance = ConfigurationManager.GetSection(ConfigurationSectionName) as ProcessMapConfigurationSection;
							// A missing section, or one declared with another handler type, both
							// end here because of the "as" cast, so the cache stays null and every
							// later call retries and throws again.
							if (_instance == null)
							{
								throw new ConfigurationErrorsException("Cannot find configuration section " + ConfigurationSectionName);
							}
						}
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// 	section: symbolTranslation
		/// </summary>
		[ConfigurationProperty("symbolTranslation")]
		public SymbolTranslationElement SymbolTranslation
		{
			get { return this["symbolTranslation"] as SymbolTranslationElement; }
		}

		/// <summary>
		/// 	section: appSettings
		/// </summary>
		[ConfigurationProperty("appSettings", IsDefaultCollection = false)]
		[ConfigurationCollection(typeof (KeyValueConfigurationCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
		public KeyValueConfigurationCollection AppSettings
		{
			get
			{
				// When the element is absent from the file, an empty collection is stored, so
				// callers never see null and the null checks below never fire through this getter.
				var property = this["appSettings"] as KeyValueConfigurationCollection;
				if (property == null)
				{
					property = new KeyValueConfigurationCollection();
					this["appSettings"] = property;
				}
				return property;
			}
		}

		/// <summary>
		/// 	The name of the key/value pair in AppSettings that contains 
		/// 	the fully qualified type name of the DataServiceFactory
		/// </summary>
		private string _dataServiceFactory;

		/// <summary>
		/// 	Gets the value of the key/value pair in AppSettings that contains 
		/// 	the fully qualified type name of the DataServiceFactory
		/// </summary>
		public string DataServiceFactory
		{
			get
			{
				// Only a found value is cached; while the key is missing, every call looks it up
				// again and returns null.
				if ((_dataServiceFactory == null) && (AppSettings != null))
				{
					var e = AppSettings["DataServiceFactory"];
					if (e != null)
					{
						_dataServiceFactory = e.Value;
					}
				}
				return _dataServiceFactory;
			}
		}

		/// <summary>
		/// 	The name of the key/value pair in AppSettings that contains 
		/// 	the identifier for the default dataservice
		/// </summary>
		private string _defaultDataServiceIdentifier;

		/// <summary>
		/// 	Gets the value of the key/value pair in AppSettings that contains 
		/// 	the identifier for the default dataservice
		/// </summary>
		public string DefaultDataServiceIdentifier
		{
			get
			{
				// The setter can override the configured value; once set to non-null, the
				// AppSettings key is never read again.
				if ((_defaultDataServiceIdentifier == null) && (AppSettings != null))
				{
					var e = AppSettings["DefaultDataServiceIdentifier"];
					if (e != null)
					{
						_defaultDataServiceIdentifier = e.Value;
					}
				}
				return _defaultDataServiceIdentifier;
			}
			set { _defaultDataServiceIdentifier = value; }
		} 
		
		/// <summary>
		/// 	References the type of the service    
		/// </summary>
		private Type _dataServiceFactoryType;

		/// <summary>
		/// 	Gets the Type of the DataService configured for usage.
		/// </summary>
		public Type DataServiceFactoryType
		{
			get
			{
				// An empty or missing factory name returns null instead of throwing; callers that
				// need the type must check for null, as
				// EnsureDataServiceFactoryIsCorrectlyConfigured does.
				if ((_dataServiceFactoryType == null) && (!string.IsNullOrEmpty(DataServiceFactory)))
				{
					_dataServiceFactoryType = Type.GetType(DataServiceFactory);
					if (_dataServiceFactoryType == null)
					{
						throw new ConfigurationErrorsException(string.Format("Cannot find DataService type named {0}", DataServiceFactory));
					}

					// Resolving the type and checking the interface happen together, so a type
					// that fails here throws on every access without being cached as usable.
					if (!typeof (IServerDataServiceFactory).IsAssignableFrom(_dataServiceFactoryType))
					{
						throw new ConfigurationErrorsException(string.Format(
							"The configured DataService {0} is not a {1}", _dataServiceFactoryType.FullName, typeof (IServerDataServiceFactory).FullName));
					}
				}
				return _dataServiceFactoryType;
			}
		}

		/// <summary>
		/// 	Gets the value of the key/value pair in AppSettings that contains 
		/// 	the base path to the ProcessMap built editor
		/// </summary>
		public string ProcessMapEditorBasePath
		{
			// The default path asks ServerDataFactory.Instance for its base path, so reading this
			// property touches the data factory even when the key is configured.
			get { return GetAppSettingsValue("processMapEditorBasePath", ServerDataFactory.Instance.ProcessMapBasePath + "/client"); }
		}

		/// <summary>
		/// The Url of the ProcessMap Editor application Manifest file
		/// </summary>
		public static string ProcessMapEditorLocation
		{
			get { return Instance.ProcessMapEditorBasePath + "/" + ProcessMapApplicationManifestFileName; }
		}

		/// <summary>
		/// The Url of the ProcessMap Admin Client application manifest file
		/// </summary>
		public static string ProcessMapAdminClientLocation
		{
			get { return Instance.ProcessMapEditorBasePath + "/" + ProcessMapAdminClientManifestFileName; }
		}

		/// <summary>
		/// Gets the value of the key/value pair in AppSettings that contains the content-type of a ProcessMap image 
		/// </summary>
		public string ProcessMapImageContentType
		{
			get { return GetAppSettingsValue("processMapImageContentType", "image/png"); }
		}

		/// <summary>
		/// 	Holds a collection of the Plugins in application
		/// </summary>
		[ConfigurationProperty("linkPlugins", IsDefaultCollection = false)]
		[ConfigurationCollection(typeof (TypeConfigurationElementCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
		public TypeConfigurationElementCollection LinkPlugins
		{
			get
			{
				var property = this["linkPlugins"] as TypeConfigurationElementCollection;
				if (property == null)
				{
					property = new TypeConfigurationElementCollection();
					this["linkPlugins"] = property;
				}
				return property;
			}
		}

		/// <summary>
		/// 	Ensures that the supplied item is a valid DataServiceFactory
		/// </summary>
		/// <param name = "item">The factory to check</param>
		public void EnsureDataServiceFactoryIsCorrectlyConfigured(IServerDataServiceFactory item)
		{
			// Configuration is checked before the argument, so a missing factory setting is
			// reported even when item is null.
			if (string.IsNullOrEmpty(DataServiceFactory) || (DataServiceFactoryType == null))
			{
				throw new ConfigurationErrorsException("Cannot find configuration value for DataService (configuration/ProcessMap/add[@name='DataService'])");
			}
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			// Derived types of the configured factory type pass; only unrelated types are
			// rejected.
			if (!DataServiceFactoryType.IsAssignableFrom(item.GetType()))
			{
				throw new ArgumentException(string.Format("The supplied item {0} is not a {1}", item.GetType().FullName, DataServiceFactoryType.FullName));
			}
		}


		/// <summary>
		/// 	This method is used internally to retreive ConfigurationSections configuration values from within code
		/// </summary>
		public T GetAppSettingsValue<T>(string name, T defaultValue)
		{
			if (AppSettings == null)
			{
				return defaultValue;
			}

			// A key that is present but empty is returned as is and does not fall back to the
			// default.
			var item = AppSettings[name];
			if (item == null)
			{
				return defaultValue;
			}

			var type = typeof (T);
			if (type.Equals(typeof (string)))
			{
				return (T) Convert.ChangeType(item.Value, type);
			}
			if (type.Equals(typeof (bool)))
			{
				// Convert.ToBoolean accepts only "True" or "False", in any case; any other text
				// throws FormatException instead of yielding the default.
				var value = Convert.ToBoolean(item.Value);
				return (T) Convert.ChangeType(value, type);
			}
			// Only string and bool are supported; any other T throws even when the key is missing
			// from AppSettings... only when the key exists, since a missing key returns the
			// default earlier.
			throw new NotImplementedException("Get appsettings value of type " + type.FullName + " is not implemented");
		}

        /// <summary>
        /// Instance construction
        /// </summary>
        public ProcessMapConfigurationSection() { }
	}
}
