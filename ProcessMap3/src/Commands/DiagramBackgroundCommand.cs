/*
 * Records a diagram's background brush, image, image alignment and image URL so that a change to
 * them can be undone and redone. The constructor stores the values as they are before the change,
 * and Execute stores them again after the change. For this to work, the caller creates the
 * command, changes the diagram's background, and only then executes the command. Undo writes back
 * the first set of values and Redo writes back the second.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using MindFusion.Drawing;
using System.Drawing;
using Brush = MindFusion.Drawing.Brush;

namespace ProcessMap3.Commands
{
    public class DiagramBackgroundCommand : Command
    {
        private readonly Diagram diagram;
        private Brush oldBrush;
        private Brush newBrush;
        private Image oldImage;
        private Image newImage;
        private ImageAlign oldImageAlign;
        private ImageAlign newImageAlign;
        private string oldUrl;
        private string newUrl;

        /// <summary>
        /// Takes the "before" snapshot of all four background properties. It must be built before
        /// the background is changed, or Undo will restore the changed values.
        /// </summary>
        public DiagramBackgroundCommand(Diagram _diagram, string _title)
            : base(_title)
        {
            diagram = _diagram;

            oldBrush = diagram.BackBrush;
            oldImage = diagram.BackgroundImage;
            oldImageAlign = diagram.BackgroundImageAlign;
            oldUrl = diagram.BackgroundImageUrl;
        }

        /// <summary>
        /// Applies nothing to the diagram. It only captures the current background as the "after"
        /// state that Redo reapplies.
        /// </summary>
        protected override void Execute(bool undoEnabled)
        {
            newBrush = diagram.BackBrush;
            newImage = diagram.BackgroundImage;
            newImageAlign = diagram.BackgroundImageAlign;
            newUrl = diagram.BackgroundImageUrl;
        }

        /// <summary>
        /// Restores all four properties together, so a brush change and an image change are
        /// reverted as one step.
        /// </summary>
        protected override void Undo()
        {
            diagram.BackBrush = oldBrush;
            diagram.BackgroundImage = oldImage;
            diagram.BackgroundImageAlign = oldImageAlign;
            diagram.BackgroundImageUrl = oldUrl;
        }

        protected override void Redo()
        {
            diagram.BackBrush = newBrush;
            diagram.BackgroundImage = newImage;
            diagram.BackgroundImageAlign = newImageAlign;
            diagram.BackgroundImageUrl = newUrl;
        }
    }
}
