// Stand-in for the EPiServer CMS: references to content, the content kinds (pages, folders, media) and language selection.
using System;

namespace EPiServer.Core
{
    public interface IContentData { }

    public interface IContent : IContentData
    {
        ContentReference ContentLink { get; }
        ContentReference ParentLink { get; }
        string Name { get; }
        Guid ContentGuid { get; }
    }

    public interface IContentMedia : IContent { }

    /// <summary>Content that owns a folder of its own assets.</summary>
    public interface IResourceable
    {
        Guid ContentAssetsID { get; }
    }

    /// <summary>A reference to a content item by its id; equal references have equal ids.</summary>
    public class ContentReference
    {
        public ContentReference(int id)
        {
            ID = id;
        }

        /// <summary>From the text form of a reference: the id, optionally followed by "_" and a work id.</summary>
        public ContentReference(string reference)
        {
            ID = int.Parse(reference.Split('_')[0], System.Globalization.CultureInfo.InvariantCulture);
        }

        public int ID { get; private set; }

        public static PageReference RootPage { get { return new PageReference(1); } }
        public static PageReference StartPage { get { return new PageReference(Configuration.Settings.Instance.PageStartId); } }
        public static ContentReference GlobalBlockFolder { get { return new ContentReference(Configuration.Settings.Instance.GlobalAssetsId); } }
        public static ContentReference SiteBlockFolder { get { return new ContentReference(Configuration.Settings.Instance.SiteAssetsId); } }

        public static bool operator ==(ContentReference a, ContentReference b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.ID == b.ID;
        }

        public static bool operator !=(ContentReference a, ContentReference b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as ContentReference;
        }

        public override int GetHashCode()
        {
            return ID;
        }

        public override string ToString()
        {
            return ID.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A reference to a page, optionally to one of its working versions.</summary>
    public class PageReference : ContentReference
    {
        public PageReference(int id) : base(id) { }

        public PageReference(int id, int workId) : base(id)
        {
            WorkID = workId;
        }

        public int WorkID { get; private set; }

        public static PageReference EmptyReference { get { return new PageReference(0); } }

        public static bool IsNullOrEmpty(PageReference pageLink)
        {
            return pageLink == null || pageLink.ID == 0;
        }

        /// <summary>
        /// Finds the page a site URL points at: a classic link with an "id" query value ("5" or "5_12"),
        /// or a friendly path below the start page. Anything else gives EmptyReference.
        /// </summary>
        public static PageReference ParseUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return EmptyReference;
            Uri uri;
            if (!Uri.TryCreate(Configuration.Settings.Instance.SiteUrl, url, out uri)) return EmptyReference;
            string id = System.Web.HttpUtility.ParseQueryString(uri.Query)["id"];
            if (id != null)
            {
                string[] parts = id.Split('_');
                int pageId, workId = 0;
                if (int.TryParse(parts[0], out pageId) && (parts.Length == 1 || int.TryParse(parts[1], out workId)))
                {
                    return new PageReference(pageId, workId);
                }
                return EmptyReference;
            }
            PageData page = Web.Routing.UrlResolver.Route(uri.AbsolutePath) as PageData;
            return page == null ? EmptyReference : page.PageLink;
        }
    }

    /// <summary>A file or other media item below a folder.</summary>
    public abstract class ContentBase : IContent
    {
        protected ContentBase()
        {
            ContentGuid = Guid.NewGuid();
        }

        public ContentReference ContentLink { get; set; }
        public ContentReference ParentLink { get; set; }
        public string Name { get; set; }
        public Guid ContentGuid { get; set; }
    }

    public class ContentFolder : IContent
    {
        public ContentFolder()
        {
            ContentGuid = Guid.NewGuid();
        }

        public ContentReference ContentLink { get; set; }
        public ContentReference ParentLink { get; set; }
        public string Name { get; set; }
        public Guid ContentGuid { get; set; }
    }

    public class MediaData : ContentBase, IContentMedia
    {
        public string MimeType { get; set; }
        public DateTime Created { get; set; }
        public string CreatedBy { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }

    public enum VersionStatus
    {
        NotCreated,
        Rejected,
        CheckedOut,
        CheckedIn,
        Published,
        PreviouslyPublished,
        DelayedPublish
    }

    public enum PageShortcutType
    {
        Normal,
        External
    }

    public class ContentNotFoundException : Exception
    {
        public ContentNotFoundException(string message) : base(message) { }
    }

    /// <summary>Chooses which language version of a page to read.</summary>
    public interface ILanguageSelector
    {
        string LanguageBranch { get; }

        /// <summary>Whether the master (first) version is read when the page has none in LanguageBranch.</summary>
        bool UseMasterLanguage { get; }
    }

    public class LanguageSelector : ILanguageSelector
    {
        public LanguageSelector(string languageBranch)
        {
            LanguageBranch = languageBranch;
        }

        public string LanguageBranch { get; private set; }
        public bool UseMasterLanguage { get; private set; }

        public static LanguageSelector Fallback(string languageBranch, bool useMasterLanguage)
        {
            return new LanguageSelector(languageBranch) { UseMasterLanguage = useMasterLanguage };
        }
    }
}
