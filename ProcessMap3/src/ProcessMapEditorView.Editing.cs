/*
 * Editing part of the view: SetEditingEvents, which SetEvents calls last, connects the ribbon,
 * context menus, keys and print buttons to the controller. Changes that record no undo step of
 * their own go through WithUndo, which wraps them in one undo command list and repaints. An
 * Application.Idle handler re-enables undo, redo, cut, copy and the format painter from the
 * diagram's current state. The format painter keeps the item remembered on double-click until
 * ApplyFormatPainter copies its format onto a later selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using ProcessMap3.Commands;
using ProcessMap3.Dialogs;

namespace ProcessMap3
{
    /// <summary>
    /// The editing handlers the designer names: clipboard, history, format painter, keyboard and
    /// help.
    /// </summary>
    public partial class ProcessMapEditorView
    {
        /// <summary>
        /// Wires the editing commands of the ribbon, the menus and the keys to the controller.
        /// </summary>
        private void SetEditingEvents()
        {
            // Text
            AltTextTextBox.LostFocus += (s, e) => WithUndo(() => Controller.SetAltText(AltTextTextBox.ControlText));
            // The handler writes the tooltip only when the text differs, so leaving the box
            // unchanged does not mark the map as modified.
            AltTextBackgroundTextBox.LostFocus += AltTextBackground_LostFocus;
            // Vertical text alignment: Near is top, Center is middle and Far is bottom.
            AlignTopTextbox.Click += (s, e) => Controller.SetTextBoxAlign(StringAlignment.Near);
            AlignMiddleTextBox.Click += (s, e) => Controller.SetTextBoxAlign(StringAlignment.Center);
            AlignBottomTextbox.Click += (s, e) => Controller.SetTextBoxAlign(StringAlignment.Far);

            // Connectors
            rerouteButtonItem.Click += (s, e) => Controller.RerouteSelectedConnectors();
            rerouteConnectorsToolStripMenuItem.Click += (s, e) => Controller.RerouteSelectedConnectors();
            rerouteAllButtonItem.Click += (s, e) => Controller.RerouteAllConnectors();
            rerouteAllConnectorsToolStripMenuItem.Click += (s, e) => Controller.RerouteAllConnectors();
            // The ribbon check boxes go through the view's SetSelectedLinkStyle. The model raises
            // SelectionLinkStyleChanged only for a new value, so clicking the style already in use
            // would otherwise leave the boxes out of step with the selection.
            lineStyleStraightFormatCheckBox.Click += (s, e) => SetSelectedLinkStyle(LinkStyle.Polyline);
            lineStyleCurvedFormatCheckBox.Click += (s, e) => SetSelectedLinkStyle(LinkStyle.Bezier);
            lineStyleElbowFormatCheckBox.Click += (s, e) => SetSelectedLinkStyle(LinkStyle.Cascading);
            // The context menu items call the controller directly, without re-syncing the ribbon
            // check boxes.
            straightConnectorToolStripMenuItem.Click += (s, e) => Controller.SetSelectedLinkStyle(LinkStyle.Polyline);
            curvedToolStripMenuItem.Click += (s, e) => Controller.SetSelectedLinkStyle(LinkStyle.Bezier);
            elbowConnectorToolStripMenuItem.Click += (s, e) => Controller.SetSelectedLinkStyle(LinkStyle.Cascading);
            // Crossings go through SetConnectorCrossing so that each change runs as one diagram
            // command.
            straightToolStripMenuItem.Click += (s, e) => SetConnectorCrossing(LinkCrossings.Straight);
            arcsToolStripMenuItem.Click += (s, e) => SetConnectorCrossing(LinkCrossings.Arcs);
            breakOffToolStripMenuItem.Click += (s, e) => SetConnectorCrossing(LinkCrossings.Cut);

            // Arrange
            format_BringToFront_BringToFrontButtonItem.Click += (s, e) => Controller.BringSelectedToFront();
            bringToFrontToolStripMenuItem2.Click += (s, e) => Controller.BringSelectedToFront();
            buttonItem52.Click += (s, e) => Controller.BringSelectedForward();
            bringForwardToolStripMenuItem.Click += (s, e) => Controller.BringSelectedForward();
            format_SendToBack_SendToBackButtonItem.Click += (s, e) => Controller.SendSelectedToBack();
            sendToBackToolStripMenuItem2.Click += (s, e) => Controller.SendSelectedToBack();
            buttonItem66.Click += (s, e) => Controller.SendSelectedBackward();
            sendBackwardToolStripMenuItem.Click += (s, e) => Controller.SendSelectedBackward();
            // The second argument chooses the axis: false aligns left, centre or right, and true
            // aligns top, middle or bottom, with the same Near, Center and Far values.
            AlignLeft.Click += (s, e) => Controller.AlignSelected(StringAlignment.Near, false);
            leftToolStripMenuItem.Click += (s, e) => Controller.AlignSelected(StringAlignment.Near, false);
            AlignCenter.Click += (s, e) => Controller.AlignSelected(StringAlignment.Center, false);
            centerToolStripMenuItem.Click += (s, e) => Controller.AlignSelected(StringAlignment.Center, false);
            AlignRight.Click += (s, e) => Controller.AlignSelected(StringAlignment.Far, false);
            rightToolStripMenuItem.Click += (s, e) => Controller.AlignSelected(StringAlignment.Far, false);
            Aligntop.Click += (s, e) => Controller.AlignSelected(StringAlignment.Near, true);
            topToolStripMenuItem.Click += (s, e) => Controller.AlignSelected(StringAlignment.Near, true);
            AlignMiddle.Click += (s, e) => Controller.AlignSelected(StringAlignment.Center, true);
            middlebottomToolStripMenuItem.Click += (s, e) => Controller.AlignSelected(StringAlignment.Center, true);
            AlignBottom.Click += (s, e) => Controller.AlignSelected(StringAlignment.Far, true);
            bottomToolStripMenuItem.Click += (s, e) => Controller.AlignSelected(StringAlignment.Far, true);
            // Distribute and rotate record no undo step of their own, so WithUndo makes each click
            // one step.
            DistributeHor.Click += (s, e) => WithUndo(Controller.DistributeSelectedHorizontally);
            distributeToolStripMenuItem.Click += (s, e) => WithUndo(Controller.DistributeSelectedHorizontally);
            DistributeVert.Click += (s, e) => WithUndo(Controller.DistributeSelectedVertically);
            distributeVerticallyToolStripMenuItem.Click += (s, e) => WithUndo(Controller.DistributeSelectedVertically);
            Group.Click += (s, e) => Controller.GroupSelectedItems();
            groupToolStripMenuItem.Click += (s, e) => Controller.GroupSelectedItems();
            UnGroup.Click += (s, e) => Controller.UngroupSelectedItems();
            unGrooupToolStripMenuItem.Click += (s, e) => Controller.UngroupSelectedItems();
            // Positive angles turn right and negative angles turn left, 90 degrees per click.
            RotateRight90.Click += (s, e) => WithUndo(() => Controller.Rotate(90));
            RotateLeft90.Click += (s, e) => WithUndo(() => Controller.Rotate(-90));

            // Clipboard, history and print
            LargePasteButton.Click += Paste_Click;
            RibbonButtonPrintItem.Click += (s, e) => diagramView1.Print();
            QASPrintButton.Click += (s, e) => diagramView1.Print();
            RibbonButtonPrintPreviewItem.Click += (s, e) => diagramView1.PrintPreview();
            diagramView1.KeyUp += Diagram_KeyUp;
            // Application.Idle is a static event, so the handler is removed on Disposed; otherwise
            // it would keep the disposed view alive and keep touching its controls.
            Application.Idle += SyncUIToEditState;
            Disposed += (s, e) => Application.Idle -= SyncUIToEditState;
        }

        /// <summary>
        /// Runs a controller change that records no undo step of its own as one undo step of the
        /// selected items, and shows it.
        /// </summary>
        private void WithUndo(Action change)
        {
            // The list is taken before the change and executed after it, the same order
            // SetArrowHeadToSelected keeps. The repaint follows because the change itself need not
            // invalidate the view.
            CommandCollection commandList = Controller.GetNewUndoCommandList();
            change();
            Controller.ExecuteUndoCommandList(commandList);
            DiagramRefresh();
        }

        /// <summary>
        /// The style buttons show the selection's style again, also when it did not change.
        /// </summary>
        private void SetSelectedLinkStyle(LinkStyle style)
        {
            Controller.SetSelectedLinkStyle(style);
            SyncUIToSelectionLinkStyle();
        }

        private void SetConnectorCrossing(LinkCrossings crossing)
        {
            // The command is built before the controller changes the crossing and executed after
            // it, the same order WithUndo keeps.
            DiagramCrossingCommand command = new DiagramCrossingCommand(Model.Diagram, "Crossing");
            Controller.SetConnectorCrossing(crossing);
            Model.Diagram.ExecuteCommand(command);
        }

        /// <summary>
        /// The map's own alt text is the diagram's tooltip.
        /// </summary>
        private void AltTextBackground_LostFocus(object sender, EventArgs e)
        {
            if (Model.Diagram.ToolTip != AltTextBackgroundTextBox.ControlText)
            {
                Model.Diagram.ToolTip = AltTextBackgroundTextBox.ControlText;
                // Marking the map modified also stars the window title through AppModifiedChanged.
                Model.AppModified = true;
                // A new LastCommand makes the change count for the save prompt on close, as in the link editor.
                Controller.LastCommand = new CompositeCmd("alt text changed");
            }
        }

        /// <summary>
        /// Undo, redo, cut and copy are enabled only when they can act; paste follows the model.
        /// </summary>
        private void SyncUIToEditState(object sender, EventArgs e)
        {
            // This runs on every idle pass, so it only reads counts and history pointers.
            bool selected = Model.Diagram.Selection.Items.Count > 0;
            SetEnabled(undoButton, Model.Diagram.UndoManager.History.NextUndo != null);
            SetEnabled(redoButton, Model.Diagram.UndoManager.History.NextRedo != null);
            SetEnabled(cutButton, selected);
            SetEnabled(copyButton, selected);
            SetEnabled(formatPainterButton, selected);
            // The context menu items are set directly on every pass, not through SetEnabled.
            cutToolStripMenuItem.Enabled = copyToolStripMenuItem.Enabled = selected;
        }

        private static void SetEnabled(BaseItem item, bool enabled)
        {
            // The property is written only on a change, so the idle loop does not set it again
            // while the state holds.
            if (item.Enabled != enabled)
            {
                item.Enabled = enabled;
            }
        }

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
            // Only the first selected item is kept. An empty selection clears the stored item and
            // unchecks the button.
            _storedFormatPainterNode = Model.Diagram.Selection.Items.Count > 0 ? Model.Diagram.Selection.Items[0] : null;
            formatPainterButton.Checked = _storedFormatPainterNode != null;
        }

        private void ApplyFormatPainter()
        {
            // With nothing stored or nothing selected, the stored item is kept for a later
            // selection.
            if (_storedFormatPainterNode == null || Model.Diagram.Selection.Items.Count == 0)
            {
                return;
            }
            Controller.ApplyFormatToSelected(_storedFormatPainterNode);
            // Painting happens once: the stored item and the button's check are cleared after use.
            _storedFormatPainterNode = null;
            formatPainterButton.Checked = false;
        }

        /// <summary>
        /// The arrow keys move the selection by one unit, or to the next grid point while
        /// snapping is on, each move one undo step.
        /// </summary>
        private void Diagram_KeyDown(object sender, KeyEventArgs e)
        {
            // Example: with snapping on and GridSizeX 5, Left moves the selection by (-5, 0); with
            // snapping off it moves by (-1, 0).
            float step = Model.SnapToGridActiveState ? Model.Diagram.GridSizeX : 1;
            switch (e.KeyCode)
            {
                case Keys.Left: WithUndo(() => Controller.MoveSelectedShape(-step, 0, Model.SnapToGridActiveState)); break;
                case Keys.Right: WithUndo(() => Controller.MoveSelectedShape(step, 0, Model.SnapToGridActiveState)); break;
                case Keys.Up: WithUndo(() => Controller.MoveSelectedShape(0, -step, Model.SnapToGridActiveState)); break;
                case Keys.Down: WithUndo(() => Controller.MoveSelectedShape(0, step, Model.SnapToGridActiveState)); break;
                // Shift and Ctrl switch on a resize mode and return without setting Handled.
                // Diagram_KeyUp switches the mode off when the key is released.
                case Keys.ShiftKey: Controller.ActivateKeepRatioResizeMode(); return;
                case Keys.ControlKey: Controller.ActivateCenterResizeMode(); return;
                // Any other key is left unhandled for the view.
                default: return;
            }
            // Only the four arrow keys reach this point.
            e.Handled = true;
        }

        /// <summary>
        /// Shift resizes the active shape keeping its ratio and Ctrl about its centre while held.
        /// </summary>
        private void Diagram_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                Controller.DeactivateKeepRatioResizeMode();
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                Controller.DeactivateCenterResizeMode();
            }
        }

        /// <summary>
        /// Typing on one selected shape starts editing its text.
        /// </summary>
        private void diagramView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A key starts editing only when no edit is running, the character is printable and
            // exactly one ShapeNode is selected.
            if (!Editing && !char.IsControl(e.KeyChar) && Model.Diagram.Selection.Items.Count == 1 && Model.Diagram.Selection.Items[0] is ShapeNode)
            {
                diagramView1.BeginEdit(Model.Diagram.Selection.Items[0]);
                // If BeginEdit opened no focused editor, the key stays unhandled.
                if (_editor != null && _editor.Focused)
                {
                    // The key that started the edit is the first character typed.
                    _editor.SelectedText = e.KeyChar.ToString();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The window's shortcuts: Ctrl+S save, Ctrl+Z undo, Ctrl+Y redo, Ctrl+A select all,
        /// Ctrl+X/C/V clipboard (outside text editing and text boxes), F1 help, Ctrl+Shift+D the debug window.
        /// </summary>
        private void FormDotnetBar_KeyDown(object sender, KeyEventArgs e)
        {
            // Walks down nested containers to the innermost active control, so a text box inside a
            // user control or panel is still recognised.
            Control focused = ActiveControl;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            // F1 and Ctrl+Shift+D work whatever has focus, because they are tested before the Ctrl
            // branch.
            if (e.KeyCode == Keys.F1)
            {
                ShowHelp();
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.D)
            {
                DebugDialog.Instance.Show();
            }
            else if (e.Control && !Editing && !(focused is TextBoxBase))
            {
                // Every Ctrl shortcut here, save included, acts only outside text editing and text
                // boxes, so a focused text box keeps its own Ctrl+Z, Ctrl+C and Ctrl+V.
                switch (e.KeyCode)
                {
                    case Keys.S: SaveButtonClick(sender, e); break;
                    // Undo and redo check the history first, as SyncUIToEditState does for the
                    // buttons.
                    case Keys.Z: if (Model.Diagram.UndoManager.History.NextUndo != null) Controller.Undo(); break;
                    case Keys.Y: if (Model.Diagram.UndoManager.History.NextRedo != null) Controller.Redo(); break;
                    case Keys.A: Controller.SelectAll(); break;
                    case Keys.X: Controller.Cut(); break;
                    case Keys.C: Controller.Copy(); break;
                    case Keys.V: Controller.Paste(); break;
                    // Other Ctrl keys return unhandled.
                    default: return;
                }
            }
            else
            {
                return;
            }
            // Handled is set only for keys that were acted on.
            e.Handled = true;
        }

        /// <summary>
        /// Opens the user guide in the language CheckHelpFile found.
        /// </summary>
        private void ShowHelp()
        {
            // The culture is put between the name and the extension: a Culture of "NL" opens
            // "Documentation/UserguideNL.chm".
            Help.ShowHelp(this, "Documentation/Userguide" + Controller.Culture + ".chm");
        }
    }
}
