using System;
using System.Windows.Forms;
using MindFusion.Diagramming;
using ProcessMap3.Dialogs;

namespace ProcessMap3
{
    /// <summary>
    /// The editing handlers the designer names: clipboard, history, format painter, keyboard and
    /// help.
    /// </summary>
    public partial class ProcessMapEditorView
    {
        private void CutButton_Click(object sender, EventArgs e)
        {
            Controller.Cut();
        }

        private void CopyButton_Click(object sender, EventArgs e)
        {
            Controller.Copy();
        }

        private void Paste_Click(object sender, EventArgs e)
        {
            Controller.Paste();
        }

        private void UndoButton_Click(object sender, EventArgs e)
        {
            Controller.Undo();
        }

        private void RedoButton_Click(object sender, EventArgs e)
        {
            Controller.Redo();
        }

        /// <summary>
        /// Remembers the selected item; its format goes to the next item selected.
        /// </summary>
        private void FormatPainterButton_DoubleClick(object sender, EventArgs e)
        {
            _storedFormatPainterNode = Model.Diagram.Selection.Items.Count > 0 ? Model.Diagram.Selection.Items[0] : null;
            formatPainterButton.Checked = _storedFormatPainterNode != null;
        }

        private void ApplyFormatPainter()
        {
            if (_storedFormatPainterNode == null || Model.Diagram.Selection.Items.Count == 0)
            {
                return;
            }
            Controller.ApplyFormatToSelected(_storedFormatPainterNode);
            _storedFormatPainterNode = null;
            formatPainterButton.Checked = false;
        }

        /// <summary>
        /// The arrow keys move the selection by one unit, or to the next grid point while
        /// snapping is on.
        /// </summary>
        private void Diagram_KeyDown(object sender, KeyEventArgs e)
        {
            float step = Model.SnapToGridActiveState ? Model.Diagram.GridSizeX : 1;
            switch (e.KeyCode)
            {
                case Keys.Left: Controller.MoveSelectedShape(-step, 0, Model.SnapToGridActiveState); break;
                case Keys.Right: Controller.MoveSelectedShape(step, 0, Model.SnapToGridActiveState); break;
                case Keys.Up: Controller.MoveSelectedShape(0, -step, Model.SnapToGridActiveState); break;
                case Keys.Down: Controller.MoveSelectedShape(0, step, Model.SnapToGridActiveState); break;
                default: return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Typing on one selected shape starts editing its text.
        /// </summary>
        private void diagramView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Editing && !char.IsControl(e.KeyChar) && Model.Diagram.Selection.Items.Count == 1 && Model.Diagram.Selection.Items[0] is ShapeNode)
            {
                diagramView1.BeginEdit(Model.Diagram.Selection.Items[0]);
            }
        }

        /// <summary>
        /// The window's shortcuts: Ctrl+S save, Ctrl+Z undo, Ctrl+Y redo, Ctrl+A select all,
        /// Ctrl+X/C/V clipboard (outside text editing), F1 help, Ctrl+Shift+D the debug window.
        /// </summary>
        private void FormDotnetBar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ShowHelp();
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.D)
            {
                DebugDialog.Instance.Show();
            }
            else if (e.Control && !Editing)
            {
                switch (e.KeyCode)
                {
                    case Keys.S: SaveButtonClick(sender, e); break;
                    case Keys.Z: Controller.Undo(); break;
                    case Keys.Y: Controller.Redo(); break;
                    case Keys.A: Controller.SelectAll(); break;
                    case Keys.X: Controller.Cut(); break;
                    case Keys.C: Controller.Copy(); break;
                    case Keys.V: Controller.Paste(); break;
                    default: return;
                }
            }
            else
            {
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Opens the user guide in the language CheckHelpFile found.
        /// </summary>
        private void ShowHelp()
        {
            Help.ShowHelp(this, "Documentation/Userguide" + Controller.Culture + ".chm");
        }
    }
}
