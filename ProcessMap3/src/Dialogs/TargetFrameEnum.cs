/*
 * Enumerates four target-frame choices: same frame, new window, top frame and new tab.
 */
using System.Windows.Forms;
using ProcessMap.Client;
using ProcessMap3.Resources;
using ProcessMapEditor.Data.V3;

namespace ProcessMap3.Dialogs
{
    internal enum TargetFrameEnum
    {
        SameFrame,
        NewWindow,
        TopFrame,
        NewTab
    }
}
