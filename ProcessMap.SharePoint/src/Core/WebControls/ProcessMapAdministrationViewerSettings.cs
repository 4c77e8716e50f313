using System.Web.UI.WebControls;
using ProcessMap.SharePoint.Properties;
using ProcessMapEditor.Data.Configuration;
using ProcessMap.Server;
using ProcessMapEditor.ApplicationProtocol;

namespace ProcessMap.SharePoint.Core.WebControls
{
    /// <summary>
    /// User control for editing Viewer editor settings
    /// </summary>
    public class ProcessMapAdministrationViewerSettings : ProcessMapAdministrationEditorSettingsBaseControl
    {
        #region Fields

        /// <summary>
        /// Control on the page.
        /// </summary>
        protected CheckBoxList menuSettingsCheckBoxList;
        /// <summary>
        /// Control on the page.
        /// </summary>
        protected TextBox menuOpacityTextBox;

        #endregion // Fields
        #region Base overrides

        /// <summary>
        /// load the views to be displayed
        /// </summary>
        protected override void LoadSettingsFromConfiguration(EditorConfiguration conf)
        {
            // load view settings
            menuSettingsCheckBoxList.Items.Clear();
            // Exactly one item is added, so SaveSettingsToConfiguration reads it at index 0;
            // adding items ahead of it would change which option is saved.
            menuSettingsCheckBoxList.Items.Add(CreateListItem(ProcessMap.SharePoint.Properties.ProcessMap.Administration_ViewerSettings_MenuAlwaysShow, "MenuAlwaysShow", conf.MenuAlwaysShow));
        }
        /// <summary>
        /// Saves changes back to the configuration object
        /// </summary>
        protected override void SaveSettingsToConfiguration(EditorConfiguration conf)
        {
            // The configuration is only marked dirty when the value actually changes, so an
            // unchanged save does not invalidate the cache.
            if (conf.MenuAlwaysShow != menuSettingsCheckBoxList.Items[0].Selected)
            {
                conf.MenuAlwaysShow = menuSettingsCheckBoxList.Items[0].Selected;
                conf.MarkCacheAsDirty();
            }
        }

        #endregion // Base overrides
    }
}
