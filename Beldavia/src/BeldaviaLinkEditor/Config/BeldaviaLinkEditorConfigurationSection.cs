using System.Configuration;

namespace BeldaviaLinkEditor.Config
{
    /// <summary>
    /// The &lt;BeldaviaLinkEditor&gt; section: &lt;plugins&gt;&lt;add typeName="..."/&gt;&lt;/plugins&gt;
    /// lists the plug-ins (by type or assembly name) the link editor loads.
    /// </summary>
    public class BeldaviaLinkEditorConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("plugins")]
        public PluginElementCollection Plugins
        {
            get { return (PluginElementCollection)this["plugins"]; }
        }
    }

    /// <summary>
    /// The &lt;plugins&gt; list, keyed by typeName.
    /// </summary>
    public class PluginElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new PluginElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((PluginElement)element).TypeName;
        }
    }

    /// <summary>
    /// One &lt;add typeName="..."/&gt; entry.
    /// </summary>
    public class PluginElement : ConfigurationElement
    {
        [ConfigurationProperty("typeName", IsRequired = true, IsKey = true)]
        public string TypeName
        {
            get { return (string)this["typeName"]; }
        }
    }
}
