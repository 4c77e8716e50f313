/*
 * Contract for a link-editor tab: it receives a process item link, exposes an editable URL and
 * reports validation failure.
 */
using ProcessMapEditor.Data.V3;

namespace ProcessMap3.Controls
{
    public interface ILinkEditorTab
    {
        string Title { get; }
        string Url { get; set; }
        string DefaultText { get; }
        string TabDescriptor { get; }
        bool HandleLink(ProcessItemLink link);
        bool ValidationFailure { get; }
    }
}
