/*
 * Lets the user edit gradient fills, shadows and line styles for the diagram background or the
 * selected items, and applies each edit at once through the controller. A gradient is held in
 * _gradientList as a list of color and position stops, and stepsComboBoxEx mirrors that list with
 * one item per stop at the same index. LoadGradientBrush fills the stop list from an existing
 * brush, the editing handlers change stops, and updateGradient turns the stops into a brush and
 * sends it to the background, the pen or the fill. The _isUpdating flag is raised while controls
 * are filled from data, so their change handlers do not apply brushes back; _formatAltered records
 * that a change was applied. Each dropdown entry is a LabelItem whose Name holds an index, angle,
 * dash style or arrow shape, and the click handlers parse that Name back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using MindFusion.Common;
using MindFusion.Drawing;
using MindFusion.Diagramming;
using MindFusionElementTemplate = MindFusion.Diagramming.ElementTemplate;

using Brush = MindFusion.Drawing.Brush;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using LinearGradientBrush = MindFusion.Drawing.LinearGradientBrush;
using PathGradientBrush = MindFusion.Drawing.PathGradientBrush;

using ProcessMapEditor.Data.Util;
using ProcessMap3.Extensions;
using ProcessMap3.Resources;

using ProcessMap.Client;

namespace ProcessMap3.Dialogs
{
    public partial class ShapeFormat : Form
    {
        /// <summary>
        /// Fills the gradient editor from the brush now in use, but only while the gradient panel
        /// is shown. The stop list is rebuilt only when that brush is a gradient. Otherwise the
        /// controls stay at the reset values set below, and _gradientList keeps whatever it held
        /// before.
        /// </summary>
        private void LoadGradientBrush(object sender, EventArgs e)
        {
            if (!GradientFillPanel.Visible)
                return;

            // While this flag is set, updateGradient and the preset handler return at once, so
            // resetting the controls here does not apply a brush.
            _isUpdating = true;

            gradientColorPicker.SelectedColor = Color.Empty;
            // Each button gets its own clone of the picker image, so the buttons and the picker do
            // not share one Image instance.
            gradientPresetColorPickerButton.Image = (Image)gradientColorPicker.Image.Clone();
            gradientDirectionPickerButton.Image = (Image)gradientColorPicker.Image.Clone();
            gradientAngelIntegerInput.Value = 0;
            gradientTransparencySlider.Value = 0;
            gradientTransparencyintegerInput.Value = 0;
            gradientPositionSliderintegerInput.Value = 0;
            gradientPositionSlider.Value = 0;

            // Stays null for an empty selection or when selected items differ, and a null brush
            // leaves the editor blank.
            Brush brush = null;

            if (fillPanelEx.Visible)
            {
                if (_isBackgroundFill)
                {
                    brush = _controller.Model.Diagram.BackBrush;
                }
                else
                {
                    foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                    {
                        // The scan stops at the first item whose brush differs from the previous
                        // one and resets the brush to null, so a mixed selection is not loaded.
                        if (brush != null && brush != item.Brush)
                        {
                            brush = null;
                            break;
                        }
                        brush = item.Brush;
                    }
                }
            }
            else
                if (lineColorPanelEx.Visible)
                {
                    // With the line color panel shown, the pen brushes of the selected items are
                    // compared in the same way.
                    foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                    {
                        if (brush != null && brush != item.Pen.Brush)
                        {
                            brush = null;
                            break;
                        }
                        brush = item.Pen.Brush;
                    }
                }

            if (brush != null)
            {
                // Solid and other brush types are not loaded into the stop list; only the two
                // gradient kinds are.
                if (brush is PathGradientBrush || brush is LinearGradientBrush)
                {
                    _gradientList.Clear();
                    gradientPresetColorPickerButton.SetColorImage(IconUtil.GetGradientBrushImage(brush));

                    if (brush is PathGradientBrush)
                    {
                        gradientTypeComboBox.SelectedItem = pathComboItem;

                        // Each interpolation color becomes one stop with its own position. For
                        // example, a blend of three colors at 0, 0.5 and 1 gives three stops.
                        for (int i = 0; i < ((PathGradientBrush)brush).InterpolationColors.Positions.Length; i++)
                        {
                            _gradientList.Add(new GradientColorObject());
                            _gradientList[i].Color = ((PathGradientBrush)brush).InterpolationColors.Colors[i];
                            _gradientList[i].Position = ((PathGradientBrush)brush).InterpolationColors.Positions[i];
                        }
                    }
                    else
                        if (brush is LinearGradientBrush)
                        {
                            gradientTypeComboBox.SelectedItem = linearComboItem;
                            // The angle is truncated to an int for the integer input, so 22.7
                            // shows as 22.
                            gradientAngelIntegerInput.Value = (int)((LinearGradientBrush)brush).Angle;

                            for (int i = 0; i < ((LinearGradientBrush)brush).InterpolationColors.Positions.Length; i++)
                            {
                                _gradientList.Add(new GradientColorObject());
                                _gradientList[i].Color = ((LinearGradientBrush)brush).InterpolationColors.Colors[i];
                                _gradientList[i].Position = ((LinearGradientBrush)brush).InterpolationColors.Positions[i];
                            }
                        }

                    // One combo item is added per stop, so combo index i always refers to
                    // _gradientList[i], which the step handlers rely on.
                    stepsComboBoxEx.Items.Clear();
                    for (int i = 0; i < _gradientList.Count; i++)
                    {
                        stepsComboBoxEx.Items.Add(new ComboBoxItem("Step" + (i + 1) + "ComboBox", Translations.Step + " " + (i + 1)));
                    }

                    // Selects the first stop so the transparency, position and color editors have
                    // a current stop to work on.
                    stepsComboBoxEx.SelectedIndex = 0;
                }
            }

            // Lowers the flag so that later edits made by the user are applied again.
            _isUpdating = false;
        }
        /// <summary>
        /// Builds eight direction entries, 0° to 315° in steps of 45. Each shows a black-to-white
        /// linear preview at that angle, and its Name (for example "direction90Label") holds the
        /// angle that GradientDirectionDropdownSelect reads back.
        /// </summary>
        private void InitGradientDirectionDropdown(object sender, EventArgs e)
        {
            gradientDirectionPickerButton.SubItems.Clear();
            for (int i = 0; i < 360; i += 45)
            {
                DevComponents.DotNetBar.LabelItem item = new DevComponents.DotNetBar.LabelItem("direction" + i + "Label", i + "°");

                LinearGradientBrush temp = new LinearGradientBrush(Color.Black, Color.White, i);
                item.Image = IconUtil.GetGradientBrushImage(temp);

                gradientDirectionPickerButton.SubItems.Add(item);
                item.MouseEnter += new EventHandler(LabelItemEnter);
                item.MouseLeave += new EventHandler(LabelItemLeave);
                item.Click += new EventHandler(GradientDirectionDropdownSelect);
            }
        }
        /// <summary>
        /// Builds one entry per preset in PresetColorList, with a linear preview of its stops. The
        /// Name "presetColor{i}Label" holds the index i that GradientPresetChanged parses back.
        /// </summary>
        private void InitGradientPresetDropdown(object sender, EventArgs e)
        {
            gradientPresetColorPickerButton.SubItems.Clear();
            for (int i = 0; i < PresetColorList.Count; i++)
            {
                ColorBlend color = new ColorBlend();
                color.Colors = new Color[PresetColorList[i].Count];
                color.Positions = new float[PresetColorList[i].Count];

                for (int j = 0; j < PresetColorList[i].Count; j++)
                {
                    color.Colors[j] = PresetColorList[i][j].Color;
                    color.Positions[j] = PresetColorList[i][j].Position;
                }

                // The two end colors are left empty; the preset's blend is assigned on the next
                // line and sets the colors of the preview image.
                LinearGradientBrush temp = new LinearGradientBrush(Color.Empty, Color.Empty);
                temp.InterpolationColors = color;

                DevComponents.DotNetBar.LabelItem item = new DevComponents.DotNetBar.LabelItem("presetColor" + i + "Label");
                item.Image = IconUtil.GetGradientBrushImage(temp);

                gradientPresetColorPickerButton.SubItems.Add(item);
                item.Click += new EventHandler(GradientPresetChanged);
            }
        }
        /// <summary>
        /// Makes the chosen preset the current set of stops, rebuilds the step list for it and
        /// applies it.
        /// </summary>
        private void GradientPresetChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;

            Image image = ((DevComponents.DotNetBar.LabelItem)sender).Image;
            gradientPresetColorPickerButton.SetColorImage(image);
            // Strips the prefix and suffix from the Name to get the preset index, so
            // "presetColor3Label" gives 3.
            int colorIndex = int.Parse(((DevComponents.DotNetBar.LabelItem)sender).Name.Replace("presetColor", "").Replace("Label", ""));

            // The preset's stops become the current stop list, and the steps combo below is
            // rebuilt to match its count.
            _gradientList = PresetColorList[colorIndex];

            stepsComboBoxEx.Items.Clear();
            for (int i = 0; i < _gradientList.Count; i++)
            {
                stepsComboBoxEx.Items.Add(new ComboBoxItem("step" + (i + 1) + "ComboBox", "Step " + (i + 1)));
            }
            stepsComboBoxEx.SelectedIndex = 0;

            // Passing a null sender skips the angle check and the single-stop editing branch, so
            // the stops are applied exactly as the preset holds them.
            updateGradient(null, null);
        }
        /// <summary>
        /// Sets the angle input from the chosen direction entry; no brush is built in this method.
        /// </summary>
        private void GradientDirectionDropdownSelect(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;

            gradientDirectionPickerButton.SetColorImage(((DevComponents.DotNetBar.LabelItem)sender).Image);

            // Reads the angle from the item Name, so "direction135Label" gives 135.
            int direction = int.Parse(((DevComponents.DotNetBar.LabelItem)sender).Name.Replace("direction", "").Replace("Label", ""));
            gradientAngelIntegerInput.Value = direction;
        }
        /// <summary>
        /// Only linear gradients have an angle, so the angle input and direction picker are turned
        /// off for path gradients. The brush is then rebuilt as the new type.
        /// </summary>
        private void gradientTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gradientTypeComboBox.SelectedItem == linearComboItem)
            {
                gradientAngelIntegerInput.Enabled = true;
                gradientDirectionPickerButton.Enabled = true;
            }
            else
                if (gradientTypeComboBox.SelectedItem == pathComboItem)
                {
                    gradientAngelIntegerInput.Enabled = false;
                    gradientDirectionPickerButton.Enabled = false;
                }

            updateGradient(sender, e);
        }
        /// <summary>
        /// Builds a brush from the current stops and applies it. The sender decides the extra work
        /// done first: a change to the angle input is range-checked, and a change to a stop editor
        /// writes into the selected stop.
        /// </summary>
        private void updateGradient(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;
            if (sender == gradientAngelIntegerInput)
            {
                // An angle outside -360..360 is cut to its last digit, and the method returns
                // without building a brush. For example, 365 becomes "365", then "5", then 5, and
                // -400 becomes 0.
                if (gradientAngelIntegerInput.Value > 360 || gradientAngelIntegerInput.Value < -360)
                {
                    string deg = gradientAngelIntegerInput.Value.ToString();
                    gradientAngelIntegerInput.Value = int.Parse(deg.Substring(deg.Length - 1));
                    return;
                }
            }
            // Edits from the position input, the transparency input or the color picker are
            // written into the selected stop; the method stops if no step is selected.
            if (sender == gradientPositionSliderintegerInput || sender == gradientTransparencyintegerInput || sender == gradientColorPicker)
            {
                int selectedIndex = stepsComboBoxEx.SelectedIndex;
                if (selectedIndex < 0)
                    return;
                // Turns a transparency percent into alpha, with truncation: 0% gives 255, 100%
                // gives 0, and 40% gives |40−100|×2.55 = 153.
                int alpha = (int)(Math.Abs(gradientTransparencyintegerInput.Value - 100) * 2.55);
                _gradientList[selectedIndex].Color = Color.FromArgb(alpha, gradientColorPicker.SelectedColor);
                // Turns a percent into a blend fraction, so 25 becomes 0.25.
                _gradientList[selectedIndex].Position = (float)((double)gradientPositionSliderintegerInput.Value / 100);
                // Keeps the sliders in step with the integer inputs that were just read.
                gradientPositionSlider.Value = gradientPositionSliderintegerInput.Value;
                gradientTransparencySlider.Value = gradientTransparencyintegerInput.Value;
            }
            Brush brush = null;

            // With no stops, nothing is applied and _formatAltered is left unchanged.
            if (_gradientList.Count < 1)
                return;

            if (_gradientList.Count == 1)
            {
                // A single stop cannot form a gradient, so it is applied as a solid brush of that
                // stop's color.
                brush = new SolidBrush(_gradientList[0].Color);
            }
            else
                if (_gradientList.Count > 1)
                {
                    // Fixes the first and last stops to 0 and 1 in the list itself, so the blend
                    // spans the whole fill. For example, stops at 0.2, 0.5 and 0.9 become 0, 0.5
                    // and 1.
                    _gradientList[0].Position = 0;
                    _gradientList[_gradientList.Count - 1].Position = 1;
                    ColorBlend color = new ColorBlend();
                    color.Colors = new Color[_gradientList.Count];
                    color.Positions = new float[_gradientList.Count];

                    for (int i = 0; i < _gradientList.Count; i++)
                    {
                        color.Colors[i] = _gradientList[i].Color;
                        color.Positions[i] = _gradientList[i].Position;
                    }

                    // The type combo chooses the brush class. If neither item is selected, the
                    // method returns without applying anything.
                    if (gradientTypeComboBox.SelectedItem == pathComboItem)
                    {
                        brush = new PathGradientBrush(Color.Empty, Color.Empty);
                        ((PathGradientBrush)brush).InterpolationColors = color;
                    }
                    else
                        if (gradientTypeComboBox.SelectedItem == linearComboItem)
                        {
                            brush = new LinearGradientBrush(Color.Empty, Color.Empty);
                            ((LinearGradientBrush)brush).Angle = gradientAngelIntegerInput.Value;
                            ((LinearGradientBrush)brush).InterpolationColors = color;
                        }
                        else
                            return;
                }

            // The background takes priority. Otherwise the line color panel being shown sends the
            // brush to the pens of selected items, and in every other case it goes to their fill.
            if (_isBackgroundFill)
            {
                _controller.SetBrushToBackground(brush);
            }
            else
                if (lineColorPanelEx.Visible)
                {
                    _controller.SetPenBrushToSelected(brush);
                }
                else
                {
                    _controller.SetBrushToSelected(brush);
                }

            _formatAltered = true;
        }
        /// <summary>
        /// Shows the selected stop in the editors, with _isUpdating set so these assignments are
        /// not written back into the stop.
        /// </summary>
        private void GradientStepIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = stepsComboBoxEx.SelectedIndex;
            if (selectedIndex < 0)
                return;
            _isUpdating = true;

            // Turns alpha back into a transparency percent: alpha 153 gives 153/2.55 = 60, and
            // |60−100| = 40.
            gradientTransparencySlider.Value = (int)Math.Abs((_gradientList[selectedIndex].Color.A / 2.55) - 100);
            // Turns a position fraction into a percent, so 0.25 becomes 25.
            gradientPositionSlider.Value = (int)(_gradientList[selectedIndex].Position * 100);
            // The picker receives the opaque RGB only; the stop's alpha is shown through the
            // transparency slider instead.
            gradientColorPicker.SelectedColor = Color.FromArgb(_gradientList[selectedIndex].Color.R, _gradientList[selectedIndex].Color.G, _gradientList[selectedIndex].Color.B);

            _isUpdating = false;
        }
        /// <summary>
        /// Appends a stop holding default values and a matching "Step n" item, where n is the new
        /// count. No brush is rebuilt until a later edit calls updateGradient.
        /// </summary>
        private void addStepButton_Click(object sender, EventArgs e)
        {
            int newStep = stepsComboBoxEx.Items.Count + 1;
            stepsComboBoxEx.Items.Add(new ComboBoxItem("step" + newStep + "ComboBox", Translations.Step + " " + newStep));
            _gradientList.Add(new GradientColorObject());
        }
        /// <summary>
        /// Removes the selected stop and its combo item at the same index, so combo indexes keep
        /// matching _gradientList.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = stepsComboBoxEx.SelectedIndex;
            if (selectedIndex < 0)
                return;

            _gradientList.RemoveAt(selectedIndex);

            stepsComboBoxEx.Items.RemoveAt(selectedIndex);
            // Relabels the items after the removed one so the numbers stay consecutive. For
            // example, removing Step 2 of 4 turns the old Steps 3 and 4 into Steps 2 and 3.
            for (int i = selectedIndex; i < stepsComboBoxEx.Items.Count; i++)
            {
                stepsComboBoxEx.Items[i] = new ComboBoxItem("step" + (i + 1) + "ComboBox", "Step " + (i + 1));
            }

            // Applies the shortened list; if only one stop remains, updateGradient makes it a
            // solid brush.
            updateGradient(null, null);
        }
        /// <summary>
        /// Copies a slider's value into its matching integer input; other senders are ignored.
        /// </summary>
        private void GradientSliderUpdate(object sender, EventArgs e)
        {
            if (sender == gradientPositionSlider)
            {
                gradientPositionSliderintegerInput.Value = gradientPositionSlider.Value;
            }
            else
                if (sender == gradientTransparencySlider)
                {
                    gradientTransparencyintegerInput.Value = gradientTransparencySlider.Value;
                }
        }
        private void shadowButtonItem_Click(object sender, EventArgs e)
        {
            ShowShadowPanel();
        }
        /// <summary>
        /// Applies the shadow color and offsets to the selection, but only while the shadow panel
        /// is shown and no load is in progress.
        /// </summary>
        private void updateShadow(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;

            Color color;

            if (shadowPanelEx.Visible)
            {
                // Alpha comes from Transparancy, and the RGB comes from the shadow color picker.
                color = Color.FromArgb(Transparancy, shadowSolidFillcolorPicker.SelectedColor);
            }
            else
                return;

            _controller.SetShadow(color, offsetXIintegerInput.Value, offsetYIntegerInput.Value);

            _formatAltered = true;
        }
        /// <summary>
        /// Rebuilds the compound entries only when the picker's item count differs from
        /// CompoundList's count, so reopening the dropdown reuses the existing items. Each Name
        /// "Compound{i}Label" holds the index into CompoundList.
        /// </summary>
        private void InitCompoundDropDown(object sender, EventArgs e)
        {
            List<float[]> list = CompoundList;
            if (compuondTypePicker.SubItems.Count == list.Count)
                return;

            compuondTypePicker.SubItems.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                DevComponents.DotNetBar.LabelItem item = new DevComponents.DotNetBar.LabelItem("Compound" + i + "Label");
                item.Image = IconUtil.GetLineStyleImage(null, list[i]);
                item.MouseEnter += new EventHandler(LabelItemEnter);
                item.MouseLeave += new EventHandler(LabelItemLeave);
                item.Click += new EventHandler(CompoundClick);

                compuondTypePicker.SubItems.Add(item);
            }
        }
        private void CompoundClick(object sender, EventArgs e)
        {
            if (sender is DevComponents.DotNetBar.LabelItem)
            {
                compuondTypePicker.SetColorImage(((DevComponents.DotNetBar.LabelItem)sender).Image);
                float? width = null;
                // The Name is lower-cased before the text is stripped, so "Compound2Label" becomes
                // "compound2label" and then 2.
                int compoundIndex = int.Parse(((DevComponents.DotNetBar.LabelItem)sender).Name.ToLower().Replace("compound", "").Replace("label", ""));
                if (lineWidthInput.ValueObject != null)
                {
                    width = (float)lineWidthInput.Value;
                }
                // Sends the chosen compound array. Width is null when the input is empty, and the
                // dash style and join are passed as null.
                _controller.SetLineStyleToSelected(width, null, CompoundList[compoundIndex], null);
                _formatAltered = true;
            }
        }
        private void lineStyleButtonItem_Click(object sender, EventArgs e)
        {
            ShowLineStylePanel();
        }
        /// <summary>
        /// Shows the selection's common line style in the controls. When the controller reports
        /// user-defined outlines in the selection, the width, dash, join and compound controls are
        /// disabled instead. Arrow shapes and sizes are loaded only when the selection holds
        /// exactly one link.
        /// </summary>
        private void LoadCurrentLineStyle()
        {
            Size imageSize = new Size(arrowHeadPicker.SelectedColorImageRectangle.Width, arrowHeadPicker.SelectedColorImageRectangle.Height);
            ProcessMapEditorController.ShapesUserDefinedOutline differentOutlines = _controller.GetUserDefinedOutlineInSelection();
            bool noOutline = differentOutlines == ProcessMapEditorController.ShapesUserDefinedOutline.None;

            if (noOutline)
            {
                // Width is cleared when two pens differ. For a shape node, an outline element with
                // its own width (anything but -1) that differs from the pen width also clears it.
                float? width = null;
                foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                {
                    if (width != null && width != item.Pen.Width)
                    {
                        width = null;
                        break;
                    }
                    else
                    {
                        width = item.Pen.Width;

                        if (item is ShapeNode)
                        {
                            ShapeNode node = (ShapeNode)item;
                            foreach (MindFusionElementTemplate element in node.Shape.Outline)
                            {
                                if (width != null && element.Width != -1 && width != element.Width)
                                {
                                    width = null;
                                    break;
                                }
                            }
                        }
                    }
                }

                // A null width, meaning mixed or empty, leaves the width input unchanged.
                if (width != null)
                {
                    lineWidthInput.Value = width.Value;
                }

                // Dash style is compared in the same way, with DashStyle.Custom on an outline
                // element treated as having no style of its own.
                DashStyle? style = null;
                foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                {
                    if (style != null && style != item.Pen.DashStyle)
                    {
                        style = null;
                        break;
                    }
                    else
                    {
                        style = item.Pen.DashStyle;

                        if (item is ShapeNode)
                        {
                            ShapeNode node = (ShapeNode)item;
                            foreach (MindFusionElementTemplate element in node.Shape.Outline)
                            {
                                if (style != null && element.DashStyle != DashStyle.Custom && style != element.DashStyle)
                                {
                                    style = null;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (style != null)
                {
                    // The preview is scaled to the size of the picker's selected image area.
                    dashTypePicker.Image = new Bitmap(IconUtil.GetLineStyleImage(style.Value, null), imageSize);
                }

                // A null result leaves the compound picker image unchanged.
                float[] compound = (float[])_controller.GetSelectionProperty("CompoundArray", "Pen");
                if (compound != null)
                {
                    compuondTypePicker.Image = new Bitmap(IconUtil.GetLineStyleImage(null, compound), imageSize);
                }

                // Maps the join value to its combo item; a null value leaves the combo unchanged.
                LineJoin? join = (LineJoin?)_controller.GetSelectionProperty("LineJoin", "Pen");
                if (join != null)
                {
                    if (join.Value == LineJoin.Round)
                    {
                        lineStyleJoinComboBox.SelectedItem = lineJoinRoundComboItem;
                    }
                    else
                        if (join.Value == LineJoin.Bevel)
                        {
                            lineStyleJoinComboBox.SelectedItem = lineBevelComboItem;
                        }
                        else
                            if (join.Value == LineJoin.Miter)
                            {
                                lineStyleJoinComboBox.SelectedItem = lineMiterComboItem;
                            }
                }
            }
            else
            {
                lineWidthInput.Enabled = false;
                dashTypePicker.Enabled = false;
                lineStyleJoinComboBox.Enabled = false;
                compuondTypePicker.Enabled = false;
            }

            // Looks for exactly one link in the selection. A second link makes the method return,
            // and if there is no link there is nothing more to load.
            DiagramLink diagramLink = null;
            foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
            {
                if (item is DiagramLink)
                {
                    if (diagramLink == null)
                    {
                        diagramLink = (DiagramLink)item;
                    }
                    else
                        return;
                }
            }

            if (diagramLink == null)
                return;
            // The size handler is detached while the inputs are filled, so loading does not apply
            // sizes back to the link. It is attached again afterwards.
            beginSizeDoubleInput.ValueChanged -= ArrowHeadSizeChange;
            endSizeDoubleInput.ValueChanged -= ArrowHeadSizeChange;
            // The begin input shows HeadShapeSize and the end input shows BaseShapeSize.
            beginSizeDoubleInput.Value = diagramLink.HeadShapeSize;
            endSizeDoubleInput.Value = diagramLink.BaseShapeSize;
            beginSizeDoubleInput.ValueChanged += ArrowHeadSizeChange;
            endSizeDoubleInput.ValueChanged += ArrowHeadSizeChange;

            arrowHeadPicker.Image = new Bitmap(IconUtil.GetArrowHeadImage(diagramLink.HeadShape), imageSize);
            arrowEndPicker.Image = new Bitmap(IconUtil.GetArrowHeadImage(diagramLink.BaseShape), imageSize);

        }
        /// <summary>
        /// Applies the width, dash style and join to the selection. The dash style is set only when
        /// the sender is a dash entry; any other sender leaves it null, and the compound array is
        /// always null.
        /// </summary>
        private void lineStyleChanged(object sender, EventArgs e)
        {
            DashStyle? style = null;
            if (sender is DevComponents.DotNetBar.LabelItem)
            {
                dashTypePicker.SetColorImage(((DevComponents.DotNetBar.LabelItem)sender).Image);
                // The entry Name is the DashStyle name set in InitDashTypeDropDown, so Enum.Parse
                // turns it back into the value.
                style = (DashStyle)Enum.Parse(typeof(DashStyle), ((DevComponents.DotNetBar.LabelItem)sender).Name);
            }

            LineJoin? join = null;
            if (lineStyleJoinComboBox.SelectedIndex >= 0)
            {
                // Relies on the order of the join combo items: index 0 is Round, 1 is Bevel and 2
                // is Miter. Any other index leaves the join null.
                switch (lineStyleJoinComboBox.SelectedIndex)
                {
                    case 0:
                        join = LineJoin.Round;
                        break;
                    case 1:
                        join = LineJoin.Bevel;
                        break;
                    case 2:
                        join = LineJoin.Miter;
                        break;
                }
            }

            float? width = null;
            if (lineWidthInput.ValueObject != null)
            {
                width = (float)lineWidthInput.Value;
            }

            _controller.SetLineStyleToSelected(width, style, null, join);
            _formatAltered = true;
        }
        /// <summary>
        /// Adds one entry for each DashStyle value except Custom. Each entry is named after its
        /// enum value so lineStyleChanged can parse it back.
        /// </summary>
        private void InitDashTypeDropDown(object sender, EventArgs e)
        {
            dashTypePicker.SubItems.Clear();
            foreach (DashStyle style in Enum.GetValues(typeof(DashStyle)))
            {
                if (style.ToString() == "Custom")
                    continue;
                DevComponents.DotNetBar.LabelItem item = new DevComponents.DotNetBar.LabelItem
                {
                    Name = style.ToString(),
                    Image = IconUtil.GetLineStyleImage(style, null)
                };
                item.Click += new EventHandler(lineStyleChanged);
                item.MouseEnter += new EventHandler(LabelItemEnter);
                item.MouseLeave += new EventHandler(LabelItemLeave);
                dashTypePicker.SubItems.Add(item);
            }
        }
        /// <summary>
        /// Skips the rebuild when both pickers already hold as many items as ArrowHeadNames.
        /// Otherwise both are refilled from the allowed arrow heads, and each shape's item is
        /// cloned for the end picker with the "EndLabel" suffix.
        /// </summary>
        private void InitArrowTypeDropDowns(object sender, EventArgs e)
        {
            if (arrowHeadPicker.SubItems.Count == MindFusionHelper.ArrowHeadNames.Count && arrowEndPicker.SubItems.Count == MindFusionHelper.ArrowHeadNames.Count)
                return;
            arrowHeadPicker.SubItems.Clear();
            arrowEndPicker.SubItems.Clear();
            foreach (Shape shapeType in _controller.Model.Configuration.GetAllowedArrowHeads())
            {
                DevComponents.DotNetBar.LabelItem item = new DevComponents.DotNetBar.LabelItem(shapeType + "HeadLabel");
                item.Image = IconUtil.GetArrowHeadImage(shapeType);
                item.MouseEnter += new EventHandler(LabelItemEnter);
                item.MouseLeave += new EventHandler(LabelItemLeave);
                item.Click += new EventHandler(ArrowHeadSelect);
                arrowHeadPicker.SubItems.Add(item);

                item = (DevComponents.DotNetBar.LabelItem)item.Clone();
                item.Name = shapeType + "EndLabel";
                arrowEndPicker.SubItems.Add(item);
            }
        }
        /// <summary>
        /// The Name suffix decides which end of the link changes. The other shape and both sizes
        /// are passed as null.
        /// </summary>
        private void ArrowHeadSelect(object sender, EventArgs e)
        {
            if (sender is DevComponents.DotNetBar.LabelItem)
            {
                Size imageSize = new Size(arrowHeadPicker.SelectedColorImageRectangle.Width, arrowHeadPicker.SelectedColorImageRectangle.Height);
                Shape head = null;
                Shape end = null;

                if (((DevComponents.DotNetBar.LabelItem)sender).Name.EndsWith("HeadLabel"))
                {
                    arrowHeadPicker.Image = new Bitmap(((DevComponents.DotNetBar.LabelItem)sender).Image, imageSize);
                    // Strips the suffix to get the shape name, so "ArrowHeadLabel" gives "Arrow",
                    // which MindFusionHelper turns into a Shape.
                    head = MindFusionHelper.GetArrorHeadFromName(((DevComponents.DotNetBar.LabelItem)sender).Name.Replace("HeadLabel", ""));
                }
                else
                    if (((DevComponents.DotNetBar.LabelItem)sender).Name.EndsWith("EndLabel"))
                    {
                        arrowEndPicker.Image = new Bitmap(((DevComponents.DotNetBar.LabelItem)sender).Image, imageSize);
                        end = MindFusionHelper.GetArrorHeadFromName(((DevComponents.DotNetBar.LabelItem)sender).Name.Replace("EndLabel", ""));
                    }

                _controller.SetArrowHeadToSelected(head, end, null, null);
                _formatAltered = true;
            }
        }
    }
}
