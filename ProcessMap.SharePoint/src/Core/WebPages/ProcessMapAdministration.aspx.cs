/*
 * Serves a page for site administrators that shows one section of a MultiView, picked by the
 * "section" request value. CurrentControl parses that value into AdminControls and keeps it in a
 * field and in ViewState. SetTitle maps the value to a localized title for both literals and to
 * the matching view. It runs only on the first request, and postbacks keep the MultiView's own
 * state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using ProcessMap.SharePoint.Core.WebControls;
using Beldavia;
using Beldavia.SharePoint;

namespace ProcessMap.SharePoint.Core.WebPages {
    public class ProcessMapAdministration : LayoutsPageBase {
        internal const string AdministrationUrl = "ProcessMap/ProcessMapAdministration.aspx";
        /// <summary>
        /// This name is both the request key read for the section and the ViewState key it is
        /// stored under.
        /// </summary>
        internal const string AdminControlName = "section";

        protected EncodedLiteral administrationTitle;
        protected EncodedLiteral administrationPageTitle;
        protected MultiView multiView;
        protected View viewNone;
        protected View viewEditorSettings;
        protected View viewPropertySettings;
        protected View viewPropertyEditor;
        protected View viewViewerSettings;
        protected View viewLicenseSettings;
        protected View viewOtherSettings;

        public string RuleName;

        /// <summary>
        /// LayoutsPageBase checks this flag, so only site administrators can open the page.
        /// </summary>
        protected override bool RequireSiteAdministrator {
            get { return true; }
        }

        private AdminControls _currentControl;
        /// <summary>
        /// Resolves lazily, with None serving as the not-yet-resolved marker, so a value that
        /// parses to None is looked up again on each access. An unknown request value falls back to
        /// None through the default passed to ParseValidEnum.
        /// </summary>
        private AdminControls CurrentControl {
            get {
                if (_currentControl == AdminControls.None) {
                    if (!string.IsNullOrEmpty(Request[AdminControlName])) {
                        _currentControl = (AdminControls)EnumUtil.ParseValidEnum(typeof(AdminControls), Request[AdminControlName], AdminControls.None);
                        ViewState[AdminControlName] = _currentControl;
                    } else if (ViewState[AdminControlName] != null) {
                        _currentControl = (AdminControls)Session[AdminControlName];
                    }
                }
                return _currentControl;
            }
        }


        /// <summary>
        /// Starts from the general title and viewNone, which remain for None. Each case sets both
        /// the title and the view, so a new section needs its own case here.
        /// </summary>
        private void SetTitle() {
            string title = Properties.ProcessMap.Administration_Title;
            View view = viewNone;
            switch(CurrentControl) {
                case AdminControls.EditorSettings:
                    title = Properties.ProcessMap.Administration_EditorSettings_Name;
                    view = viewEditorSettings;
                    break;

                case AdminControls.PropertySettings:
                    title = Properties.ProcessMap.Administration_PropertySettings_Name;
                    view = viewPropertySettings;
                    break;

                case AdminControls.PropertyEditor:
                    title = Properties.ProcessMap.Administration_PropertyEditor_Name;
                    view = viewPropertyEditor;
                    break;

                case AdminControls.ViewerSettings:
                    title = Properties.ProcessMap.Administration_ViewerSettings_Name;
                    view = viewViewerSettings;
                    break;
                case AdminControls.LicenseSettings:
                    title = Properties.ProcessMap.Administration_LicenseSettings_Name;
                    view = viewLicenseSettings;
                    break;

                case AdminControls.OtherSettings:
                    title = Properties.ProcessMap.Administration_OtherSettings_Name;
                    view = viewOtherSettings;
                    break;
            }
            administrationTitle.Text = title;
            administrationPageTitle.Text = title;
            multiView.SetActiveView(view);
        }

        protected void Page_Load(object sender, EventArgs e) {
            if (!IsPostBack) {
                SetTitle();
            }            
        }

        /// <summary>
        /// The request's section value is parsed against these member names; None is both the
        /// default and the marker CurrentControl uses for "unresolved".
        /// </summary>
        public enum AdminControls {
            None,
            EditorSettings,
            PropertySettings,
            PropertyEditor,
            ViewerSettings,
            LicenseSettings,
            OtherSettings
        }
    }
}
