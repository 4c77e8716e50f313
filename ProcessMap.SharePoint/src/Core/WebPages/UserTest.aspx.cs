/*
 * Serves a layouts page with two modes. If the request carries spUrl, the page writes only the URL
 * of that value's web as the response body and ends the response before normal loading. Otherwise
 * it renders the current user, the site URL and a table of every web in the site, gathered under
 * elevated privileges.
 */
using System;
using System.Web;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;

namespace ProcessMap.SharePoint.Core.WebPages {
    public class UserTest : LayoutsPageBase {
        protected override void OnLoad(EventArgs e)
        {
            string spUrl = Request["spUrl"];
            if (!string.IsNullOrEmpty(spUrl)) {
                SPUrl spurl = new SPUrl(spUrl);
                Response.Clear();
                Response.Write(spurl.Web.Url);
                Response.End();
            } else {
                base.OnLoad(e);
            }
        }

        protected override void CreateChildControls() {
            string result;
            try {
                string webnames = "<table>";
                // Runs the following commands as the service account
                // specified on the Central Administration page.
                SPSecurity.RunWithElevatedPrivileges(delegate {
                    // A new SPSite is opened from the current site's ID so the elevated identity
                    // applies to it.
                    using (SPSite thisSite = new SPSite(SPContext.Current.Site.ID)) {
                        // AllWebs hands out a new SPWeb for each item, so each one is disposed
                        // right after its URL and title are read.
                        foreach (SPWeb web in thisSite.AllWebs) {
                            webnames += "<tr><td>" + HttpUtility.HtmlEncode(web.Url) + "</td><td>" + HttpUtility.HtmlEncode(web.Title) + "</td></tr>";
                            web.Dispose();
                        }
                    }
                });
                webnames += "</table>";
                result = @"
<pre>
User " + HttpUtility.HtmlEncode(Page.User.Identity.Name) + @"
Site " + HttpUtility.HtmlEncode(SPContext.Current.Site.Url) + @"
" + webnames + @"
</pre>
";
            }
            catch (Exception ex)
            {
                // Any failure becomes the page output, with the message and stack trace
                // HTML-encoded.
                result = "Exception caught: " + HttpUtility.HtmlEncode(ex.Message) + "\r\n" + HttpUtility.HtmlEncode(ex.StackTrace);
            }
            
            Literal lit = new Literal();
            Controls.Add(lit);
            lit.Text = result;
        }
    }
}
