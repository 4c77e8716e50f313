/*
 * Makes a change to a diagram's link-crossing style undoable: the constructor captures the value
 * before the change, Execute captures it after, and Undo and Redo write back the matching value.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;

namespace ProcessMap3.Commands
{
    internal class DiagramCrossingCommand : Command
    {
        private Diagram diagram;
        private LinkCrossings newCrossing;
        private LinkCrossings oldCrossing;

        public DiagramCrossingCommand(Diagram _diagram, string _title)
            : base(_title)
        {
            diagram = _diagram;
            oldCrossing = _diagram.LinkCrossings;
        }

        /// <summary>
        /// Only records the value, so the caller must already have set diagram.LinkCrossings when
        /// the command executes.
        /// </summary>
        protected override void Execute(bool undoEnabled)
        {
            newCrossing = diagram.LinkCrossings;
        }

        protected override void Undo()
        {
            diagram.LinkCrossings = oldCrossing;
        }

        protected override void Redo()
        {
            diagram.LinkCrossings = newCrossing;
        }
    }
}
