/*
 * Dialog that shows the position, size and rotation of the selection as numbers and applies the
 * edited ones. The first selected item supplies the values shown; the controller's checks decide
 * whether all selected items share each value, and an unshared value is shown empty. On OK, only
 * the inputs holding text are applied, all inside one undo command list opened before the changes
 * and executed after them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using Label = System.Windows.Forms.Label;

namespace ProcessMap3.Dialogs
{
    /// <summary>
    /// Position, size and rotation of the selection as numbers. A value the selected items do not
    /// share starts empty and is left alone unless one is typed. OK applies them as one undo step.
    /// </summary>
    public class SizePositionDialog : Form
    {
        private readonly ProcessMapEditorController _controller;
        private readonly NumericUpDown _x = Input(0), _y = Input(1), _width = Input(2), _height = Input(3), _angle = Input(4);
        /// <summary>
        /// Bounds of the first selected item, or empty when nothing is selected; moves are computed
        /// relative to them.
        /// </summary>
        private readonly RectangleF _bounds;
        /// <summary>
        /// Rotation of the first item when it is a shape, else 0; rotation is applied as a change
        /// from it.
        /// </summary>
        private readonly float _rotation;

        public SizePositionDialog(ProcessMapEditorController controller)
        {
            _controller = controller;
            DiagramItemCollection items = controller.Model.Diagram.Selection.Items;
            _bounds = items.Count > 0 ? items[0].GetBounds() : RectangleF.Empty;
            _rotation = items.Count > 0 && items[0] is ShapeNode ? ((ShapeNode)items[0]).GetRotationAngle() : 0;
            Text = "Size and position";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 190);
            Show(_x, controller.CheckHorizontalLocationValue(items), _bounds.X);
            Show(_y, controller.CheckVerticalLocationValue(items), _bounds.Y);
            Show(_width, controller.CheckWidthValue(items), _bounds.Width);
            Show(_height, controller.CheckHeightValue(items), _bounds.Height);
            Show(_angle, controller.CheckAngleValue(items), _rotation);
            // Rotation can be edited only when the controller allows it for this selection.
            _angle.Enabled = controller.CheckAngleAvailability(items);
            var ok = new Button { Text = "OK", Location = new Point(92, 155), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(173, 155), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Apply();
            AcceptButton = ok;
            CancelButton = cancel;
            string[] names = { "Horizontal", "Vertical", "Width", "Height", "Rotation" };
            for (int i = 0; i < names.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Location = new Point(12, 14 + i * 28), Width = 100 });
            }
            Controls.AddRange(new Control[] { _x, _y, _width, _height, _angle, ok, cancel });
        }

        /// <summary>
        /// Inputs sit 28 pixels apart by row, with one decimal and a range of ±10000.
        /// </summary>
        private static NumericUpDown Input(int row)
        {
            return new NumericUpDown { Location = new Point(120, 12 + row * 28), Width = 120, Minimum = -10000, Maximum = 10000, DecimalPlaces = 1 };
        }

        /// <summary>
        /// Value is always set, but clearing the text marks an unshared value; Typed later tells it
        /// apart from one typed by the user.
        /// </summary>
        private static void Show(NumericUpDown input, bool shared, float value)
        {
            input.Value = (decimal)value;
            if (!shared)
            {
                input.Text = "";
            }
        }

        private static bool Typed(NumericUpDown input)
        {
            return input.Text.Trim().Length > 0;
        }

        private void Apply()
        {
            // Opened before any change so that every change below becomes one undo step.
            CommandCollection commands = _controller.GetNewUndoCommandList();
            if (Typed(_x) || Typed(_y))
            {
                // A move is a distance from the first item's position: typing x 150 when it is at
                // 100 moves the selection by 50, and an empty axis moves by 0.
                _controller.MoveSelectedShape(Typed(_x) ? (float)_x.Value - _bounds.X : 0, Typed(_y) ? (float)_y.Value - _bounds.Y : 0, false);
            }
            // Width and height apply to each selected shape on its own, and items that are not
            // shapes are skipped.
            foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
            {
                var node = item as ShapeNode;
                if (node == null)
                {
                    continue;
                }
                if (Typed(_width))
                {
                    // The typed width is truncated to a whole number, e.g. 80.9 becomes 80.
                    _controller.SetNodeWidth(node, (int)_width.Value, false);
                }
                if (Typed(_height))
                {
                    _controller.SetNodeHeight(node, (int)_height.Value, false);
                }
            }
            // Rotates only by the difference, and not at all when the typed angle equals the
            // current one: typing 90 with 30 shown rotates by 60.
            if (_angle.Enabled && Typed(_angle) && (float)_angle.Value != _rotation)
            {
                _controller.Rotate((float)_angle.Value - _rotation);
            }
            // Executes the collected changes as one undo step.
            _controller.ExecuteUndoCommandList(commands);
        }
    }
}
