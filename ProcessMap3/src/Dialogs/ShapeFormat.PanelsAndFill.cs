/*
 * Part of the shape-format dialog that reads the formatting shared by the current diagram
 * selection (or the diagram background) into the dialog's controls, and writes the user's choices
 * back through _controller. Each Show…Panel method displays one tab and loads that tab's values;
 * the checkbox, color-picker, slider and texture handlers then apply changes to the selection or
 * background and set _formatAltered. The _isBackgroundFill flag decides throughout whether fill
 * and image changes go to the diagram background or to the selected items. Which panel is visible
 * decides which picker, palette and target a color event uses, so handlers depend on a panel
 * having been shown first.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using ProcessMap3.Extensions;
using ProcessMap3.Resources;
using System.ComponentModel;
using System.Drawing;
using Beldavia.Drawing;
using Color = System.Drawing.Color;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using Brush = MindFusion.Drawing.Brush;

namespace ProcessMap3.Dialogs
{
    public partial class ShapeFormat : Form
    {
        #region Methods

        /// <summary>
        /// Fills the alignment combobox with the diffrent aligh optiions and selects the current alignment
        /// </summary>
        private void InitAlignmentDropDown()
        {
            // The items are built only on the first call; later calls just re-select. Each item is
            // named "<enum value>ComboItem" for the selection match below, and its Tag holds the
            // enum name that UpdateTexture parses back into an ImageAlign.
            if (alignImageComboBox.Items.Count < 1)
            {
                foreach (ImageAlign imageAlign in Enum.GetValues(typeof(ImageAlign)))
                {
                    // The display text comes from a resource key of the form ImageAlign_<value>.
                    string translation = Translations.ResourceManager.GetString(String.Format("ImageAlign_{0}", imageAlign));
                    var comboItem =
                        new LabelItem(imageAlign + "ComboItem", translation) { Tag = imageAlign.ToString() };

                    alignImageComboBox.Items.Add(comboItem);
                }
            }

            // Stays null when selected shapes disagree or no shape is selected; the combobox
            // selection is then left as it was.
            ImageAlign? align = null;
            if (_isBackgroundFill)
            {
                align = _controller.Model.Diagram.BackgroundImageAlign;
            }
            else
            {
                foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                {
                    if (item is ShapeNode)
                    {
                        // A second shape whose alignment differs from the first marks the
                        // selection as mixed, and the scan stops. For example, TopLeft, TopLeft,
                        // Center gives null.
                        if (align != null && align != ((ShapeNode)item).ImageAlign)
                        {
                            align = null;
                            break;
                        }
                        align = ((ShapeNode)item).ImageAlign;
                    }
                }
            }
            if (align != null)
            {
                // Finds the item built above whose Name matches the common alignment.
                for (int i = 0; i < alignImageComboBox.Items.Count; i++)
                {
                    if (((LabelItem)alignImageComboBox.Items[i]).Name == align + "ComboItem")
                    {
                        alignImageComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Get shadow properties from the selected shapes and links. whenever a diferent shadow is
        /// found is will reset and only the color will be loaded.
        /// </summary>
        private void LoadCurrentShadow()
        {
            // _isUpdating stays true while SetSolidBrushColor runs and the offset inputs are
            // written, and is set back to false at the end.
            _isUpdating = true;
            
            SetSolidBrushColor();

            // -999 is the marker for "no common value": it is the start value before any item is
            // read, and it is set again when two items disagree.
            int shadowX = -999;
            int shadowY = -999;

            foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
            {
                // The first item only records its offsets. A later item whose X (or Y) differs
                // resets that axis and ends the loop. For example, (3,4) and (3,4) load 3 and 4,
                // while (3,4) and (5,4) load nothing.
                if (shadowX != -999 && shadowX != item.ShadowOffsetX)
                {
                    shadowX = -999;
                    break;
                }
                if (shadowY != -999 && shadowY != item.ShadowOffsetY)
                {
                    shadowY = -999;
                    break;
                }
                // Offsets are truncated to int for the integer inputs.
                shadowX = (int)item.ShadowOffsetX;
                shadowY = (int)item.ShadowOffsetY;
            }

            // The inputs are written only when both axes are shared, so a mismatch on either axis
            // leaves both inputs as they were.
            if (shadowY != -999 && shadowX != -999)
            {
                offsetXIintegerInput.Value = shadowX;
                offsetYIntegerInput.Value = shadowY;
            }

            _isUpdating = false;
        }

        /// <summary>
        /// Loads text alignment of text and shows options according to the item selected
        /// </summary>
        private void InitTextFormat()
        {
            // Each group starts disabled and is enabled only if at least one item of its kind is
            // selected.
            ShapeTextGroupPanel.Enabled = false;
            LinkTextGroupPanel.Enabled = false;

            foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
            {
                if (item is ShapeNode)
                    ShapeTextGroupPanel.Enabled = true;
                if (item is DiagramLink)
                    LinkTextGroupPanel.Enabled = true;
            }
            // The ShapeNode's TextFormat.LineAlignment drives HorizontalTextBoxComboBox, and
            // TextFormat.Alignment drives VerticalTextBoxComboBox further down.
            if (ShapeTextGroupPanel.Enabled)
            {
                StringAlignment? lineAlign = null;
                foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                {
                    // This branch is taken for the first shape and for any shape that differs from
                    // the stored value. A second distinct value means the shapes are mixed, so the
                    // stored value is cleared and no combo item is selected. For example, Near,
                    // Near, Far gives null.
                    if (item is ShapeNode && (lineAlign == null || lineAlign != ((ShapeNode)item).TextFormat.LineAlignment))
                    {
                        if (lineAlign != null)
                        {
                            lineAlign = null;
                            break;
                        }
                        lineAlign = ((ShapeNode)item).TextFormat.LineAlignment;
                    }
                }
                if (lineAlign != null)
                {
                    if (lineAlign == StringAlignment.Near)
                    {
                        HorizontalTextBoxComboBox.SelectedItem = HorizontalAlignmentNearComboItem;
                    }
                    else if (lineAlign == StringAlignment.Center)
                    {
                        HorizontalTextBoxComboBox.SelectedItem = HorizontalAlignmentCenterComboItem;
                    }
                    else if (lineAlign == StringAlignment.Far)
                    {
                        HorizontalTextBoxComboBox.SelectedItem = HorizontalAlignmentFarComboItem;
                    }
                }
                // Same shared-value scan as above, applied to horizontal TextFormat.Alignment.
                StringAlignment? alignment = null;
                foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                {
                    if (item is ShapeNode && (alignment == null || alignment != ((ShapeNode)item).TextFormat.Alignment))
                    {
                        if (alignment != null)
                        {
                            alignment = null;
                            break;
                        }
                        alignment = ((ShapeNode)item).TextFormat.Alignment;
                    }
                }
                if (alignment != null)
                {
                    if (alignment == StringAlignment.Near)
                    {
                        VerticalTextBoxComboBox.SelectedItem = VerticalAlignmentNearComboItem;
                    }
                    else if (alignment == StringAlignment.Center)
                    {
                        VerticalTextBoxComboBox.SelectedItem = VerticalAlignmentCenterComboItem;
                    }
                    else if (alignment == StringAlignment.Far)
                    {
                        VerticalTextBoxComboBox.SelectedItem = VerticalAlignmentFarComboItem;
                    }
                }
            }
            if (LinkTextGroupPanel.Enabled)
            {
                // Same scan for links. The common LinkTextStyle is mapped onto one of the four
                // link-style combo items.
                LinkTextStyle? styleOption = null;
                foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                {
                    if (item is DiagramLink && (styleOption == null || styleOption != ((DiagramLink)item).TextStyle))
                    {
                        if (styleOption != null)
                        {
                            styleOption = null;
                            break;
                        }
                        styleOption = ((DiagramLink)item).TextStyle;
                    }
                }
                if (styleOption != null)
                {
                    if (styleOption == LinkTextStyle.Center)
                    {
                        linkStyleComboBox.SelectedItem = TextStyleCenterComboItem;
                    }
                    else if (styleOption == LinkTextStyle.Follow)
                    {
                        linkStyleComboBox.SelectedItem = TextStyleFollowComboItem;
                    }
                    else if (styleOption == LinkTextStyle.OverLongestSegment)
                    {
                        linkStyleComboBox.SelectedItem = TextStyleSegmentComboItem;
                    }
                    else if (styleOption == LinkTextStyle.Rotate)
                    {
                        linkStyleComboBox.SelectedItem = TextStyleRotateComboItem;
                    }
                }
            }
        }

        /// <summary>
        /// Selects first available tab.
        /// </summary>
        private void SelectFirstAvailablePanel()
        {
            // The panels are tried in a fixed order: fill, line color, line style, shadow, text.
            // If no button is enabled, no panel is shown.
            if (fillButtonItem.Enabled)
            {
                ShowFillPanel();
            }
            else if (lineColorButtonItem.Enabled)
            {
                ShowLineColorPanel();
            }
            else if (lineStyleButtonItem.Enabled)
            {
                ShowLineStylePanel();
            }
            else if (shadowButtonItem.Enabled)
            {
                ShowShadowPanel();
            }
            else if (textBoxButtonItem.Enabled)
            {
                ShowTextPanel();
            }
        }

        #region ShowPanel

        /// <summary>
        /// When openend the the fill panel will be selected
        /// 
        /// </summary>
        private void ShowFillPanel()
        {
            // No-fill is checked as a default before the panel is shown. The selection's real
            // format is then loaded only when that checkbox is enabled.
            noFillCheckBox.Checked = true;
            DisplayPanel(fillPanelEx);
            shapeSolidFillcolorPicker.Visible = true;
            // The solid-fill picker is placed at a fixed pixel position inside its host.
            shapeSolidFillcolorPicker.Top = 17;
            shapeSolidFillcolorPicker.Left = 69;
            if (noFillCheckBox.Enabled)
                                        LoadCurrentFormat();
        }

        /// <summary>
        /// When openend the line Color panel will be selected
        /// </summary>
        private void ShowLineColorPanel()
        {
            // Line-color tab: same pattern as ShowFillPanel, except the current line format is
            // always loaded.
            lineNoFillCheckBox.Checked = true;
            DisplayPanel(lineColorPanelEx);
            lineSolidFillcolorPicker.Visible = true;
            lineSolidFillcolorPicker.Top = 17;
            lineSolidFillcolorPicker.Left = 69;                        
            LoadCurrentLineFormat();
        }

        /// <summary>
        /// When openend the line Style panel will be selected
        /// </summary>
        private void ShowLineStylePanel()
        {
            DisplayPanel(lineStylePanelEx);
            LoadCurrentLineStyle();
        }

        /// <summary>
        /// when openend the shadow panel will be selected
        /// </summary>
        private void ShowShadowPanel()
        {
            DisplayPanel(shadowPanelEx);
            // The shared SolidFillPanel is moved to the shadow tab's position and made visible.
            // When that changes its visibility, SolidFillPanel_VisibleChanged runs and loads the
            // shadow through LoadCurrentShadow.
            var loc = new Point(135, 60);
            SolidFillPanel.Location = loc;
            SolidFillPanel.Visible = true;
            SolidFillPanel.BringToFront();
            shadowSolidFillcolorPicker.Visible = true;
            shadowSolidFillcolorPicker.Top = 17;
            shadowSolidFillcolorPicker.Left = 69;
        }

        /// <summary>
        /// When openend the text panel will be selected
        /// </summary>
        private void ShowTextPanel()
        {
            DisplayPanel(textBoxPanelEx);
            InitTextFormat();
        }

        #endregion

        #region Shape Format Form Events

        private void ShapeFormat_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // The user guide page is opened instead, and Cancel suppresses the standard WinForms
            // help-button handling.
            this.ShowUserGuideHelp("formatShapeDialog.html");
            e.Cancel = true;
        }

        private void lineColorButtonItem_Click(object sender, EventArgs e)
        {
            ShowLineColorPanel();
        }
        
        /// <summary>
        /// Close the window when the close button is clicked
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
			Close();
        }
        
        /// <summary>
        /// The color of label is changed back to the form colors
        /// </summary>
        private static void LabelItemLeave(object sender, EventArgs e)
        {
            // Restores the white background used when the pointer leaves a label item; senders
            // that are not LabelItem are ignored.
            if (sender is LabelItem)
            {
                ((LabelItem)sender).BackColor = Color.White;
            }
        }

        /// <summary>
        /// The color label is changed to highlight the label over while selecting the options
        /// </summary>
        private static void LabelItemEnter(object sender, System.EventArgs e)
        {
            // Highlights a label item in orange while it is hovered; senders that are not
            // LabelItem are ignored.
            if (sender is LabelItem)
            {
                ((LabelItem)sender).BackColor = Color.Orange;
            }
        }

        #endregion

        #region Fill Panel Events

        private void fillButtonItem_Click(object sender, EventArgs e)
        {
            ShowFillPanel();
        }

        /// <summary>
        /// Fill select Happend on line panel.
        /// </summary>
        private void LineFillSelect(object sender, EventArgs e)
        {
            // Panel visibility is updated first, so the sub-panel matching the checked option is
            // showing before anything is applied.
            ShowLineFillPanels();
            if (lineNoFillCheckBox.Checked)
            {
                // No fill on a line means a transparent pen on the selection. The line format is
                // then reloaded to reflect what was applied.
                _controller.SetPenColorToSelected(Color.Transparent);
                _formatAltered = true;
                LoadCurrentLineFormat();
            }
            else if (lineSolidFillCheckBox.Checked)
            {
                // Solid fill starts with the first configured line color. If no line colors are
                // configured, it uses black.
                Color color = Color.Black; 
                if (_controller.Model.Configuration.LineColors != null && _controller.Model.Configuration.LineColors.Length > 0)
                {
                    color = ImageUtil.ParseColor(_controller.Model.Configuration.LineColors[0]);
                }

                _controller.SetPenColorToSelected(color);
                _formatAltered = true;
                LoadCurrentLineFormat();
            }
        }

        /// <summary>
        /// Show which option is activated in the line panel
        /// </summary>
        private void ShowLineFillPanels()
        {
            // Both sub-panels share one location, and each is visible only when its checkbox is
            // checked. GradientFillPanel is brought to front last, so it is on top if both are
            // visible.
            var loc = new Point(135, 135);
            SolidFillPanel.Visible = lineSolidFillCheckBox.Checked;
            SolidFillPanel.Location = loc;
            SolidFillPanel.BringToFront();
            GradientFillPanel.Visible = lineGradientFillCheckBox.Checked;
            GradientFillPanel.Location = loc;
            GradientFillPanel.BringToFront();
        }

        /// <summary>
        /// When user selects the diffrent fill options the options are loaded
        /// </summary>
        private void FillSelect(object sender, EventArgs e)
        {
            // Only the no-fill and solid options apply a format here; gradient and texture only
            // switch which sub-panel is shown.
            if (noFillCheckBox.Checked)
            {
                if (_isBackgroundFill)
                {
                    _controller.SetBrushToBackground(new SolidBrush(Color.Transparent));
                }
                else
                {
                    // For selected items, both the brush and any image are cleared, so no-fill or
                    // solid leaves no texture behind.
                    _controller.SetBrushColorToSelected(Color.Transparent);
                    _controller.SetImageToSelected((Image) null, null);
                }
                _formatAltered = true;
                LoadCurrentFormat();
            }
            else if (solidFillCheckBox.Checked)
            {
                if (_isBackgroundFill)
                {
                    // Solid fill always starts from opaque white; the user then picks a color
                    // through the solid-fill picker.
                    _controller.SetBrushToBackground(new SolidBrush(Color.White));
                }
                else
                {
                    _controller.SetBrushColorToSelected(Color.White);
                    _controller.SetImageToSelected((Image) null, null);
                }
                _formatAltered = true;
                LoadCurrentFormat();
            }
            ShowFillPanels();
        }

        /// <summary>
        /// Show which option is activated in the fill panel
        /// </summary>
        private void ShowFillPanels()
        {
            // The three fill sub-panels share one location, and each is visible only when its
            // checkbox is checked. pictureFillPanel is brought to front last, so it is on top of
            // the others.
            var loc = new Point(135, 150);

            SolidFillPanel.Visible = solidFillCheckBox.Checked;
            SolidFillPanel.Location = loc;
            SolidFillPanel.BringToFront();
            GradientFillPanel.Visible = gradientFillCheckBox.Checked;
            GradientFillPanel.Location = loc;
            GradientFillPanel.BringToFront();
            pictureFillPanel.Visible = texttureFillCheckBox.Checked;
            pictureFillPanel.Location = loc;
            pictureFillPanel.BringToFront();
        }

        #endregion

        #region Color Picker Popup

        /// <summary>
        /// Replaces the picker's contents with the configured palette for the current context. The
        /// background palette takes precedence, then shape colors when the fill tab is visible,
        /// then line colors when the line tab is visible. The shadow tab gets no palette.
        /// </summary>
        private void ColorPickerPopupOpen(object sender, EventArgs e)
        {
            string[] choices = null;
            var clrPicker = (ColorPickerDropDown) sender;
            if (_isBackgroundFill)
            {
                choices = _controller.Model.Configuration.BackgroundColors;
            }
            else if (fillPanelEx.Visible)
            {
                choices = _controller.Model.Configuration.ShapeColors;
            }
            else if (lineColorPanelEx.Visible)
            {
                choices = _controller.Model.Configuration.LineColors;
            }
            // With no configured palette, the picker keeps its built-in items. Only the "more
            // colors" button is hooked, and MoreColorsClick removes that handler again when it
            // runs.
            if (choices == null || choices.Length < 1)
            {
                // registered the system more colors button
                if (clrPicker.SubItems.Contains("sys_CPMoreColors"))
                {
                    clrPicker.SubItems["sys_CPMoreColors"].Click += MoreColorsClick;
                }
                _controller.TranslateColorPicker(clrPicker);
                return;
            }
            clrPicker.SubItems.Clear();

            var group = new ItemContainer();

            // offset starts at 1 and drops by one for each transparent entry skipped, so i +
            // offset always equals the number of opaque colors added so far.
            bool transparentColor = false;
            int offset = 1;

            for (int i = 0; i < choices.Length; i++)
            {
                var colr = ImageUtil.ParseColor(choices[i]);
                // Any entry with zero alpha is left out of the grid. It is offered once, as a
                // separate Transparent button added at the end.
                if (colr == Color.Transparent || colr.A == 0)
                {
                    transparentColor = true;
                    offset--;
                    continue;
                }

                // create a color item
                var clrCpItem = new ColorItem(choices[i], choices[i], colr);
                clrCpItem.Click += CustomColorPicker_Click;

                group.SubItems.Add(clrCpItem);

                // A row container is closed after every tenth opaque color. For example, with a
                // transparent entry at index 0, offset becomes 0, and the first row closes at i =
                // 10 after ten opaque colors.
                if ((i + offset)%10 == 0)
                {
                    clrPicker.SubItems.Add(group);
                    group = new ItemContainer();
                }
            }
            // add the group at the bottom if only several item available
            clrPicker.SubItems.Add(group);

            if (transparentColor)
            {
                // This is a ButtonItem, not a ColorItem, so CustomColorPicker_Click keeps its
                // Color.Transparent default for it.
                var transparentColorButton = new ButtonItem("transparentColorButton", Translations.Transparant);
                transparentColorButton.Click += CustomColorPicker_Click;
                clrPicker.SubItems.Add(transparentColorButton);
            }
            _controller.TranslateColorPicker(clrPicker);
        }

        /// <summary>
        /// Load if the more colors button click
        /// </summary>
        private void MoreColorsClick(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, then applies whatever color the picker holds
            // through SolidColorPickerPopupClose.
            var modelButton = (ButtonItem) sender;
            modelButton.Click -= MoreColorsClick;

            // close the popup
            SolidColorPickerPopupClose(null, null);
        }

        /// <summary>
        /// when user selects a custom color
        /// </summary>
        private void CustomColorPicker_Click(object sender, EventArgs e)
        {
            // Falls back to Transparent for senders that are not ColorItem, which is how the
            // Transparent button is handled.
            Color color = Color.Transparent;
            if (sender is ColorItem)
            {
                color = ((ColorItem) sender).Color;
            }
            // While the gradient sub-panel is showing, the color only goes into the gradient
            // picker and nothing is applied here. In the fill and line contexts, the color is
            // applied right away. Only the gradient, fill and line contexts are handled by this
            // method.
            if (GradientFillPanel.Visible)
            {
                gradientColorPicker.SelectedColor = color;
            }
            else if (fillPanelEx.Visible)
            {
                shapeSolidFillcolorPicker.SelectedColor = color;
                SolidColorPickerPopupClose(null, null);
            }
            else if (lineColorPanelEx.Visible)
            {
                lineSolidFillcolorPicker.SelectedColor = color;
                SolidColorPickerPopupClose(null, null);
            }
        }

        /// <summary>
        /// When user closes the popup the color selected is applied to the border and brush
        /// of selected item
        /// </summary>
        private void SolidColorPickerPopupClose(object sender, EventArgs e)
        {
            // Whichever panel is visible decides the source picker. An empty SelectedColor, or no
            // matching panel, returns without changing anything.
            Color colr;
            if (fillPanelEx.Visible)
            {
                if (shapeSolidFillcolorPicker.SelectedColor.IsEmpty)
                {
                    return;
                }
                // Transparancy replaces the picked color's alpha and must be 0 to 255, as
                // Color.FromArgb requires. For example, 128 with red gives ARGB (128, 255, 0, 0).
                colr = Color.FromArgb(Transparancy, shapeSolidFillcolorPicker.SelectedColor);
            }
            else if (lineColorPanelEx.Visible)
            {
                if (lineSolidFillcolorPicker.SelectedColor.IsEmpty)
                {
                    return;
                }
                colr = Color.FromArgb(Transparancy, lineSolidFillcolorPicker.SelectedColor);
            }
            else if (shadowPanelEx.Visible)
            {
                if (shadowSolidFillcolorPicker.SelectedColor.IsEmpty)
                {
                    return;
                }
                colr = Color.FromArgb(Transparancy, shadowSolidFillcolorPicker.SelectedColor);
            }
            else
            {
                return;
            }

            // The same colr goes to the background brush, the selection's brush, or the
            // selection's pen. For the shadow, updateShadow is called instead, and colr is not
            // used directly.
            if (fillPanelEx.Visible)
            {
                if (_isBackgroundFill)
                {
                    _controller.SetBrushToBackground(new SolidBrush(colr));
                }
                else
                {
                    _controller.SetBrushColorToSelected(colr);
                }
            }
            else if (lineColorPanelEx.Visible)
            {
                _controller.SetPenColorToSelected(colr);
            }
            else if (shadowPanelEx.Visible)
            {
                updateShadow(null, null);
            }
            _formatAltered = true;
        }

        /// <summary>
        /// When the soild fill checkbox is set to visisble the right panel is set to visisble
        /// as well
        /// </summary>
        private void SolidFillPanel_VisibleChanged(object sender, EventArgs e)
        {
            // Runs only when the shared panel becomes visible. It reloads the solid color for the
            // fill and line tabs, or the shadow offsets and color for the shadow tab.
            if (SolidFillPanel.Visible)
            {
                if (fillPanelEx.Visible)
                {
                    SetSolidBrushColor();
                }
                else if (lineColorPanelEx.Visible)
                {
                    SetSolidBrushColor();
                }
                else if (shadowPanelEx.Visible)
                {
                    LoadCurrentShadow();
                }
            }
        }

        /// <summary>
        /// The transperancy value has changed either from the slider or from the input change
        /// </summary>
        private void transparencyValueChanged(object sender, EventArgs e)
        {
            // The slider and the integer input are kept equal by copying from whichever control
            // raised the event. The color is then reapplied, so the new alpha takes effect at
            // once.
            if (sender is Slider)
            {
                transparencyIntegerInput.Value = transparencySlider.Value;
            }
            else
            {
                transparencySlider.Value = transparencyIntegerInput.Value;
            }
            SolidColorPickerPopupClose(null, null);
        }

        /// <summary>
        /// Reapplies the background image, or applies a copy of the background brush to the selection when there is no image
        /// </summary>
        private void updateSlideFill(object sender, EventArgs e)
        {
            // An existing background image is reapplied as a new Bitmap copy with the same
            // alignment.
            if (_controller.Model.Diagram.BackgroundImage != null) 
            {
                _controller.SetBackgroundImage(new Bitmap(_controller.Model.Diagram.BackgroundImage), _controller.Model.Diagram.BackgroundImageAlign);
            }
            else
            {
                // With no background image, the background image is cleared. The selected items
                // then get a clone of the diagram's back brush, so they hold their own copy rather
                // than the diagram's instance.
                _controller.SetBackgroundImage(null, null);
                _controller.SetBrushToSelected((Brush) ((GraphicObject) _controller.Model.Diagram.BackBrush).Clone());
            }
            _formatAltered = true;
        }

        /// <summary>
        /// update the texture fil when a texture property is changed
        /// </summary>
        private void UpdateTexture(object sender, EventArgs e)
        {
            Image image = null;
            // With no file chosen, the current image is reused, so changing only the alignment
            // keeps the picture.
            if (string.IsNullOrEmpty(fileDialog.FileName))
            {
                // have to load the background/image to update the align
                if (_isBackgroundFill)
                {
                    image = _controller.Model.Diagram.BackgroundImage;
                }
                else
                {
                    bool shapeFound = false;
                    foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                    {
                        if (item is ShapeNode)
                        {
                            // Shapes are compared by image reference. If any selected shape holds
                            // a different Image object, image becomes null, so the selection's
                            // images are cleared.
                            if (shapeFound && image != ((ShapeNode)item).Image)
                            {
                                image = null;
                                break;
                            }
                            image = ((ShapeNode)item).Image;
                            shapeFound = true;
                        }
                    }
                }
            }
            else
            {
                // Once a file has been chosen, FileName stays set, so later alignment changes
                // reload the image from that file.
                try
                {
                    image = new Bitmap(fileDialog.FileName);
                }
                catch
                {
                    MessageBox.Show(Translations.NotValidImage);
                    image = null;
                }
            }
            ImageAlign? align = null;
            // An unselected combo, or an item with empty text, leaves the alignment null.
            // Otherwise the item's Tag, written by InitAlignmentDropDown, is parsed back into an
            // ImageAlign.
            if (alignImageComboBox.SelectedIndex != -1 && ((LabelItem)alignImageComboBox.SelectedItem).Text != "")
            {
                align = (ImageAlign)Enum.Parse(typeof(ImageAlign), (string) ((LabelItem) alignImageComboBox.SelectedItem).Tag);
            }
            if (_isBackgroundFill)
            {
                _controller.SetBackgroundImage(image, align);
            }
            else
            {
                _controller.SetImageToSelected(image, align);
            }
            _formatAltered = true;
        }

        /// <summary>
        /// Open up the file dialog when called
        /// </summary>
        private void fileButton_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked here; the chosen path is read later from
            // fileDialog.FileName by UpdateTexture.
            fileDialog.ShowDialog();
        }
        #endregion
        #endregion
    }
}
