/*
 * Dialog that edits the map's grid: whether it is shown, its style, snapping and the horizontal
 * and vertical spacing. The constructor copies the current values from the controller's model and
 * diagram into the inputs, and only the OK button's click handler writes them back, so Cancel or
 * closing the window changes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Label = System.Windows.Forms.Label;

namespace ProcessMap3.Dialogs
{
    /// <summary>
    /// The grid settings: shown or not, points or lines, snapping and the spacing on each axis.
    /// OK applies them to the map.
    /// </summary>
    public class GridSettingDialog : Form
    {
        private readonly ProcessMapEditorController _controller;
        private readonly CheckBox _showGrid = new CheckBox { Text = "Show grid", Location = new Point(12, 12), Width = 150 };
        private readonly ComboBox _style = new ComboBox { Location = new Point(170, 10), Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox _snap = new CheckBox { Text = "Snap to grid", Location = new Point(12, 40), Width = 150 };
        /// <summary>
        /// Spacing is limited to 1–100 with one decimal; the constructor clamps the diagram's
        /// values into this range.
        /// </summary>
        private readonly NumericUpDown _sizeX = new NumericUpDown { Location = new Point(170, 68), Width = 100, Minimum = 1, Maximum = 100, DecimalPlaces = 1 };
        private readonly NumericUpDown _sizeY = new NumericUpDown { Location = new Point(170, 96), Width = 100, Minimum = 1, Maximum = 100, DecimalPlaces = 1 };

        public GridSettingDialog(ProcessMapEditorController controller)
        {
            _controller = controller;
            Diagram diagram = controller.Model.Diagram;
            Text = "Grid settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(284, 165);
            // The list holds the GridStyle values themselves, so SelectedItem can be set from and
            // cast back to the model's style.
            _style.Items.AddRange(new object[] { GridStyle.Points, GridStyle.Lines });
            _showGrid.Checked = controller.Model.GridActiveState;
            _style.SelectedItem = controller.Model.GridStyle;
            _snap.Checked = controller.Model.SnapToGridActiveState;
            // NumericUpDown accepts only values inside its range, so the diagram's spacing is
            // clamped first: 250 shows as 100, 0.5 as 1.
            _sizeX.Value = Math.Max(1, Math.Min(100, (decimal)diagram.GridSizeX));
            _sizeY.Value = Math.Max(1, Math.Min(100, (decimal)diagram.GridSizeY));
            var ok = new Button { Text = "OK", Location = new Point(114, 130), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(195, 130), DialogResult = DialogResult.Cancel };
            // Apply runs only on OK; the button's DialogResult then closes the dialog.
            ok.Click += (s, e) => Apply();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[]
            {
                _showGrid, _style, _snap,
                new Label { Text = "Horizontal spacing", Location = new Point(12, 70), Width = 150 }, _sizeX,
                new Label { Text = "Vertical spacing", Location = new Point(12, 98), Width = 150 }, _sizeY,
                ok, cancel
            });
        }

        private void Apply()
        {
            // Each setting goes straight to the model; no step can be undone here.
            _controller.Model.GridActiveState = _showGrid.Checked;
            _controller.Model.GridStyle = (GridStyle)_style.SelectedItem;
            _controller.Model.SnapToGridActiveState = _snap.Checked;
            // The model keeps a whole-number spacing taken from the horizontal value only, e.g.
            // 12.7 becomes 12.
            _controller.Model.GridSize = (int)_sizeX.Value;
            // The diagram itself gets both spacings with their decimals.
            _controller.SetGridSize((float)_sizeX.Value, (float)_sizeY.Value);
        }
    }
}
