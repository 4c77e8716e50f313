using System.Collections.Generic;

namespace ProcessMapEditor.Data
{
	/// <summary>
	/// Browsing and searching the content (pages, files) of the hosting CMS for the link editor.
	/// </summary>
	public interface IContentLinkProvider
	{
		/// <summary>The children of <paramref name="parent"/>; a null parent lists the root.</summary>
		List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage, string uiLanguage);

		/// <summary>The content found for the search string, with its chain of ancestors.</summary>
		ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage);
	}
}
