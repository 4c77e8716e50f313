namespace ProcessMap.EPiServer75.Property
{
    using System;
    using System.Web;
    using System.Web.UI;

    using EPiServer.Core;
    using EPiServer.Editor;
    using EPiServer.ServiceLocation;
    using EPiServer.Web.Routing;

    using global::ProcessMap.EPiServer7.Common;
    using global::ProcessMap.EPiServer7.Common.Plugins.ProcessMap;
    using global::ProcessMap.EPiServerX.Common.Extensions.ProcessMapExtension;
    using global::ProcessMap.EpiserverX.Common.Property;

    /// <summary>
    /// Shows a ProcessMap property on a page: the image with its image map, and in edit mode a link that opens
    /// the map in the editor and the edit form's field that holds the map's name.
    /// </summary>
    public class PropertyProcessMapControl : Control, IPropertyControl
    {
        /// <summary>
        /// The message of <see cref="PropertyProcessMapControlUtil.AddHeaderTags"/> when the page has no server-side head.
        /// </summary>
        private string _headerError;

        #region public
        /// <summary>
        /// Gets or sets the property shown.
        /// </summary>
        public PropertyData PropertyData { get; set; }
        #endregion public

        #region protected
        /// <summary>
        /// Writes the map, and the editor link in edit mode.
        /// </summary>
        /// <param name="writer">
        /// The writer.
        /// </param>
        protected override void Render(HtmlTextWriter writer)
        {
            var page = ServiceLocator.Current.GetInstance<PageRouteHelper>().Page;
            if (this._headerError != null)
            {
                writer.Write(ProcessMapDataType.GetHeaderLinks());
            }

            var value = this.PropertyData == null ? null : this.PropertyData.Value as ProcessMapDataType;
            var filename = value == null ? null : value.Filename;
            var uniqueId = string.IsNullOrEmpty(filename) || !filename.Contains(".") ? string.Empty : filename.Substring(0, filename.IndexOf(".", StringComparison.Ordinal));
            writer.Write(ProcessMapDataType.GetHtml(filename, page.Status, uniqueId));
            if (PageEditing.PageIsInEditMode)
            {
                // The map's width and height lines in the editor, from the property settings' defaults.
                var settings = (PropertyProcessMapSettings)new PropertyProcessMapSettings().GetDefaultValues();
                var itemName = string.IsNullOrEmpty(filename) ? Guid.NewGuid() + ".xml" : filename;
                var url = PropertyProcessMapControlUtil.CreateProcessMapEditorUrl(
                    page.PageLink.ID,
                    page.ParentLink.ID,
                    null,
                    itemName,
                    settings.Width,
                    settings.Height,
                    page.LanguageBranch);
                writer.Write("<a class=\"pm-edit\" href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">Edit the process map</a>");

                // The edit form's field of the property: saving the page in edit mode makes the link's map its value.
                writer.Write("<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(this.PropertyData.Name) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(itemName) + "\" />");
            }
        }

        /// <summary>
        /// Adds the ProcessMap style sheet and script to the page head.
        /// </summary>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            this._headerError = PropertyProcessMapControlUtil.AddHeaderTags(this.Page.Header, BaseEPiUtil.Configuration.CssPath, EPiUtil.ProcessMapExtensionVirtualDir);
        }
        #endregion protected
    }
}
