using Beldavia.SharePoint;
using Microsoft.SharePoint.WebControls;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Web;
using ProcessMap.Server;

namespace ProcessMap.SharePoint.Core.WebPages
{
    /// <summary>
    /// Opens any configured preview page with the url of the requested ProcessMap as querystring parameter.
    /// </summary>
    public class Preview : ListItemBasePage
    {
        /// <summary>
        /// Perform page load stuff
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The base page is loaded first so that Web, List and ListItem are set before they are
            // used below.
            base.OnLoad(e);

            #region Create the url for the child window

            //Create a url in the form previewPageUrl?PreviewProcessMap=webUrl/itemUrl
            //Where previewPageUrl is the configured preview page, webUrl is the url of the web that holds the list and
            //itemUrl is the url of the requested ProcessMap

            var previewPageUrl = ServerDataFactory.Instance.GetConfiguration().PreviewPageUrl;

            // With no preview page configured, a link to the administration page is shown instead
            // of redirecting.
            if (string.IsNullOrEmpty(previewPageUrl))
            {
                Literal lit = new Literal();
                lit.Text = string.Format(@"No configured preview page was found. Please use the 
<a href=""{0}/_layouts/ProcessMap/ProcessMapAdministration.aspx?section=OtherSettings"">ProcessMap Administration page</a> to assign one.", Web.Url);
                Controls.Add(lit);
                return;
            }

            // A relative setting such as "Pages/Preview.aspx" becomes webUrl +
            // "/Pages/Preview.aspx".
            if (Uri.IsWellFormedUriString(previewPageUrl, UriKind.Relative))
            {
                //Relative url, convert to absolute
                previewPageUrl = string.Concat(Web.Url, "/", previewPageUrl);
            }

            // The two URLs are encoded on their own and then joined with a literal "/", so the
            // parameter has the form encoded(webUrl)/encoded(itemUrl).
            string childWindowURL = string.Format("{0}?{1}={2}/{3}", previewPageUrl, "PreviewProcessMap", Context.Server.UrlEncode(List.ParentWeb.Url), Context.Server.UrlEncode(ListItem.Url));
            #endregion

            #region Set response

            // Any non-empty Debug value shows the built URL instead of redirecting.
            if (!string.IsNullOrEmpty(Request["Debug"]))
            {
                Literal lit = new Literal();
                lit.Text = "Url: " + childWindowURL;
                Controls.Add(lit);
            }
            else
            {
                Response.Redirect(childWindowURL);
            }

            #endregion
        }
    }
}
