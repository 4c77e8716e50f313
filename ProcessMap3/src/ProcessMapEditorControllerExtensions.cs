using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;

namespace ProcessMap3
{
    public static class ProcessMapEditorControllerExtensions
    {
        /// <summary>
        /// Sets the arrow heads of the selected links, keeping their sizes, as one undo step; a
        /// null head leaves that end as it is.
        /// </summary>
        public static void SetArrowHeadToSelected(this ProcessMapEditorController controller, Shape head, Shape end)
        {
            CommandCollection commandList = controller.GetNewUndoCommandList();
            controller.SetArrowHeadToSelected(head, end, null, null);
            controller.ExecuteUndoCommandList(commandList);
        }
    }
}
