using System.Configuration;

namespace ProcessMap.Server.Configuration
{
	/// <summary>
	/// 	An instance of this class represent the configuration
	/// 	element "symbolTranslation"
	/// </summary>
	public class SymbolTranslationElement : ConfigurationElement
	{
		/// <summary>
		/// 	Gets or sets the id of the default template
		/// </summary>
		[ConfigurationProperty("defaultTemplateId", DefaultValue = -1)]
		public int DefaultTemplateId
		{
			// Holds -1 unless a value is configured or assigned; -1 is the same value GetTemplates skips as "no
			// template".
			get { return (int)base["defaultTemplateId"]; }
			set { base["defaultTemplateId"] = value; }
		}
	}
}
