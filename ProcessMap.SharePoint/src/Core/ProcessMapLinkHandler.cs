/*
 * Resolves short ProcessMap links of the form .../{type}/{item guid}/{list name} to the item's
 * real URL and redirects the browser there. ProcessRequest first checks the path for the
 * RewriteUrls marker. When the marker is present, it runs LinkRewriteUtil.RewriteUrls and writes a
 * small confirmation page instead. Otherwise GetActualUrl takes the type and GUID from the path.
 * For the ProcessMap type, GetProcessMap runs with elevated privileges and searches every site
 * collection of the current web application for a visible process map list whose folders hold an
 * item with that unique id. Parse failures, unknown types and missing items are logged and thrown
 * as exceptions.
 */
using System;
using log4net;
using Microsoft.SharePoint;
using System.Web;

namespace ProcessMap.SharePoint.Core
{
    class ProcessMapLinkHandler : IHttpHandler
    {
        /// <summary>
        /// The logger is the handler's only field and is static, so an instance carries no
        /// per-request state.
        /// </summary>
        static readonly ILog Log = LogManager.GetLogger(typeof(ProcessMapLinkHandler));

        public void ProcessRequest(HttpContext context)
        {
            var uri = context.Request.Url;

            Log.DebugFormat("ProcessRequest(\"{0}\")", uri);

            // hack for triggering list item rewrite...
            if (context.Request.Url.AbsolutePath.Contains("RewriteUrls"))
            {
                Log.Debug("Handler called with RewriteUrls in url : " + context.Request.Url.AbsolutePath);
                // Any path containing RewriteUrls anywhere takes this branch instead of the
                // redirect; the Contains check is case-sensitive.
                LinkRewriteUtil.RewriteUrls();

                context.Response.Write("<html><body>");
                context.Response.Write("<h1>RewriteUrls executed!</h1><br/>");
                context.Response.Write("Check log for more information<br/></body> </html>            ");
                context.Response.Write("");
                // The response is flushed and closed so that nothing further is appended after
                // this page.
                context.Response.Flush();
                context.Response.Close();

                return;
            }

            // Only the path is used, so the query string plays no part in resolving the target.
            var referalUrl = GetActualUrl(context.Request.Url.AbsolutePath);

            context.Response.Redirect(referalUrl);
        }

        /// <summary>
        /// Gets the actual url.
        /// </summary>
        /// <param name="guidUrl">Guid url must be absolute path on form "{name of site collection}/_layouts/ProcessMap/{type}/{id of list item}/{name of list include file extension}".. trailing '/' is optional</param>
        /// <returns>real url</returns>
        public static string GetActualUrl(string guidUrl)
        {

            //collect information from url
            string[] segments = guidUrl.Split('/');
            string type;
            Guid id;
            try
            {
                // Segments are counted from the end. For
                // /sites/a/_layouts/ProcessMap/ProcessMap/{guid}/Maps the last segment is the list
                // name Maps, the one before it is the GUID, and the third from the end is
                // ProcessMap. Too few segments or a malformed GUID throws here, and the exception
                // is logged and rethrown unchanged.
                id = new Guid(segments[segments.Length - 2]);
                type = segments[segments.Length - 3];
            }
            catch (Exception exception)
            {
                Log.Error("Could not parse url (" + guidUrl + ")", exception);
                throw;
            }

            Log.Debug("id: " + id + ", type: " + type);

            SPListItem item;
            string destUrl;

            // ProcessMap is the only recognized type. The match is exact and case-sensitive, and
            // any other value throws.
            switch (type)
            {
                case "ProcessMap":
                    item = GetProcessMap(id);
                    // The destination joins the item's web URL with the item's web-relative URL.
                    destUrl = item.Web.Url + "/" + item.Url;
                    break;
                default:
                    Log.Error("incorect type in url (" + guidUrl + ")");
                    throw new Exception("incorect type in url (" + guidUrl + ")");
            }

            return destUrl;
        }

        private static SPListItem GetProcessMap(System.Guid guid)
        {
            //get current siteID
            Guid id = SPContext.Current.Site.ID;

            SPListItem tempItem = null;

            // The site ID is read from SPContext before elevation, because the elevated block
            // opens a new SPSite by that ID instead of using the context objects.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                //new context, cannot use SPContext
                using (SPSite site = new SPSite(id))
                {
                    //run through all the collections
                    foreach (SPSite collection in site.WebApplication.Sites)
                    {
                        try
                        {
                            //run through all webs in the collection
                            foreach (SPWeb siteWeb in collection.AllWebs)
                            {
                                try
                                {
                                    //run through all lists in the web
                                    foreach (SPList siteList in siteWeb.Lists)
                                    {
                                        if (SharePointUtil.IsProcessMapList(siteList) && !siteList.Hidden)
                                        {
                                            // Only the list's Folders collection is searched, so
                                            // the GUID must belong to a folder item in that list.
                                            SPListItemCollection listItems = siteList.Folders;

                                            //search for matching id in the selected list
                                            foreach (SPListItem item in listItems)
                                            {
                                                if (item.UniqueId == guid)
                                                {
                                                    tempItem = item;
                                                    // This return leaves the delegate and so ends all
                                                    // the loops at once. The finally blocks then see
                                                    // tempItem set and leave the matching web and site
                                                    // collection undisposed.
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // The web holding the returned item stays open for the caller.
                                    if (tempItem == null)
                                    {
                                        siteWeb.Dispose();
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // The site collection holding the returned item stays open for the caller.
                            if (tempItem == null)
                            {
                                collection.Dispose();
                            }
                        }
                    }
                }
            });
            // This is reached when no visible process map list in any site collection of the web
            // application held the GUID.
            if (tempItem == null)
            {
                Log.Error("Could not find item with id " + guid);
                throw new Exception("Could not find item with id " + guid);
            }

            return tempItem;
        }

        public bool IsReusable
        {
            get
            {
                // Returning true lets ASP.NET reuse one handler instance across requests.
                return true;
            }
        }
    }
}
