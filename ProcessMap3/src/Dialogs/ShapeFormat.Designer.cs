using System;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ProcessMap3.Dialogs
{
    public partial class ShapeFormat
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShapeFormat));
            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.fillButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.lineColorButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.lineStyleButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.shadowButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.textBoxButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.fillPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.slideFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.texttureFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.gradientFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.solidFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.noFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.GradientFillPanel = new DevComponents.DotNetBar.PanelEx();
            this.groupBox1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.stepsComboBoxEx = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.gradientPositionSliderintegerInput = new DevComponents.Editors.IntegerInput();
            this.addStepButton = new DevComponents.DotNetBar.ButtonX();
            this.gradientPositionSlider = new DevComponents.DotNetBar.Controls.Slider();
            this.removeButton = new DevComponents.DotNetBar.ButtonX();
            this.gradientTransparencyintegerInput = new DevComponents.Editors.IntegerInput();
            this.gradientTransparencySlider = new DevComponents.DotNetBar.Controls.Slider();
            this.gradientColorPicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.labelX24 = new DevComponents.DotNetBar.LabelX();
            this.gradientDirectionPickerButton = new DevComponents.DotNetBar.ColorPickerButton();
            this.gradientAngelIntegerInput = new DevComponents.Editors.IntegerInput();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.gradientTypeComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.linearComboItem = new DevComponents.Editors.ComboItem();
            this.pathComboItem = new DevComponents.Editors.ComboItem();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.gradientPresetColorPickerButton = new DevComponents.DotNetBar.ColorPickerButton();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.SolidFillPanel = new DevComponents.DotNetBar.PanelEx();
            this.shadowSolidFillcolorPicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.lineSolidFillcolorPicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.shapeSolidFillcolorPicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.transparencyIntegerInput = new DevComponents.Editors.IntegerInput();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.transparencySlider = new DevComponents.DotNetBar.Controls.Slider();
            this.lineColorPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.labelX7 = new DevComponents.DotNetBar.LabelX();
            this.lineGradientFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lineSolidFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lineNoFillCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lineStylePanelEx = new DevComponents.DotNetBar.PanelEx();
            this.compuondTypePicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.dashTypePicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.lineWidthInput = new DevComponents.Editors.DoubleInput();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX22 = new DevComponents.DotNetBar.LabelX();
            this.endSizeDoubleInput = new DevComponents.Editors.DoubleInput();
            this.labelX23 = new DevComponents.DotNetBar.LabelX();
            this.beginSizeDoubleInput = new DevComponents.Editors.DoubleInput();
            this.arrowEndPicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.labelX21 = new DevComponents.DotNetBar.LabelX();
            this.arrowHeadPicker = new DevComponents.DotNetBar.ColorPickerButton();
            this.labelX20 = new DevComponents.DotNetBar.LabelX();
            this.lineStyleJoinComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lineJoinRoundComboItem = new DevComponents.Editors.ComboItem();
            this.lineBevelComboItem = new DevComponents.Editors.ComboItem();
            this.lineMiterComboItem = new DevComponents.Editors.ComboItem();
            this.labelX19 = new DevComponents.DotNetBar.LabelX();
            this.lineStyleCapComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lineSquareComboItem = new DevComponents.Editors.ComboItem();
            this.lineCapRoundComboItem = new DevComponents.Editors.ComboItem();
            this.lineFlatComboItem = new DevComponents.Editors.ComboItem();
            this.labelX18 = new DevComponents.DotNetBar.LabelX();
            this.labelX17 = new DevComponents.DotNetBar.LabelX();
            this.labelX16 = new DevComponents.DotNetBar.LabelX();
            this.labelX15 = new DevComponents.DotNetBar.LabelX();
            this.labelX8 = new DevComponents.DotNetBar.LabelX();
            this.shadowPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.offsetXIintegerInput = new DevComponents.Editors.IntegerInput();
            this.labelX9 = new DevComponents.DotNetBar.LabelX();
            this.offsetYIntegerInput = new DevComponents.Editors.IntegerInput();
            this.labelX12 = new DevComponents.DotNetBar.LabelX();
            this.labelX11 = new DevComponents.DotNetBar.LabelX();
            this.textBoxPanelEx = new DevComponents.DotNetBar.PanelEx();
            this.LinkTextGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX27 = new DevComponents.DotNetBar.LabelX();
            this.linkStyleComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TextStyleCenterComboItem = new DevComponents.Editors.ComboItem();
            this.TextStyleFollowComboItem = new DevComponents.Editors.ComboItem();
            this.TextStyleSegmentComboItem = new DevComponents.Editors.ComboItem();
            this.TextStyleRotateComboItem = new DevComponents.Editors.ComboItem();
            this.ShapeTextGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX13 = new DevComponents.DotNetBar.LabelX();
            this.HorizontalTextBoxComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.HorizontalAlignmentNearComboItem = new DevComponents.Editors.ComboItem();
            this.HorizontalAlignmentCenterComboItem = new DevComponents.Editors.ComboItem();
            this.HorizontalAlignmentFarComboItem = new DevComponents.Editors.ComboItem();
            this.VerticalTextBoxComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.VerticalAlignmentNearComboItem = new DevComponents.Editors.ComboItem();
            this.VerticalAlignmentCenterComboItem = new DevComponents.Editors.ComboItem();
            this.VerticalAlignmentFarComboItem = new DevComponents.Editors.ComboItem();
            this.labelX26 = new DevComponents.DotNetBar.LabelX();
            this.comboBoxEx4 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX14 = new DevComponents.DotNetBar.LabelX();
            this.labelX10 = new DevComponents.DotNetBar.LabelX();
            this.closeButton = new DevComponents.DotNetBar.ButtonX();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.pictureFillPanel = new DevComponents.DotNetBar.PanelEx();
            this.alignImageComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX25 = new DevComponents.DotNetBar.LabelX();
            this.fileButton = new DevComponents.DotNetBar.ButtonX();
            this.fileDialog = new System.Windows.Forms.OpenFileDialog();
            this.fillPanelEx.SuspendLayout();
            this.GradientFillPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gradientPositionSliderintegerInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradientTransparencyintegerInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradientAngelIntegerInput)).BeginInit();
            this.SolidFillPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transparencyIntegerInput)).BeginInit();
            this.lineColorPanelEx.SuspendLayout();
            this.lineStylePanelEx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lineWidthInput)).BeginInit();
            this.groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.endSizeDoubleInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginSizeDoubleInput)).BeginInit();
            this.shadowPanelEx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.offsetXIintegerInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetYIntegerInput)).BeginInit();
            this.textBoxPanelEx.SuspendLayout();
            this.LinkTextGroupPanel.SuspendLayout();
            this.ShapeTextGroupPanel.SuspendLayout();
            this.pictureFillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemPanel1
            // 
            this.itemPanel1.AccessibleDescription = null;
            this.itemPanel1.AccessibleName = null;
            resources.ApplyResources(this.itemPanel1, "itemPanel1");
            this.itemPanel1.BackgroundImage = null;
            this.itemPanel1.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.itemPanel1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.itemPanel1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel1.BackgroundStyle.PaddingRight = 1;
            this.itemPanel1.BackgroundStyle.PaddingTop = 1;
            this.itemPanel1.Font = null;
            this.itemPanel1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.fillButtonItem,
            this.lineColorButtonItem,
            this.lineStyleButtonItem,
            this.shadowButtonItem,
            this.textBoxButtonItem});
            this.itemPanel1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.itemPanel1.Name = "itemPanel1";
            // 
            // fillButtonItem
            // 
            resources.ApplyResources(this.fillButtonItem, "fillButtonItem");
            this.fillButtonItem.CommandParameter = null;
            this.fillButtonItem.ImagePaddingHorizontal = 8;
            this.fillButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Bottom;
            this.fillButtonItem.Name = "fillButtonItem";
            this.fillButtonItem.Click += new System.EventHandler(this.fillButtonItem_Click);
            // 
            // lineColorButtonItem
            // 
            resources.ApplyResources(this.lineColorButtonItem, "lineColorButtonItem");
            this.lineColorButtonItem.CommandParameter = null;
            this.lineColorButtonItem.ImagePaddingHorizontal = 8;
            this.lineColorButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Bottom;
            this.lineColorButtonItem.Name = "lineColorButtonItem";
            this.lineColorButtonItem.Click += new System.EventHandler(this.lineColorButtonItem_Click);
            // 
            // lineStyleButtonItem
            // 
            resources.ApplyResources(this.lineStyleButtonItem, "lineStyleButtonItem");
            this.lineStyleButtonItem.CommandParameter = null;
            this.lineStyleButtonItem.ImagePaddingHorizontal = 8;
            this.lineStyleButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Bottom;
            this.lineStyleButtonItem.Name = "lineStyleButtonItem";
            this.lineStyleButtonItem.Click += new System.EventHandler(this.lineStyleButtonItem_Click);
            // 
            // shadowButtonItem
            // 
            resources.ApplyResources(this.shadowButtonItem, "shadowButtonItem");
            this.shadowButtonItem.CommandParameter = null;
            this.shadowButtonItem.ImagePaddingHorizontal = 8;
            this.shadowButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Bottom;
            this.shadowButtonItem.Name = "shadowButtonItem";
            this.shadowButtonItem.Click += new System.EventHandler(this.shadowButtonItem_Click);
            // 
            // textBoxButtonItem
            // 
            resources.ApplyResources(this.textBoxButtonItem, "textBoxButtonItem");
            this.textBoxButtonItem.CommandParameter = null;
            this.textBoxButtonItem.ImagePaddingHorizontal = 8;
            this.textBoxButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Bottom;
            this.textBoxButtonItem.Name = "textBoxButtonItem";
            this.textBoxButtonItem.Click += new System.EventHandler(this.textBoxButtonItem_Click);
            // 
            // fillPanelEx
            // 
            this.fillPanelEx.AccessibleDescription = null;
            this.fillPanelEx.AccessibleName = null;
            resources.ApplyResources(this.fillPanelEx, "fillPanelEx");
            this.fillPanelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
            this.fillPanelEx.Controls.Add(this.slideFillCheckBox);
            this.fillPanelEx.Controls.Add(this.labelX1);
            this.fillPanelEx.Controls.Add(this.texttureFillCheckBox);
            this.fillPanelEx.Controls.Add(this.gradientFillCheckBox);
            this.fillPanelEx.Controls.Add(this.solidFillCheckBox);
            this.fillPanelEx.Controls.Add(this.noFillCheckBox);
            this.fillPanelEx.Font = null;
            this.fillPanelEx.Name = "fillPanelEx";
            this.fillPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.fillPanelEx.Style.BackColor1.Color = System.Drawing.Color.White;
            this.fillPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.fillPanelEx.Style.GradientAngle = 90;
            // 
            // slideFillCheckBox
            // 
            this.slideFillCheckBox.AccessibleDescription = null;
            this.slideFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.slideFillCheckBox, "slideFillCheckBox");
            this.slideFillCheckBox.BackgroundImage = null;
            this.slideFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.slideFillCheckBox.CommandParameter = null;
            this.slideFillCheckBox.Font = null;
            this.slideFillCheckBox.Name = "slideFillCheckBox";
            this.slideFillCheckBox.Click += new System.EventHandler(this.updateSlideFill);
            // 
            // labelX1
            // 
            this.labelX1.AccessibleDescription = null;
            this.labelX1.AccessibleName = null;
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.BackgroundImage = null;
            this.labelX1.CommandParameter = null;
            this.labelX1.Name = "labelX1";
            // 
            // texttureFillCheckBox
            // 
            this.texttureFillCheckBox.AccessibleDescription = null;
            this.texttureFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.texttureFillCheckBox, "texttureFillCheckBox");
            this.texttureFillCheckBox.BackgroundImage = null;
            this.texttureFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.texttureFillCheckBox.CommandParameter = null;
            this.texttureFillCheckBox.Font = null;
            this.texttureFillCheckBox.Name = "texttureFillCheckBox";
            // 
            // gradientFillCheckBox
            // 
            this.gradientFillCheckBox.AccessibleDescription = null;
            this.gradientFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.gradientFillCheckBox, "gradientFillCheckBox");
            this.gradientFillCheckBox.BackgroundImage = null;
            this.gradientFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.gradientFillCheckBox.CommandParameter = null;
            this.gradientFillCheckBox.Font = null;
            this.gradientFillCheckBox.Name = "gradientFillCheckBox";
            // 
            // solidFillCheckBox
            // 
            this.solidFillCheckBox.AccessibleDescription = null;
            this.solidFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.solidFillCheckBox, "solidFillCheckBox");
            this.solidFillCheckBox.BackgroundImage = null;
            this.solidFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.solidFillCheckBox.CommandParameter = null;
            this.solidFillCheckBox.Font = null;
            this.solidFillCheckBox.Name = "solidFillCheckBox";
            // 
            // noFillCheckBox
            // 
            this.noFillCheckBox.AccessibleDescription = null;
            this.noFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.noFillCheckBox, "noFillCheckBox");
            this.noFillCheckBox.BackgroundImage = null;
            this.noFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.noFillCheckBox.Checked = true;
            this.noFillCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.noFillCheckBox.CheckValue = "Y";
            this.noFillCheckBox.CommandParameter = null;
            this.noFillCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.noFillCheckBox.Font = null;
            this.noFillCheckBox.Name = "noFillCheckBox";
            // 
            // GradientFillPanel
            // 
            this.GradientFillPanel.AccessibleDescription = null;
            this.GradientFillPanel.AccessibleName = null;
            resources.ApplyResources(this.GradientFillPanel, "GradientFillPanel");
            this.GradientFillPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
            this.GradientFillPanel.Controls.Add(this.groupBox1);
            this.GradientFillPanel.Controls.Add(this.gradientDirectionPickerButton);
            this.GradientFillPanel.Controls.Add(this.gradientAngelIntegerInput);
            this.GradientFillPanel.Controls.Add(this.labelX6);
            this.GradientFillPanel.Controls.Add(this.labelX5);
            this.GradientFillPanel.Controls.Add(this.gradientTypeComboBox);
            this.GradientFillPanel.Controls.Add(this.labelX4);
            this.GradientFillPanel.Controls.Add(this.gradientPresetColorPickerButton);
            this.GradientFillPanel.Controls.Add(this.labelX3);
            this.GradientFillPanel.Font = null;
            this.GradientFillPanel.Name = "GradientFillPanel";
            this.GradientFillPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.GradientFillPanel.Style.BackColor1.Color = System.Drawing.Color.White;
            this.GradientFillPanel.Style.BorderColor.Color = System.Drawing.Color.White;
            this.GradientFillPanel.Style.BorderDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.GradientFillPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.GradientFillPanel.Style.GradientAngle = 90;
            this.GradientFillPanel.VisibleChanged += new System.EventHandler(this.LoadGradientBrush);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupBox1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupBox1.Controls.Add(this.stepsComboBoxEx);
            this.groupBox1.Controls.Add(this.gradientPositionSliderintegerInput);
            this.groupBox1.Controls.Add(this.addStepButton);
            this.groupBox1.Controls.Add(this.gradientPositionSlider);
            this.groupBox1.Controls.Add(this.removeButton);
            this.groupBox1.Controls.Add(this.gradientTransparencyintegerInput);
            this.groupBox1.Controls.Add(this.gradientTransparencySlider);
            this.groupBox1.Controls.Add(this.gradientColorPicker);
            this.groupBox1.Controls.Add(this.labelX24);
            this.groupBox1.DrawTitleBox = false;
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Style.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Style.BackColor2 = System.Drawing.Color.Transparent;
            this.groupBox1.Style.BackColorGradientAngle = 90;
            this.groupBox1.Style.BorderBottomWidth = 1;
            this.groupBox1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupBox1.Style.BorderLeftWidth = 1;
            this.groupBox1.Style.BorderRightWidth = 1;
            this.groupBox1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupBox1.Style.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.groupBox1.Style.BorderTopWidth = 1;
            this.groupBox1.Style.CornerDiameter = 4;
            this.groupBox1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupBox1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // stepsComboBoxEx
            // 
            this.stepsComboBoxEx.AccessibleDescription = null;
            this.stepsComboBoxEx.AccessibleName = null;
            resources.ApplyResources(this.stepsComboBoxEx, "stepsComboBoxEx");
            this.stepsComboBoxEx.BackgroundImage = null;
            this.stepsComboBoxEx.CommandParameter = null;
            this.stepsComboBoxEx.DisplayMember = "Text";
            this.stepsComboBoxEx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.stepsComboBoxEx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stepsComboBoxEx.Font = null;
            this.stepsComboBoxEx.FormattingEnabled = true;
            this.stepsComboBoxEx.Name = "stepsComboBoxEx";
            // 
            // gradientPositionSliderintegerInput
            // 
            this.gradientPositionSliderintegerInput.AccessibleDescription = null;
            this.gradientPositionSliderintegerInput.AccessibleName = null;
            resources.ApplyResources(this.gradientPositionSliderintegerInput, "gradientPositionSliderintegerInput");
            this.gradientPositionSliderintegerInput.BackgroundImage = null;
            this.gradientPositionSliderintegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.gradientPositionSliderintegerInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("gradientPositionSliderintegerInput.ButtonClear.DisplayPosition")));
            this.gradientPositionSliderintegerInput.ButtonClear.Image = null;
            this.gradientPositionSliderintegerInput.ButtonClear.Text = resources.GetString("gradientPositionSliderintegerInput.ButtonClear.Text");
            this.gradientPositionSliderintegerInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("gradientPositionSliderintegerInput.ButtonCustom.DisplayPosition")));
            this.gradientPositionSliderintegerInput.ButtonCustom.Image = null;
            this.gradientPositionSliderintegerInput.ButtonCustom.Text = resources.GetString("gradientPositionSliderintegerInput.ButtonCustom.Text");
            this.gradientPositionSliderintegerInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("gradientPositionSliderintegerInput.ButtonCustom2.DisplayPosition")));
            this.gradientPositionSliderintegerInput.ButtonCustom2.Image = null;
            this.gradientPositionSliderintegerInput.ButtonCustom2.Text = resources.GetString("gradientPositionSliderintegerInput.ButtonCustom2.Text");
            this.gradientPositionSliderintegerInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("gradientPositionSliderintegerInput.ButtonDropDown.DisplayPosition")));
            this.gradientPositionSliderintegerInput.ButtonDropDown.Image = null;
            this.gradientPositionSliderintegerInput.ButtonDropDown.Text = resources.GetString("gradientPositionSliderintegerInput.ButtonDropDown.Text");
            this.gradientPositionSliderintegerInput.CommandParameter = null;
            this.gradientPositionSliderintegerInput.Font = null;
            this.gradientPositionSliderintegerInput.MaxValue = 100;
            this.gradientPositionSliderintegerInput.MinValue = 0;
            this.gradientPositionSliderintegerInput.Name = "gradientPositionSliderintegerInput";
            this.gradientPositionSliderintegerInput.ShowUpDown = true;
            this.gradientPositionSliderintegerInput.ValueChanged += new System.EventHandler(this.updateGradient);
            // 
            // addStepButton
            // 
            this.addStepButton.AccessibleDescription = null;
            this.addStepButton.AccessibleName = null;
            this.addStepButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.addStepButton, "addStepButton");
            this.addStepButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.addStepButton.CommandParameter = null;
            this.addStepButton.Font = null;
            this.addStepButton.Name = "addStepButton";
            this.addStepButton.Click += new System.EventHandler(this.addStepButton_Click);
            // 
            // gradientPositionSlider
            // 
            this.gradientPositionSlider.AccessibleDescription = null;
            this.gradientPositionSlider.AccessibleName = null;
            resources.ApplyResources(this.gradientPositionSlider, "gradientPositionSlider");
            this.gradientPositionSlider.BackgroundImage = null;
            this.gradientPositionSlider.CommandParameter = null;
            this.gradientPositionSlider.Font = null;
            this.gradientPositionSlider.LabelWidth = 70;
            this.gradientPositionSlider.Name = "gradientPositionSlider";
            this.gradientPositionSlider.Value = 0;
            // 
            // removeButton
            // 
            this.removeButton.AccessibleDescription = null;
            this.removeButton.AccessibleName = null;
            this.removeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.removeButton.CommandParameter = null;
            this.removeButton.Font = null;
            this.removeButton.Name = "removeButton";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // gradientTransparencyintegerInput
            // 
            this.gradientTransparencyintegerInput.AccessibleDescription = null;
            this.gradientTransparencyintegerInput.AccessibleName = null;
            resources.ApplyResources(this.gradientTransparencyintegerInput, "gradientTransparencyintegerInput");
            this.gradientTransparencyintegerInput.BackgroundImage = null;
            this.gradientTransparencyintegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.gradientTransparencyintegerInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("gradientTransparencyintegerInput.ButtonClear.DisplayPosition")));
            this.gradientTransparencyintegerInput.ButtonClear.Image = null;
            this.gradientTransparencyintegerInput.ButtonClear.Text = resources.GetString("gradientTransparencyintegerInput.ButtonClear.Text");
            this.gradientTransparencyintegerInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("gradientTransparencyintegerInput.ButtonCustom.DisplayPosition")));
            this.gradientTransparencyintegerInput.ButtonCustom.Image = null;
            this.gradientTransparencyintegerInput.ButtonCustom.Text = resources.GetString("gradientTransparencyintegerInput.ButtonCustom.Text");
            this.gradientTransparencyintegerInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("gradientTransparencyintegerInput.ButtonCustom2.DisplayPosition")));
            this.gradientTransparencyintegerInput.ButtonCustom2.Image = null;
            this.gradientTransparencyintegerInput.ButtonCustom2.Text = resources.GetString("gradientTransparencyintegerInput.ButtonCustom2.Text");
            this.gradientTransparencyintegerInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("gradientTransparencyintegerInput.ButtonDropDown.DisplayPosition")));
            this.gradientTransparencyintegerInput.ButtonDropDown.Image = null;
            this.gradientTransparencyintegerInput.ButtonDropDown.Text = resources.GetString("gradientTransparencyintegerInput.ButtonDropDown.Text");
            this.gradientTransparencyintegerInput.CommandParameter = null;
            this.gradientTransparencyintegerInput.Font = null;
            this.gradientTransparencyintegerInput.MaxValue = 100;
            this.gradientTransparencyintegerInput.MinValue = 0;
            this.gradientTransparencyintegerInput.Name = "gradientTransparencyintegerInput";
            this.gradientTransparencyintegerInput.ShowUpDown = true;
            this.gradientTransparencyintegerInput.ValueChanged += new System.EventHandler(this.updateGradient);
            // 
            // gradientTransparencySlider
            // 
            this.gradientTransparencySlider.AccessibleDescription = null;
            this.gradientTransparencySlider.AccessibleName = null;
            resources.ApplyResources(this.gradientTransparencySlider, "gradientTransparencySlider");
            this.gradientTransparencySlider.BackgroundImage = null;
            this.gradientTransparencySlider.CommandParameter = null;
            this.gradientTransparencySlider.Font = null;
            this.gradientTransparencySlider.LabelWidth = 70;
            this.gradientTransparencySlider.Name = "gradientTransparencySlider";
            this.gradientTransparencySlider.Value = 0;
            // 
            // gradientColorPicker
            // 
            this.gradientColorPicker.AccessibleDescription = null;
            this.gradientColorPicker.AccessibleName = null;
            this.gradientColorPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.gradientColorPicker, "gradientColorPicker");
            this.gradientColorPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.gradientColorPicker.CommandParameter = null;
            this.gradientColorPicker.Font = null;
            this.gradientColorPicker.Image = ((System.Drawing.Image)(resources.GetObject("gradientColorPicker.Image")));
            this.gradientColorPicker.Name = "gradientColorPicker";
            this.gradientColorPicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            // 
            // labelX24
            // 
            this.labelX24.AccessibleDescription = null;
            this.labelX24.AccessibleName = null;
            resources.ApplyResources(this.labelX24, "labelX24");
            this.labelX24.BackgroundImage = null;
            this.labelX24.CommandParameter = null;
            this.labelX24.Font = null;
            this.labelX24.Name = "labelX24";
            // 
            // gradientDirectionPickerButton
            // 
            this.gradientDirectionPickerButton.AccessibleDescription = null;
            this.gradientDirectionPickerButton.AccessibleName = null;
            this.gradientDirectionPickerButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.gradientDirectionPickerButton, "gradientDirectionPickerButton");
            this.gradientDirectionPickerButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.gradientDirectionPickerButton.CommandParameter = null;
            this.gradientDirectionPickerButton.DisabledImagesGrayScale = false;
            this.gradientDirectionPickerButton.DisplayMoreColors = false;
            this.gradientDirectionPickerButton.DisplayStandardColors = false;
            this.gradientDirectionPickerButton.DisplayThemeColors = false;
            this.gradientDirectionPickerButton.Font = null;
            this.gradientDirectionPickerButton.Image = ((System.Drawing.Image)(resources.GetObject("gradientDirectionPickerButton.Image")));
            this.gradientDirectionPickerButton.Name = "gradientDirectionPickerButton";
            this.gradientDirectionPickerButton.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 13, 13);
            this.gradientDirectionPickerButton.PopupOpen += new System.EventHandler(this.InitGradientDirectionDropdown);
            this.gradientDirectionPickerButton.SelectedColorChanged += new System.EventHandler(this.GradientDirectionDropdownSelect);
            // 
            // gradientAngelIntegerInput
            // 
            this.gradientAngelIntegerInput.AccessibleDescription = null;
            this.gradientAngelIntegerInput.AccessibleName = null;
            resources.ApplyResources(this.gradientAngelIntegerInput, "gradientAngelIntegerInput");
            this.gradientAngelIntegerInput.BackgroundImage = null;
            this.gradientAngelIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.gradientAngelIntegerInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("gradientAngelIntegerInput.ButtonClear.DisplayPosition")));
            this.gradientAngelIntegerInput.ButtonClear.Image = null;
            this.gradientAngelIntegerInput.ButtonClear.Text = resources.GetString("gradientAngelIntegerInput.ButtonClear.Text");
            this.gradientAngelIntegerInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("gradientAngelIntegerInput.ButtonCustom.DisplayPosition")));
            this.gradientAngelIntegerInput.ButtonCustom.Image = null;
            this.gradientAngelIntegerInput.ButtonCustom.Text = resources.GetString("gradientAngelIntegerInput.ButtonCustom.Text");
            this.gradientAngelIntegerInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("gradientAngelIntegerInput.ButtonCustom2.DisplayPosition")));
            this.gradientAngelIntegerInput.ButtonCustom2.Image = null;
            this.gradientAngelIntegerInput.ButtonCustom2.Text = resources.GetString("gradientAngelIntegerInput.ButtonCustom2.Text");
            this.gradientAngelIntegerInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("gradientAngelIntegerInput.ButtonDropDown.DisplayPosition")));
            this.gradientAngelIntegerInput.ButtonDropDown.Image = null;
            this.gradientAngelIntegerInput.ButtonDropDown.Text = resources.GetString("gradientAngelIntegerInput.ButtonDropDown.Text");
            this.gradientAngelIntegerInput.CommandParameter = null;
            this.gradientAngelIntegerInput.Font = null;
            this.gradientAngelIntegerInput.MaxValue = 36000;
            this.gradientAngelIntegerInput.MinValue = -36000;
            this.gradientAngelIntegerInput.Name = "gradientAngelIntegerInput";
            this.gradientAngelIntegerInput.ShowUpDown = true;
            this.gradientAngelIntegerInput.ValueChanged += new System.EventHandler(this.updateGradient);
            // 
            // labelX6
            // 
            this.labelX6.AccessibleDescription = null;
            this.labelX6.AccessibleName = null;
            resources.ApplyResources(this.labelX6, "labelX6");
            this.labelX6.BackgroundImage = null;
            this.labelX6.CommandParameter = null;
            this.labelX6.Font = null;
            this.labelX6.Name = "labelX6";
            // 
            // labelX5
            // 
            this.labelX5.AccessibleDescription = null;
            this.labelX5.AccessibleName = null;
            resources.ApplyResources(this.labelX5, "labelX5");
            this.labelX5.BackgroundImage = null;
            this.labelX5.CommandParameter = null;
            this.labelX5.Font = null;
            this.labelX5.Name = "labelX5";
            // 
            // gradientTypeComboBox
            // 
            this.gradientTypeComboBox.AccessibleDescription = null;
            this.gradientTypeComboBox.AccessibleName = null;
            resources.ApplyResources(this.gradientTypeComboBox, "gradientTypeComboBox");
            this.gradientTypeComboBox.BackgroundImage = null;
            this.gradientTypeComboBox.CommandParameter = null;
            this.gradientTypeComboBox.DisplayMember = "Text";
            this.gradientTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gradientTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gradientTypeComboBox.Font = null;
            this.gradientTypeComboBox.FormattingEnabled = true;
            this.gradientTypeComboBox.Items.AddRange(new object[] {
            this.linearComboItem,
            this.pathComboItem});
            this.gradientTypeComboBox.Name = "gradientTypeComboBox";
            this.gradientTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.gradientTypeComboBox_SelectedIndexChanged);
            // 
            // linearComboItem
            // 
            this.linearComboItem.Image = null;
            resources.ApplyResources(this.linearComboItem, "linearComboItem");
            // 
            // pathComboItem
            // 
            this.pathComboItem.Image = null;
            resources.ApplyResources(this.pathComboItem, "pathComboItem");
            // 
            // labelX4
            // 
            this.labelX4.AccessibleDescription = null;
            this.labelX4.AccessibleName = null;
            resources.ApplyResources(this.labelX4, "labelX4");
            this.labelX4.BackgroundImage = null;
            this.labelX4.CommandParameter = null;
            this.labelX4.Font = null;
            this.labelX4.Name = "labelX4";
            // 
            // gradientPresetColorPickerButton
            // 
            this.gradientPresetColorPickerButton.AccessibleDescription = null;
            this.gradientPresetColorPickerButton.AccessibleName = null;
            this.gradientPresetColorPickerButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.gradientPresetColorPickerButton, "gradientPresetColorPickerButton");
            this.gradientPresetColorPickerButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.gradientPresetColorPickerButton.CommandParameter = null;
            this.gradientPresetColorPickerButton.Font = null;
            this.gradientPresetColorPickerButton.Image = ((System.Drawing.Image)(resources.GetObject("gradientPresetColorPickerButton.Image")));
            this.gradientPresetColorPickerButton.Name = "gradientPresetColorPickerButton";
            this.gradientPresetColorPickerButton.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 13, 13);
            this.gradientPresetColorPickerButton.PopupOpen += new System.EventHandler(this.InitGradientPresetDropdown);
            this.gradientPresetColorPickerButton.SelectedColorChanged += new System.EventHandler(this.GradientPresetChanged);
            // 
            // labelX3
            // 
            this.labelX3.AccessibleDescription = null;
            this.labelX3.AccessibleName = null;
            resources.ApplyResources(this.labelX3, "labelX3");
            this.labelX3.BackgroundImage = null;
            this.labelX3.CommandParameter = null;
            this.labelX3.Font = null;
            this.labelX3.Name = "labelX3";
            // 
            // SolidFillPanel
            // 
            this.SolidFillPanel.AccessibleDescription = null;
            this.SolidFillPanel.AccessibleName = null;
            resources.ApplyResources(this.SolidFillPanel, "SolidFillPanel");
            this.SolidFillPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
            this.SolidFillPanel.Controls.Add(this.shadowSolidFillcolorPicker);
            this.SolidFillPanel.Controls.Add(this.lineSolidFillcolorPicker);
            this.SolidFillPanel.Controls.Add(this.shapeSolidFillcolorPicker);
            this.SolidFillPanel.Controls.Add(this.transparencyIntegerInput);
            this.SolidFillPanel.Controls.Add(this.labelX2);
            this.SolidFillPanel.Controls.Add(this.transparencySlider);
            this.SolidFillPanel.Font = null;
            this.SolidFillPanel.Name = "SolidFillPanel";
            this.SolidFillPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.SolidFillPanel.Style.BackColor1.Color = System.Drawing.Color.White;
            this.SolidFillPanel.Style.BorderColor.Color = System.Drawing.Color.White;
            this.SolidFillPanel.Style.BorderDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.SolidFillPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.SolidFillPanel.Style.GradientAngle = 90;
            this.SolidFillPanel.VisibleChanged += new System.EventHandler(this.SolidFillPanel_VisibleChanged);
            // 
            // shadowSolidFillcolorPicker
            // 
            this.shadowSolidFillcolorPicker.AccessibleDescription = null;
            this.shadowSolidFillcolorPicker.AccessibleName = null;
            this.shadowSolidFillcolorPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.shadowSolidFillcolorPicker, "shadowSolidFillcolorPicker");
            this.shadowSolidFillcolorPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.shadowSolidFillcolorPicker.CommandParameter = null;
            this.shadowSolidFillcolorPicker.Font = null;
            this.shadowSolidFillcolorPicker.Image = ((System.Drawing.Image)(resources.GetObject("shadowSolidFillcolorPicker.Image")));
            this.shadowSolidFillcolorPicker.Name = "shadowSolidFillcolorPicker";
            this.shadowSolidFillcolorPicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            // 
            // lineSolidFillcolorPicker
            // 
            this.lineSolidFillcolorPicker.AccessibleDescription = null;
            this.lineSolidFillcolorPicker.AccessibleName = null;
            this.lineSolidFillcolorPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.lineSolidFillcolorPicker, "lineSolidFillcolorPicker");
            this.lineSolidFillcolorPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.lineSolidFillcolorPicker.CommandParameter = null;
            this.lineSolidFillcolorPicker.Font = null;
            this.lineSolidFillcolorPicker.Image = ((System.Drawing.Image)(resources.GetObject("lineSolidFillcolorPicker.Image")));
            this.lineSolidFillcolorPicker.Name = "lineSolidFillcolorPicker";
            this.lineSolidFillcolorPicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            // 
            // shapeSolidFillcolorPicker
            // 
            this.shapeSolidFillcolorPicker.AccessibleDescription = null;
            this.shapeSolidFillcolorPicker.AccessibleName = null;
            this.shapeSolidFillcolorPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.shapeSolidFillcolorPicker, "shapeSolidFillcolorPicker");
            this.shapeSolidFillcolorPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.shapeSolidFillcolorPicker.CommandParameter = null;
            this.shapeSolidFillcolorPicker.Font = null;
            this.shapeSolidFillcolorPicker.Image = ((System.Drawing.Image)(resources.GetObject("shapeSolidFillcolorPicker.Image")));
            this.shapeSolidFillcolorPicker.Name = "shapeSolidFillcolorPicker";
            this.shapeSolidFillcolorPicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            // 
            // transparencyIntegerInput
            // 
            this.transparencyIntegerInput.AccessibleDescription = null;
            this.transparencyIntegerInput.AccessibleName = null;
            resources.ApplyResources(this.transparencyIntegerInput, "transparencyIntegerInput");
            this.transparencyIntegerInput.BackgroundImage = null;
            this.transparencyIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.transparencyIntegerInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("transparencyIntegerInput.ButtonClear.DisplayPosition")));
            this.transparencyIntegerInput.ButtonClear.Image = null;
            this.transparencyIntegerInput.ButtonClear.Text = resources.GetString("transparencyIntegerInput.ButtonClear.Text");
            this.transparencyIntegerInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("transparencyIntegerInput.ButtonCustom.DisplayPosition")));
            this.transparencyIntegerInput.ButtonCustom.Image = null;
            this.transparencyIntegerInput.ButtonCustom.Text = resources.GetString("transparencyIntegerInput.ButtonCustom.Text");
            this.transparencyIntegerInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("transparencyIntegerInput.ButtonCustom2.DisplayPosition")));
            this.transparencyIntegerInput.ButtonCustom2.Image = null;
            this.transparencyIntegerInput.ButtonCustom2.Text = resources.GetString("transparencyIntegerInput.ButtonCustom2.Text");
            this.transparencyIntegerInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("transparencyIntegerInput.ButtonDropDown.DisplayPosition")));
            this.transparencyIntegerInput.ButtonDropDown.Image = null;
            this.transparencyIntegerInput.ButtonDropDown.Text = resources.GetString("transparencyIntegerInput.ButtonDropDown.Text");
            this.transparencyIntegerInput.CommandParameter = null;
            this.transparencyIntegerInput.Font = null;
            this.transparencyIntegerInput.MaxValue = 100;
            this.transparencyIntegerInput.MinValue = 0;
            this.transparencyIntegerInput.Name = "transparencyIntegerInput";
            this.transparencyIntegerInput.ShowUpDown = true;
            this.transparencyIntegerInput.ValueChanged += new System.EventHandler(this.transparencyValueChanged);
            // 
            // labelX2
            // 
            this.labelX2.AccessibleDescription = null;
            this.labelX2.AccessibleName = null;
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.BackgroundImage = null;
            this.labelX2.CommandParameter = null;
            this.labelX2.Font = null;
            this.labelX2.Name = "labelX2";
            // 
            // transparencySlider
            // 
            this.transparencySlider.AccessibleDescription = null;
            this.transparencySlider.AccessibleName = null;
            resources.ApplyResources(this.transparencySlider, "transparencySlider");
            this.transparencySlider.BackgroundImage = null;
            this.transparencySlider.CommandParameter = null;
            this.transparencySlider.Font = null;
            this.transparencySlider.LabelWidth = 70;
            this.transparencySlider.Name = "transparencySlider";
            this.transparencySlider.Value = 0;
            this.transparencySlider.ValueChanged += new System.EventHandler(this.transparencyValueChanged);
            // 
            // lineColorPanelEx
            // 
            this.lineColorPanelEx.AccessibleDescription = null;
            this.lineColorPanelEx.AccessibleName = null;
            resources.ApplyResources(this.lineColorPanelEx, "lineColorPanelEx");
            this.lineColorPanelEx.Controls.Add(this.labelX7);
            this.lineColorPanelEx.Controls.Add(this.lineGradientFillCheckBox);
            this.lineColorPanelEx.Controls.Add(this.lineSolidFillCheckBox);
            this.lineColorPanelEx.Controls.Add(this.lineNoFillCheckBox);
            this.lineColorPanelEx.Font = null;
            this.lineColorPanelEx.Name = "lineColorPanelEx";
            this.lineColorPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.lineColorPanelEx.Style.BackColor1.Color = System.Drawing.Color.White;
            this.lineColorPanelEx.Style.BackColor2.Color = System.Drawing.Color.White;
            this.lineColorPanelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.lineColorPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.lineColorPanelEx.Style.GradientAngle = 90;
            // 
            // labelX7
            // 
            this.labelX7.AccessibleDescription = null;
            this.labelX7.AccessibleName = null;
            resources.ApplyResources(this.labelX7, "labelX7");
            this.labelX7.BackgroundImage = null;
            this.labelX7.CommandParameter = null;
            this.labelX7.Name = "labelX7";
            // 
            // lineGradientFillCheckBox
            // 
            this.lineGradientFillCheckBox.AccessibleDescription = null;
            this.lineGradientFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.lineGradientFillCheckBox, "lineGradientFillCheckBox");
            this.lineGradientFillCheckBox.BackgroundImage = null;
            this.lineGradientFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.lineGradientFillCheckBox.CommandParameter = null;
            this.lineGradientFillCheckBox.Font = null;
            this.lineGradientFillCheckBox.Name = "lineGradientFillCheckBox";
            // 
            // lineSolidFillCheckBox
            // 
            this.lineSolidFillCheckBox.AccessibleDescription = null;
            this.lineSolidFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.lineSolidFillCheckBox, "lineSolidFillCheckBox");
            this.lineSolidFillCheckBox.BackgroundImage = null;
            this.lineSolidFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.lineSolidFillCheckBox.CommandParameter = null;
            this.lineSolidFillCheckBox.Font = null;
            this.lineSolidFillCheckBox.Name = "lineSolidFillCheckBox";
            // 
            // lineNoFillCheckBox
            // 
            this.lineNoFillCheckBox.AccessibleDescription = null;
            this.lineNoFillCheckBox.AccessibleName = null;
            resources.ApplyResources(this.lineNoFillCheckBox, "lineNoFillCheckBox");
            this.lineNoFillCheckBox.BackgroundImage = null;
            this.lineNoFillCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.lineNoFillCheckBox.Checked = true;
            this.lineNoFillCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.lineNoFillCheckBox.CheckValue = "Y";
            this.lineNoFillCheckBox.CommandParameter = null;
            this.lineNoFillCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.lineNoFillCheckBox.Font = null;
            this.lineNoFillCheckBox.Name = "lineNoFillCheckBox";
            // 
            // lineStylePanelEx
            // 
            this.lineStylePanelEx.AccessibleDescription = null;
            this.lineStylePanelEx.AccessibleName = null;
            resources.ApplyResources(this.lineStylePanelEx, "lineStylePanelEx");
            this.lineStylePanelEx.Controls.Add(this.compuondTypePicker);
            this.lineStylePanelEx.Controls.Add(this.dashTypePicker);
            this.lineStylePanelEx.Controls.Add(this.lineWidthInput);
            this.lineStylePanelEx.Controls.Add(this.groupPanel1);
            this.lineStylePanelEx.Controls.Add(this.lineStyleJoinComboBox);
            this.lineStylePanelEx.Controls.Add(this.labelX19);
            this.lineStylePanelEx.Controls.Add(this.lineStyleCapComboBox);
            this.lineStylePanelEx.Controls.Add(this.labelX18);
            this.lineStylePanelEx.Controls.Add(this.labelX17);
            this.lineStylePanelEx.Controls.Add(this.labelX16);
            this.lineStylePanelEx.Controls.Add(this.labelX15);
            this.lineStylePanelEx.Controls.Add(this.labelX8);
            this.lineStylePanelEx.Font = null;
            this.lineStylePanelEx.Name = "lineStylePanelEx";
            this.lineStylePanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.lineStylePanelEx.Style.BackColor1.Color = System.Drawing.Color.White;
            this.lineStylePanelEx.Style.BackColor2.Color = System.Drawing.Color.White;
            this.lineStylePanelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.lineStylePanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.lineStylePanelEx.Style.GradientAngle = 90;
            // 
            // compuondTypePicker
            // 
            this.compuondTypePicker.AccessibleDescription = null;
            this.compuondTypePicker.AccessibleName = null;
            this.compuondTypePicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.compuondTypePicker, "compuondTypePicker");
            this.compuondTypePicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.compuondTypePicker.CommandParameter = null;
            this.compuondTypePicker.Font = null;
            this.compuondTypePicker.Image = ((System.Drawing.Image)(resources.GetObject("compuondTypePicker.Image")));
            this.compuondTypePicker.Name = "compuondTypePicker";
            this.compuondTypePicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            // 
            // dashTypePicker
            // 
            this.dashTypePicker.AccessibleDescription = null;
            this.dashTypePicker.AccessibleName = null;
            this.dashTypePicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.dashTypePicker, "dashTypePicker");
            this.dashTypePicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.dashTypePicker.CommandParameter = null;
            this.dashTypePicker.Font = null;
            this.dashTypePicker.Image = ((System.Drawing.Image)(resources.GetObject("dashTypePicker.Image")));
            this.dashTypePicker.Name = "dashTypePicker";
            this.dashTypePicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            this.dashTypePicker.PopupOpen += new System.EventHandler(this.InitDashTypeDropDown);
            // 
            // lineWidthInput
            // 
            this.lineWidthInput.AccessibleDescription = null;
            this.lineWidthInput.AccessibleName = null;
            resources.ApplyResources(this.lineWidthInput, "lineWidthInput");
            this.lineWidthInput.BackgroundImage = null;
            this.lineWidthInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.lineWidthInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("lineWidthInput.ButtonClear.DisplayPosition")));
            this.lineWidthInput.ButtonClear.Image = null;
            this.lineWidthInput.ButtonClear.Text = resources.GetString("lineWidthInput.ButtonClear.Text");
            this.lineWidthInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("lineWidthInput.ButtonCustom.DisplayPosition")));
            this.lineWidthInput.ButtonCustom.Image = null;
            this.lineWidthInput.ButtonCustom.Text = resources.GetString("lineWidthInput.ButtonCustom.Text");
            this.lineWidthInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("lineWidthInput.ButtonCustom2.DisplayPosition")));
            this.lineWidthInput.ButtonCustom2.Image = null;
            this.lineWidthInput.ButtonCustom2.Text = resources.GetString("lineWidthInput.ButtonCustom2.Text");
            this.lineWidthInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("lineWidthInput.ButtonDropDown.DisplayPosition")));
            this.lineWidthInput.ButtonDropDown.Image = null;
            this.lineWidthInput.ButtonDropDown.Text = resources.GetString("lineWidthInput.ButtonDropDown.Text");
            this.lineWidthInput.CommandParameter = null;
            this.lineWidthInput.Font = null;
            this.lineWidthInput.Increment = 0.1;
            this.lineWidthInput.MinValue = 0;
            this.lineWidthInput.Name = "lineWidthInput";
            this.lineWidthInput.ShowUpDown = true;
            this.lineWidthInput.ValueChanged += new System.EventHandler(this.lineStyleChanged);
            // 
            // groupPanel1
            // 
            this.groupPanel1.AccessibleDescription = null;
            this.groupPanel1.AccessibleName = null;
            resources.ApplyResources(this.groupPanel1, "groupPanel1");
            this.groupPanel1.BackColor = System.Drawing.Color.Transparent;
            this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.labelX22);
            this.groupPanel1.Controls.Add(this.endSizeDoubleInput);
            this.groupPanel1.Controls.Add(this.labelX23);
            this.groupPanel1.Controls.Add(this.beginSizeDoubleInput);
            this.groupPanel1.Controls.Add(this.arrowEndPicker);
            this.groupPanel1.Controls.Add(this.labelX21);
            this.groupPanel1.Controls.Add(this.arrowHeadPicker);
            this.groupPanel1.Controls.Add(this.labelX20);
            this.groupPanel1.DrawTitleBox = false;
            this.groupPanel1.Font = null;
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupPanel1.Style.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // labelX22
            // 
            this.labelX22.AccessibleDescription = null;
            this.labelX22.AccessibleName = null;
            resources.ApplyResources(this.labelX22, "labelX22");
            this.labelX22.BackgroundImage = null;
            this.labelX22.CommandParameter = null;
            this.labelX22.Font = null;
            this.labelX22.Name = "labelX22";
            // 
            // endSizeDoubleInput
            // 
            this.endSizeDoubleInput.AccessibleDescription = null;
            this.endSizeDoubleInput.AccessibleName = null;
            resources.ApplyResources(this.endSizeDoubleInput, "endSizeDoubleInput");
            this.endSizeDoubleInput.BackgroundImage = null;
            this.endSizeDoubleInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.endSizeDoubleInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("endSizeDoubleInput.ButtonClear.DisplayPosition")));
            this.endSizeDoubleInput.ButtonClear.Image = null;
            this.endSizeDoubleInput.ButtonClear.Text = resources.GetString("endSizeDoubleInput.ButtonClear.Text");
            this.endSizeDoubleInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("endSizeDoubleInput.ButtonCustom.DisplayPosition")));
            this.endSizeDoubleInput.ButtonCustom.Image = null;
            this.endSizeDoubleInput.ButtonCustom.Text = resources.GetString("endSizeDoubleInput.ButtonCustom.Text");
            this.endSizeDoubleInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("endSizeDoubleInput.ButtonCustom2.DisplayPosition")));
            this.endSizeDoubleInput.ButtonCustom2.Image = null;
            this.endSizeDoubleInput.ButtonCustom2.Text = resources.GetString("endSizeDoubleInput.ButtonCustom2.Text");
            this.endSizeDoubleInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("endSizeDoubleInput.ButtonDropDown.DisplayPosition")));
            this.endSizeDoubleInput.ButtonDropDown.Image = null;
            this.endSizeDoubleInput.ButtonDropDown.Text = resources.GetString("endSizeDoubleInput.ButtonDropDown.Text");
            this.endSizeDoubleInput.CommandParameter = null;
            this.endSizeDoubleInput.Font = null;
            this.endSizeDoubleInput.Increment = 1;
            this.endSizeDoubleInput.Name = "endSizeDoubleInput";
            this.endSizeDoubleInput.ShowUpDown = true;
            this.endSizeDoubleInput.Value = 3;
            // 
            // labelX23
            // 
            this.labelX23.AccessibleDescription = null;
            this.labelX23.AccessibleName = null;
            resources.ApplyResources(this.labelX23, "labelX23");
            this.labelX23.BackgroundImage = null;
            this.labelX23.CommandParameter = null;
            this.labelX23.Font = null;
            this.labelX23.Name = "labelX23";
            // 
            // beginSizeDoubleInput
            // 
            this.beginSizeDoubleInput.AccessibleDescription = null;
            this.beginSizeDoubleInput.AccessibleName = null;
            resources.ApplyResources(this.beginSizeDoubleInput, "beginSizeDoubleInput");
            this.beginSizeDoubleInput.BackgroundImage = null;
            this.beginSizeDoubleInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.beginSizeDoubleInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("beginSizeDoubleInput.ButtonClear.DisplayPosition")));
            this.beginSizeDoubleInput.ButtonClear.Image = null;
            this.beginSizeDoubleInput.ButtonClear.Text = resources.GetString("beginSizeDoubleInput.ButtonClear.Text");
            this.beginSizeDoubleInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("beginSizeDoubleInput.ButtonCustom.DisplayPosition")));
            this.beginSizeDoubleInput.ButtonCustom.Image = null;
            this.beginSizeDoubleInput.ButtonCustom.Text = resources.GetString("beginSizeDoubleInput.ButtonCustom.Text");
            this.beginSizeDoubleInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("beginSizeDoubleInput.ButtonCustom2.DisplayPosition")));
            this.beginSizeDoubleInput.ButtonCustom2.Image = null;
            this.beginSizeDoubleInput.ButtonCustom2.Text = resources.GetString("beginSizeDoubleInput.ButtonCustom2.Text");
            this.beginSizeDoubleInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("beginSizeDoubleInput.ButtonDropDown.DisplayPosition")));
            this.beginSizeDoubleInput.ButtonDropDown.Image = null;
            this.beginSizeDoubleInput.ButtonDropDown.Text = resources.GetString("beginSizeDoubleInput.ButtonDropDown.Text");
            this.beginSizeDoubleInput.CommandParameter = null;
            this.beginSizeDoubleInput.Font = null;
            this.beginSizeDoubleInput.Increment = 1;
            this.beginSizeDoubleInput.Name = "beginSizeDoubleInput";
            this.beginSizeDoubleInput.ShowUpDown = true;
            this.beginSizeDoubleInput.Value = 3;
            // 
            // arrowEndPicker
            // 
            this.arrowEndPicker.AccessibleDescription = null;
            this.arrowEndPicker.AccessibleName = null;
            this.arrowEndPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.arrowEndPicker, "arrowEndPicker");
            this.arrowEndPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.arrowEndPicker.CommandParameter = null;
            this.arrowEndPicker.Font = null;
            this.arrowEndPicker.Image = ((System.Drawing.Image)(resources.GetObject("arrowEndPicker.Image")));
            this.arrowEndPicker.Name = "arrowEndPicker";
            this.arrowEndPicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            // 
            // labelX21
            // 
            this.labelX21.AccessibleDescription = null;
            this.labelX21.AccessibleName = null;
            resources.ApplyResources(this.labelX21, "labelX21");
            this.labelX21.BackgroundImage = null;
            this.labelX21.CommandParameter = null;
            this.labelX21.Font = null;
            this.labelX21.Name = "labelX21";
            // 
            // arrowHeadPicker
            // 
            this.arrowHeadPicker.AccessibleDescription = null;
            this.arrowHeadPicker.AccessibleName = null;
            this.arrowHeadPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.arrowHeadPicker, "arrowHeadPicker");
            this.arrowHeadPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.arrowHeadPicker.CommandParameter = null;
            this.arrowHeadPicker.Font = null;
            this.arrowHeadPicker.Image = ((System.Drawing.Image)(resources.GetObject("arrowHeadPicker.Image")));
            this.arrowHeadPicker.Name = "arrowHeadPicker";
            this.arrowHeadPicker.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            // 
            // labelX20
            // 
            this.labelX20.AccessibleDescription = null;
            this.labelX20.AccessibleName = null;
            resources.ApplyResources(this.labelX20, "labelX20");
            this.labelX20.BackgroundImage = null;
            this.labelX20.CommandParameter = null;
            this.labelX20.Font = null;
            this.labelX20.Name = "labelX20";
            // 
            // lineStyleJoinComboBox
            // 
            this.lineStyleJoinComboBox.AccessibleDescription = null;
            this.lineStyleJoinComboBox.AccessibleName = null;
            resources.ApplyResources(this.lineStyleJoinComboBox, "lineStyleJoinComboBox");
            this.lineStyleJoinComboBox.BackgroundImage = null;
            this.lineStyleJoinComboBox.CommandParameter = null;
            this.lineStyleJoinComboBox.DisplayMember = "Text";
            this.lineStyleJoinComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lineStyleJoinComboBox.Font = null;
            this.lineStyleJoinComboBox.FormattingEnabled = true;
            this.lineStyleJoinComboBox.Items.AddRange(new object[] {
            this.lineJoinRoundComboItem,
            this.lineBevelComboItem,
            this.lineMiterComboItem});
            this.lineStyleJoinComboBox.Name = "lineStyleJoinComboBox";
            // 
            // lineJoinRoundComboItem
            // 
            this.lineJoinRoundComboItem.Image = null;
            resources.ApplyResources(this.lineJoinRoundComboItem, "lineJoinRoundComboItem");
            // 
            // lineBevelComboItem
            // 
            this.lineBevelComboItem.Image = null;
            resources.ApplyResources(this.lineBevelComboItem, "lineBevelComboItem");
            // 
            // lineMiterComboItem
            // 
            this.lineMiterComboItem.Image = null;
            resources.ApplyResources(this.lineMiterComboItem, "lineMiterComboItem");
            // 
            // labelX19
            // 
            this.labelX19.AccessibleDescription = null;
            this.labelX19.AccessibleName = null;
            resources.ApplyResources(this.labelX19, "labelX19");
            this.labelX19.BackgroundImage = null;
            this.labelX19.CommandParameter = null;
            this.labelX19.Font = null;
            this.labelX19.Name = "labelX19";
            // 
            // lineStyleCapComboBox
            // 
            this.lineStyleCapComboBox.AccessibleDescription = null;
            this.lineStyleCapComboBox.AccessibleName = null;
            resources.ApplyResources(this.lineStyleCapComboBox, "lineStyleCapComboBox");
            this.lineStyleCapComboBox.BackgroundImage = null;
            this.lineStyleCapComboBox.CommandParameter = null;
            this.lineStyleCapComboBox.DisplayMember = "Text";
            this.lineStyleCapComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lineStyleCapComboBox.Font = null;
            this.lineStyleCapComboBox.FormattingEnabled = true;
            this.lineStyleCapComboBox.Items.AddRange(new object[] {
            this.lineSquareComboItem,
            this.lineCapRoundComboItem,
            this.lineFlatComboItem});
            this.lineStyleCapComboBox.Name = "lineStyleCapComboBox";
            // 
            // lineSquareComboItem
            // 
            this.lineSquareComboItem.Image = null;
            resources.ApplyResources(this.lineSquareComboItem, "lineSquareComboItem");
            // 
            // lineCapRoundComboItem
            // 
            this.lineCapRoundComboItem.Image = null;
            resources.ApplyResources(this.lineCapRoundComboItem, "lineCapRoundComboItem");
            // 
            // lineFlatComboItem
            // 
            this.lineFlatComboItem.Image = null;
            resources.ApplyResources(this.lineFlatComboItem, "lineFlatComboItem");
            // 
            // labelX18
            // 
            this.labelX18.AccessibleDescription = null;
            this.labelX18.AccessibleName = null;
            resources.ApplyResources(this.labelX18, "labelX18");
            this.labelX18.BackgroundImage = null;
            this.labelX18.CommandParameter = null;
            this.labelX18.Font = null;
            this.labelX18.Name = "labelX18";
            // 
            // labelX17
            // 
            this.labelX17.AccessibleDescription = null;
            this.labelX17.AccessibleName = null;
            resources.ApplyResources(this.labelX17, "labelX17");
            this.labelX17.BackgroundImage = null;
            this.labelX17.CommandParameter = null;
            this.labelX17.Font = null;
            this.labelX17.Name = "labelX17";
            // 
            // labelX16
            // 
            this.labelX16.AccessibleDescription = null;
            this.labelX16.AccessibleName = null;
            resources.ApplyResources(this.labelX16, "labelX16");
            this.labelX16.BackgroundImage = null;
            this.labelX16.CommandParameter = null;
            this.labelX16.Font = null;
            this.labelX16.Name = "labelX16";
            // 
            // labelX15
            // 
            this.labelX15.AccessibleDescription = null;
            this.labelX15.AccessibleName = null;
            resources.ApplyResources(this.labelX15, "labelX15");
            this.labelX15.BackgroundImage = null;
            this.labelX15.CommandParameter = null;
            this.labelX15.Font = null;
            this.labelX15.Name = "labelX15";
            // 
            // labelX8
            // 
            this.labelX8.AccessibleDescription = null;
            this.labelX8.AccessibleName = null;
            resources.ApplyResources(this.labelX8, "labelX8");
            this.labelX8.BackgroundImage = null;
            this.labelX8.CommandParameter = null;
            this.labelX8.Name = "labelX8";
            // 
            // shadowPanelEx
            // 
            this.shadowPanelEx.AccessibleDescription = null;
            this.shadowPanelEx.AccessibleName = null;
            resources.ApplyResources(this.shadowPanelEx, "shadowPanelEx");
            this.shadowPanelEx.Controls.Add(this.offsetXIintegerInput);
            this.shadowPanelEx.Controls.Add(this.labelX9);
            this.shadowPanelEx.Controls.Add(this.offsetYIntegerInput);
            this.shadowPanelEx.Controls.Add(this.labelX12);
            this.shadowPanelEx.Controls.Add(this.labelX11);
            this.shadowPanelEx.Font = null;
            this.shadowPanelEx.Name = "shadowPanelEx";
            this.shadowPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.shadowPanelEx.Style.BackColor1.Color = System.Drawing.Color.White;
            this.shadowPanelEx.Style.BackColor2.Color = System.Drawing.Color.White;
            this.shadowPanelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.shadowPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.shadowPanelEx.Style.GradientAngle = 90;
            // 
            // offsetXIintegerInput
            // 
            this.offsetXIintegerInput.AccessibleDescription = null;
            this.offsetXIintegerInput.AccessibleName = null;
            resources.ApplyResources(this.offsetXIintegerInput, "offsetXIintegerInput");
            this.offsetXIintegerInput.BackgroundImage = null;
            this.offsetXIintegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.offsetXIintegerInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("offsetXIintegerInput.ButtonClear.DisplayPosition")));
            this.offsetXIintegerInput.ButtonClear.Image = null;
            this.offsetXIintegerInput.ButtonClear.Text = resources.GetString("offsetXIintegerInput.ButtonClear.Text");
            this.offsetXIintegerInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("offsetXIintegerInput.ButtonCustom.DisplayPosition")));
            this.offsetXIintegerInput.ButtonCustom.Image = null;
            this.offsetXIintegerInput.ButtonCustom.Text = resources.GetString("offsetXIintegerInput.ButtonCustom.Text");
            this.offsetXIintegerInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("offsetXIintegerInput.ButtonCustom2.DisplayPosition")));
            this.offsetXIintegerInput.ButtonCustom2.Image = null;
            this.offsetXIintegerInput.ButtonCustom2.Text = resources.GetString("offsetXIintegerInput.ButtonCustom2.Text");
            this.offsetXIintegerInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("offsetXIintegerInput.ButtonDropDown.DisplayPosition")));
            this.offsetXIintegerInput.ButtonDropDown.Image = null;
            this.offsetXIintegerInput.ButtonDropDown.Text = resources.GetString("offsetXIintegerInput.ButtonDropDown.Text");
            this.offsetXIintegerInput.CommandParameter = null;
            this.offsetXIintegerInput.Font = null;
            this.offsetXIintegerInput.Name = "offsetXIintegerInput";
            this.offsetXIintegerInput.ShowUpDown = true;
            this.offsetXIintegerInput.ValueChanged += new System.EventHandler(this.updateShadow);
            // 
            // labelX9
            // 
            this.labelX9.AccessibleDescription = null;
            this.labelX9.AccessibleName = null;
            resources.ApplyResources(this.labelX9, "labelX9");
            this.labelX9.BackgroundImage = null;
            this.labelX9.CommandParameter = null;
            this.labelX9.Name = "labelX9";
            // 
            // offsetYIntegerInput
            // 
            this.offsetYIntegerInput.AccessibleDescription = null;
            this.offsetYIntegerInput.AccessibleName = null;
            resources.ApplyResources(this.offsetYIntegerInput, "offsetYIntegerInput");
            this.offsetYIntegerInput.BackgroundImage = null;
            this.offsetYIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.offsetYIntegerInput.ButtonClear.DisplayPosition = ((int)(resources.GetObject("offsetYIntegerInput.ButtonClear.DisplayPosition")));
            this.offsetYIntegerInput.ButtonClear.Image = null;
            this.offsetYIntegerInput.ButtonClear.Text = resources.GetString("offsetYIntegerInput.ButtonClear.Text");
            this.offsetYIntegerInput.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("offsetYIntegerInput.ButtonCustom.DisplayPosition")));
            this.offsetYIntegerInput.ButtonCustom.Image = null;
            this.offsetYIntegerInput.ButtonCustom.Text = resources.GetString("offsetYIntegerInput.ButtonCustom.Text");
            this.offsetYIntegerInput.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("offsetYIntegerInput.ButtonCustom2.DisplayPosition")));
            this.offsetYIntegerInput.ButtonCustom2.Image = null;
            this.offsetYIntegerInput.ButtonCustom2.Text = resources.GetString("offsetYIntegerInput.ButtonCustom2.Text");
            this.offsetYIntegerInput.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("offsetYIntegerInput.ButtonDropDown.DisplayPosition")));
            this.offsetYIntegerInput.ButtonDropDown.Image = null;
            this.offsetYIntegerInput.ButtonDropDown.Text = resources.GetString("offsetYIntegerInput.ButtonDropDown.Text");
            this.offsetYIntegerInput.CommandParameter = null;
            this.offsetYIntegerInput.Font = null;
            this.offsetYIntegerInput.Name = "offsetYIntegerInput";
            this.offsetYIntegerInput.ShowUpDown = true;
            this.offsetYIntegerInput.ValueChanged += new System.EventHandler(this.updateShadow);
            // 
            // labelX12
            // 
            this.labelX12.AccessibleDescription = null;
            this.labelX12.AccessibleName = null;
            resources.ApplyResources(this.labelX12, "labelX12");
            this.labelX12.BackgroundImage = null;
            this.labelX12.CommandParameter = null;
            this.labelX12.Font = null;
            this.labelX12.Name = "labelX12";
            // 
            // labelX11
            // 
            this.labelX11.AccessibleDescription = null;
            this.labelX11.AccessibleName = null;
            resources.ApplyResources(this.labelX11, "labelX11");
            this.labelX11.BackgroundImage = null;
            this.labelX11.CommandParameter = null;
            this.labelX11.Font = null;
            this.labelX11.Name = "labelX11";
            // 
            // textBoxPanelEx
            // 
            this.textBoxPanelEx.AccessibleDescription = null;
            this.textBoxPanelEx.AccessibleName = null;
            resources.ApplyResources(this.textBoxPanelEx, "textBoxPanelEx");
            this.textBoxPanelEx.Controls.Add(this.LinkTextGroupPanel);
            this.textBoxPanelEx.Controls.Add(this.ShapeTextGroupPanel);
            this.textBoxPanelEx.Controls.Add(this.comboBoxEx4);
            this.textBoxPanelEx.Controls.Add(this.labelX14);
            this.textBoxPanelEx.Controls.Add(this.labelX10);
            this.textBoxPanelEx.Font = null;
            this.textBoxPanelEx.Name = "textBoxPanelEx";
            this.textBoxPanelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.textBoxPanelEx.Style.BackColor1.Color = System.Drawing.Color.White;
            this.textBoxPanelEx.Style.BackColor2.Color = System.Drawing.Color.White;
            this.textBoxPanelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.textBoxPanelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.textBoxPanelEx.Style.GradientAngle = 90;
            // 
            // LinkTextGroupPanel
            // 
            this.LinkTextGroupPanel.AccessibleDescription = null;
            this.LinkTextGroupPanel.AccessibleName = null;
            resources.ApplyResources(this.LinkTextGroupPanel, "LinkTextGroupPanel");
            this.LinkTextGroupPanel.BackColor = System.Drawing.Color.Transparent;
            this.LinkTextGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.LinkTextGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.LinkTextGroupPanel.Controls.Add(this.labelX27);
            this.LinkTextGroupPanel.Controls.Add(this.linkStyleComboBox);
            this.LinkTextGroupPanel.DrawTitleBox = false;
            this.LinkTextGroupPanel.Font = null;
            this.LinkTextGroupPanel.Name = "LinkTextGroupPanel";
            this.LinkTextGroupPanel.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.LinkTextGroupPanel.Style.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.LinkTextGroupPanel.Style.BackColorGradientAngle = 90;
            this.LinkTextGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LinkTextGroupPanel.Style.BorderBottomWidth = 1;
            this.LinkTextGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.LinkTextGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LinkTextGroupPanel.Style.BorderLeftWidth = 1;
            this.LinkTextGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LinkTextGroupPanel.Style.BorderRightWidth = 1;
            this.LinkTextGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LinkTextGroupPanel.Style.BorderTopWidth = 1;
            this.LinkTextGroupPanel.Style.CornerDiameter = 4;
            this.LinkTextGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.LinkTextGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.LinkTextGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // labelX27
            // 
            this.labelX27.AccessibleDescription = null;
            this.labelX27.AccessibleName = null;
            resources.ApplyResources(this.labelX27, "labelX27");
            this.labelX27.BackgroundImage = null;
            this.labelX27.CommandParameter = null;
            this.labelX27.Font = null;
            this.labelX27.Name = "labelX27";
            // 
            // linkStyleComboBox
            // 
            this.linkStyleComboBox.AccessibleDescription = null;
            this.linkStyleComboBox.AccessibleName = null;
            resources.ApplyResources(this.linkStyleComboBox, "linkStyleComboBox");
            this.linkStyleComboBox.BackgroundImage = null;
            this.linkStyleComboBox.CommandParameter = null;
            this.linkStyleComboBox.DisplayMember = "Text";
            this.linkStyleComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.linkStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.linkStyleComboBox.Font = null;
            this.linkStyleComboBox.FormattingEnabled = true;
            this.linkStyleComboBox.Items.AddRange(new object[] {
            this.TextStyleCenterComboItem,
            this.TextStyleFollowComboItem,
            this.TextStyleSegmentComboItem,
            this.TextStyleRotateComboItem});
            this.linkStyleComboBox.Name = "linkStyleComboBox";
            // 
            // TextStyleCenterComboItem
            // 
            this.TextStyleCenterComboItem.Image = null;
            resources.ApplyResources(this.TextStyleCenterComboItem, "TextStyleCenterComboItem");
            // 
            // TextStyleFollowComboItem
            // 
            this.TextStyleFollowComboItem.Image = null;
            resources.ApplyResources(this.TextStyleFollowComboItem, "TextStyleFollowComboItem");
            // 
            // TextStyleSegmentComboItem
            // 
            this.TextStyleSegmentComboItem.Image = null;
            resources.ApplyResources(this.TextStyleSegmentComboItem, "TextStyleSegmentComboItem");
            // 
            // TextStyleRotateComboItem
            // 
            this.TextStyleRotateComboItem.Image = null;
            resources.ApplyResources(this.TextStyleRotateComboItem, "TextStyleRotateComboItem");
            // 
            // ShapeTextGroupPanel
            // 
            this.ShapeTextGroupPanel.AccessibleDescription = null;
            this.ShapeTextGroupPanel.AccessibleName = null;
            resources.ApplyResources(this.ShapeTextGroupPanel, "ShapeTextGroupPanel");
            this.ShapeTextGroupPanel.BackColor = System.Drawing.Color.Transparent;
            this.ShapeTextGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.ShapeTextGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ShapeTextGroupPanel.Controls.Add(this.labelX13);
            this.ShapeTextGroupPanel.Controls.Add(this.HorizontalTextBoxComboBox);
            this.ShapeTextGroupPanel.Controls.Add(this.VerticalTextBoxComboBox);
            this.ShapeTextGroupPanel.Controls.Add(this.labelX26);
            this.ShapeTextGroupPanel.DrawTitleBox = false;
            this.ShapeTextGroupPanel.Font = null;
            this.ShapeTextGroupPanel.Name = "ShapeTextGroupPanel";
            this.ShapeTextGroupPanel.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ShapeTextGroupPanel.Style.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ShapeTextGroupPanel.Style.BackColorGradientAngle = 90;
            this.ShapeTextGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ShapeTextGroupPanel.Style.BorderBottomWidth = 1;
            this.ShapeTextGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ShapeTextGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ShapeTextGroupPanel.Style.BorderLeftWidth = 1;
            this.ShapeTextGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ShapeTextGroupPanel.Style.BorderRightWidth = 1;
            this.ShapeTextGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ShapeTextGroupPanel.Style.BorderTopWidth = 1;
            this.ShapeTextGroupPanel.Style.CornerDiameter = 4;
            this.ShapeTextGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.ShapeTextGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ShapeTextGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // labelX13
            // 
            this.labelX13.AccessibleDescription = null;
            this.labelX13.AccessibleName = null;
            resources.ApplyResources(this.labelX13, "labelX13");
            this.labelX13.BackgroundImage = null;
            this.labelX13.CommandParameter = null;
            this.labelX13.Font = null;
            this.labelX13.Name = "labelX13";
            // 
            // HorizontalTextBoxComboBox
            // 
            this.HorizontalTextBoxComboBox.AccessibleDescription = null;
            this.HorizontalTextBoxComboBox.AccessibleName = null;
            resources.ApplyResources(this.HorizontalTextBoxComboBox, "HorizontalTextBoxComboBox");
            this.HorizontalTextBoxComboBox.BackgroundImage = null;
            this.HorizontalTextBoxComboBox.CommandParameter = null;
            this.HorizontalTextBoxComboBox.DisplayMember = "Text";
            this.HorizontalTextBoxComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.HorizontalTextBoxComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HorizontalTextBoxComboBox.Font = null;
            this.HorizontalTextBoxComboBox.FormattingEnabled = true;
            this.HorizontalTextBoxComboBox.Items.AddRange(new object[] {
            this.HorizontalAlignmentNearComboItem,
            this.HorizontalAlignmentCenterComboItem,
            this.HorizontalAlignmentFarComboItem});
            this.HorizontalTextBoxComboBox.Name = "HorizontalTextBoxComboBox";
            // 
            // HorizontalAlignmentNearComboItem
            // 
            this.HorizontalAlignmentNearComboItem.Image = null;
            resources.ApplyResources(this.HorizontalAlignmentNearComboItem, "HorizontalAlignmentNearComboItem");
            // 
            // HorizontalAlignmentCenterComboItem
            // 
            this.HorizontalAlignmentCenterComboItem.Image = null;
            resources.ApplyResources(this.HorizontalAlignmentCenterComboItem, "HorizontalAlignmentCenterComboItem");
            // 
            // HorizontalAlignmentFarComboItem
            // 
            this.HorizontalAlignmentFarComboItem.Image = null;
            resources.ApplyResources(this.HorizontalAlignmentFarComboItem, "HorizontalAlignmentFarComboItem");
            // 
            // VerticalTextBoxComboBox
            // 
            this.VerticalTextBoxComboBox.AccessibleDescription = null;
            this.VerticalTextBoxComboBox.AccessibleName = null;
            resources.ApplyResources(this.VerticalTextBoxComboBox, "VerticalTextBoxComboBox");
            this.VerticalTextBoxComboBox.BackgroundImage = null;
            this.VerticalTextBoxComboBox.CommandParameter = null;
            this.VerticalTextBoxComboBox.DisplayMember = "Text";
            this.VerticalTextBoxComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.VerticalTextBoxComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VerticalTextBoxComboBox.Font = null;
            this.VerticalTextBoxComboBox.FormattingEnabled = true;
            this.VerticalTextBoxComboBox.Items.AddRange(new object[] {
            this.VerticalAlignmentNearComboItem,
            this.VerticalAlignmentCenterComboItem,
            this.VerticalAlignmentFarComboItem});
            this.VerticalTextBoxComboBox.Name = "VerticalTextBoxComboBox";
            // 
            // VerticalAlignmentNearComboItem
            // 
            this.VerticalAlignmentNearComboItem.Image = null;
            resources.ApplyResources(this.VerticalAlignmentNearComboItem, "VerticalAlignmentNearComboItem");
            // 
            // VerticalAlignmentCenterComboItem
            // 
            this.VerticalAlignmentCenterComboItem.Image = null;
            resources.ApplyResources(this.VerticalAlignmentCenterComboItem, "VerticalAlignmentCenterComboItem");
            // 
            // VerticalAlignmentFarComboItem
            // 
            this.VerticalAlignmentFarComboItem.Image = null;
            resources.ApplyResources(this.VerticalAlignmentFarComboItem, "VerticalAlignmentFarComboItem");
            // 
            // labelX26
            // 
            this.labelX26.AccessibleDescription = null;
            this.labelX26.AccessibleName = null;
            resources.ApplyResources(this.labelX26, "labelX26");
            this.labelX26.BackgroundImage = null;
            this.labelX26.CommandParameter = null;
            this.labelX26.Font = null;
            this.labelX26.Name = "labelX26";
            // 
            // comboBoxEx4
            // 
            this.comboBoxEx4.AccessibleDescription = null;
            this.comboBoxEx4.AccessibleName = null;
            resources.ApplyResources(this.comboBoxEx4, "comboBoxEx4");
            this.comboBoxEx4.BackgroundImage = null;
            this.comboBoxEx4.CommandParameter = null;
            this.comboBoxEx4.DisplayMember = "Text";
            this.comboBoxEx4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxEx4.Font = null;
            this.comboBoxEx4.FormattingEnabled = true;
            this.comboBoxEx4.Name = "comboBoxEx4";
            // 
            // labelX14
            // 
            this.labelX14.AccessibleDescription = null;
            this.labelX14.AccessibleName = null;
            resources.ApplyResources(this.labelX14, "labelX14");
            this.labelX14.BackgroundImage = null;
            this.labelX14.CommandParameter = null;
            this.labelX14.Font = null;
            this.labelX14.Name = "labelX14";
            // 
            // labelX10
            // 
            this.labelX10.AccessibleDescription = null;
            this.labelX10.AccessibleName = null;
            resources.ApplyResources(this.labelX10, "labelX10");
            this.labelX10.BackgroundImage = null;
            this.labelX10.CommandParameter = null;
            this.labelX10.Name = "labelX10";
            // 
            // closeButton
            // 
            this.closeButton.AccessibleDescription = null;
            this.closeButton.AccessibleName = null;
            this.closeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.closeButton.CommandParameter = null;
            this.closeButton.Font = null;
            this.closeButton.Name = "closeButton";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // labelItem1
            // 
            resources.ApplyResources(this.labelItem1, "labelItem1");
            this.labelItem1.CommandParameter = null;
            this.labelItem1.Image = ((System.Drawing.Image)(resources.GetObject("labelItem1.Image")));
            this.labelItem1.Name = "labelItem1";
            // 
            // labelItem2
            // 
            resources.ApplyResources(this.labelItem2, "labelItem2");
            this.labelItem2.CommandParameter = null;
            this.labelItem2.Image = ((System.Drawing.Image)(resources.GetObject("labelItem2.Image")));
            this.labelItem2.Name = "labelItem2";
            // 
            // labelItem3
            // 
            resources.ApplyResources(this.labelItem3, "labelItem3");
            this.labelItem3.CommandParameter = null;
            this.labelItem3.Image = ((System.Drawing.Image)(resources.GetObject("labelItem3.Image")));
            this.labelItem3.Name = "labelItem3";
            // 
            // pictureFillPanel
            // 
            this.pictureFillPanel.AccessibleDescription = null;
            this.pictureFillPanel.AccessibleName = null;
            resources.ApplyResources(this.pictureFillPanel, "pictureFillPanel");
            this.pictureFillPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.pictureFillPanel.Controls.Add(this.alignImageComboBox);
            this.pictureFillPanel.Controls.Add(this.labelX25);
            this.pictureFillPanel.Controls.Add(this.fileButton);
            this.pictureFillPanel.Font = null;
            this.pictureFillPanel.Name = "pictureFillPanel";
            this.pictureFillPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pictureFillPanel.Style.BackColor1.Color = System.Drawing.Color.White;
            this.pictureFillPanel.Style.BackColor2.Color = System.Drawing.Color.White;
            this.pictureFillPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pictureFillPanel.Style.BorderColor.Color = System.Drawing.Color.White;
            this.pictureFillPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pictureFillPanel.Style.GradientAngle = 90;
            // 
            // alignImageComboBox
            // 
            this.alignImageComboBox.AccessibleDescription = null;
            this.alignImageComboBox.AccessibleName = null;
            resources.ApplyResources(this.alignImageComboBox, "alignImageComboBox");
            this.alignImageComboBox.BackgroundImage = null;
            this.alignImageComboBox.CommandParameter = null;
            this.alignImageComboBox.DisplayMember = "Text";
            this.alignImageComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.alignImageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.alignImageComboBox.Font = null;
            this.alignImageComboBox.FormattingEnabled = true;
            this.alignImageComboBox.Name = "alignImageComboBox";
            // 
            // labelX25
            // 
            this.labelX25.AccessibleDescription = null;
            this.labelX25.AccessibleName = null;
            resources.ApplyResources(this.labelX25, "labelX25");
            this.labelX25.BackgroundImage = null;
            this.labelX25.CommandParameter = null;
            this.labelX25.Font = null;
            this.labelX25.Name = "labelX25";
            // 
            // fileButton
            // 
            this.fileButton.AccessibleDescription = null;
            this.fileButton.AccessibleName = null;
            this.fileButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.fileButton, "fileButton");
            this.fileButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.fileButton.CommandParameter = null;
            this.fileButton.Font = null;
            this.fileButton.Name = "fileButton";
            this.fileButton.Click += new System.EventHandler(this.fileButton_Click);
            // 
            // fileDialog
            // 
            resources.ApplyResources(this.fileDialog, "fileDialog");
            // 
            // ShapeFormat
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.pictureFillPanel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.textBoxPanelEx);
            this.Controls.Add(this.shadowPanelEx);
            this.Controls.Add(this.lineStylePanelEx);
            this.Controls.Add(this.GradientFillPanel);
            this.Controls.Add(this.lineColorPanelEx);
            this.Controls.Add(this.SolidFillPanel);
            this.Controls.Add(this.fillPanelEx);
            this.Controls.Add(this.itemPanel1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShapeFormat";
            this.fillPanelEx.ResumeLayout(false);
            this.GradientFillPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gradientPositionSliderintegerInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradientTransparencyintegerInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradientAngelIntegerInput)).EndInit();
            this.SolidFillPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.transparencyIntegerInput)).EndInit();
            this.lineColorPanelEx.ResumeLayout(false);
            this.lineStylePanelEx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lineWidthInput)).EndInit();
            this.groupPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.endSizeDoubleInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginSizeDoubleInput)).EndInit();
            this.shadowPanelEx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.offsetXIintegerInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetYIntegerInput)).EndInit();
            this.textBoxPanelEx.ResumeLayout(false);
            this.LinkTextGroupPanel.ResumeLayout(false);
            this.ShapeTextGroupPanel.ResumeLayout(false);
            this.pictureFillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
