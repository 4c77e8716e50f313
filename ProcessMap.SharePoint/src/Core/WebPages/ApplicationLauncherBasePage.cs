/*
 * Builds the launch URL for a client application from the current web and, when a list is given,
 * its item, and then redirects the browser there. Subclasses choose the application by passing it
 * to the constructor. A Debug request parameter replaces the redirect with an HTML-encoded dump of
 * the URLs involved.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.SharePoint;
using ProcessMap.Server;
using ProcessMapEditor.Data;
using System.Web.UI.WebControls;
using System.Web;

namespace ProcessMap.SharePoint.Core.WebPages
{
    /// <summary>
    /// Base class for pages that launch a ListItem-based application.
    /// </summary>
    public abstract class ApplicationLauncherBasePage : ListItemBasePage
    {
        private readonly ClientApplication _application;

        protected ApplicationLauncherBasePage(ClientApplication application)
        {
            _application = application;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // first get url's
            string baseUrl = Web.Url;

            // Since we can launch without listitem (or listid), provide what we have
            var args = new Dictionary<string, string>
            {
                {"serverUrl", baseUrl + "/" + ServerDataFactory.Instance.ProcessMapBasePath}
            };
            // Without a ListId the application is launched with serverUrl only. With one, ListItem
            // is resolved, and that throws if ItemId is missing or unknown.
            if (ListId != Guid.Empty)
            {
                args.Add("itemName", HttpUtility.UrlEncode(ParentWebUrl + "/" + ListItem.Url));
            }

            // checks for url parsing (webBaseUri)
            Uri webBaseUri;
            // A base URL that Uri cannot parse is rethrown as an ApplicationException that carries
            // the URL.
            try
            {
                webBaseUri = new Uri(baseUrl);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Unable to parse uri "+ baseUrl, ex);
            }

            var url = ClientUtil.GetClientApplicationUrl(webBaseUri, _application, null, args);

            // Any non-empty Debug value shows the URLs on the page instead of redirecting. It may
            // come from the query string, the form, cookies or server variables.
            if (!string.IsNullOrEmpty(Request["Debug"]))
            {
                var sb = new StringBuilder();
                sb.AppendLine("Url: " + HttpUtility.HtmlEncode(Convert.ToString(url)) + "<br/>");
                sb.AppendLine("ParentWebUrl: " + HttpUtility.HtmlEncode(ParentWebUrl) + "<br/>");
                sb.AppendLine("Web.Url: " + HttpUtility.HtmlEncode(Web.Url) + "<br/>");
                sb.AppendLine("baseUrl: " + HttpUtility.HtmlEncode(baseUrl) + "<br/>");
                sb.AppendLine("webBaseUri: " + HttpUtility.HtmlEncode(webBaseUri.ToString()) + "<br/>");

                var l = new Literal {Text = sb.ToString()};
                Controls.Add(l);
            }
            else
            {
                Response.Redirect(url);
            }
        }
	}

    /// <summary>
    /// Redirects the user to the Process Map editor.
    /// </summary>
    public class ProcessMapEditor : ApplicationLauncherBasePage
    {
		/// <summary>
		/// Binds the launcher to the process map editor. The constructor is protected, so instances
		/// come only from derived classes.
		/// </summary>
		protected ProcessMapEditor() : base(ClientApplication.ProcessMapEditor)
        {
        }
    }
}
