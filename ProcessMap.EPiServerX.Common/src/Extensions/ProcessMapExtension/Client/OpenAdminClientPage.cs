/*
 * Sends the browser on to the client application URL, or, when the request carries a non-empty
 * Debug value, shows that URL on the page instead of redirecting.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ProcessMap.Server;

namespace ProcessMap.EpiserverX.Common.Extensions.ProcessMapExtension.Client
{
    public class OpenAdminClientPage : Page
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var url = ClientUtil.GetClientApplicationUrl();

            if (!string.IsNullOrEmpty(Request["Debug"]))
            {
                var lit = new Literal {Text = "Url: " + url};
                Controls.Add(lit);
            }
            else
            {
                Response.Redirect(url);
            }
        }
    }
}
