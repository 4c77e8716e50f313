/*
 * Helps pages that show process maps: it builds the editor URL for a map and adds the map
 * stylesheet and script to the page head once.
 */
using System.Linq;
using System.Web.UI;
using ProcessMap.Server;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using log4net;
using ProcessMap.Server.Common;

namespace ProcessMap.EpiserverX.Common.Property
{
    public static class PropertyProcessMapControlUtil
    {
        private const string ProcessMapHeaderTagsId = "ProcessMapHeaderTagsId";

        private static readonly ILog Log = LogManager.GetLogger(typeof(PropertyProcessMapControlUtil));

        /// <summary>
        /// The line counts and page ids are sent as plain decimal strings, and the URL targets
        /// ClientApplication.DefaultEditor in the given language.
        /// </summary>
        public static string CreateProcessMapEditorUrl(int epiPageId, int epiParentPageId, int? epiFolderId, string newIdentifier, int verticalLine, int horizontalLine, string lang)
        {
            var parameters = new Dictionary<string, string>
                                 {
                                     {"itemName", newIdentifier},
                                     {"verticalline", verticalLine.ToString()},
                                     {"horizontalline", horizontalLine.ToString()},
                                     {"epiPageId", epiPageId.ToString()},
                                     {"epiParentPageId", epiParentPageId.ToString()},
                                 };
            // The folder id is sent only when it has a value above zero, so null and 0 both leave
            // it out.
            if (epiFolderId.HasValue && epiFolderId > 0)
            {
                parameters.Add("epiFolderId", epiFolderId.ToString());
            }
            return ClientUtil.GetClientApplicationUrl(null, ClientApplication.DefaultEditor, lang, parameters);
        }
        /// <summary>
        /// Returns null on success. Otherwise it returns an error text, also logged at debug level,
        /// that lists the tags the page must add itself. An empty cssPath selects
        /// style/pm-style.css under the extension folder.
        /// </summary>
        public static string AddHeaderTags(HtmlHead header, string cssPath, string pmExtensionVirtualDir)
        {
            var scriptUrl = pmExtensionVirtualDir + "script/pm-property.js";
            var script = string.Format("<script src=\"{0}\" type=\"text/javascript\"></script>", scriptUrl);

            string styleSheet;
            if (!string.IsNullOrEmpty(cssPath))
            {
                styleSheet = "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + cssPath + "\" />";
            }
            else
            {
                styleSheet = "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + pmExtensionVirtualDir +
                                 "style/pm-style.css\" />";
            }

            if(header == null)
            {
                var errorMsg = string.Format("Head tag with attribute runat=\"server\" is missing on page. The following must be added to the head tag, otherwise the process mapss will not be rendered correctly: \"{0}\" and \"{1}\"", styleSheet, script);
                Log.Debug(errorMsg);
                return errorMsg;
            }

            // The fixed control ID marks the tags, so repeated calls on one head add them only
            // once.
            var isAdded = header.Controls.Cast<Control>().Any(control => control.ID == ProcessMapHeaderTagsId);
            if (!isAdded)
            {
                header.Controls.Add(new LiteralControl(styleSheet + script) { ID = ProcessMapHeaderTagsId });
            }

            return null;
        }
    }
}
