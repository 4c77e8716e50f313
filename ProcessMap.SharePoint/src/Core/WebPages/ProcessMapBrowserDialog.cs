/*
 * Backs the map browser dialog page: on every request it sets the wrong-selection error text, and
 * on the first request it insists on a Callback query value and labels the select button.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ProcessMap.SharePoint.Core.WebControls;

namespace ProcessMap.SharePoint.Core.WebPages
{
    public class ProcessMapBrowserDialog : Page
    {
        protected HtmlInputButton SelectButton;
        protected string ErrorText;
        protected ProcessMapBrowser ProcessMapBrowser1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set before the postback check, so postbacks also get the text.
            ErrorText = Properties.ProcessMap.ProcessMapBrowserWrongTypeSelectedError;

            if (IsPostBack)
            {
                return;
            }
            if (Request.QueryString["Callback"] == null)
            {
                throw new Exception("A javascript callback function must be included in the querystring. " +
                    "For example: \"Callback=mycallbackfunction\"");
            }

            SelectButton.Value = Properties.ProcessMap.SelectButtonText;
        }
    }
}
