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
		/// 	Cache for the DefaultTemplateId property
		/// </summary>
		private int _defaultTemplateId = -1;

		/// <summary>
		/// 	Gets or sets the id of the default template
		/// </summary>
		[ConfigurationProperty("defaultTemplateId")]
		public int DefaultTemplateId
		{
			// Holds -1 until a value is assigned; -1 is the same value GetTemplates skips as "no
			// template".
			get { return _defaultTemplateId; }
			set { _defaultTemplateId = value; }
		}
	}
}
