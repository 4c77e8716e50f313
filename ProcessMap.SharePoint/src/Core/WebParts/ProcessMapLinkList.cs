/*
 * Link list web part that hosts a user control and consumes a viewer connection. It registers
 * client handler names for map load, symbol click and symbol lost focus, each prefixed with the
 * control's ClientID. Before rendering it writes the viewer ID and the property filter into hidden
 * fields. The filter is shared personalization, edited through ProcessMapLinkListEditorPart.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Beldavia.Collections.Generic;
using Microsoft.SharePoint.WebPartPages;

namespace ProcessMap.SharePoint.Core.WebParts
{
    public class ProcessMapLinkList : WebPart
    {
        private Control userControl;
        private string processMapViewerID;
        private UniqueList<string> propertyFilter;

        /// <summary>
        /// Hidden from the default property grid and edited by the custom editor part instead. A
        /// read never returns null, since an empty list is created on demand.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared), WebBrowsable(false)]
        public UniqueList<string> PropertyFilter
        {
            get
            {
                if (propertyFilter == null)
                {
                    propertyFilter = new UniqueList<string>();
                }
                return propertyFilter;
            }

            set { propertyFilter = value; }
        }

        // Class overrides -------------------------------------------------------

        public override EditorPartCollection CreateEditorParts()
        {
            EnsureChildControls();

            // single EditorPart
            var editors = new ArrayList();
            editors.Add(new ProcessMapLinkListEditorPart {ID = userControl.ClientID + "_editorPart"});

            return new EditorPartCollection(editors);
        }

        [ConnectionConsumer("Event Consumer")]
        public void GetConnectionInterface(IProcessMapViewer providerPart)
        {
            EnsureChildControls();

            if (providerPart != null)
            {
                processMapViewerID = providerPart.JavascriptReferenceID;
                // The ClientID prefix gives each instance on a page its own handler names.
                providerPart.OnMapLoad.Add(userControl.ClientID + "_ProcessMapViewer_OnMapLoad");
                providerPart.OnSymbolClick.Add(userControl.ClientID + "_ProcessMapViewer_OnSymbolClick");
                providerPart.OnSymbolLostFocus.Add(userControl.ClientID + "_ProcessMapViewer_OnSymbolLostFocus");
            }
        }

        protected override void CreateChildControls()
        {
            userControl = Page.LoadControl("/_controltemplates/ProcessMapLinkList.ascx");
            Controls.Add(userControl);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // With no connection, neither hidden field is filled.
            if (processMapViewerID == null)
            {
                return;
            }

            // Get a reference to the rendered UserControl
            var processMapViewerIDField = (HiddenField) userControl.FindControl("ProcessMapViewerID");
            processMapViewerIDField.Value = processMapViewerID;

            // Create a list of the selected properties.
            var properties = (HiddenField) userControl.FindControl("Properties");
            // Joins the filter with '|' and drops the trailing one. For example, Owner and Role
            // become "Owner|Role", and an empty filter gives "".
            var builder = new StringBuilder();
            foreach (string item in PropertyFilter)
            {
                builder.Append(item);
                builder.Append("|");
            }
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            properties.Value = builder.ToString();
        }
    }
}
