/*
 * Hosts a user control loaded from an .ascx file and, once connected to a provider part, adds
 * names built from that control's client ID to the provider's map-load, symbol-click and
 * symbol-lost-focus lists.
 */
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.WebPartPages;

namespace ProcessMap.SharePoint.Core.WebParts
{
    public class ProcessMapDescription : WebPart
    {
        private System.Web.UI.Control userControl;

        [ConnectionConsumer("Event Consumer")]
        public void GetConnectionInterface(IProcessMapViewer providerPart)
        {
            // Creates the user control first, because the connection can arrive before
            // CreateChildControls has run and ClientID is read below.
            EnsureChildControls();
            if (providerPart != null)
            {
                providerPart.OnMapLoad.Add(userControl.ClientID + "_ProcessMapViewer_OnMapLoad");
                providerPart.OnSymbolClick.Add(userControl.ClientID + "_ProcessMapViewer_OnSymbolClick");
                providerPart.OnSymbolLostFocus.Add(userControl.ClientID + "_ProcessMapViewer_OnSymbolLostFocus");
            }
        }

        protected override void CreateChildControls()
        {
            userControl = Page.LoadControl("/_controltemplates/ProcessMapDescription.ascx");
            Controls.Add(userControl);
        }
    }
}
