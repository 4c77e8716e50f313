/*
 * Renders a SharePoint list field as a process map thumbnail image. The field value is kept in
 * view state. The display template name falls back to the control's own rendering template when
 * none is set. When child controls are created, the edit button and image are taken from that
 * template, SPProcessMap supplies the item's map image URL, and size parameters are appended to
 * it. New-item forms and invalid modes build no child controls at all.
 */
using System;
using System.Runtime.InteropServices;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using ProcessMap.SharePoint.Properties;
using ProcessMapEditor.Data;
using ProcessMap.Server;
using ProcessMap.SharePoint.Core.Data;
using ProcessMapEditor.ApplicationProtocol;
using System.Collections.Generic;
using System.Web;

namespace ProcessMap.SharePoint.Core.Fields
{
	/// <summary>
	/// Field control that shows a thumbnail of the process map.
	/// </summary>
	[GuidAttribute("A91DEC68-F26D-480b-89F5-71DD7EB0F9E0")]
	public class FieldProcessMapControl : BaseFieldControl
	{
		#region Private data fields

	    private const string XmlDefinitionViewStateName = "XmlDefinition";
		private HtmlButton _editButton;
		private HtmlImage _processMapImage;

	    #endregion Private data fields
		#region Base overrides

		/// <summary>
		/// The value is read and written under the same view state key, so it survives postbacks
		/// without being rebuilt from the item.
		/// </summary>
		public override object Value
        {
            get { return ViewState[XmlDefinitionViewStateName]; }
            set { ViewState[XmlDefinitionViewStateName] = value; }
        }


        protected override string DefaultTemplateName
        {
            get
            {
                return "FieldProcessMapRenderingTemplate";
            }
        }

        /// <summary>
        /// A null or empty base value counts as unset, so assigning an empty string brings back
        /// FieldProcessMapRenderingTemplate.
        /// </summary>
        public override string DisplayTemplateName
        {
            get
            {
                // If no display template is specified, use the default display template 
                if (!String.IsNullOrEmpty(base.DisplayTemplateName))
                {
                    return base.DisplayTemplateName;
                }
                return this.DefaultTemplateName;
            }
            set
            {
                base.DisplayTemplateName = value;
            }
        }
        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (Field == null)
            {
                return;
            }

            // New and Invalid modes stop here before the template is instantiated, so those forms
            // show no thumbnail.
            if (ControlMode == SPControlMode.Invalid || ControlMode == SPControlMode.New)
            {
                return;
            }

            base.CreateChildControls();

            // Item may not be a list item; then itemUrl stays empty and a null item is passed on
            // to the image URL lookup below.
            var item = Item as SPListItem;
            string itemUrl = string.Empty;
            if (item != null)
            {
                itemUrl = item.Url;
            }

            _editButton = TemplateContainer.FindControl("EditButton") as HtmlButton;
            // A template without an EditButton ends the method here, so the image below is left
            // unset as well.
            if (_editButton == null)
            {
                return;
            }

            _editButton.Visible = false;
            if (_editButton.Visible)
            {
                _editButton.InnerText = ProcessMap.SharePoint.Properties.ProcessMap.EditButtonText;

                string url = ClientUtil.GetClientApplicationUrl(null,
                    ClientApplication.ProcessMapEditor,
                    null,
                    new Dictionary<string, string>
						{
							{ "itemName", HttpUtility.UrlEncode(List.ParentWeb.Url + "/" + itemUrl) },
							{ "serverUrl", List.ParentWeb.Url + "/" + ServerDataFactory.Instance.ProcessMapBasePath }
						}
                );


                _editButton.Attributes.Add("onclick", String.Format("document.location='{0}'", url));
            }

            _processMapImage = TemplateContainer.FindControl("ProcessMapImage") as HtmlImage;
            if (_processMapImage == null)
            {
                return;
            }

            _processMapImage.Alt = "ProcessMap image";

            //which map to display
            var mapUrl = SPProcessMap.GetProcessMapImageUrl(item);
            // With no map URL the image source is cleared rather than left at whatever the
            // template held.
            if (mapUrl == null)
            {
                _processMapImage.Src = "";
                return;
            }

            // A width and height of 250 are passed with the flag set to true, and
            // ProcessMapImageParameters serializes them into the query string after '?'.
            var p = new ProcessMapImageParameters(250, 250, true);
            _processMapImage.Src = mapUrl + "?" + p.ToQueryParameters();

        }

        #endregion // Base overrides

	}
}
