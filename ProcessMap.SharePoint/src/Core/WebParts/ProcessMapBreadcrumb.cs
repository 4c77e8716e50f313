/*
 * Web part that shows the breadcrumb user control and consumes a viewer connection. On connection
 * it records the viewer's script reference ID and registers a client-side handler name for map
 * load. Before rendering it writes that ID into the control's hidden field.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.WebPartPages;

namespace ProcessMap.SharePoint.Core.WebParts
{
    public class ProcessMapBreadcrumb : WebPart
    {
        private Control userControl;
        private string processMapViewerID;

        [ConnectionConsumer("Event Consumer")]
        public void GetConnectionInterface(IProcessMapViewer providerPart)
        {
            // The control must exist first because its ClientID forms the handler name.
            EnsureChildControls();

            if (providerPart != null)
            {
                processMapViewerID = providerPart.JavascriptReferenceID;
                providerPart.OnMapLoad.Add(userControl.ClientID + "_ProcessMapViewer_OnMapLoad");
            }
        }

        protected override void CreateChildControls()
        {
            userControl = Page.LoadControl("/_controltemplates/ProcessMapBreadcrumb.ascx");
            Controls.Add(userControl);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Without a connection the hidden field is left unset.
            if (processMapViewerID == null)
            {
                return;
            }

            var processMapViewerIDField = (HiddenField) userControl.FindControl("ProcessMapViewerID");
            processMapViewerIDField.Value = processMapViewerID;
        }
    }
}
