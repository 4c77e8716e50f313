using System.Collections.Generic;
using System.Xml.Serialization;

namespace Beldavia.Installation
{
    /// <summary>
    /// Named settings of an installation; a missing key reads as null.
    /// </summary>
    public interface IConfigurationList
    {
        string this[string key] { get; }
    }

    /// <summary>One named setting of an installation configuration file.</summary>
    public class ApplicationConfigurationValue
    {
        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }

    /// <summary>
    /// The settings of an installation configuration file, read by key.
    /// </summary>
    public class ApplicationConfigurationValueList : List<ApplicationConfigurationValue>
    {
        /// <summary>The value of the first setting with the key, or defaultValue when there is none.</summary>
        public string this[string key, string defaultValue]
        {
            get
            {
                ApplicationConfigurationValue value = Find(v => v.Key == key);
                return value == null ? defaultValue : value.Value;
            }
        }
    }

    /// <summary>The virtual directories an installation configuration file names.</summary>
    public class VirtualDirectorySettingsList
    {
    }

    /// <summary>
    /// The installer classes an installation configuration file names, as assembly-qualified type names.
    /// </summary>
    public class InstallerClassList : List<string>
    {
    }
}
