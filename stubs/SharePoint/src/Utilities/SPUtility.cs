// Stand-in for SharePoint: utilities for the setup folder and redirects.
namespace Microsoft.SharePoint.Utilities
{
    using System;
    using System.IO;
    using System.Web;

    [Flags]
    public enum SPRedirectFlags
    {
        CheckUrl = 1,
        RelativeToLayoutsPage = 4,
        Static = 128
    }

    public static class SPUtility
    {
        /// <summary>
        /// A folder of the setup tree, which is appSettings "SharePoint.SetupPath" (default: "SharePointSetup" beside the
        /// application); made when missing.
        /// </summary>
        public static string GetGenericSetupPath(string strSubdir)
        {
            string root = SPStore.SetupPath;
            root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(root) ? "SharePointSetup" : root);
            string path = Path.GetFullPath(Path.Combine(root, strSubdir ?? string.Empty));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Redirects the response to url; with RelativeToLayoutsPage the url is taken below the context web's
        /// "_layouts" folder. The response ends.
        /// </summary>
        public static bool Redirect(string url, SPRedirectFlags flags, HttpContext context)
        {
            if ((flags & SPRedirectFlags.RelativeToLayoutsPage) != 0)
            {
                SPContext spContext = SPContext.GetContext(context);
                string web = spContext == null ? "/" : spContext.Web.ServerRelativeUrl;
                url = web.TrimEnd('/') + "/_layouts/" + url.TrimStart('/');
            }
            context.Response.Redirect(url, true);
            return true;
        }
    }
}
