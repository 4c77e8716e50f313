/*
 * Parses an absolute SharePoint URL and lazily resolves, on first access, the site, web, list and
 * item path it points to. Each property builds on the one before: Site opens the site collection,
 * Web picks the deepest subweb whose name prefixes the URL, ListPath is the text after the web
 * URL, List is the list whose root folder is the longest prefix of that path, and ItemPath is what
 * follows the list URL. Name and id lookups run under elevated privileges in their own short-lived
 * SPSite instances, while the Site and Web kept in fields are released by Dispose. Short links
 * ending in ProcessMapLink.axd are translated to their real URL in the constructor, and a named
 * user makes Site open with that user's token.
 */
using System;
using System.Globalization;
using System.Security.Principal;
using System.Web;
using ProcessMap.SharePoint.Core;
using log4net;
using Microsoft.SharePoint;

namespace ProcessMap.SharePoint.Core
{
    /// <summary>
    /// Parses and verifies all parts of a SharePoint Uri
    /// </summary>
    public class SPUrl : IDisposable
    {
        #region Members

        /// <summary>
        /// Logging
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(SPUrl));

        /// <summary>
        /// Site
        /// </summary>
        private SPSite _site;

        /// <summary>
        /// Web
        /// </summary>
        private SPWeb _web;

        /// <summary>
        /// Uri
        /// </summary>
        private readonly Uri _uri;

        /// <summary>
        /// List path (empty for site)
        /// </summary>
        private string _listPath;

        /// <summary>
        /// List has been parsed
        /// </summary>
        private bool _listParsed;

        /// <summary>
        /// List reference
        /// </summary>
        private SPList _list;

        /// <summary>
        /// List Url
        /// </summary>
        private string _listUrl;

        /// <summary>
        /// Item path (null for implicit Url)
        /// </summary>
        private string _itemPath;

        /// <summary>
        /// Item path has been parsed
        /// </summary>
        private bool _itemPathParsed;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the site directory
        /// </summary>
        public SPSite Site
        {
            get
            {
                // The opened site is cached, so the impersonation token and the connection are
                // obtained only once per instance until Dispose clears the field.
                if (_site != null)
                {
                    return _site;
                }

                if (!string.IsNullOrEmpty(ImpersonatingUser))
                {
                    try
                    {
                        var token = GetImpersonatingUserToken(_uri.ToString(), ImpersonatingUser);
                        _site = new SPSite(_uri.ToString(), token);
                    }
                    catch (System.Exception ex)
                    {
                        // The error is logged with the URL and user, then rethrown with "throw;"
                        // so the caller still sees the original exception and stack.
                        Log.Error("Unable to connect to site " + _uri + " with the Impersonating user " + ImpersonatingUser, ex);
                        throw;
                    }
                }
                else
                {
                    _site = new SPSite(_uri.ToString());
                }

                return _site;
            }
        }

        /// <summary>
        /// Returns the web referenced by this url
        /// </summary>        
        public SPWeb Web
        {
            get
            {
                if (_web == null)
                {
                    // Site.ID always has a value here, so CalculateWebName reopens the site by id
                    // rather than by URL.
                    string name = CalculateWebName(Site.ID, _uri.ToString());
                    _web = Site.OpenWeb(name);
                }
                return _web;
            }
        }

        /// <summary>
        /// Returns the list path
        /// </summary>
        public string ListPath
        {
            get
            {
                if (_listPath == null)
                {
                    // Get web url
                    string webUrl = Web.Url;
                    // The comparison ignores case, so a URI differing from the web URL only in
                    // letter case still yields a list path.
                    if (!_uri.ToString().StartsWith(webUrl, true, CultureInfo.InvariantCulture))
                    {
                        throw new ApplicationException("Cannot get the ListPath for web relative url for uri " + _uri +
                                                       " Expected " + webUrl);
                    }

                    string listPath = _uri.ToString().Substring(webUrl.Length);
                    if (listPath.StartsWith("/"))
                    {
                        listPath = listPath.Substring(1);
                    }
                    _listPath = listPath;
                }

                return _listPath;
            }
        }

        /// <summary>
        /// Returns the list referenced by this url
        /// </summary>
        public SPList List
        {
            get
            {
                if (!_listParsed)
                {
                    string serverRelativeListUrl = ListPath;
                    // An empty path means the URL addresses the web itself, so no list lookup is
                    // made and the cached result stays null.
                    if (!string.IsNullOrEmpty(serverRelativeListUrl))
                    {

                        // Calc server relative twice because list path has no relative information        
                        serverRelativeListUrl = Web.ServerRelativeUrl + (Web.ServerRelativeUrl.EndsWith("/") ? "" : "/")
                                                + serverRelativeListUrl;
                        // Example: ServerRelativeUrl "/sites/a/team" plus "Lists/Tasks/x" becomes
                        // "/sites/a/team/Lists/Tasks/x"; for a root web "/" no second slash is
                        // inserted.
                        Guid? listId = GetListGuid(Site.ID, Web.ID, serverRelativeListUrl);
                        if (listId.HasValue)
                        {
                            return Web.Lists[listId.Value];
                        }
                        return null;
                    }
                    _listParsed = true;
                }

                return _list;
            }
        }

        /// <summary>
        /// Returns the list url
        /// </summary>        
        public string ListUrl
        {
            get
            {
                if (List == null)
                {
                    return null;
                }

                // RootFolder.Url is relative to the web, so joining it to Web.Url yields the
                // absolute list address that ItemPath compares the URI against.
                return _listUrl ?? (_listUrl = Web.Url + "/" + List.RootFolder.Url);
            }
        }

        /// <summary>
        /// Return the item path relative to the list
        /// </summary>
        public string ItemPath
        {
            get
            {
                if (!_itemPathParsed)
                {
                    if (List != null)
                    {
                        string listUrl = ListUrl;

                        // Case-insensitive prefix test, as in ListPath; the list found by
                        // GetListGuid is expected to sit under the URI.
                        if (!_uri.ToString().StartsWith(listUrl, true, CultureInfo.InvariantCulture))
                        {
                            throw new ApplicationException("Uri (" + _uri + ")is not matching the list url " + listUrl);
                        }

                        _itemPath = _uri.ToString().Substring(listUrl.Length);
                        if (_itemPath.StartsWith("/"))
                        {
                            _itemPath = _itemPath.Substring(1);
                        }

                        // An empty remainder means the URI is the list itself, which is reported
                        // as null rather than an empty string.
                        if (_itemPath.Length == 0)
                        {
                            _itemPath = null;
                        }
                    }
                    // Marked parsed even when List is null, so a URL without a list keeps
                    // returning null for the item path.
                    _itemPathParsed = true;
                }

                return _itemPath;
            }
        }

        /// <summary>
        /// When null or empty, Site opens with the current security context instead of a user
        /// token.
        /// </summary>
        public string ImpersonatingUser { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="url">A string representation of a 'parsable url'</param>
        /// <exception cref="NotSupportedException">Thrown when the url is not an absolute Url</exception>
        public SPUrl(string url) : this(url, null)
        {

        }

        public SPUrl(string url, string impersonatingUser)
        {
            ImpersonatingUser = impersonatingUser;

            if (IsShortUrl(url))
            {
                // A short link is replaced by the URL resolved through ProcessMapLinkHandler
                // before any parsing.
                url = ProcessMapLinkHandler.GetActualUrl(url);
            }

            // A null url reaches this constructor call and throws ArgumentNullException.
            _uri = new Uri(url);

            if (!_uri.IsAbsoluteUri)
            {
                throw new NotSupportedException(string.Format("Non absolute urls are not supported ({0})", url));
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the underlying site & web
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Disposes the site & web
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases resources; clearing the fields means a later
            // property access opens fresh objects.
            if (!disposing)
            {
                return;
            }
            if (_site != null)
            {
                _site.Dispose();
                _site = null;
            }

            if (_web != null)
            {
                _web.Dispose();
                _web = null;
            }
            _list = null;
        }

        #endregion

        public static bool IsShortUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            // Both sides are lowered, so the suffix test ignores case; null or empty input is
            // never treated as short.
            return url.ToLower().EndsWith("ProcessMapLink.axd".ToLower());
        }

        public static string CreateShortUrl(SPListItem spListItem)
        {
            // Produces siteUrl/ProcessMap/{item UniqueId}/ProcessMapLink.axd, which IsShortUrl
            // recognises by its suffix; it needs SPContext.Current, so it only works inside a
            // SharePoint request.
            return string.Concat(SPContext.Current.Site.Url,
                                 "/",
                                 "ProcessMap".Replace(" ", ""),
                                 "/",
                                 spListItem.UniqueId,
                                 "/",
                                 "ProcessMapLink.axd");
        }

        /// <summary>
        /// Returns the web-relative name of the deepest subweb addressed by url, or an empty string
        /// when url is the site URL itself or no subweb name matches.
        /// </summary>
        private static string CalculateWebName(Guid? siteId, string url)
        {
            string webName = string.Empty;
            SPSecurity.RunWithElevatedPrivileges(
            delegate
            {
                using (var site = siteId.HasValue ? new SPSite(siteId.Value) : new SPSite(url))
                {
                    string rootWeb = site.Url;
                    string webRelativeUrl = url.Substring(rootWeb.Length);
                    if (webRelativeUrl.StartsWith("/"))
                    {
                        webRelativeUrl = webRelativeUrl.Substring(1);
                    }


                    if (!string.IsNullOrEmpty(webRelativeUrl))
                    {
                        foreach (var web in site.AllWebs.Names)
                        {
                            // Requiring an exact match or a following "/" stops "team" from
                            // matching "teamwork"; among "team" and "team/sub" the longer name
                            // wins in the next test.
                            if (webRelativeUrl == web || webRelativeUrl.StartsWith(web + "/"))
                            {
                                if (web.Length > webName.Length)
                                {
                                    webName = web;
                                }
                            }
                        }
                    }
                }
            });
            return webName;
        }

        /// <summary>
        /// Looks up the named user in the web addressed by requestUrl and returns that user's
        /// token; the token leaves the elevated block through the captured local variable.
        /// </summary>
        private static SPUserToken GetImpersonatingUserToken(string requestUrl, string username)
        {
            SPUserToken token = null;
            // The web name is resolved first, opening its own site from the URL because no site id
            // is known yet.
            var webName = CalculateWebName(null, requestUrl);
            SPSecurity.RunWithElevatedPrivileges(delegate
            {
                using (var site = new SPSite(requestUrl))
                {
                    using (var web = site.OpenWeb(webName))
                    {
                        // AllUsers is indexed by the login name passed in as the impersonating
                        // user.
                        SPUser user = web.AllUsers[username];
                        token = user.UserToken;
                    }
                }
            });
            return token;

        }

        /// <summary>
        /// Return the list guid
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="webId"></param>
        /// <param name="listUrl"></param>
        /// <returns>Returns the list guid if successful; null otherwise</returns>
        private static Guid? GetListGuid(Guid siteId, Guid webId, string listUrl)
        {

            // Set inside the elevated delegate and read after it returns, since the delegate
            // cannot return a value itself.
            Guid? listId = null;
            SPSecurity.RunWithElevatedPrivileges(delegate
            {
                using (var sharePointSite = new SPSite(siteId))
                {
                    using (var sharePointWeb = sharePointSite.OpenWeb(webId))
                    {
                        SPList match = null;
                        foreach (SPList list in sharePointWeb.Lists)
                        {
                            // Matching is a case-insensitive prefix test on each list's
                            // server-relative root folder against the full path, which may
                            // continue into folders and items.
                            if (listUrl.StartsWith(list.RootFolder.ServerRelativeUrl, true, CultureInfo.InvariantCulture))
                            {
                                // The longest matching root folder wins, so a path under a deeper
                                // list root is not attributed to a shorter one that is also its
                                // prefix.
                                if (match == null ||
                                    match.RootFolder.ServerRelativeUrl.Length < list.RootFolder.ServerRelativeUrl.Length)
                                {
                                    match = list;
                                }
                            }
                        }

                        if (match != null)
                        {
                            listId = match.ID;
                        }
                    }
                }
            });

            return listId;
        }
    }
}
