using System.Web.UI;

namespace BeldaviaLinkEditor
{
    /// <summary>
    /// What a link-editor plug-in is: a whole tab of its own or custom parts added to the editor.
    /// </summary>
    public enum BeldaviaLinkEditorPluginType
    {
        CompleteTab,
        Custom
    }

    /// <summary>
    /// Where the link editor places a plug-in.
    /// </summary>
    public enum BeldaviaLinkEditorPluginTargetArea
    {
        OutsideEntryField,
        NEW_TAB
    }

    /// <summary>
    /// A plug-in of the link editor: the markup, scripts and tab control it adds, the input its
    /// value is written to, and the check of a URL it accepts. Plug-ins are listed in the
    /// BeldaviaLinkEditor configuration section.
    /// </summary>
    public interface IBeldaviaLinkEditorPlugin
    {
        BeldaviaLinkEditorPluginType PluginType { get; }
        BeldaviaLinkEditorPluginTargetArea TargetArea { get; }
        string UniquePluginName { get; }
        string ShortDescription { get; }
        string DisplayValue { get; }
        string DisplayValueID { get; }
        string ControlButton { get; }
        string ControlButtonID { get; }
        string CustomScripts { get; }
        string InitializingScriptCalls { get; }
        string CustomInvisibleHTML { get; }
        string ValueInputID { get; }
        string TabName { get; }
        Control CustomTabControl { get; }
        bool ValidateURL(string url);
    }
}
