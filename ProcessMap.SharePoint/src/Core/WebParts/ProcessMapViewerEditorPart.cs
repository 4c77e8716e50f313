using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using ProcessMap.SharePoint.Properties;
using System;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;

namespace ProcessMap.SharePoint.Core.WebParts
{
    /// <summary>
    /// WebPart edit user interface.
    /// </summary>
    public class ProcessMapViewerEditorPart : EditorPart
    {
        #region Control fields

        /// <summary>
        /// TextBox control (map to display).
        /// </summary>
        protected TextBox mapToDisplayTextBox;

        /// <summary>
        /// Button control (browse).
        /// </summary>
        protected HtmlButton browseButton;

        #endregion // Control fields

        #region Protected methods

        /// <summary>
        /// Called by the ASP.NET page framework to notify server controls that use 
        /// composition-based implementation to create any child controls they contain 
        /// in preparation for posting back or rendering.
        /// </summary>
        protected override void CreateChildControls()
        {
            //Add current control on editorpart
            //load controls into template
            var part = this.Page.LoadControl(@"/_controltemplates/ProcessMapViewerEditorPart.ascx");
            // The template holds the title label, text box and browse button looked up below; a
            // missing control makes the casts or later member access throw.
            this.Controls.Add(part);

            //find control => mapToDisplayTextBox and browseButton
            var titleLabel = (HtmlGenericControl)part.FindControl("TitleLabel");
            titleLabel.Attributes.Add("title", ProcessMap.SharePoint.Properties.ProcessMap.ProcessMapViewerUrlDescription);
            titleLabel.InnerHtml = ProcessMap.SharePoint.Properties.ProcessMap.ProcessMapViewerUrl;

            // OnLoad, ApplyChanges and SyncChanges all use these two fields, so
            // EnsureChildControls must run before them.
            mapToDisplayTextBox = (TextBox)part.FindControl("MapToDisplayTextBox");
            browseButton = (HtmlButton)part.FindControl("BrowseButton");
            browseButton.InnerText = ProcessMap.SharePoint.Properties.ProcessMap.ProcessMapViewerVerbText;
        }

        /// <summary>
        /// Raises the <see cref="EditorPart.Load"/> event.
        /// </summary>
        /// <param name="e">Required event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            //Get reference to controls
            EnsureChildControls();

            //set attributes, popup dialog when action	called, for selecting process map.
            browseButton.Attributes.Add("onclick", ID + "_browseProcessMap('" + mapToDisplayTextBox.ClientID + "')");

            //call base logic.
            base.OnLoad(e);
        }

        #endregion // Protected methods

        #region Public methods

        /// <summary>
        /// Called when the user clicks the OK or Apply buttons on the editor 
        ///	<see cref="EditorZoneBase"/> containing the editor part.
        /// </summary>
        /// <returns>
        /// true if the changes are successfully applied, otherwise false.
        /// </returns>
        public override bool ApplyChanges()
        {
            //Get reference to controls
            EnsureChildControls();

            // The cast throws if the edited part does not implement IProcessMapViewer;
            // ClearCurrentMap below also needs the concrete ProcessMapViewer type.
            IProcessMapViewer webPartToEdit = ((IProcessMapViewer)this.WebPartToEdit);

            // Save map url in web part
            webPartToEdit.MapUrl = mapToDisplayTextBox.Text == ProcessMap.SharePoint.Properties.ProcessMap.ProcessMapViewerNoMapText ? String.Empty : mapToDisplayTextBox.Text;

            // set title on webpart
            try
            {
                // Any failure to open the map, including the placeholder "no map" text left in the
                // box, is caught and clears the title instead.
                Data.SPProcessMap processMap = new Data.SPProcessMap(mapToDisplayTextBox.Text);
                WebPartToEdit.Title = processMap.Title;
            }
            catch (Exception)
            {
                WebPartToEdit.Title = "";
            }

            // Empty current map, we need to refresh it on next call to ProcessMap
            ((ProcessMapViewer)this.WebPartToEdit).ClearCurrentMap();

            // Always reports success; the URL is stored even when the map could not be opened.
            return true;
        }

        /// <summary>
        /// Called when the editor zone containing the editor part 
        /// is loaded.
        /// </summary>
        public override void SyncChanges()
        {
            // Get references to controls
            EnsureChildControls();
            // This cast runs before the null check below, so a null part never reaches that check
            // as intended.
            var processMapViewer = ((IProcessMapViewer)this.WebPartToEdit);

            // Set initial state
            if (base.WebPartToEdit == null || String.IsNullOrEmpty(processMapViewer.MapUrl))
            {
                // An empty MapUrl shows the resource placeholder text rather than an empty box.
                mapToDisplayTextBox.Text = ProcessMap.SharePoint.Properties.ProcessMap.ProcessMapViewerNoMapText;
                return;
            }
            mapToDisplayTextBox.Text = processMapViewer.MapUrl;
        }

        #endregion // Public methods
    }
}
