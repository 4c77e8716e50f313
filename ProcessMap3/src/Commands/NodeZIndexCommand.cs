/*
 * Makes z-order changes undoable for a fixed set of diagram items: the constructor snapshots each
 * item's ZIndex, Execute snapshots them again after the caller has reordered, and Undo and Redo
 * write one snapshot or the other back by position.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;

namespace ProcessMap3.Commands
{
    internal class NodeZIndexCommand : Command
    {
        private DiagramItemCollection diagramItems;
        private int[] newZindex;
        private int[] oldZindex;

        public NodeZIndexCommand(DiagramItemCollection _items, string _title)
            : base(_title)
        {
            // Working on a clone keeps the item list and its order fixed, so array index i matches
            // item i in every snapshot.
            diagramItems = _items.Clone();
            oldZindex = new int[diagramItems.Count];
            for (int i = 0; i < diagramItems.Count; i++)
            {
                oldZindex[i] = diagramItems[i].ZIndex;
            }
        }

        protected override void Execute(bool undoEnabled)
        {
            newZindex = new int[diagramItems.Count];
            for (int i = 0; i < diagramItems.Count; i++)
            {
                newZindex[i] = diagramItems[i].ZIndex;
            }
        }

        protected override void Undo()
        {
            for (int i = 0; i < oldZindex.Length; i++)
            {
                diagramItems[i].ZIndex = oldZindex[i];
            }
        }

        protected override void Redo()
        {
            for (int i = 0; i < newZindex.Length; i++)
            {
                diagramItems[i].ZIndex = newZindex[i];
            }
        }
    }
}
