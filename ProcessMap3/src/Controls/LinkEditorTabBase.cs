using System.ComponentModel;
using System.Windows.Forms;
using ProcessMapEditor.Data.V3;

namespace ProcessMap3.Controls
{
    /// <summary>
    /// Base class for tabs that want to be displayed inside of link editor.
    /// Implements <see cref="ILinkEditorTab"/> and adds a visual control.
    /// </summary>
    [TypeDescriptionProvider(typeof(LinkEditorTabBaseDescriptionProvider<LinkEditorTabBase, UserControl>))]
    public abstract class LinkEditorTabBase : UserControl, ILinkEditorTab
    {
        public abstract string Title { get; protected set; }
        public abstract string Url { get; set; }

        public abstract string DefaultText { get; }
        public abstract string TabDescriptor { get; }

        /// <summary>
        /// Returns whether this tab accepts the given link.
        /// </summary>
        public abstract bool HandleLink(ProcessItemLink link);

        protected abstract bool ValidateTab();

        public bool ValidationFailure
        {
            // True whenever the tab's own validation does not pass.
            get { return !ValidateTab(); }
        }
    }
}
