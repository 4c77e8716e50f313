/*
 * View contract for the editor controller: diagram bounds, redraw, and aspect-ratio locking with a
 * read-only flag.
 */
using System.Drawing;
using Beldavia.Windows.Forms.Mvc;


namespace ProcessMap3
{
    public interface IProcessMapEditorView : IView<ProcessMapEditorController>
    {
        RectangleF DiagramViewBounds { get; }
        void DiagramRefresh();
        void SetKeepAspectRatio(bool keepRatio, bool readOnly);
    }
}
