// Stand-in for the EPiServer CMS: service lookup, localization, user profiles, data access settings and the plug-in attributes.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using EPiServer.Core;
using EPiServer.DataAbstraction;

namespace EPiServer.ServiceLocation
{
    public interface IServiceLocator
    {
        T GetInstance<T>();
    }

    public static class ServiceLocator
    {
        private static IServiceLocator _current = new ServiceContainer();

        public static IServiceLocator Current
        {
            get { return _current; }
            set { _current = value; }
        }
    }

    /// <summary>
    /// Gives the instance registered for a type; otherwise the content store for the repository and query
    /// services, the language list for ILanguageBranchRepository, and a new object for any other class.
    /// </summary>
    public class ServiceContainer : IServiceLocator
    {
        private readonly Dictionary<Type, object> _registered = new Dictionary<Type, object>();

        public void Register<T>(T instance)
        {
            lock (_registered) _registered[typeof(T)] = instance;
        }

        public T GetInstance<T>()
        {
            object instance;
            lock (_registered)
                if (_registered.TryGetValue(typeof(T), out instance)) return (T)instance;
            if (typeof(T).IsAssignableFrom(typeof(DataFactory))) return (T)(object)DataFactory.Instance;
            if (typeof(T) == typeof(ILanguageBranchRepository)) return (T)(object)new LanguageBranchRepository();
            return Activator.CreateInstance<T>();
        }
    }
}

namespace EPiServer.Framework.Localization
{
    /// <summary>
    /// Texts by key, where a key such as "/versionstatus/published" is the path of elements below a
    /// &lt;localization culture="en"&gt; element of the store file. The current UI culture's texts are used,
    /// else the first culture loaded.
    /// </summary>
    public class LocalizationService
    {
        private static LocalizationService _current = new LocalizationService();
        private readonly Dictionary<string, XElement> _sources = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);

        public static LocalizationService Current
        {
            get { return _current; }
            set { _current = value; }
        }

        public void AddTranslations(string culture, XElement texts)
        {
            lock (_sources) _sources[culture ?? string.Empty] = texts;
        }

        /// <summary>The text, or the key itself when there is none.</summary>
        public string GetString(string key)
        {
            return GetString(key, key);
        }

        public string GetString(string key, string fallback)
        {
            XElement root;
            CultureInfo culture = CultureInfo.CurrentUICulture;
            lock (_sources)
            {
                if (!_sources.TryGetValue(culture.Name, out root) && !_sources.TryGetValue(culture.TwoLetterISOLanguageName, out root))
                    root = _sources.Values.FirstOrDefault();
            }
            XElement element = root;
            foreach (string part in (key ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (element == null) break;
                element = element.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, part, StringComparison.OrdinalIgnoreCase));
            }
            return element == null || element == root ? fallback : element.Value;
        }
    }
}

namespace EPiServer.Personalization
{
    public class EPiServerProfile
    {
        private static readonly Dictionary<string, EPiServerProfile> Profiles = new Dictionary<string, EPiServerProfile>(StringComparer.OrdinalIgnoreCase);

        public string UserName { get; set; }
        public string Email { get; set; }
        public string DisplayName { get; set; }

        /// <summary>The saved profile of the user, or null.</summary>
        public static EPiServerProfile Get(string userName)
        {
            EPiServerProfile profile;
            lock (Profiles)
                return userName != null && Profiles.TryGetValue(userName, out profile) ? profile : null;
        }

        public void Save()
        {
            lock (Profiles) Profiles[UserName] = this;
        }
    }
}

namespace EPiServer.DataAccess
{
    public class DataAccessBase
    {
        private static ConnectionStringSettings _connectionSettings;

        /// <summary>The CMS database connection: the one set here, else the "EPiServerDB" connection string of the configuration.</summary>
        public static ConnectionStringSettings ConnectionSettings
        {
            get { return _connectionSettings ?? ConfigurationManager.ConnectionStrings["EPiServerDB"]; }
            set { _connectionSettings = value; }
        }
    }
}

namespace EPiServer.Scheduler
{
    /// <summary>The unit of a scheduled job's interval.</summary>
    public enum ScheduledDatePartEnum
    {
        Second,
        Minute,
        Hour,
        Date,
        Week,
        Month,
        Year
    }
}

namespace EPiServer.PlugIn
{
    /// <summary>Marks a class whose static Execute() the scheduler runs as a job.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ScheduledPlugInAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string LanguagePath { get; set; }
    }

    /// <summary>Marks a PropertyData class as a property type that page types can use.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PropertyDefinitionTypePlugInAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
    }
}

namespace EPiServer.Framework.DataAnnotations
{
    /// <summary>Names the editor the editing interface uses for a property.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class EditorHintAttribute : Attribute
    {
        public EditorHintAttribute(string uiHint)
        {
            UIHint = uiHint;
        }

        public string UIHint { get; private set; }
    }
}

namespace EPiServer.Core.PropertySettings
{
    public interface IPropertySettings
    {
        IPropertySettings GetDefaultValues();
    }

    public abstract class PropertySettingsBase : IPropertySettings
    {
        public abstract IPropertySettings GetDefaultValues();
    }

    /// <summary>Names the settings class of a property type.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PropertySettingsAttribute : Attribute
    {
        public PropertySettingsAttribute(Type settingsType)
        {
            SettingsType = settingsType;
        }

        public Type SettingsType { get; private set; }
    }

    /// <summary>Names the control that edits a settings class in the admin interface.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PropertySettingsUIAttribute : Attribute
    {
        public Type AdminControl { get; set; }
    }
}

namespace EPiServer.Data.Dynamic
{
    /// <summary>Marks a class kept in the dynamic data store.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EPiServerDataStoreAttribute : Attribute
    {
        public bool AutomaticallyRemapStore { get; set; }
    }
}

namespace EPiServer.Data.Entity
{
    /// <summary>An object that can be made read-only, with a writable copy on demand.</summary>
    public interface IReadOnly
    {
        bool IsReadOnly { get; }
        void MakeReadOnly();
        object CreateWritableClone();
    }

    public interface IReadOnly<T> : IReadOnly
    {
        new T CreateWritableClone();
    }
}
