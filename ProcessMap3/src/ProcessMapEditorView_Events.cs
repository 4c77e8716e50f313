/*
 * Event handlers for the editor window's diagram and ribbon controls. Selection events swap the
 * Format ribbon tab between a shape styling bar and a link appearance bar, and fill the height and
 * width inputs from the selection. In-place text editing builds a rich-text editor over a shape
 * node, and writes its HTML and font back to the node when editing ends. While Editing is true,
 * font and alignment commands go to that editor; otherwise they go to the Controller for the
 * current selection. CreateEditControl sets _editor and Editing and DestroyEditControl clears
 * them, so every editor path checks those two first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using MindFusion.Diagramming.WinForms;

using ProcessMap3.Dialogs;
using ProcessMap3.Resources;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using ProcessMap3.Controls;
using ProcessMapEditor.Data.V3;
using ButtonItem = DevComponents.DotNetBar.ButtonItem;
using CheckBoxItem = DevComponents.DotNetBar.CheckBoxItem;
using ItemContainer = DevComponents.DotNetBar.ItemContainer;
using LabelItem = DevComponents.DotNetBar.LabelItem;


namespace ProcessMap3
{
    /// <summary>
    ///  Contains the event based code for the ProcessMapEditorView window.
    ///  These methods are related to GUI and diagram control events.
    /// </summary>
    public partial class ProcessMapEditorView
    {
        #region Diagram Events

        #region Node Events

        /// <summary>
        /// Resets the behavior to Modify, then shows ShapeStyleBar only when every selected item is
        /// a ShapeNode. If any item is not a shape, both styling bars are hidden and the method
        /// returns before the Format tab, in-place editing or size inputs are touched. Its
        /// arguments are never read, so Diagram_SelectionChanged can call it with nulls.
        /// </summary>
        private void Diagram_NodeSelected(object sender, NodeEventArgs e)
        {
            // Any behavior other than Modify is replaced as soon as a node is selected, and the
            // pointer cursor goes back to the default.
            if (Model.DiagramBehavior != Behavior.Modify)
            {
                Model.DiagramBehavior = Behavior.Modify;
                Model.DiagramPointerCursor = Cursors.Default;
            }

            ApplyFormatPainter();


            //show the styling tools for the selected node 
            foreach (DiagramItem di in Model.Diagram.Selection.Items)
            {
                // A single non-shape item, such as a link in a mixed selection, is enough to hide
                // both bars.
                if (!(di is ShapeNode))
                {
                    ShapeStyleBar.Visible = false;
                    AppearanceBar.Visible = false;
                    return;
                }
            }

            // The first selected item is kept in the bar's Tag; at this point every selected item
            // is a ShapeNode.
            ShapeStyleBar.Tag = Model.Diagram.Selection.Items[0];
            ribbonTabItem4.Visible = true;
            AppearanceBar.Visible = false;
            ShapeStyleBar.Visible = true;
            ribbonControl1.RecalcLayout();
            // Shapes allow in-place text editing; Diagram_LinkSelected turns it off again for link
            // selections.
            diagramView1.AllowInplaceEdit = true;
            Model.RotateEnabled = Controller.CheckRotate();

            // The outline colour picker is disabled when the Controller reports a user-defined
            // outline anywhere in the selection. When it reports None and ChangeLineColor is off,
            // the picker's Enabled state is left as it was.
            if (Controller.GetUserDefinedOutlineInSelection() != ProcessMapEditorController.ShapesUserDefinedOutline.None)
            {
                outlineColorPickerDropDown.Enabled = false;
            }
            else if (Model.Configuration.ChangeLineColor)
            {
                outlineColorPickerDropDown.Enabled = true;
            }

            // Links are skipped. For a shape, the first selected node's template limits are
            // applied, and its height and width are shown only when the Controller's checks pass
            // for the whole collection. Otherwise the input's text is set to null so the field
            // shows blank instead of one node's value.
            DiagramItemCollection items = Model.Diagram.Selection.Items;
            foreach (DiagramItem di in items)
            {
                if (di is DiagramLink)
                {
                    continue;
                }
                var node = items[0] as ShapeNode;
                // Limits go on before the values are written. A null template leaves the previous
                // limits in place.
                ApplyTemplateSizeLimits(((ProcessItem)node.Tag).ProcessMapTemplate);
                if (Controller.CheckHeightValue(items))
                {
                    // Bounds are floating point and the cast truncates, so a height of 120.7 shows
                    // as 120.
                    Model.FormatHeight = (int)node.Bounds.Height;
                }
                else
                {
                    numericUserControl1.integerInput2.Text = null;
                }
                if (Controller.CheckWidthValue(items))
                {
                    Model.FormatWidth = (int)node.Bounds.Width;
                }
                else
                {
                    numericUserControl1.integerInput1.Text = null;
                }
            }
            // If the Format tab was the last tab recorded in _lastRibbonTabItem, it is selected
            // again after the visibility changes above.
            if (_lastRibbonTabItem == ribbonTabItem4)
            {
                ribbonTabItem4.Select();
            }
        }

        /// <summary>
        /// Refreshes the font toolbars, then calls the node or link selection handler directly for
        /// each item whose bar is not yet visible. An empty selection hides the Format tab
        /// altogether.
        /// </summary>
        private void Diagram_SelectionChanged(object sender, EventArgs e)
        {
            UpdateFontToolBars();

            //If there are any items selected, show the appropriate ribbon tab
            if (Model.Diagram.Selection.Items.Count > 0)
            {
                foreach (DiagramItem item in Model.Diagram.Selection.Items)
                {
                    // The visibility check stops the handler from running again for later items of
                    // the same type once its bar is shown.
                    if (item is ShapeNode && !ShapeStyleBar.Visible)
                    {
                        Diagram_NodeSelected(null, null);
                    }
                    else if (item is DiagramLink && !AppearanceBar.Visible)
                    {
                        Diagram_LinkSelected(null, null);
                    }
                }
            }
            else
            {
                HideFormatRibbon();
            }
        }

        /// <summary>
        /// The edit is committed through Diagram_NodeDeactivated only when the deselected node is
        /// no longer the diagram's active item.
        /// </summary>
        private void Diagram_NodeDeselected(object sender, NodeEventArgs e)
        {
            if (Model.Diagram.ActiveItem != e.Node)
            {
                Diagram_NodeDeactivated(null, e);
            }
        }

        /// <summary>
        /// Commits editor content only while an edit session is open. The commit reads _editor, so
        /// both Editing and a live editor are required.
        /// </summary>
        private void Diagram_NodeDeactivated(object sender, NodeEventArgs e)
        {
            if (Editing && _editor != null)
            {
                Diagram_LeaveInplaceEditMode(e.Node);
            }
        }

        /// <summary>
        /// Mirrors Diagram_NodeSelected for link-only selections: it shows AppearanceBar, hides
        /// ShapeStyleBar and turns in-place editing off. Any non-link item hides both bars and
        /// returns early.
        /// </summary>
        private void Diagram_LinkSelected(object sender, LinkEventArgs e)
        {
            if (Model.DiagramBehavior != Behavior.Modify)
            {
                Model.DiagramBehavior = Behavior.Modify;
                Model.DiagramPointerCursor = Cursors.Default;
            }

            ApplyFormatPainter();

            foreach (DiagramItem di in Model.Diagram.Selection.Items)
            {
                if (!(di is DiagramLink))
                {
                    ShapeStyleBar.Visible = false;
                    AppearanceBar.Visible = false;

                    return;
                }
            }

            diagramView1.AllowInplaceEdit = false;
            // When the Format tab is hidden, it is shown with AppearanceBar, and the layout is
            // recalculated only for a selection of one item or fewer. When the tab is already
            // visible, the bars are swapped, Tag takes the first item and the layout is always
            // recalculated.
            if (!ribbonTabItem4.Visible)
            {
                ribbonTabItem4.Visible = true;
                AppearanceBar.Visible = true;
                ShapeStyleBar.Visible = false;
                if (Model.Diagram.Selection.Items.Count <= 1)
                {
                    ribbonControl1.RecalcLayout();
                }
            }
            else
            {
                if (ribbonTabItem4.Visible)
                {
                    AppearanceBar.Visible = true;
                    ShapeStyleBar.Visible = false;
                    ribbonTabItem4.Visible = true;
                    ShapeStyleBar.Tag = Model.Diagram.Selection.Items[0];
                    ribbonControl1.RecalcLayout();
                }
            }
            if (_lastRibbonTabItem == ribbonTabItem4)
            {
                ribbonTabItem4.Select();
            }
        }

        /// <summary>
        /// Ctrl alone turns the wheel into zoom: a delta above 1 (for example 120) adds 10 to the
        /// zoom factor, and any other delta subtracts 10. Ctrl together with another modifier falls
        /// through to scrolling. Without Ctrl, a delta below 1 scrolls down 5 units. Scrolling up
        /// by 5 happens only while ScrollY is still below the diagram's top edge. The diagram
        /// bounds are adjusted after either case.
        /// </summary>
        private void Diagram_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                if (e.Delta > 1)
                {
                    Model.DiagramZoomFactor += 10;
                }
                else
                {
                    Model.DiagramZoomFactor -= 10;
                }
            }
            else
            {
                if (e.Delta < 1)
                {
                    diagramView1.ScrollY += 5;
                }
                else if (diagramView1.ScrollY > Model.Diagram.Bounds.Y)
                {
                    //This will scroll the diagram only if the view is scrolled to somewhere below
                    //the origin of the diagram
                    diagramView1.ScrollY -= 5;
                }
            }

            Controller.AdjustDiagramBounds();
        }

        private void Diagram_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click picks the context menu. An empty selection gets contextMenuStrip1 with
            // the link-crossing modes. Anything selected gets contextMenuStrip2, whose entries
            // depend on the type of the first selected item.
            if (e.Button == MouseButtons.Right)
            {
                if (Model.Diagram.Selection.Items.Count <= 0)//All arrangementoptions are visible only if selection is empty on the diagram
                {
                    diagramView1.ContextMenuStrip = contextMenuStrip1;
                    arcsToolStripMenuItem.Visible = true;
                    arcsSelectedToolStripMenuItem.Visible = false;
                    breakOffToolStripMenuItem.Visible = true;
                    breakOffSelectedToolStripMenuItem.Visible = false;
                    straightToolStripMenuItem.Visible = true;
                    straightSelectedToolStripMenuItem.Visible = false;

                    // Each crossing mode has a plain entry and a "selected" entry. All plain
                    // entries are shown first, then the current LinkCrossings mode swaps its plain
                    // entry for its selected one, so each mode shows exactly one of its two
                    // entries.
                    switch (Model.Diagram.LinkCrossings)
                    {
                        case (LinkCrossings.Arcs):
                            arcsToolStripMenuItem.Visible = false;
                            arcsSelectedToolStripMenuItem.Visible = true;
                            break;

                        case (LinkCrossings.Cut):
                            breakOffToolStripMenuItem.Visible = false;
                            breakOffSelectedToolStripMenuItem.Visible = true;
                            break;

                        case (LinkCrossings.Straight):
                            straightToolStripMenuItem.Visible = false;
                            straightSelectedToolStripMenuItem.Visible = true;
                            break;
                    }
                }
                else//Arrange menu for groupshapes, link
                {
                    // Only becomes true when the first selected item is a link; the other selected
                    // items do not change which entries are shown.
                    bool linkClicked = false;

                    diagramView1.ContextMenuStrip = contextMenuStrip2;

                    if (Model.Diagram.Selection.Items.Count >= 1)
                    {
                        if (Model.Diagram.Selection.Items[0] is ShapeNode)
                        {
                            hyperTextSeperator.Visible = true;
                            hyperlinkToolStripMenuItem.Visible = true;
                            EditTextSeparator.Visible = true;
                            editTextToolStripMenuItem.Visible = true;

                            connectorTypesToolStripMenuItem.Visible = false;
                            rerouteConnectorsToolStripMenuItem.Visible = false;
                        }
                        else if (Model.Diagram.Selection.Items[0] is DiagramLink)
                        {
                            hyperTextSeperator.Visible = true;
                            hyperlinkToolStripMenuItem.Visible = false;
                            EditTextSeparator.Visible = false;
                            editTextToolStripMenuItem.Visible = false;
                            connectorTypesToolStripMenuItem.Visible = true;
                            rerouteConnectorsToolStripMenuItem.Visible = true;

                            linkClicked = true;
                        }
                        else
                        {
                            hyperTextSeperator.Visible = false;
                            hyperlinkToolStripMenuItem.Visible = false;
                            EditTextSeparator.Visible = false;
                            editTextToolStripMenuItem.Visible = false;
                            connectorTypesToolStripMenuItem.Visible = false;
                            rerouteConnectorsToolStripMenuItem.Visible = false;
                        }
                    }

                    if (linkClicked)
                    {
                        // Finds the style shared by every selected link, skipping non-link items.
                        // For example, Bezier and Bezier gives Bezier, while Bezier and Polyline
                        // resets the style to null and stops the loop.
                        LinkStyle? style = null;
                        foreach (DiagramItem di in Model.Diagram.Selection.Items)
                        {
                            if (di is DiagramLink)
                            {
                                if (style != null && style != ((DiagramLink)di).Style)
                                {
                                    style = null;
                                    break;
                                }
                                else
                                {
                                    style = ((DiagramLink)di).Style;
                                }
                            }
                        }
                        // With one shared style, all three plain connector entries are shown, then
                        // one is swapped for its selected variant: Polyline for straight,
                        // Cascading for elbow and Bezier for curved. When styles differ, none of
                        // these entries is touched, so they keep the visibility they had the last
                        // time the menu was prepared.
                        if (style != null)
                        {
                            straightConnectorToolStripMenuItem.Visible = true;
                            straightSelectedConnectorToolStripMenuItem.Visible = false;
                            elbowConnectorToolStripMenuItem.Visible = true;
                            elbowSelectedConnectorToolStripMenuItem.Visible = false;
                            curvedToolStripMenuItem.Visible = true;
                            curvedSelectedToolStripMenuItem.Visible = false;
                            if (style == LinkStyle.Polyline)
                            {
                                straightConnectorToolStripMenuItem.Visible = false;
                                straightSelectedConnectorToolStripMenuItem.Visible = true;
                            }
                            else if (style == LinkStyle.Cascading)
                            {
                                elbowConnectorToolStripMenuItem.Visible = false;
                                elbowSelectedConnectorToolStripMenuItem.Visible = true;
                            }
                            else if (style == LinkStyle.Bezier)
                            {
                                curvedToolStripMenuItem.Visible = false;
                                curvedSelectedToolStripMenuItem.Visible = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Text edit events
        /// <summary>
        /// When editing starts on a shape, the editor created in Diagram_CreateEditControl gets
        /// focus. Paste is enabled only if the editor can paste plain text.
        /// </summary>
        private void Diagram_EnterInplaceEditMode(object sender, InPlaceEditEventArgs e)
        {
            if (e.Node is ShapeNode)
            {
                if (_editor != null)
                {
                    _editor.Focus();
                    Model.PasteEnabled = _editor.CanPaste(DataFormats.GetFormat(DataFormats.Text));
                }
            }
        }

        /// <summary>
        /// Builds the rich-text editor for a ShapeNode and ignores other items. The editor is
        /// placed over the node's rotated bounds converted to client coordinates, gets its font,
        /// loads the node text as HTML and takes the node's alignment. It then puts the caret at
        /// the end, sets Editing and starts the selection font timer.
        /// </summary>
        private void Diagram_CreateEditControl(object sender, InPlaceEditEventArgs e)
        {
            ShapeNode node = e.Node as ShapeNode;
            if (node == null)
            {
                return;
            }

            // Keep-ratio and center resize modes are switched off before the editor appears.
            Controller.DeactivateKeepRatioResizeMode();
            Controller.DeactivateCenterResizeMode();
            _editor = new InplaceEditControl();
            _editor.Click += Editor_Click;
            _editor.MouseHover += Editor_MouseHover;
            // Escape ends the edit through EndEdit(true) and clears Editing right away.
            _editor.KeyDown += (o, args) =>
                                   {
                                       if (args.KeyCode == Keys.Escape)
                                       {
                                           diagramView1.EndEdit(true);
                                           Editing = false;
                                       }
                                   };
            string text = node.Text;
            _editor.Bounds = diagramView1.DocToClient(node.GetRotatedBounds());
            node.EnableStyledText = true;
            node.PolygonalTextLayout = true;
            // Whitespace-only text takes its font from the toolbar name and size combos when both
            // have a selection, and from the diagram font otherwise. The size text must parse as
            // an integer, so "12" gives a 12-point font. Existing text keeps the node's own font.
            if (text.Trim().Length == 0)
            {
                if ((comboBoxItem3.SelectedItem != null) &&
                    (comboBoxItem4.SelectedItem != null))
                {
                    _editor.Font = new Font(((ComboItem)comboBoxItem3.SelectedItem).Text,
                     int.Parse(((ComboItem)comboBoxItem4.SelectedItem).Text));
                }
                else
                {
                    _editor.Font = Model.Diagram.Font;
                }
            }
            else
            {
                _editor.Font = node.Font;
            }

            diagramView1.Controls.Add(_editor);

            e.EditControl = _editor;
            _editor.AddHTML(text);
            _editor.ContextMenuStrip = contextMenuStrip3;
            _editor.BringToFront();
            _editor.SelectAll();

            // Maps the node's alignment onto the whole text selected by SelectAll: Near becomes
            // Left and Far becomes Right. ChangeTextAlign does the reverse mapping.
            switch (node.TextFormat.Alignment)
            {
                case StringAlignment.Near:
                    _editor.SelectionAlignment =
                        HorizontalAlignment.Left;
                    break;
                case StringAlignment.Center:
                    _editor.SelectionAlignment =
                        HorizontalAlignment.Center;
                    break;
                case StringAlignment.Far:
                    _editor.SelectionAlignment =
                        HorizontalAlignment.Right;
                    break;
            }

            // Puts the caret at the end, which drops the select-all used for the alignment.
            _editor.Select(_editor.Text.Length, 0);
            _editor.Visible = true;
            Editing = true;
            // Started here; it is stopped in Diagram_LeaveInplaceEditMode only when the edit
            // changed something.
            _updateSelectionFontTimer.Start();
        }

        private void Diagram_LeaveInplaceEditMode(object sender, InPlaceEditEventArgs e)
        {
            Diagram_LeaveInplaceEditMode(e.Node);
        }

        /// <summary>
        /// Commits the editor to the shape. If the font name, size or HTML text differs from the
        /// shape, the change is recorded, applied and the app marked modified. An unchanged edit
        /// skips all of that, including stopping the timer. Paste availability is recalculated from
        /// the Controller in both cases.
        /// </summary>
        private void Diagram_LeaveInplaceEditMode(DiagramItem node)
        {
            if (node is ShapeNode)
            {
                ShapeNode shape = (ShapeNode)node;
                // Selecting the first character makes SelectionFont the font of that character,
                // and it becomes the shape's font. Only name and size are carried over, so a first
                // character in bold Arial 14 yields a regular Arial 14 shape font.
                _editor.SelectionStart = 0;
                _editor.SelectionLength = 1;
                string editorHTML = _editor.GetHTML();
                if (shape.Font.Name != _editor.SelectionFont.Name ||
                    shape.Font.Size != _editor.SelectionFont.Size ||
                    shape.Text != editorHTML)
                {
                    // The command list is obtained before the shape changes and executed after.
                    // Font_Changed and HightWidth_Changed bracket their changes the same way.
                    _changeCommandList = Controller.GetNewUndoCommandList();

                    Model.AppModified = true;

                    shape.Font = new Font(_editor.SelectionFont.Name, _editor.SelectionFont.Size);
                    shape.Text = editorHTML;

                    Panel_QuickFormatBar.Visible = false;

                    _updateSelectionFontTimer.Stop();
                    UpdateFontToolBars();
                    Controller.ExecuteUndoCommandList(_changeCommandList);
                }
                Model.PasteEnabled = Controller.CheckPaste();
            }
        }

        /// <summary>
        /// The tab-changed handler is detached while the Format tab is switched away from, so
        /// RibbonControl1_SelectedRibbonTabChanged does not run for this programmatic switch. It is
        /// reattached before the tab and its panel are hidden.
        /// </summary>
        private void HideFormatRibbon()
        {
            ribbonControl1.SelectedRibbonTabChanged -= RibbonControl1_SelectedRibbonTabChanged;

            if (ribbonControl1.SelectedRibbonTabItem == ribbonTabItem4)
            {
                ribbonControl1.SelectFirstVisibleRibbonTab();
            }

            ribbonControl1.SelectedRibbonTabChanged += RibbonControl1_SelectedRibbonTabChanged;

            ribbonTabItem4.Visible = false;
            ribbonPanel4.Visible = false;
            ribbonControl1.RecalcLayout();
        }

        /// <summary>
        /// Removes and drops the editor and clears Editing. From here on, font and alignment
        /// commands go to the Controller instead of the editor.
        /// </summary>
        private void Diagram_DestroyEditControl(object sender, InPlaceEditEventArgs e)
        {
            diagramView1.Controls.Remove(_editor);
            _editor = null;
            Editing = false;
            Panel_QuickFormatBar.Hide();
        }
        #endregion

        #region Font Events

        /// <summary>
        /// One handler serves the bold, italic and underline buttons, the font name and size combos
        /// and the font colour picker, and the sender decides which applies. AppModified is set and
        /// the undo list executed even when no branch matched, for example a combo with no
        /// selection. The colour always goes to the Controller, even while editing.
        /// </summary>
        private void Font_Changed(object sender, EventArgs e)
        {
            var undoCommandList = Controller.GetNewUndoCommandList();

            if (sender == buttonItem31)
            {
                ChangeFontStyle(buttonItem31.Checked, FontStyle.Bold);
            }
            else if (sender == buttonItem32)
            {
                ChangeFontStyle(buttonItem32.Checked, FontStyle.Italic);
            }
            else if (sender == buttonItem33)
            {
                ChangeFontStyle(buttonItem33.Checked, FontStyle.Underline);
            }
            else if (sender == comboBoxItem3 &&
                comboBoxItem3.SelectedItem != null)
            {
                ChangeFontName(comboBoxItem3.SelectedItem.ToString());
            }
            else if (sender == comboBoxItem4 &&
                comboBoxItem4.SelectedItem != null)
            {
                // The size combo's text must parse as an integer.
                ChangeFontSize(int.Parse(comboBoxItem4.SelectedItem.ToString()));
            }
            else if (sender == colorPickerDropDown4)
            {
                Controller.SetFontColor(((ColorPickerDropDown)sender).SelectedColor);
            }

            Model.AppModified = true;
            Controller.ExecuteUndoCommandList(undoCommandList);
        }

        /// <summary>
        /// Alignment always goes to the selection through the Controller. While editing, it is also
        /// applied to the whole editor text. The app is marked modified in both cases.
        /// </summary>
        private void ChangeTextAlign(HorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    Controller.SetTextFormatAlignment(StringAlignment.Near);
                    break;
                case HorizontalAlignment.Center:
                    Controller.SetTextFormatAlignment(StringAlignment.Center);
                    break;
                case HorizontalAlignment.Right:
                    Controller.SetTextFormatAlignment(StringAlignment.Far);
                    break;
            }
            if (Editing)
            {
                _editor.SelectAll();
                _editor.SelectionAlignment = alignment;

            }

            Model.AppModified = true;
        }

        /// <summary>
        /// While editing, the new name is applied one character at a time, so each character keeps
        /// its own size and style. For example, "Ab" with A in bold 10 and b in 12 keeps bold 10
        /// and 12 under the new name. An empty editor changes its base Font instead, keeping the
        /// current selection font's size and style. Editing with no editor does nothing. Outside
        /// editing, the Controller renames the selection's font.
        /// </summary>
        private void ChangeFontName(string name)
        {
            if (Editing)
            {
                if (_editor != null)
                {
                    if (_editor.Text.Length == 0)
                    {
                        _editor.Font = new Font(name, _editor.SelectionFont.Size, _editor.SelectionFont.Style);
                    }
                    else
                    {
                        for (int i = 0; i < _editor.Text.Length; i++)
                        {
                            _editor.SelectionStart = i;
                            _editor.SelectionLength = 1;
                            _editor.SelectionFont = new Font(name, _editor.SelectionFont.Size,
                                                             _editor.SelectionFont.Style);
                        }
                    }
                    _editor.SelectionLength = 0;
                }

            }
            else
            {
                Controller.SetFontName(name);
            }
        }

        /// <summary>
        /// Uses the same per-character loop as ChangeFontName, keeping each character's name and
        /// style. An empty editor text leaves the editor unchanged.
        /// </summary>
        private void ChangeFontSize(int size)
        {
            if (Editing)
            {
                if (_editor != null)
                {
                    for (int i = 0; i < _editor.Text.Length; i++)
                    {
                        _editor.SelectionStart = i;
                        _editor.SelectionLength = 1;
                        _editor.SelectionFont = new Font(_editor.SelectionFont.Name, size,
                                                         _editor.SelectionFont.Style);
                    }
                    _editor.SelectionLength = 0;
                }
            }
            else
            {
                Controller.SetFontSize(size);
            }
        }

        /// <summary>
        /// While editing, only the editor's current selection is changed. Otherwise the Controller
        /// applies the style to the selection; note that its argument order is the reverse of this
        /// method's.
        /// </summary>
        private void ChangeFontStyle(bool enable, FontStyle fontStyle)
        {
            if (Editing)
            {
                if (_editor != null)
                    _editor.ChangeSelectionFontStyle(enable, fontStyle);
            }
            else
            {
                Controller.SetFontStyle(fontStyle, enable);
            }
        }

        /// <summary>
        /// While editing, the whole editor text gets the diagram's default font. Otherwise the
        /// Controller resets the text layout of the selection. The font toolbars are refreshed
        /// either way.
        /// </summary>
        private void ResetFont_Click(object sender, EventArgs e)
        {
            if (Editing)
            {
                if (_editor != null)
                {
                    _editor.SelectAll();
                    _editor.SelectionFont = Model.Diagram.Font;
                }
            }
            else
            {
                Controller.ResetTextLayout();
            }
            UpdateFontToolBars();
        }
        #endregion

        #region Context Toolbar events

        /// <summary>
        /// Alignment applies only when the first selected item is a ShapeNode, which needs a
        /// non-empty selection. While editing, the quick format panel is hidden after any of these
        /// buttons.
        /// </summary>
        private void ContextBarAlign_Click(object sender, EventArgs e)
        {

            if (Model.Diagram.Selection.Items[0] is ShapeNode)
            {
                if (sender == ContextbarAlignLeftBtn)
                {
                    ChangeTextAlign(HorizontalAlignment.Left);
                }
                else if (sender == ContextbarAlignCenterBtn)
                {
                    ChangeTextAlign(HorizontalAlignment.Center);
                }
                else if (sender == ContextBarAlignRightBtn)
                {
                    ChangeTextAlign(HorizontalAlignment.Right);
                }
            }

            if (Editing)
            {
                Panel_QuickFormatBar.Hide();
            }
        }
        # endregion

        #region Text alignment

        /// <summary>
        /// Ribbon buttons 10, 11 and 60 map to left, center and right. The font toolbars are
        /// refreshed even if the sender matched none of them.
        /// </summary>
        private void TextFormatAlignment_Change(object sender, EventArgs e)
        {
            if (sender == buttonItem10)
            {
                ChangeTextAlign(HorizontalAlignment.Left);
            }
            else if (sender == buttonItem11)
            {
                ChangeTextAlign(HorizontalAlignment.Center);
            }
            else if (sender == buttonItem60)
            {
                ChangeTextAlign(HorizontalAlignment.Right);
            }
            UpdateFontToolBars();
        }
        # endregion

        #region Save Events

        private void SaveButtonClick(object sender, EventArgs e)
        {

            // SaveDiagram clears AppModified only when it succeeds, and a failure shows an error
            // unless messages are suppressed.
            if (SaveDiagram(_suppressAllMessages))
            {
                return;
            }
            if (!_suppressAllMessages)
            {
                MessageBox.Show(Translations.ErrorSaving, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Opens the size and position dialog on the Controller modally. The view is refreshed only
        /// when the dialog returns OK.
        /// </summary>
        private void SizeAndPositionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SizePositionDialog dialog = new SizePositionDialog(Controller);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Controller.RefreshDiagramView();
            }

        }
        #endregion

        #region Float height and width
        /// <summary>
        /// Blank input is ignored. Each selected shape that is a group or has a resizable template
        /// gets the new width or height, and the ratio is kept if the checkbox or the node's
        /// KeepRatio constraint asks for it. The other dimension is tracked across nodes: -1 means
        /// none seen yet, a real value means all nodes match, and -99 means they differ. For
        /// example, setting width 100 with keep ratio on two nodes that end up 50 and 80 high gives
        /// -99, so the height field is blanked. If both end up 50 high, the field shows 50.
        /// </summary>
        private void HightWidth_Changed(object sender, EventArgs e)
        {
            if (sender is IntegerInput && ((IntegerInput)sender).Text.Trim() == "")
            {
                return;
            }
            int height = -1;
            int width = -1;
            var command = Controller.GetNewUndoCommandList();
            foreach (DiagramItem di in Model.Diagram.Selection.Items)
            {
                if (di is ShapeNode)
                {
                    var node = di as ShapeNode;
                    var template = ((ProcessItem)node.Tag).ProcessMapTemplate;
                    if (node.Tag.Equals(ProcessItemTag.GroupTag) || (template != null && template.Resizable))
                    {
                        bool keepRatio = numericUserControl1.checkBoxX1.Checked || node.Constraints.KeepRatio;
                        if (sender == numericUserControl1.integerInput1)
                        {
                            Controller.SetNodeWidth(node, numericUserControl1.integerInput1.Value, keepRatio);
                            // Read after SetNodeWidth, so the height reflects any change the
                            // keep-ratio resize made.
                            if (height == -1 || height == (int)node.Bounds.Height)
                            {
                                height = (int)node.Bounds.Height;
                            }
                            else
                            {
                                height = -99;
                            }

                        }
                        else if (sender == numericUserControl1.integerInput2)
                        {
                            Controller.SetNodeHeight(node, numericUserControl1.integerInput2.Value, keepRatio);
                            if (width == -1 || width == (int)node.Bounds.Width)
                            {
                                width = (int)node.Bounds.Width;
                            }
                            else
                            {
                                width = -99;
                            }
                        }
                    }
                }
            }

            //for multiple selection
            if (sender == numericUserControl1.integerInput1)
            {
                // A value above zero rules out both the -1 and -99 markers.
                if (height > 0)
                {
                    numericUserControl1.integerInput2.Value = height;
                }
                else
                {
                    numericUserControl1.integerInput2.Text = null;
                }
            }
            if (sender == numericUserControl1.integerInput2)
            {
                if (width > 0)
                {
                    numericUserControl1.integerInput1.Value = width;
                }
                else
                {
                    numericUserControl1.integerInput1.Text = null;
                }
            }
            // A single command list spans every node changed in this call.
            Controller.ExecuteUndoCommandList(command);
        }
        
        /// <summary>
        /// Height limits go on integerInput2 and width limits on integerInput1, the same mapping
        /// HightWidth_Changed uses. A null template leaves the current limits untouched.
        /// </summary>
        private void ApplyTemplateSizeLimits(ProcessMapItemTemplate template)
        {
            if (template == null)
                return;

            //Height
            numericUserControl1.integerInput2.MinValue =
                template.MinimumHeight;

            numericUserControl1.integerInput2.MaxValue =
                template.MaximumHeight;

            //Width
            numericUserControl1.integerInput1.MinValue =
                template.MinimumWidth;

            numericUserControl1.integerInput1.MaxValue =
                template.MaximumWidth;
        }

        /// <summary>
        /// Every key press, not only Enter, reapplies the size through HightWidth_Changed. That
        /// method never reads the event arguments, so null is passed.
        /// </summary>
        private void HightWidth_KeyDown(object sender, KeyEventArgs e)
        {
            HightWidth_Changed(sender, null);
        }
        #endregion

        #region Editor
        /// <summary>
        /// Hovering over the editor moves focus to the quick format panel, and clicking in the
        /// editor hides that panel.
        /// </summary>
        private void Editor_MouseHover(object sender, EventArgs e)
        {
            Panel_QuickFormatBar.Focus();
        }

        private void Editor_Click(object sender, EventArgs e)
        {
            Panel_QuickFormatBar.Visible = false;
        }
        #endregion

        #region Connector changed
        //Connector arrow changed
        private void ArrowEndConnector_Changed()
        {
            // The selected combo item's Tag holds the arrowhead Shape. It is passed as the first
            // argument with null as the second; ArrowStartConnector_Changed passes the arguments
            // the other way round.
            if (comboBoxItemEndArrow.SelectedItem != null)
            {
                var comboItem = comboBoxItemEndArrow.SelectedItem as DevComponents.Editors.ComboItem;
                if (comboItem != null)
                    Controller.SetArrowHeadToSelected((Shape)comboItem.Tag, null);
            }

        }

        private void ArrowStartConnector_Changed()
        {
            if (comboBoxItemStartArrow.SelectedItem != null)
            {
                var comboItem = comboBoxItemStartArrow.SelectedItem as DevComponents.Editors.ComboItem;
                if (comboItem != null)
                    Controller.SetArrowHeadToSelected(null, (Shape)comboItem.Tag);
            }

        }

        #endregion

        #region Grid Size
        /// <summary>
        /// Index 0 to 9 maps to grid size 1 to 10, that is index plus one, so index 4 gives 5. Any
        /// other index, such as -1 with nothing selected, leaves GridSize unchanged.
        /// </summary>
        private void GridSize_Changed(object sender, EventArgs e)
        {
            if (GridSizeComboBox.SelectedIndex == 0)
            {
                Model.GridSize = 1;
            }
            else if (GridSizeComboBox.SelectedIndex == 1)
            {
                Model.GridSize = 2;
            }
            else if (GridSizeComboBox.SelectedIndex == 2)
            {
                Model.GridSize = 3;
            }
            else if (GridSizeComboBox.SelectedIndex == 3)
            {
                Model.GridSize = 4;
            }
            else if (GridSizeComboBox.SelectedIndex == 4)
            {
                Model.GridSize = 5;
            }
            else if (GridSizeComboBox.SelectedIndex == 5)
            {
                Model.GridSize = 6;
            }
            else if (GridSizeComboBox.SelectedIndex == 6)
            {
                Model.GridSize = 7;
            }
            else if (GridSizeComboBox.SelectedIndex == 7)
            {
                Model.GridSize = 8;
            }
            else if (GridSizeComboBox.SelectedIndex == 8)
            {
                Model.GridSize = 9;
            }
            else if (GridSizeComboBox.SelectedIndex == 9)
            {
                Model.GridSize = 10;
            }
        }
        #endregion

        #region Zoom Factor
        /// <summary>
        /// The snap state is read from the radio button itself, not from the event arguments.
        /// </summary>
        private void SnapToGrid_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            Model.SnapToGridActiveState = SnapToGridRadioButton.Checked;
        }

        private void ZoomFactor_ValueChanged(object sender, EventArgs e)
        {
            Model.DiagramZoomFactor = sliderItem1.Value;
        }

        /// <summary>
        /// After ZoomToFit, the view's zoom is read back into the model and truncated, so 87.6
        /// becomes 87.
        /// </summary>
        private void ZoomToFit_Click(object sender, EventArgs e)
        {
            diagramView1.ZoomToFit();
            Model.DiagramZoomFactor = (int)diagramView1.ZoomFactor;

        }

        /// <summary>
        /// The combo is briefly made a DropDownList while its Text is set to the selected item's
        /// text, then made editable again.
        /// </summary>
        private void ZoomComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            zoomComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            zoomComboBox.Text = ((ComboItem)zoomComboBox.SelectedItem).Text;
            zoomComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
        }

        /// <summary>
        /// Applies a zoom typed into the combo when it loses focus. Empty text restores the display
        /// from the model. Otherwise "%" is stripped and the rest parsed: values from 10 to 200 are
        /// accepted, out-of-range values such as 5 or 250 restore the model value, and text that
        /// does not parse as a number leaves both the combo and the zoom untouched.
        /// </summary>
        private void ZoomComboBox_LostFocus(object sender, EventArgs e)
        {
            string s = zoomComboBox.ControlText.Replace("%", "").Trim();
            ComboItem comboItem = (ComboItem)zoomComboBox.SelectedItem;
            if (zoomComboBox.ControlText == "")
            {
                //restore zoom value from model
                SyncUIToZoomFactor();
            }
            else
            {
                int zoomValue;
                if (int.TryParse(s, out zoomValue))
                {
                    if (zoomValue > 9 && zoomValue <= 200)
                    {
                        if (zoomValue != Model.DiagramZoomFactor)
                        {
                            Model.DiagramZoomFactor = zoomValue;
                        }
                        else if (comboItem != null)
                        {
                            // When the typed value already equals the current zoom, the zoom is
                            // taken from the selected combo item instead. For example, typing
                            // "100" with a model zoom of 100 and item "75%" selected sets 75.
                            Model.DiagramZoomFactor = int.Parse((comboItem.Text)
                                .Replace("%", "").Trim());
                        }
                    }
                    else
                    {
                        SyncUIToZoomFactor();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Handler for an item inside a colour picker drop-down; the item's Parent must be a
        /// ColorPickerDropDown for the cast. It sets that picker's selected colour to Transparent.
        /// </summary>
        private static void SetTransparent(object sender, EventArgs e)
        {
            var button = (BaseItem)sender;
            var dropDown = (ColorPickerDropDown)button.Parent;
            dropDown.SelectedColor = Color.Transparent;
        }
        #endregion
    }

}
