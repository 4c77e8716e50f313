using MindFusion.Diagramming;

namespace ProcessMap3
{
    public static class ProcessMapEditorControllerExtensions
    {
        /// <summary>
        /// Sets the arrow heads of the selected links, keeping their sizes; a null head leaves
        /// that end as it is.
        /// </summary>
        public static void SetArrowHeadToSelected(this ProcessMapEditorController controller, Shape head, Shape end)
        {
            controller.SetArrowHeadToSelected(head, end, null, null);
        }
    }
}
