using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MindFusion.Common;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;
using Beldavia.Drawing;
using Beldavia.Windows.Forms.Mvc;
using ProcessMap3.Commands;
using ProcessMap3.Controls;
using ProcessMap3.Dialogs;
using ProcessMap3.ExtensionMethods;
using ProcessMap3.Resources;
using ProcessMap.Client;

namespace ProcessMap3
{
    /// <summary>
    /// This is the main form of the ProcessMap3 application.
    /// </summary>
    public partial class ProcessMapEditorView : Office2007RibbonForm, IProcessMapEditorView
    {
        #region UI Event handling
        /// <summary>
        /// handles the selection of a color for the background.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void Background_SelectedColorChanged(object sender, EventArgs e)
        {
            if (sender is ColorPickerDropDown)
            {
                // The command is built before the brush changes and executed after it, the same
                // before-and-after order the undo lists use. Keep SetBrushToBackground between the
                // two.
                DiagramBackgroundCommand dcmd = new DiagramBackgroundCommand(Model.Diagram, "Background Change");
                Controller.SetBrushToBackground(new MindFusion.Drawing.SolidBrush(((ColorPickerDropDown)sender).SelectedColor));
                Model.Diagram.ExecuteCommand(dcmd);
            }
        }

        /// <summary>
        /// Handles the clicking of the set background button.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void SetBackground_Click(object sender, EventArgs e)
        {
            string fileName = ProcessMapEditorController.OpenFile();
            // A null or empty name means no file was chosen, so the background is left unchanged.
            if (!string.IsNullOrEmpty(fileName))
            {
                Image backGround = Image.FromFile(fileName);
                Controller.SetBackgroundImage(backGround, null);
            }
        }

        /// <summary>
        /// Handles the selection of a color for a Shape..
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void BrushColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (ShapeStyleBar.Tag != null && ShapeStyleBar.Tag is ShapeNode && sender is ColorPickerDropDown)
            {
                // Keep the setter between taking and executing the undo list, so the colour change
                // is bracketed by it.
                CommandCollection ucl = Controller.GetNewUndoCommandList();
                Controller.SetBrushColorToSelected(((ColorPickerDropDown)sender).SelectedColor);
                Controller.ExecuteUndoCommandList(ucl);
            }
        }

        /// <summary>
        /// Handles the selection of a color for a pen.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void PenColor_SelectedColorChanged(object sender, EventArgs e)
        {

            if (ShapeStyleBar.Tag != null && ShapeStyleBar.Tag is ShapeNode && sender is ColorPickerDropDown)
            {
                // Only when GetUserDefinedOutlineInSelection reports Some is the user asked to
                // confirm. Cancel leaves the selection unchanged and no undo list is taken.
                if (Controller.GetUserDefinedOutlineInSelection() == ProcessMapEditorController.ShapesUserDefinedOutline.Some)
                {
                    if (MessageBox.Show(Translations.SomeUserDefinedOutlinesInSelection, string.Empty, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                CommandCollection ucl = Controller.GetNewUndoCommandList();
                Controller.SetPenColorToSelected(((ColorPickerDropDown)sender).SelectedColor);
                Controller.ExecuteUndoCommandList(ucl);
            }
        }

        /// <summary>
        /// Handles the opening of the status bar context menu on the DiagramView.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void ContextMenu_Opening(object sender, CancelEventArgs e)
        {

            pasteToolStripMenuItem.Enabled = Controller.CheckPaste();

        }

        /// <summary>
        /// Handles the opening of the context menu on the DiagramView.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ContextMenu2_Opening(object sender, CancelEventArgs e)
        {

            pasteToolStripMenuItem1.Enabled = Controller.CheckPaste();
            // Edit Text is enabled only for a single selected item, which
            // EditTextToolStripMenuItem_Click relies on when it reads Items[0].
            editTextToolStripMenuItem.Enabled = Model.Diagram.Selection.Items.Count == 1;

        }

        /// <summary>
        /// Handles the auto hiding of the floating font editor bar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void Panel_QuickFormatBar_Leave(object sender, EventArgs e)
        {
            Panel_QuickFormatBar.Visible = false;
        }

        /// <summary>
        /// handles the clicking of the overview button on the "View" tab of the ribbonbar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void OpenOverviewDialog_Click(object sender, EventArgs e)
        {
            OverviewDialog dlg = new OverviewDialog(diagramView1, Controller);
            dlg.Show(this);
        }

        /// <summary>
        /// Shows or Hides the ruler accross the "View" tab on the ribbonbar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void ShowRuler_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            Model.RulerActiveState = (rulerCheckBoxItem.Checked);
        }

        /// <summary>
        /// opens the show shape format dialog when a shape is double clicked.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void ShowShapeFormat_Click(object sender, EventArgs e)
        {
            bool editbackground = false;
            // The dialog opens in background mode only when called from the Format Background menu
            // item.
            if (sender == formatBackgroundToolStripMenuItem)
            {
                editbackground = true;
            }
            ShapeFormat dlg = new ShapeFormat(Controller, editbackground);
            dlg.ShowDialog();
        }

        /// <summary>
        /// handles the selection of a differen rulerunit.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void RulerUnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items other than the pixel and millimetre entries leave the ruler unit unchanged.
            if (RulerUnitComboBox.SelectedItem == RulerUnitPixel)
            {
                ActiveRulerUnit = RulerUnit.Pixel;
            }
            else if (RulerUnitComboBox.SelectedItem == RulerUnitMilliMeter)
            {
                ActiveRulerUnit = RulerUnit.Millimeter;
            }
        }


        /// <summary>
        /// handles the clicking of the ruler context menu item in the bottom status bar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void RulerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Model.RulerActiveState = (!Model.RulerActiveState);
        }

        /// <summary>
        /// Handles the clicking of the delete contextmenuitem in the context menu for the DiagramView.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Controller.Delete();
        }

        /// <summary>
        /// Handles the clicking of the Font Increase or Decrease buttons on the "Home" ribbontab .
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void FontSizeDecreaseIncrease_Click(object sender, EventArgs e)
        {
            // The undo list is taken before the change and executed after it. Any change meant to
            // be recorded must happen between the two calls.
            CommandCollection ucl = (Controller.GetNewUndoCommandList());

            // Changing SelectedIndex raises the combo's SelectedIndexChanged, which applies the
            // new size inside the undo bracket. At the first or last entry the index stays
            // unchanged, but the list is still executed.
            if (sender == buttonItem27 && comboBoxItem4.SelectedIndex + 1 < comboBoxItem4.Items.Count)
            {
                comboBoxItem4.SelectedIndex += 1;
            }
            else if (sender == buttonItem28 && comboBoxItem4.SelectedIndex > 0)
            {
                comboBoxItem4.SelectedIndex -= 1;
            }

            Controller.ExecuteUndoCommandList(ucl);
        }
        /// <summary>
        /// Handles the LosingFocus event of the conbobox with the text of a selected item.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void ItemText_LostFocus(object sender, EventArgs e)
        {
            CommandCollection ucl = (Controller.GetNewUndoCommandList());
            // This runs on every focus loss, whether or not the text was edited, and goes through
            // an undo list.
            Controller.SetText(DiagramItemTextBox.ControlText);
            Controller.ExecuteUndoCommandList(ucl);
        }

        /// <summary>
        /// Handles the changing of the ribbontabs.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void RibbonControl1_SelectedRibbonTabChanged(object sender, EventArgs e)
        {
            _lastRibbonTabItem = ribbonControl1.SelectedRibbonTabItem;
        }

        /// <summary>
        /// Handles the Clicking of the Bold On/Off Button in the quickFormatBar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void ContextBarBoldBtn_Click(object sender, EventArgs e)
        {
            if (_editor == null)
            {
                // When no editor is open, the first click only starts editing the first selected
                // item and does not toggle the style. The selection must not be empty.
                diagramView1.BeginEdit(Model.Diagram.Selection.Items[0] as ShapeNode);
            }
            else
            {
                _editor.ChangeSelectionFontStyle(ContextBarBoldBtn.Checked, FontStyle.Bold);
                Panel_QuickFormatBar.Hide();
            }
        }

        /// <summary>
        /// Handles the Clicking of the Italic On/Off Button in the quickFormatBar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ContextBarItalicBtn_Click(object sender, EventArgs e)
        {
            if (_editor == null)
            {
                // When no editor is open, this click only starts in-place editing of the first
                // selected item.
                diagramView1.BeginEdit(Model.Diagram.Selection.Items[0] as ShapeNode);
            }
            else
            {
                _editor.ChangeSelectionFontStyle(ContextBarItalicBtn.Checked, FontStyle.Italic);
                Panel_QuickFormatBar.Hide();
            }
        }

        /// <summary>
        /// Handles the Clicking of the underline On/Off Button in the quickFormatBar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ContextBarUnderlinedBtn_Click(object sender, EventArgs e)
        {
            if (_editor == null)
            {
                // When no editor is open, this click only starts in-place editing of the first
                // selected item.
                diagramView1.BeginEdit(Model.Diagram.Selection.Items[0] as ShapeNode);
            }
            else
            {
                _editor.ChangeSelectionFontStyle(ContextBarUnderlinedBtn.Checked, FontStyle.Underline);
                Panel_QuickFormatBar.Visible = false;
            }
        }

        /// <summary>
        /// Handles the Clicking of the fontsize combobox in the quickFormatBar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ContextBarFontSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item's text must be an integer, and an item must be selected, or this
            // throws.
            ChangeFontSize(Int32.Parse(ContextBarFontSizeComboBox.SelectedItem.ToString()));
            UpdateFontToolBars();
        }

        /// <summary>
        /// Handles the Clicking of the font combobox in the quickFormatBar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ContextBarFontComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeFontName(ContextBarFontComboBox.SelectedItem.ToString());
            UpdateFontToolBars();
        }

        /// <summary>
        /// Handles the Clicking of the increase font button in the quickFormatBar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ContextBarIncreaseFontBtn_Click(object sender, EventArgs e)
        {
            int index = ContextBarFontSizeComboBox.SelectedIndex;
            if (index + 1 < ContextBarFontSizeComboBox.Items.Count)
            {
                // Setting SelectedIndex raises ContextBarFontSizeComboBox_SelectedIndexChanged,
                // which applies the size. At the last entry nothing changes, but the toolbars are
                // still refreshed.
                ContextBarFontSizeComboBox.SelectedIndex = ++index;
            }
            UpdateFontToolBars();
        }

        /// <summary>
        /// Handles the Clicking of the decrease font button in the quickFormatBar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ContextBarDecreaseFontBtn_Click(object sender, EventArgs e)
        {
            int index = ContextBarFontSizeComboBox.SelectedIndex;
            if (index > 0)
            {
                // At the first entry nothing changes, but the toolbars are still refreshed.
                ContextBarFontSizeComboBox.SelectedIndex = --index;
            }
            UpdateFontToolBars();
        }

        /// <summary>
        /// Handles the opening of the popupcontrol with Color options.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void ColorPickerPopupOpen(object sender, EventArgs e)
        {
            String[] hexValues = null;
            String hexName = "";
            if (sender == shapeColorPickerDropDown)
            {
                hexValues = Model.Configuration.ShapeColors;
                // These names are compared with ColorItem.Text in CustomColorPicker_Click. Keep
                // both sets of strings identical, or a click on a swatch changes nothing.
                hexName = "ShapeColor";
            }
            else if (sender == outlineColorPickerDropDown)
            {
                hexValues = Model.Configuration.LineColors;
                hexName = "LineColor";
            }
            else if (sender == colorPickerDropDown4)
            {
                hexValues = Model.Configuration.TextColors;
                hexName = "TextColor";
            }
            else if (sender == backgroundColorPickerDropDown)
            {
                hexValues = Model.Configuration.BackgroundColors;
                hexName = "BackgroundColor";
            }

            if (hexValues == null || hexValues.Length < 1)
            {
                // The palette is not rebuilt on this path. Once the drop-down holds 11 sub items,
                // reopening it does not append another button.
                if (sender is ColorPickerDropDown && ((ColorPickerDropDown)sender).SubItems.Count < 11)
                {
                    ((ColorPickerDropDown)sender).SubItems.Add(CreateButton());
                }

                _controller.TranslateColorPicker((ColorPickerDropDown)sender);
            }
            else
            {
                ColorPickerDropDown cpdd = (ColorPickerDropDown)sender;
                cpdd.SubItems.Clear();
                ItemContainer c = new ItemContainer();

                bool add = false;
                int index = 1;

                for (int i = 0; i < hexValues.Length; i++)
                {
                    Color color = ImageUtil.ParseColor(hexValues[i]);
                    // Fully transparent entries are not shown as swatches. Instead, add is set so
                    // a button from CreateButton is appended after the last row.
                    if (color == Color.Transparent || 0 == color.A) // skip all transparent colors
                    {
                        add = true;
                        index--;
                    }
                    else
                    {
                        ColorItem colorpickerItem = new ColorItem(hexValues[i], hexName, color);
                        colorpickerItem.Click += CustomColorPicker_Click;
                        c.SubItems.Add(colorpickerItem);
                        // The row test counts only the colours actually added, because index
                        // starts at 1 and drops by one for every transparent entry. With no
                        // transparent entries a row closes at i = 9, 19, …; with one transparent
                        // entry at i = 0, index becomes 0 and the first row closes at i = 10,
                        // still after ten colours.
                        if ((i + index) % 10 == 0)
                        {
                            cpdd.SubItems.Add(c);
                            c = new ItemContainer();

                        }
                    }
                }
                // The partly filled last row is added here. When the colour count is an exact
                // multiple of ten, this container holds no swatches.
                cpdd.SubItems.Add(c);
                if (add)
                {
                    cpdd.SubItems.Add(CreateButton());
                }

                _controller.TranslateColorPicker(cpdd);

            }
        }

        /// <summary>
        /// Handles the Clicking of a colorpopup custom color.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void CustomColorPicker_Click(object sender, EventArgs e)
        {
            CommandCollection ucl = Controller.GetNewUndoCommandList();

            // The case labels must match the names assigned in ColorPickerPopupOpen. Any other
            // text falls through, so only the undo list is executed.
            switch (((ColorItem)sender).Text)
            {
                case "ShapeColor":
                    {
                        Controller.SetBrushColorToSelected(((ColorItem)sender).Color);
                    }
                    break;
                case "LineColor":
                    {
                        if (Controller.GetUserDefinedOutlineInSelection() == ProcessMapEditorController.ShapesUserDefinedOutline.Some)
                        {
                            if (MessageBox.Show(Translations.SomeUserDefinedOutlinesInSelection, string.Empty, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            {
                                // Cancelling returns before ExecuteUndoCommandList, so the list
                                // taken above is never executed.
                                return;
                            }
                        }

                        Controller.SetPenColorToSelected(((ColorItem)sender).Color);
                    }
                    break;
                case "TextColor":
                    {
                        Controller.SetFontColor(((ColorItem)sender).Color);
                    }
                    break;
                case "BackgroundColor":
                    {
                        Controller.SetBrushToBackground(new MindFusion.Drawing.SolidBrush(((ColorItem)sender).Color));
                    }
                    break;
            }

            Controller.ExecuteUndoCommandList(ucl);
        }

        /// <summary>
        /// Handles the Clicking of Gridsettingstoolstripmenuitem on the status bar contextmenu.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void GridSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GridSettingDialog dlg = new GridSettingDialog(Controller);
            // The view is refreshed only when the dialog is confirmed with OK.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Controller.RefreshDiagramView();
            }
        }

        /// <summary>
        /// Handles the Clicking of edittextToolstripMenuitem on the diagram view context menu.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void EditTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This relies on ContextMenu2_Opening enabling the item only when exactly one item is
            // selected.
            diagramView1.BeginEdit(Model.Diagram.Selection.Items[0] as ShapeNode);
        }

        /// <summary>
        /// help button click.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void HelpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// handles the changing of the gridmode in combobox on the statuusbar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        void gridModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 turns the grid off, 1 shows points, and 2 shows lines. Any other index
            // leaves the grid unchanged.
            switch (gridModeComboBox.SelectedIndex)
            {
                case 0:
                    {
                        Model.GridActiveState=false;
                    }
                    break;
                case 1:
                    {
                        Model.GridActiveState = true;
                        Model.GridStyle = GridStyle.Points;
                    }
                    break;
                case 2:
                    {
                        Model.GridActiveState = true;
                        Model.GridStyle = GridStyle.Lines;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the closing event of the editor.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void ProcessMapEditorView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only when CheckIfModified reports changes for
            // Controller.LastCommand and messages are not suppressed. Otherwise the window closes
            // without asking.
            if (Controller.CheckIfModified(Controller.LastCommand) && !_suppressAllMessages)
            {
                // The default button is Cancel, so pressing Enter keeps the window open.
                DialogResult d = MessageBox.Show(Translations.ExitWarning, "ProcessMap", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);

                if (d == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = false;
                }
                else if (d == System.Windows.Forms.DialogResult.Yes)
                {
                    // The window closes on Yes only if SaveDiagram returns true. A failed save
                    // shows an error and keeps the form open, so unsaved work is not discarded.
                    if (SaveDiagram(false))
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        MessageBox.Show(Translations.ErrorSaving, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                }
                else
                {
                    // Cancel keeps the editor open.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Handles the click of the link editor button.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>

        private void LinkEditorButton_Click(object sender, EventArgs e)
        {
            ShapeNode sn = null;
            // The link editor opens only when exactly one ShapeNode is selected. Links in the
            // selection are ignored, and a second shape returns at once.
            foreach (DiagramItem di in Model.Diagram.Selection.Items)
            {
                if (di is ShapeNode)
                {
                    if (sn == null)
                    {
                        sn = di as ShapeNode;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            if (sn != null)
            {
                // Every ShapeNode's Tag must hold a ProcessItem. Any other object makes the cast
                // throw.
                ProcessMapEditor.Data.V3.ProcessItem item = (ProcessMapEditor.Data.V3.ProcessItem)sn.Tag;
                ProcessMapLinkEditor linkEditor = new ProcessMapLinkEditor(Controller);
                linkEditor.Links = item.Links;
                if (linkEditor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (item.Links != linkEditor.Links)
                    {
                        // LastCommand is what FormClosing passes to CheckIfModified, so setting it
                        // here makes a link change count for the save prompt on close. It is set
                        // only when the returned Links differ from the current ones.
                        Controller.LastCommand = new MindFusion.Diagramming.Commands.ChangeItemCmd(sn, "links changed");
                        item.Links = linkEditor.Links;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the changing of the preserving aspect ratio nudgebox.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void AspectRatio_CheckedChanged(object sender, EventArgs e)
        {
            Controller.SetKeepAspectRatioToSelected(numericUserControl1.checkBoxX1.Checked);
        }

        /// <summary>
        /// Handles the clicking of the file button in the top left corner of the ribbon bar.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void office2007StartButton1_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the Font ToolBar
        /// </summary>
        private void UpdateFontToolBars()
        {
            // Font_Changed is detached while the combos are set from code, so selecting an item
            // here is not applied back to the diagram as a user font change. Removing a handler
            // that is not attached does nothing, so repeated calls never double-subscribe. If
            // anything in between throws, the handlers stay detached.
            comboBoxItem3.SelectedIndexChanged -= Font_Changed;
            comboBoxItem4.SelectedIndexChanged -= Font_Changed;

            if ((Editing) || (diagramView1.Diagram.Selection.Items.Count > 0))
            {
                ribbonBar5.Enabled = true;
                ribbonBar13.Enabled = true;
            }
            else
            {
                ribbonBar5.Enabled = false;
                ribbonBar13.Enabled = false;
            }

            if (Editing == true)
            {
                this.UpdateFontToolbarsFromEditor(false);
            }
            else if (diagramView1.Diagram.Selection.Items.Count > 0)
            {

                this.UpdateFontToolbarsFromSelectedItems();
            }
            else
            {
                this.buttonItem31.Checked = false;
                this.buttonItem32.Checked = false;
                this.buttonItem33.Checked = false;
                this.buttonItem10.Checked = false;
                this.buttonItem11.Checked = false;
                this.buttonItem60.Checked = false;
                this.SetDefaultFont();
                this.SetDefaultFontSize();
            }

            // Both combos must be re-attached here, or later user choices in them are ignored.
            comboBoxItem3.SelectedIndexChanged += Font_Changed;
            comboBoxItem4.SelectedIndexChanged += Font_Changed;
        }

        /// <summary>
        /// Sets the font of the application.
        /// </summary>
        private void SetDefaultFont()
        {

            foreach (DevComponents.Editors.ComboItem item in comboBoxItem3.Items)
            {
                if (item.Text == Model.Diagram.Font.Name)
                {
                    if (comboBoxItem3.SelectedItem != item)
                    {
                        comboBoxItem3.SelectedItem = item;
                    }
                    break;
                }
            }
            // The first font is chosen only when no item is selected at all. An earlier selection
            // that matches nothing stays as it is.
            if (comboBoxItem3.SelectedItem == null && comboBoxItem3.Items.Count > 0)
            {
                comboBoxItem3.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets the fontsize of the application.
        /// </summary>
        private void SetDefaultFontSize()
        {
            foreach (DevComponents.Editors.ComboItem item in comboBoxItem4.Items)
            {
                // Each item's text must parse as an integer, or int.Parse throws. The diagram font
                // size is truncated before comparing, so 10.5 matches the item "10". There is no
                // break, so the last matching item wins.
                if (int.Parse(item.Text) == (int)Model.Diagram.Font.Size)
                {
                    if (comboBoxItem4.SelectedItem != item)
                    {
                        comboBoxItem4.SelectedItem = item;
                    }
                }
            }
            if (comboBoxItem4.SelectedItem == null)
            {
                // This fallback needs at least seven items in comboBoxItem4.
                comboBoxItem4.SelectedIndex = 6;
            }
        }

        /// <summary>
        /// Updates the fonttoolbars on the ribbonbar and the minitoolbar with values from the editor.
        /// </summary>
        /// <param name="updateContextMenu">Indicates if it should update the context menu on the diagramview too..</param>
        private void UpdateFontToolbarsFromEditor(bool updateContextMenu)
        {
            if (_editor != null)
            {
                if (_editor.SelectionFont != null)
                {
                    Font selFont = _editor.SelectionFont;
                    this.buttonItem31.Checked = selFont.Bold;
                    this.buttonItem32.Checked = selFont.Italic;
                    this.buttonItem33.Checked = selFont.Underline;
                    this.buttonItem10.Checked = _editor.SelectionAlignment == HorizontalAlignment.Left;
                    this.buttonItem11.Checked = _editor.SelectionAlignment == HorizontalAlignment.Center;
                    this.buttonItem60.Checked = _editor.SelectionAlignment == HorizontalAlignment.Right;

                    // An expanded combo is left alone, so the selection in a list the user has
                    // open does not move under the cursor.
                    if (!comboBoxItem3.Expanded)
                    {
                        foreach (DevComponents.Editors.ComboItem item in comboBoxItem3.Items)
                        {
                            if (item.Text == selFont.Name)
                            {
                                if (comboBoxItem3.SelectedItem != item)
                                {
                                    comboBoxItem3.SelectedItem = item;
                                }
                            }

                        }
                    }
                    if (!comboBoxItem4.Expanded)
                    {
                        foreach (DevComponents.Editors.ComboItem item in comboBoxItem4.Items)
                        {
                            // float.ToString follows the current culture, so a size like 10.5
                            // gives "10.5" or "10,5". Whole sizes such as 12 give "12" and match
                            // integer item texts.
                            if (item.Text == selFont.Size.ToString())
                            {
                                if (comboBoxItem4.SelectedItem != item)
                                {
                                    comboBoxItem4.SelectedItem = item;
                                }
                            }
                        }
                    }
                    if (updateContextMenu)
                    {
                        this.ContextBarBoldBtn.Checked = selFont.Bold;
                        this.ContextBarItalicBtn.Checked = selFont.Italic;
                        this.ContextBarUnderlinedBtn.Checked = selFont.Underline;
                        this.ContextbarAlignLeftBtn.Checked = _editor.SelectionAlignment == HorizontalAlignment.Left;
                        this.ContextbarAlignCenterBtn.Checked = _editor.SelectionAlignment == HorizontalAlignment.Center;
                        this.ContextBarAlignRightBtn.Checked = _editor.SelectionAlignment == HorizontalAlignment.Right;
                        foreach (DevComponents.Editors.ComboItem item in ContextBarFontComboBox.Items)
                        {
                            if (item.Text == selFont.Name)
                            {
                                ContextBarFontComboBox.SelectedItem = item;
                            }
                        }
                        foreach (DevComponents.Editors.ComboItem item in ContextBarFontSizeComboBox.Items)
                        {
                            if (item.Text == selFont.Size.ToString())
                            {
                                ContextBarFontSizeComboBox.SelectedItem = item;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the fonttoolbars on the ribbonbar and the minitoolbar with values from the selected shapes.
        /// </summary>
        private void UpdateFontToolbarsFromSelectedItems()
        {
            // With more than five selected items, only the toggle buttons are cleared. The font
            // name and size combos keep their previous selection.
            if (this.diagramView1.Diagram.Selection.Items.Count > 5)
            {
                this.buttonItem31.Checked = false;
                this.buttonItem32.Checked = false;
                this.buttonItem33.Checked = false;
                this.buttonItem10.Checked = false;
                this.buttonItem11.Checked = false;
                this.buttonItem60.Checked = false;
                return; //To many items are selected. UI-updating may cause serious performance issues.
            }
            else
            {
                // These flags start true and are cleared by any item lacking the style. A button
                // ends up checked only when every selected shape and link has that style.
                bool boldChecked = true;
                bool italicChecked = true;
                bool underlinedChecked = true;
                StringAlignment? align = ((StringAlignment?)(Controller.GetSelectionProperty(true, false, "Alignment", "TextFormat")));
                string fontValue = (string)Controller.GetSelectionProperty("Name", "Font");
                float? fontSizeValue = (float?)Controller.GetSelectionProperty("Size", "Font");
                foreach (DiagramItem item in diagramView1.Diagram.Selection.Items)
                {
                    if (item is ShapeNode)
                    {
                        ShapeNode sn = item as ShapeNode;
                        // The shape text is loaded as HTML into a throwaway edit control and fully
                        // selected, so SelectionFont gives the style for the whole text.
                        InplaceEditControl ipeControl = new InplaceEditControl();
                        ipeControl.AddHTML(sn.Text);
                        ipeControl.SelectAll();
                        if (!ipeControl.SelectionFont.Bold)
                            boldChecked = false;
                        if (!ipeControl.SelectionFont.Italic)
                            italicChecked = false;
                        if (!ipeControl.SelectionFont.Underline)
                            underlinedChecked = false;
                    }
                    else if (item is DiagramLink)
                    {
                        DiagramLink dl = item as DiagramLink;
                        if (!((dl.Font.Style & FontStyle.Bold) == FontStyle.Bold))
                            boldChecked = false;
                        if (!((dl.Font.Style & FontStyle.Italic) == FontStyle.Italic))
                            italicChecked = false;
                        if (!((dl.Font.Style & FontStyle.Underline) == FontStyle.Underline))
                            underlinedChecked = false;

                        // A single link in the selection clears the alignment, leaving all three
                        // alignment buttons unchecked.
                        align = null;
                    }

                }
                this.buttonItem31.Checked = boldChecked;
                this.buttonItem32.Checked = italicChecked;
                this.buttonItem33.Checked = underlinedChecked;

                if (fontValue != null)
                {
                    foreach (DevComponents.Editors.ComboItem item in comboBoxItem3.Items)
                    {
                        if (item.Text == fontValue)
                        {
                            comboBoxItem3.SelectedItem = item;

                            break;
                        }
                    }
                }
                else
                {
                    // A null name from GetSelectionProperty shows no font in the combo, rather
                    // than keeping the previous one.
                    comboBoxItem3.SelectedItem = null;
                }

                if (fontSizeValue != null)
                {
                    foreach (DevComponents.Editors.ComboItem item in comboBoxItem4.Items)
                    {
                        if (item.Text == fontSizeValue.Value.ToString())
                        {
                            comboBoxItem4.SelectedItem = item;

                            break;
                        }
                    }

                }
                else
                {
                    comboBoxItem4.SelectedItem = null;
                }

                this.buttonItem10.Checked = false;
                this.buttonItem11.Checked = false;
                this.buttonItem60.Checked = false;

                if (align != null)
                {
                    switch (align.Value)
                    {
                        case StringAlignment.Near:
                            this.buttonItem10.Checked = true;
                            break;
                        case StringAlignment.Center:
                            this.buttonItem11.Checked = true;
                            break;
                        case StringAlignment.Far:
                            this.buttonItem60.Checked = true;
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Handles the opening of the context menu.
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void contextMenuStrip3_Opening(object sender, CancelEventArgs e)
        {
            if (Editing)
            {
                Point mousePos = Control.MousePosition;
                Size panelSize = Panel_QuickFormatBar.Size;

                // Passing true also syncs the quick format bar's buttons and combos with the
                // editor before the bar is shown.
                this.UpdateFontToolbarsFromEditor(true);

                Panel_QuickFormatBar.BringToFront();
                Point p = PointToClient(mousePos);
                // The bar is placed its own height plus 10 pixels above the cursor, in form client
                // coordinates. With the cursor at (300, 400) and a 40-pixel-high panel, its top
                // left is (300, 350).
                p.Y -= panelSize.Height + 10;
                Panel_QuickFormatBar.Location = p;
                Panel_QuickFormatBar.Visible = true;
            }
        }

        /// <summary>
        /// Updates the visible font status in the ribbonbar and the contextbar..
        /// </summary>
        /// <param name="sender">The object triggering this event.</param>
        /// <param name="e">The Event Arguments.</param>
        private void TimerUpdateSelectionFont(object sender, EventArgs e)
        {
            if (Editing)
            {
                // Editing is taken to mean _editor is set. Only the ribbon toggles are refreshed
                // here, not the font combos or the quick format bar.
                Font selFont = _editor.SelectionFont;
                if (selFont != null)
                {
                    this.buttonItem31.Checked = selFont.Bold;
                    this.buttonItem32.Checked = selFont.Italic;
                    this.buttonItem33.Checked = selFont.Underline;
                    this.buttonItem10.Checked = _editor.SelectionAlignment == HorizontalAlignment.Left;
                    this.buttonItem11.Checked = _editor.SelectionAlignment == HorizontalAlignment.Center;
                    this.buttonItem60.Checked = _editor.SelectionAlignment == HorizontalAlignment.Right;
                }
            }
        }

        /// <summary>
        /// renders the red dashed line on the diagram view.
        /// </summary>
        /// <param name="e">The Event Arguments.</param>
        /// <param name="sender">The object triggering this event.</param>
        private void Diagram_DrawBackground(object sender, DiagramEventArgs e)
        {

            Pen penRed = new Pen(Color.Red);
            penRed.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            penRed.DashOffset = 100.0F;
            float sizeWidth = diagramView1.Size.Width;
            // TryParse sets sizeWidth to 0 when parsing fails, which overwrites the value assigned
            // above. That is why the view width is assigned again here.
            if (!float.TryParse(ClientApplication.VerticalLine, out sizeWidth))
                sizeWidth = diagramView1.Size.Width;
            float sizeHeight;
            if (!float.TryParse(ClientApplication.HorizontalLine, out sizeHeight))
                sizeHeight = diagramView1.Size.Height;
            // Nothing is drawn when both values are zero or negative. A zero on one side takes
            // that side from the view. For example, VerticalLine "800" with HorizontalLine "0"
            // draws an 800-wide rectangle as tall as the view. The parse uses the current culture.
            if (sizeHeight > 0 || sizeWidth > 0)
            {
                if (sizeHeight == 0)
                    sizeHeight = diagramView1.Size.Height;
                if (sizeWidth == 0)
                    sizeWidth = diagramView1.Size.Width;
                PointF p1 = new PointF(0, 0);
                PointF p2 = new PointF(sizeWidth, sizeHeight);

                // The rectangle always starts at the diagram origin (0, 0).
                e.Graphics.DrawRectangle(penRed, p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
            }
        }

        /// <summary>
        /// Cleaning up any resources being used.
        /// </summary>
        /// <param name="disposing">Indicating wheter the view is disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose. The base form is always
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
