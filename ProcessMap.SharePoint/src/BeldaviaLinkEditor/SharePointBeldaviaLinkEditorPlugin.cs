/*
 * Provides a link-editor plugin that adds a tab titled "SharePoint", hosting a new
 * ProcessMapBrowser control. The plugin also supplies a script function,
 * ProcessMapBrowser_SelectedIndexChanged, which copies a url into the input whose id is
 * ValueInputID. Both the script and ValueInputID use VALUE_INPUT_ID, so they refer to the same
 * element. ValidateURL accepts a url only when SharePoint can resolve it to a site.
 */
using BeldaviaLinkEditor;
using ProcessMap.SharePoint.Core;
using ProcessMap.SharePoint.Core.WebControls;
using System.Web.UI;

namespace ProcessMap.SharePoint.BeldaviaLinkEditor {
    public class SharePointBeldaviaLinkEditorPlugin : IBeldaviaLinkEditorPlugin {
        /// <summary>
        /// This id is embedded in CustomScripts and returned by ValueInputID, so changing it here
        /// changes both together.
        /// </summary>
        internal const string VALUE_INPUT_ID = "SharePointValueInputID";

        public BeldaviaLinkEditorPluginType PluginType {
            get { return BeldaviaLinkEditorPluginType.Custom; }
        }

        public BeldaviaLinkEditorPluginTargetArea TargetArea {
            get { return BeldaviaLinkEditorPluginTargetArea.NEW_TAB; }
        }

        public string UniquePluginName {
            get { return "SharePointBeldaviaLinkEditorPlugin"; }
        }

        public string ShortDescription {
            get { return "BeldaviaLinkEditor plugin for SharePoint"; }
        }

        public string DisplayValue {
            get { return "DisplayValue"; } // Not implemented
        }

        public string DisplayValueID {
            get { return "DisplayValueID"; } // Not implemented
        }

        public string ControlButton {
            get { return "ControlButton"; } // Not implemented
        }

        public string ControlButtonID {
            get { return "ControlButtonID"; } // Not implemented
        }

        /// <summary>
        /// Inside the function, title and targetLinkType are assigned without var, so in non-strict
        /// browser script they become page-level globals rather than locals.
        /// </summary>
        public string CustomScripts {
            get { return "<script type=\"text/javascript\"> " +
                "function ProcessMapBrowser_SelectedIndexChanged(url, type, defaultTitle) { " +
                " document.getElementById('" + VALUE_INPUT_ID + "').value = url; " +
                " title = defaultTitle; " +
                " targetLinkType = type; }" +
                "</script>"; }
        }

        public string InitializingScriptCalls {
            get { return ""; }
        }

        public string CustomInvisibleHTML {
            get { return "CustomInvisibleHTML"; } // Not implemented
        }

        public string ValueInputID {
            get { return VALUE_INPUT_ID; }
        }

        /// <summary>
        /// Null or empty input returns false at once. Otherwise the result is true only when an
        /// SPUrl built from the text has a non-null Site. Any exception during construction or
        /// lookup falls through to false, and the SPUrl is disposed on every path.
        /// </summary>
        public bool ValidateURL(string url) {
            if (string.IsNullOrEmpty(url)) {
                return false;
            }
            try {
                using (SPUrl spurl = new SPUrl(url)) {
                    if (spurl.Site != null) {
                        return true;
                    }
                }
            }
            catch {
                // any exception regues that the url is not valid to process
            }
            return false;
        }


        public string TabName {
            get { return "SharePoint"; }
        }

        /// <summary>
        /// Every read of this property creates a fresh ProcessMapBrowser instance.
        /// </summary>
        public Control CustomTabControl {
            get { return new ProcessMapBrowser(); }
        }
    }
}
