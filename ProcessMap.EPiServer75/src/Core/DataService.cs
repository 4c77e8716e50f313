namespace ProcessMap.EPiServer75.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EPiServer;
    using EPiServer.Core;
    using EPiServer.Filters;
    using EPiServer.Security;
    using EPiServer.ServiceLocation;
    using EPiServer.Web;
    using EPiServer.Web.Routing;

    using Beldavia.Collections.Generic;

    using ProcessMapEditor.Data;

    /// <summary>
    /// The data service implementation for the EPiServer .NET 75 version.
    /// </summary>
    public class DataService : global::ProcessMap.EPiServer7.Common.Core.DataService
    {
        /// <summary>
        /// The url resolver.
        /// </summary>
        private UrlResolver _urlResolver;

        /// <summary>
        /// Gets a type object containing the EPi7.5 version of PropertyProcessMap.
        /// </summary>
        protected override Type PropertyProcessMapType
        {
            get
            {
                return typeof(Property.PropertyProcessMap);
            }
        }

        /// <summary>
        /// Gets the url resolver.
        /// </summary>
        private UrlResolver UrlResolver
        {
            get
            {
                // Resolved lazily from the service locator on first use, so a value assigned
                // through the setter takes precedence over the container's instance.
                return _urlResolver ?? (_urlResolver = ServiceLocator.Current.GetInstance<UrlResolver>());
            }

            set
            {
                _urlResolver = value;
            }
        }

        /// <summary>
        /// Gets the current assembly name in order to be able to use reflection when accessing the dynamic data store.
        /// </summary>
        protected override string AssemblyName
        {
            get
            {
                // Must match the assembly name exactly, because the base class uses it for
                // reflection when reaching the dynamic data store; renaming the assembly without
                // changing this breaks that lookup.
                return "ProcessMap.EPiServer75";
            }
        }

        #region protected
        /// <summary>
        /// Gets epi files associated with the given content.
        /// </summary>
        /// <param name="parent">
        /// The parent.
        /// </param>
        /// <param name="ownerContentLink">
        /// The owner content link.
        /// </param>
        /// <param name="pageLanguage">
        /// The page language.
        /// </param>
        /// <param name="uiLanguage">
        /// The ui language.
        /// </param>
        /// <returns>
        /// A list of child content links.
        /// </returns>
        protected override List<ContentLink> GetFileContentLinks(ContentLink parent, ContentLink ownerContentLink, string pageLanguage, string uiLanguage)
        {
            var contentLinks = new List<ContentLink>();
            // A null parent means the root listing: the shared block folders plus the owner's own
            // assets folder, rather than the children of one folder.
            if (parent == null)
            {
                // Add GlobalAssetsRoot and SiteAssetsRoot
                try
                {
                    var globalBlockFolder = this.ContentRepository.Get<IContent>(ContentReference.GlobalBlockFolder);
                    this.AddContentToList<IContent>(globalBlockFolder, contentLinks, uiLanguage);

                    // On a single-site setup the global and site folders can be the same
                    // reference, so the second is added only when they differ, to avoid a
                    // duplicate root entry.
                    if (ContentReference.GlobalBlockFolder != ContentReference.SiteBlockFolder)
                    {
                        var siteBlockFolder = this.ContentRepository.Get<IContent>(ContentReference.SiteBlockFolder);
                        this.AddContentToList<IContent>(siteBlockFolder, contentLinks, uiLanguage);
                    }
                }
                catch (ContentNotFoundException e)
                {
                    // A missing global folder only logs a warning, so the owner's assets folder is
                    // still listed; if the site folder is the one missing, the global entry
                    // already added is kept.
                    Log.Warn("Cannot find GlobalBlockFolder", e);
                }

                // The pages ContentAssetsRoot
                var contentAssetsFolder = this.GetContentAssetsFolderForOwner(ownerContentLink);
                if (contentAssetsFolder != null)
                {
                    this.AddContentToList<IContent>(contentAssetsFolder, contentLinks, uiLanguage);
                }
            }
            else
            {
                // Only the numeric Id of the incoming link is used to rebuild the reference, so
                // any version or provider part of the original content reference is dropped.
                this.AddFilesAndFoldersToList(new ContentReference(parent.Id), contentLinks, uiLanguage);
            }

            return contentLinks;
        }

        /// <summary>
        /// Adds the content to the list.
        /// </summary>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <param name="links">
        /// The links.
        /// </param>
        /// <param name="uiLanguage">
        /// The ui Language.
        /// </param>
        /// <returns>
        /// The <see cref="ContentLink"/>.
        /// </returns>
        private ContentLink AddContentLeafToList(IContent content, List<ContentLink> links, string uiLanguage)
        {
            ContentLink link = this.CreateContentLink(content);
            link.Information = this.CreateFileInformation(content, uiLanguage);

            links.Add(link);
            return link;
        }

        /// <summary>
        /// Creates a key value pair with relevant information about the file.
        /// </summary>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <param name="uiLanguage">
        /// The ui language.
        /// </param>
        /// <returns>
        /// A key value pair with information about the file.
        /// </returns>
        private XmlSerializableDictionary<string, string> CreateFileInformation(IContent content, string uiLanguage)
        {
            var mediaData = content as MediaData;

            if (mediaData != null)
            {
                var info = new XmlSerializableDictionary<string, string>();
                // Keys are translated labels, so if two labels translate to the same text in one
                // UI language, Add throws on the duplicate key.
                info.Add(GetTranslatedString("Type", uiLanguage), mediaData.MimeType);
                // The date is formatted in the UI language's culture; a language code that is not
                // a valid culture name makes the CultureInfo constructor throw.
                info.Add(
                    GetTranslatedString("Created", uiLanguage),
                    string.Format(
                        "{0} {1}",
                        mediaData.Created.ToString(new System.Globalization.CultureInfo(uiLanguage)),
                        string.IsNullOrEmpty(mediaData.CreatedBy) ? string.Empty : GetTranslatedString("By", uiLanguage) + " " + mediaData.CreatedBy));
                info.Add(
                    GetTranslatedString("Changed", uiLanguage),
                    string.Format(
                        "{0} {1}",
                        mediaData.Changed.ToString(new System.Globalization.CultureInfo(uiLanguage)),
                        string.IsNullOrEmpty(mediaData.ChangedBy) ? string.Empty : GetTranslatedString("By", uiLanguage) + " " + mediaData.ChangedBy));

                return info;
            }

            // Non-media content such as folders gets an empty dictionary rather than null, so
            // callers can always enumerate the information.
            return new XmlSerializableDictionary<string, string>();
        }

        /// <summary>
        /// Adds the content to list.
        /// </summary>
        /// <typeparam name="T">The type requested.</typeparam>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <param name="links">
        /// The links.
        /// </param>
        /// <param name="uiLanguage">
        /// The UI language, used for labels and date formatting.
        /// </param>
        private void AddContentToList<T>(IContent content, List<ContentLink> links, string uiLanguage)
            where T : IContent
        {
            ContentLink link = this.AddContentLeafToList(content, links, uiLanguage);
            link.HasChildren = this.HasChildren<T>(content);
        }

        /// <summary>
        /// Checks whether the content has any readable children of the given type.
        /// </summary>
        /// <typeparam name="T">The type requested.</typeparam>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <returns>
        /// True if there is at least one readable child.
        /// </returns>
        private bool HasChildren<T>(IContent content)
            where T : IContent
        {
            // Only children the current user may read count, so a folder whose children are all
            // hidden shows as having none.
            return this.ContentRepository.GetChildren<T>(content.ContentLink).Any((c) => FilterAccess.QueryDistinctAccessEdit(c, AccessLevel.Read));
        }

        /// <summary>
        /// Adds any folder/child that the user has access to for the given content.
        /// </summary>
        /// <param name="parentReference">
        /// The parent reference.
        /// </param>
        /// <param name="links">
        /// The links.
        /// </param>
        /// <param name="uiLanguage">
        /// The page language.
        /// </param>
        private void AddFilesAndFoldersToList(ContentReference parentReference, List<ContentLink> links, string uiLanguage)
        {
            // Do for all folders
            foreach (var child in this.ContentRepository.GetChildren<ContentFolder>(parentReference).Where((c) => FilterAccess.QueryDistinctAccessEdit(c, AccessLevel.Read)))
            {
                var content = this.AddContentLeafToList(child, links, uiLanguage);
                // A folder is expandable if it holds a readable subfolder or a readable file,
                // which takes two child queries per folder.
                content.HasChildren = this.HasChildren<ContentFolder>(child) || this.HasChildren<ContentBase>(child);
            }

            // Add all files
            var medias = this.ContentRepository.GetChildren<ContentBase>(parentReference).Where((c) => !(c is ContentFolder) && FilterAccess.QueryDistinctAccessEdit(c, AccessLevel.Read));
            foreach (var child in medias)
            {
                this.AddContentLeafToList(child, links, uiLanguage);
            }
        }

        /// <summary>
        /// Converts an epi content to a ContentLink.
        /// </summary>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <param name="language">
        /// The language.
        /// </param>
        /// <returns>
        /// A <see cref="ContentLink"/>.
        /// </returns>
        protected override ContentLink CreateContentLink(IContent content, string language = null)
        {
            return new ContentLink
            {
                Id = content.ContentLink.ID.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Title = content.Name,
                Url = this.GetPermanentUrl(content.ContentLink, language),
                Type = content.GetType().FullName
            };
        }

        /// <summary>
        /// Gets the permanent url of the reference.
        /// </summary>
        /// <param name="contentLink">
        /// The content link.
        /// </param>
        /// <param name="language">
        /// The language.
        /// </param>
        /// <returns>
        /// The permanent url.
        /// </returns>
        protected string GetPermanentUrl(ContentReference contentLink, string language)
        {
            string url = this.UrlResolver.GetUrl(contentLink, language);
            // The language is forced into the query string only when both URL and language are
            // present; an empty URL passes straight to GetPermanent.
            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(language))
            {
                url = new UrlBuilder(url) { QueryLanguage = language }.ToString();
            }
            string permanentUrl = this.UrlResolver.GetPermanent(url, true);
            // An app-relative "~/" result is made absolute against the application path; this
            // needs a current HTTP request, so the method cannot run outside one.
            if (!string.IsNullOrEmpty(permanentUrl) && permanentUrl.StartsWith("~/"))
            {
                // workaround for EP-34148 error in url building
                permanentUrl = System.Web.HttpContext.Current.Request.ApplicationPath.TrimEnd('/') + permanentUrl.Substring(1);
            }

            return permanentUrl;
        }

        /// <summary>
        /// Search an EPi file.
        /// </summary>
        /// <param name="searchString">
        /// The search string.
        /// </param>
        /// <param name="ownerContentLink">
        /// The owner content link.
        /// </param>
        /// <returns>
        /// A ContentLinkReference.
        /// </returns>
        protected override ContentLinkReference SearchEPiFile(string searchString, ContentLink ownerContentLink)
        {
            // Check id
            int id;
            // A purely numeric search string is first treated as a content id; if no such content
            // exists it falls through to the text search below.
            if (int.TryParse(searchString, out id))
            {
                try
                {
                    var contentReference = new ContentReference(id);
                    var content = this.ContentRepository.Get<IContent>(contentReference);

                    // check access
                    if (!FilterAccess.QueryDistinctAccessEdit(content, AccessLevel.Read))
                    {
                        return null;
                    }

                    // Only folders and media are returned for an id match; any other readable
                    // content, such as a page, yields null instead of falling through to the text
                    // search.
                    var folder = content as ContentFolder;
                    ContentLinkReference folderLink = null;
                    if (folder != null)
                    {
                        folderLink = this.CreateContentLinkReference(folder, null);
                    }
                    else
                    {
                        var media = content as IContentMedia;
                        if (media != null)
                        {
                            folderLink = this.CreateContentLinkReference(media, null);
                        }
                    }

                    if (folderLink == null)
                    {
                        return null;
                    }

                    // Find the root and the reference directly below it
                    var link1 = folderLink;
                    ContentLinkReference link2 = null;
                    while (link1.Parent != null)
                    {
                        link2 = link1;
                        link1 = link1.Parent;
                    }

                    // Keep Assets and ownercontent assets, remove others
                    if (!MatchesId(link1, SiteDefinition.Current.ContentAssetsRoot))
                    {
                        // Always allow content outside the ContentAssetsRoot
                        return folderLink;
                    }

                    // Within the ContentAssetsRoot, ownerContentAssets is needed
                    var ownerAssetsFolder = this.GetContentAssetsFolderForOwner(ownerContentLink);
                    if (ownerAssetsFolder == null)
                    {
                        return null;
                    }

                    // We should have always found link2, but check anyway
                    if (link2 == null)
                    {
                        return null;
                    }

                    // Only allow this content asset
                    if (MatchesId(link2, ownerAssetsFolder.ContentLink))
                    {
                        // Detaching the chain above the owner's folder keeps the shared assets
                        // root out of the returned path.
                        link2.Parent = null;
                        return folderLink;
                    }

                    // Nothing found, no access
                    return null;
                }
                catch (ContentNotFoundException e)
                {
                    Log.Debug("Search file for id " + id + " failed with ContentNotFound.", e);
                }
            }

            // Search in GlobalAssets
            var link = this.SearchInContentReference(searchString, ContentReference.GlobalBlockFolder);
            if (link != null)
            {
                return link;
            }

            // Search in SiteAssets if not the same as the global
            if (ContentReference.GlobalBlockFolder != ContentReference.SiteBlockFolder)
            {
                link = this.SearchInContentReference(searchString, ContentReference.SiteBlockFolder);
                if (link != null)
                {
                    return link;
                }
            }

            // Search in ContentAsset
            var ownerContentAssetsFolder = this.GetContentAssetsFolderForOwner(ownerContentLink);
            if (ownerContentAssetsFolder != null)
            {
                link = this.SearchInContentReference(searchString, ownerContentAssetsFolder.ContentLink);
                if (link != null)
                {
                    return link;
                }
            }

            return null;
        }

        /// <summary>
        /// Matcher function to check if the ContentLinkReference has the same id as the ContentReference.
        /// </summary>
        /// <param name="clr">
        /// The content link reference.
        /// </param>
        /// <param name="cr">
        /// The content reference.
        /// </param>
        /// <returns>
        /// True if they match.
        /// </returns>
        public static bool MatchesId(ContentLinkReference clr, ContentReference cr)
        {
            // Two nulls count as a match; one null, or a non-numeric Id, never matches.
            if (clr == null && cr == (ContentReference)null)
            {
                return true;
            }
            else if (clr == null || cr == (ContentReference)null)
            {
                return false;
            }

            // check id's
            int id;
            if (!int.TryParse(clr.Id, out id))
            {
                return false;
            }

            return id == cr.ID;
        }
        #endregion protected

        #region private/internal
        /// <summary>
        /// Initializes a new instance of the <see cref="DataService"/> class.
        /// </summary>
        internal DataService() : base()
        {
        }

        /// <summary>
        /// The content asset folder for the owner, if any. Will return null if the owner does not have a content asset folder, or if the owner does not exist.
        /// </summary>
        /// <param name="link">
        /// The link.
        /// </param>
        /// <returns>
        /// A ContentLink.
        /// </returns>
        private ContentFolder GetContentAssetsFolderForOwner(ContentLink link)
        {
            // Null when the owner is missing or has no assets folder yet, signalled by an empty
            // assets GUID.
            var resourceable = this.GetContent<IContent>(link) as IResourceable;
            if (resourceable == null || resourceable.ContentAssetsID == Guid.Empty)
            {
                return null;
            }

            // Get throws rather than returning null if the GUID points at content that no longer
            // exists.
            return this.ContentRepository.Get<ContentFolder>(resourceable.ContentAssetsID);
        }

        /// <summary>
        /// Search in the given content reference.
        /// </summary>
        /// <param name="searchString">
        /// The search string.
        /// </param>
        /// <param name="contentReference">
        /// The content reference to search in.
        /// </param>
        /// <returns>
        /// A <see cref="ContentLinkReference"/>.
        /// </returns>
        private ContentLinkReference SearchInContentReference(string searchString, ContentReference contentReference)
        {
            var contentSearchHandler = ServiceLocator.Current.GetInstance<ContentSearchHandler>();

            // Search ContentBase ~ (File)
            var searchResults = contentSearchHandler.GetSearchResults<ContentBase>(searchString, contentReference, 1, 10, false);
            if (searchResults != null && searchResults.TotalHits > 0)
            {
                var content = contentSearchHandler.GetContent<ContentBase>(searchResults.IndexResponseItems[0]);

                if (content != null)
                {
                    return this.CreateContentLinkReference(content, contentReference);
                }
            }

            // search for folders
            searchResults = contentSearchHandler.GetSearchResults<ContentFolder>(searchString, contentReference, 1, 10, false);
            if (searchResults != null && searchResults.TotalHits > 0)
            {
                var content = contentSearchHandler.GetContent<ContentFolder>(searchResults.IndexResponseItems[0]);

                if (content != null)
                {
                    return this.CreateContentLinkReference(content, contentReference);
                }
            }

            return null;
        }
        #endregion private/internal
    }
}
