using System;
using System.Web.UI;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using ProcessMap.Server;
using ProcessMap.SharePoint.Properties;
using ProcessMapEditor.ApplicationProtocol;
using ProcessMapEditor.Data.Configuration;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

namespace ProcessMap.SharePoint.Core.WebControls
{
    /// <summary>
    /// Base user control for editing editor settings
    /// </summary>
    public abstract class ProcessMapAdministrationEditorSettingsBaseControl : UserControl
    {
        /// <summary>
        /// Loads the settings from configuration. 
        /// </summary>
        /// <param name="conf">The conf object to load from.</param>
        protected abstract void LoadSettingsFromConfiguration(EditorConfiguration conf);

        /// <summary>
        /// Saves the settings to configuration.
        /// </summary>
        /// <param name="conf">The conf object to save to.</param>
        protected abstract void SaveSettingsToConfiguration(EditorConfiguration conf);

        /// <summary>
        /// Gets the redirect URL after saving
        /// </summary>
        /// <value>The redirect URL.</value>
        protected virtual string RedirectUrl
        {
            get { return "ProcessMap/ProcessMapAdministration.aspx"; }
        }

        #region Event overrides

        /// <summary>
        /// Settings are loaded only on the first request so posted-back checkbox state is not
        /// overwritten before the save handler reads it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!IsPostBack)
            {
                EditorConfiguration conf = ServerDataFactory.Instance.GetConfiguration();
                LoadSettingsFromConfiguration(conf);
            }
        }

        protected void CancelButton_Click(Object sender, EventArgs e)
        {
            // The redirect target is relative to the layouts folder, e.g.
            // "ProcessMap/ProcessMapAdministration.aspx" under _layouts.
            SPUtility.Redirect(RedirectUrl, SPRedirectFlags.CheckUrl | SPRedirectFlags.RelativeToLayoutsPage | SPRedirectFlags.Static, Context);
        }

        protected void UpdateEditorSettings_Click(object sender, EventArgs e)
        {
            EditorConfiguration conf = ServerDataFactory.Instance.GetConfiguration();
            // The shared configuration is cloned so edits are applied to a copy and only
            // SaveConfiguration publishes them.
            conf = conf.Clone();


            SaveSettingsToConfiguration(conf);
            ServerDataFactory.Instance.SaveConfiguration(conf);

            SPUtility.Redirect(RedirectUrl, SPRedirectFlags.CheckUrl | SPRedirectFlags.RelativeToLayoutsPage | SPRedirectFlags.Static, Context);
        }
        #endregion // Event overrides
        #region Helper methods

        /// <summary>
        /// Gets the resource string and cleans up invalid linebreaks.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>Resource string</returns>
        protected string ResourceString(string resourceName)
        {
            // Get resourcestring
            string resource = ProcessMap.SharePoint.Properties.ProcessMap.ResourceManager.GetString(resourceName, ProcessMap.SharePoint.Properties.ProcessMap.Culture);
            // A missing resource yields an empty string rather than null, so callers can embed the
            // result directly.
            if (String.IsNullOrEmpty(resource))
            {
                return string.Empty;
            }

            // clean up string by replacing all sequences of whitespaces with a simple ' '
            resource = Regex.Replace(resource, @"\s+", " ");

            // Encoded because the text is written into page markup; runs of whitespace were first
            // collapsed, so "a\r\n  b" becomes "a b".
            return Server.HtmlEncode(resource);
        }

        protected static ListItem CreateListItem(String name, String value, String currentValue)
        {
            // Selection compares values case-insensitively using the current culture.
            return CreateListItem(name, value, String.Equals(currentValue, value, StringComparison.CurrentCultureIgnoreCase));
        }
        protected static ListItem CreateListItem(String name, String value, Boolean selected)
        {
            return new ListItem(name, value) { Selected = selected };
        }
        #endregion // Helper methods
   }
}
