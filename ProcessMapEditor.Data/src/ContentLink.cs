using Beldavia.Collections.Generic;

namespace ProcessMapEditor.Data
{
	/// <summary>
	/// One browsable content item (a page or a file) of the hosting CMS.
	/// </summary>
	public class ContentLink
	{
		public string Id { get; set; }

		public string Title { get; set; }

		/// <summary>The permanent URL of the content.</summary>
		public string Url { get; set; }

		/// <summary>The full name of the content's type.</summary>
		public string Type { get; set; }

		public string Language { get; set; }

		public bool HasChildren { get; set; }

		/// <summary>Descriptive key/value pairs shown in the link editor.</summary>
		public XmlSerializableDictionary<string, string> Information { get; set; }
	}

	/// <summary>
	/// A search hit with the chain of its ancestors (the root not included).
	/// </summary>
	public class ContentLinkReference
	{
		public string Id { get; set; }

		public string Title { get; set; }

		public ContentLinkReference Parent { get; set; }
	}

	/// <summary>
	/// The kind of content browsed. Pages/Assets are the same values under the link editor's names.
	/// </summary>
	public enum ContentLinkType
	{
		Page = 0,
		File = 1,
		Pages = Page,
		Assets = File
	}
}
