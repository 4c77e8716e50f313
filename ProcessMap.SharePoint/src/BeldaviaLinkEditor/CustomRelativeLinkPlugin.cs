/*
 * Adds a link-editor plugin that contributes a complete tab placed outside the entry field and
 * accepts only links that start with a slash. Apart from its name, description, input ID and tab
 * name, it supplies empty strings for markup, scripts and IDs, and a blank control.
 */
using BeldaviaLinkEditor;
using System.Web.UI;

namespace ProcessMap.SharePoint.BeldaviaLinkEditor {
    class CustomRelativeLinkPlugin : IBeldaviaLinkEditorPlugin {

        public BeldaviaLinkEditorPluginType PluginType {
            get { return BeldaviaLinkEditorPluginType.CompleteTab; }
        }

        public BeldaviaLinkEditorPluginTargetArea TargetArea {
            get { return BeldaviaLinkEditorPluginTargetArea.OutsideEntryField; }
        }

        public string UniquePluginName {
            get { return "CustomRelativeLinkPlugin"; }
        }

        public string ShortDescription {
            get { return "Add relative link"; }
        }

        public string DisplayValue {
            get { return ""; }
        }

        public string DisplayValueID {
            get { return ""; }
        }

        public string ControlButton {
            get { return ""; }
        }

        public string ControlButtonID {
            get { return ""; }
        }

        public string CustomScripts {
            get { return ""; }
        }

        public string InitializingScriptCalls {
            get { return ""; }
        }

        public string CustomInvisibleHTML {
            get { return ""; }
        }

        public string ValueInputID {
            get { return "SpRelativeLinkPluginInput"; }
        }

        public string TabName {
            get { return "n/a"; }
        }

        public Control CustomTabControl {
            // Creates a new empty Control on every read, so each caller gets a different instance.
            get { return new Control(); }
        }

        public bool ValidateURL(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            return url.StartsWith("/");
        }
    }
}
