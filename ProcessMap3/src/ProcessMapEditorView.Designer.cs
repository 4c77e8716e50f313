using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Beldavia.Windows.Forms.Mvc;
using DevComponents.DotNetBar;
using log4net;
using Beldavia.ErrorTrapper;
using ProcessMap3.Controls;
using ProcessMap3.Model;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;


namespace ProcessMap3
{
    public partial class ProcessMapEditorView : Office2007RibbonForm, IProcessMapEditorView, IView<ProcessMapEditorController>
    {
        #region Instance Data


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessMapEditorView));
            this.ribbonControl1 = new DevComponents.DotNetBar.RibbonControl();
            this.ribbonPanel3 = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBar10 = new DevComponents.DotNetBar.RibbonBar();
            this.buttonItem59 = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBar9 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer39 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer35 = new DevComponents.DotNetBar.ItemContainer();
            this.AltTextBackgroundLabel = new DevComponents.DotNetBar.LabelItem();
            this.AltTextBackgroundTextBox = new DevComponents.DotNetBar.TextBoxItem();
            this.buttonItem48 = new DevComponents.DotNetBar.ButtonItem();
            this.backgroundColorPickerDropDown = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.ribbonBar4 = new DevComponents.DotNetBar.RibbonBar();
            this.buttonItem26 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer15 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.zoomComboBox = new DevComponents.DotNetBar.ComboBoxItem();
            this.to200Pcnt = new DevComponents.Editors.ComboItem();
            this.to166Pcnt = new DevComponents.Editors.ComboItem();
            this.to133Pcnt = new DevComponents.Editors.ComboItem();
            this.to125Pcnt = new DevComponents.Editors.ComboItem();
            this.to100Pcnt = new DevComponents.Editors.ComboItem();
            this.to66Pcnt = new DevComponents.Editors.ComboItem();
            this.to50Pcnt = new DevComponents.Editors.ComboItem();
            this.to33Pcnt = new DevComponents.Editors.ComboItem();
            this.to25Pcnt = new DevComponents.Editors.ComboItem();
            this.to10Pcnt = new DevComponents.Editors.ComboItem();
            this.ribbonBar3 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
            this.rulerCheckBoxItem = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer29 = new DevComponents.DotNetBar.ItemContainer();
            this.rulerUnitLabel = new DevComponents.DotNetBar.LabelItem();
            this.RulerUnitComboBox = new DevComponents.DotNetBar.ComboBoxItem();
            this.RulerUnitMilliMeter = new DevComponents.Editors.ComboItem();
            this.RulerUnitPixel = new DevComponents.Editors.ComboItem();
            this.itemContainer31 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem6 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer8 = new DevComponents.DotNetBar.ItemContainer();
            this.SnapToGridRadioButton = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer30 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem5 = new DevComponents.DotNetBar.LabelItem();
            this.GridSizeComboBox = new DevComponents.DotNetBar.ComboBoxItem();
            this.GridSize1_1 = new DevComponents.Editors.ComboItem();
            this.GridSize2_2 = new DevComponents.Editors.ComboItem();
            this.GridSize3_3 = new DevComponents.Editors.ComboItem();
            this.GridSize4_4 = new DevComponents.Editors.ComboItem();
            this.GridSize5_5 = new DevComponents.Editors.ComboItem();
            this.GridSize6_6 = new DevComponents.Editors.ComboItem();
            this.GridSize7_7 = new DevComponents.Editors.ComboItem();
            this.GridSize8_8 = new DevComponents.Editors.ComboItem();
            this.GridSize9_9 = new DevComponents.Editors.ComboItem();
            this.GridSize10_10 = new DevComponents.Editors.ComboItem();
            this.itemContainer28 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem13 = new DevComponents.DotNetBar.LabelItem();
            this.gridModeComboBox = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.ribbonPanel4 = new DevComponents.DotNetBar.RibbonPanel();
            this.ShapeStyleBar = new DevComponents.DotNetBar.RibbonBar();
            this.shapeColorPickerDropDown = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.outlineColorPickerDropDown = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.AppearanceBar = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer20 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer22 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItemStartConnector = new DevComponents.DotNetBar.LabelItem();
            this.comboBoxItemStartArrow = new DevComponents.DotNetBar.ComboBoxItem();
            this.itemContainer21 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItemEndConnector = new DevComponents.DotNetBar.LabelItem();
            this.comboBoxItemEndArrow = new DevComponents.DotNetBar.ComboBoxItem();
            this.rerouteButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer14 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.lineStyleStraightFormatCheckBox = new DevComponents.DotNetBar.CheckBoxItem();
            this.lineStyleCurvedFormatCheckBox = new DevComponents.DotNetBar.CheckBoxItem();
            this.lineStyleElbowFormatCheckBox = new DevComponents.DotNetBar.CheckBoxItem();
            this.ribbonBar14 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer16 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer36 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem10 = new DevComponents.DotNetBar.LabelItem();
            this.DiagramItemTextBox = new DevComponents.DotNetBar.TextBoxItem();
            this.itemContainer37 = new DevComponents.DotNetBar.ItemContainer();
            this.AltTextLabel = new DevComponents.DotNetBar.LabelItem();
            this.AltTextTextBox = new DevComponents.DotNetBar.TextBoxItem();
            this.itemContainer38 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem12 = new DevComponents.DotNetBar.LabelItem();
            this.linkEditorButton = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBar11 = new DevComponents.DotNetBar.RibbonBar();
            this.numericUserControl1 = new ProcessMap3.Controls.NumericUserControl();
            this.itemContainer23 = new DevComponents.DotNetBar.ItemContainer();
            this.ribbonBar7 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer17 = new DevComponents.DotNetBar.ItemContainer();
            this.format_BringToFrontButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.format_BringToFront_BringToFrontButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem52 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem54 = new DevComponents.DotNetBar.ButtonItem();
            this.format_SendToBack_SendToBackButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem66 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer18 = new DevComponents.DotNetBar.ItemContainer();
            this.buttonItem56 = new DevComponents.DotNetBar.ButtonItem();
            this.AlignLeft = new DevComponents.DotNetBar.ButtonItem();
            this.AlignCenter = new DevComponents.DotNetBar.ButtonItem();
            this.AlignRight = new DevComponents.DotNetBar.ButtonItem();
            this.Aligntop = new DevComponents.DotNetBar.ButtonItem();
            this.AlignMiddle = new DevComponents.DotNetBar.ButtonItem();
            this.AlignBottom = new DevComponents.DotNetBar.ButtonItem();
            this.DistributeVert = new DevComponents.DotNetBar.ButtonItem();
            this.DistributeHor = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem57 = new DevComponents.DotNetBar.ButtonItem();
            this.Group = new DevComponents.DotNetBar.ButtonItem();
            this.UnGroup = new DevComponents.DotNetBar.ButtonItem();
            this.rotateButton = new DevComponents.DotNetBar.ButtonItem();
            this.RotateRight90 = new DevComponents.DotNetBar.ButtonItem();
            this.RotateLeft90 = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonPanel2 = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBar8 = new DevComponents.DotNetBar.RibbonBar();
            this.galleryContainer3 = new DevComponents.DotNetBar.GalleryContainer();
            this.itemContainer34 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer19 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.checkBoxItem4 = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxItem5 = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxItem6 = new DevComponents.DotNetBar.CheckBoxItem();
            this.itemContainer33 = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem7 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer32 = new DevComponents.DotNetBar.ItemContainer();
            this.rerouteAllButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
            this.galleryContainer2 = new DevComponents.DotNetBar.GalleryContainer();
            this.homePanel = new DevComponents.DotNetBar.RibbonPanel();
            this.miniInsertRibbonBar = new DevComponents.DotNetBar.RibbonBar();
            this.miniInsertGalleryContainer = new DevComponents.DotNetBar.GalleryContainer();
            this.ribbonBar13 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer26 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer27 = new DevComponents.DotNetBar.ItemContainer();
            this.buttonItem10 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem11 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem60 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem65 = new DevComponents.DotNetBar.ButtonItem();
            this.AlignTopTextbox = new DevComponents.DotNetBar.ButtonItem();
            this.AlignMiddleTextBox = new DevComponents.DotNetBar.ButtonItem();
            this.AlignBottomTextbox = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBar5 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer9 = new DevComponents.DotNetBar.ItemContainer();
            this.comboBoxItem3 = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboBoxItem4 = new DevComponents.DotNetBar.ComboBoxItem();
            this.itemContainer11 = new DevComponents.DotNetBar.ItemContainer();
            this.buttonItem27 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem28 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem29 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer10 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer12 = new DevComponents.DotNetBar.ItemContainer();
            this.buttonItem31 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem32 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem33 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer13 = new DevComponents.DotNetBar.ItemContainer();
            this.colorPickerDropDown4 = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.LargePasteButton = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.cutButton = new DevComponents.DotNetBar.ButtonItem();
            this.copyButton = new DevComponents.DotNetBar.ButtonItem();
            this.formatPainterButton = new DevComponents.DotNetBar.ButtonItem();
            this.homeTab = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItem2 = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItem3 = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItem4 = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabItemGroup1 = new DevComponents.DotNetBar.RibbonTabItemGroup();
            this.office2007StartButton1 = new DevComponents.DotNetBar.Office2007StartButton();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.saveButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.printButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer24 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer25 = new DevComponents.DotNetBar.ItemContainer();
            this.RibbonButtonPrintItem = new DevComponents.DotNetBar.ButtonItem();
            this.RibbonButtonPrintPreviewItem = new DevComponents.DotNetBar.ButtonItem();
            this.importExportButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.copyMapButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.optionsButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.exitButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.saveButton = new DevComponents.DotNetBar.ButtonItem();
            this.QASPrintButton = new DevComponents.DotNetBar.ButtonItem();
            this.undoButton = new DevComponents.DotNetBar.ButtonItem();
            this.redoButton = new DevComponents.DotNetBar.ButtonItem();
            this.HelpButton = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.PolyLine = new DevComponents.Editors.ComboItem();
            this.Beizer = new DevComponents.Editors.ComboItem();
            this.Cascading = new DevComponents.Editors.ComboItem();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.sliderItem1 = new DevComponents.DotNetBar.SliderItem();
            this.buttonItem9 = new DevComponents.DotNetBar.ButtonItem();
            this.ruler1 = new MindFusion.Diagramming.WinForms.Ruler();
            this.diagramView1 = new MindFusion.Diagramming.WinForms.DiagramView();
            this.diagram1 = new MindFusion.Diagramming.Diagram();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.groupingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unGrooupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.middlebottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.distributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distributeVerticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bringToFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bringToFrontToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.bringForwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToBackToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.sendBackwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.sizeAndPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.formatShapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditTextSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.editTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hyperTextSeperator = new System.Windows.Forms.ToolStripSeparator();
            this.hyperlinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectorTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.straightConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.straightSelectedConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elbowConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elbowSelectedConnectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.curvedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.curvedSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rerouteConnectorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.rulerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.formatBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rerouteAllConnectorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.straightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.straightSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcsSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.breakOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.breakOffSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBoxItem7 = new DevComponents.DotNetBar.ComboBoxItem();
            this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSite4 = new DevComponents.DotNetBar.DockSite();
            this.dockSite1 = new DevComponents.DotNetBar.DockSite();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonItem25 = new DevComponents.DotNetBar.ButtonItem();
            this.balloonTip1 = new DevComponents.DotNetBar.BalloonTip();
            this.Panel_QuickFormatBar = new DevComponents.DotNetBar.PanelEx();
            this.bar3 = new DevComponents.DotNetBar.Bar();
            this.ContextBarBoldBtn = new DevComponents.DotNetBar.ButtonItem();
            this.ContextBarItalicBtn = new DevComponents.DotNetBar.ButtonItem();
            this.ContextBarUnderlinedBtn = new DevComponents.DotNetBar.ButtonItem();
            this.ContextbarAlignLeftBtn = new DevComponents.DotNetBar.ButtonItem();
            this.ContextbarAlignCenterBtn = new DevComponents.DotNetBar.ButtonItem();
            this.ContextBarAlignRightBtn = new DevComponents.DotNetBar.ButtonItem();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.ContextBarFontComboBox = new DevComponents.DotNetBar.ComboBoxItem();
            this.ContextBarFontSizeComboBox = new DevComponents.DotNetBar.ComboBoxItem();
            this.ContextBarIncreaseFontBtn = new DevComponents.DotNetBar.ButtonItem();
            this.ContextBarDecreaseFontBtn = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.buttonItem15 = new DevComponents.DotNetBar.ButtonItem();
            this.diagram2 = new MindFusion.Diagramming.Diagram();
            this.buttonItem45 = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonControl1.SuspendLayout();
            this.ribbonPanel3.SuspendLayout();
            this.ribbonPanel4.SuspendLayout();
            this.ribbonBar11.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
            this.homePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.ruler1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.Panel_QuickFormatBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // ribbonControl1
            //
            this.ribbonControl1.CaptionVisible = true;
            this.ribbonControl1.Controls.Add(this.homePanel);
            this.ribbonControl1.Controls.Add(this.ribbonPanel4);
            this.ribbonControl1.Controls.Add(this.ribbonPanel3);
            this.ribbonControl1.Controls.Add(this.ribbonPanel2);
            resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
            this.ribbonControl1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.homeTab,
            this.ribbonTabItem2,
            this.ribbonTabItem3,
            this.ribbonTabItem4});
            this.ribbonControl1.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.office2007StartButton1,
            this.saveButton,
            this.QASPrintButton,
            this.undoButton,
            this.redoButton,
            this.HelpButton,
            this.qatCustomizeItem1});
            this.ribbonControl1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonControl1.TabGroupHeight = 14;
            this.ribbonControl1.TabGroups.AddRange(new DevComponents.DotNetBar.RibbonTabItemGroup[] {
            this.ribbonTabItemGroup1});
            this.ribbonControl1.TabGroupsVisible = true;
            this.ribbonControl1.TitleText = "Valnomex AB - ProcessMap3";
            //
            // ribbonPanel3
            //
            this.ribbonPanel3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonPanel3.Controls.Add(this.ribbonBar10);
            this.ribbonPanel3.Controls.Add(this.ribbonBar9);
            this.ribbonPanel3.Controls.Add(this.ribbonBar4);
            this.ribbonPanel3.Controls.Add(this.ribbonBar3);
            resources.ApplyResources(this.ribbonPanel3, "ribbonPanel3");
            this.ribbonPanel3.Name = "ribbonPanel3";
            //
            // ribbonBar10
            //
            this.ribbonBar10.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar10, "ribbonBar10");
            this.ribbonBar10.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem59});
            this.ribbonBar10.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar10.Name = "ribbonBar10";
            this.ribbonBar10.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // buttonItem59
            //
            this.buttonItem59.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem59.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem59.Image")));
            this.buttonItem59.ImagePaddingHorizontal = 8;
            this.buttonItem59.Name = "buttonItem59";
            this.buttonItem59.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonItem59, "buttonItem59");
            this.buttonItem59.Click += new System.EventHandler(this.OpenOverviewDialog_Click);
            //
            // ribbonBar9
            //
            this.ribbonBar9.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar9, "ribbonBar9");
            this.ribbonBar9.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer39});
            this.ribbonBar9.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar9.Name = "ribbonBar9";
            this.ribbonBar9.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // itemContainer39
            //
            this.itemContainer39.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer39.Name = "itemContainer39";
            this.itemContainer39.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer35,
            this.buttonItem48,
            this.backgroundColorPickerDropDown});
            this.itemContainer39.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            //
            // itemContainer35
            //
            this.itemContainer35.Name = "itemContainer35";
            this.itemContainer35.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.AltTextBackgroundLabel,
            this.AltTextBackgroundTextBox});
            //
            // AltTextBackgroundLabel
            //
            this.AltTextBackgroundLabel.Image = global::ProcessMap3.Properties.Resources.alttext_48;
            this.AltTextBackgroundLabel.Name = "AltTextBackgroundLabel";
            this.AltTextBackgroundLabel.PaddingLeft = 3;
            resources.ApplyResources(this.AltTextBackgroundLabel, "AltTextBackgroundLabel");
            //
            // AltTextBackgroundTextBox
            //
            resources.ApplyResources(this.AltTextBackgroundTextBox, "AltTextBackgroundTextBox");
            this.AltTextBackgroundTextBox.Name = "AltTextBackgroundTextBox";
            this.AltTextBackgroundTextBox.TextBoxWidth = 100;
            this.AltTextBackgroundTextBox.WatermarkColor = System.Drawing.SystemColors.GrayText;
            //
            // buttonItem48
            //
            this.buttonItem48.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem48.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem48.Image")));
            this.buttonItem48.ImagePaddingHorizontal = 8;
            this.buttonItem48.Name = "buttonItem48";
            this.buttonItem48.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonItem48, "buttonItem48");
            this.buttonItem48.Click += new System.EventHandler(this.SetBackground_Click);
            //
            // backgroundColorPickerDropDown
            //
            this.backgroundColorPickerDropDown.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.backgroundColorPickerDropDown.Image = ((System.Drawing.Image)(frmMain.menuItem5_Image));
            this.backgroundColorPickerDropDown.ImagePaddingHorizontal = 8;
            this.backgroundColorPickerDropDown.Name = "backgroundColorPickerDropDown";
            this.backgroundColorPickerDropDown.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.backgroundColorPickerDropDown, "backgroundColorPickerDropDown");
            //
            // ribbonBar4
            //
            this.ribbonBar4.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar4, "ribbonBar4");
            this.ribbonBar4.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem26,
            this.itemContainer15});
            this.ribbonBar4.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar4.Name = "ribbonBar4";
            this.ribbonBar4.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // buttonItem26
            //
            this.buttonItem26.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem26.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem26.Image")));
            this.buttonItem26.ImagePaddingHorizontal = 8;
            this.buttonItem26.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.buttonItem26.Name = "buttonItem26";
            this.buttonItem26.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.buttonItem26, "buttonItem26");
            this.buttonItem26.Click += new System.EventHandler(this.ZoomToFit_Click);
            //
            // itemContainer15
            //
            this.itemContainer15.Name = "itemContainer15";
            this.itemContainer15.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem3,
            this.zoomComboBox});
            //
            // labelItem3
            //
            this.labelItem3.CanCustomize = false;
            this.labelItem3.Image = ((System.Drawing.Image)(resources.GetObject("labelItem3.Image")));
            this.labelItem3.Name = "labelItem3";
            //
            // zoomComboBox
            //
            resources.ApplyResources(this.zoomComboBox, "zoomComboBox");
            this.zoomComboBox.DropDownHeight = 106;
            this.zoomComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.zoomComboBox.Items.AddRange(new object[] {
            this.to200Pcnt,
            this.to166Pcnt,
            this.to133Pcnt,
            this.to125Pcnt,
            this.to100Pcnt,
            this.to66Pcnt,
            this.to50Pcnt,
            this.to33Pcnt,
            this.to25Pcnt,
            this.to10Pcnt});
            this.zoomComboBox.Name = "zoomComboBox";
            this.zoomComboBox.LostFocus += new System.EventHandler(this.ZoomComboBox_LostFocus);
            this.zoomComboBox.SelectedIndexChanged += new System.EventHandler(this.ZoomComboBox_SelectedIndexChanged);
            //
            // to200Pcnt
            //
            resources.ApplyResources(this.to200Pcnt, "to200Pcnt");
            //
            // to166Pcnt
            //
            resources.ApplyResources(this.to166Pcnt, "to166Pcnt");
            //
            // to133Pcnt
            //
            resources.ApplyResources(this.to133Pcnt, "to133Pcnt");
            //
            // to125Pcnt
            //
            resources.ApplyResources(this.to125Pcnt, "to125Pcnt");
            //
            // to100Pcnt
            //
            resources.ApplyResources(this.to100Pcnt, "to100Pcnt");
            //
            // to66Pcnt
            //
            resources.ApplyResources(this.to66Pcnt, "to66Pcnt");
            //
            // to50Pcnt
            //
            resources.ApplyResources(this.to50Pcnt, "to50Pcnt");
            //
            // to33Pcnt
            //
            resources.ApplyResources(this.to33Pcnt, "to33Pcnt");
            //
            // to25Pcnt
            //
            resources.ApplyResources(this.to25Pcnt, "to25Pcnt");
            //
            // to10Pcnt
            //
            resources.ApplyResources(this.to10Pcnt, "to10Pcnt");
            //
            // ribbonBar3
            //
            this.ribbonBar3.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar3, "ribbonBar3");
            this.ribbonBar3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer7,
            this.itemContainer31,
            this.itemContainer8});
            this.ribbonBar3.ItemSpacing = 5;
            this.ribbonBar3.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar3.Name = "ribbonBar3";
            this.ribbonBar3.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // itemContainer7
            //
            this.itemContainer7.BackgroundStyle.BorderRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.itemContainer7.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rulerCheckBoxItem,
            this.itemContainer29});
            //
            // rulerCheckBoxItem
            //
            this.rulerCheckBoxItem.Checked = true;
            this.rulerCheckBoxItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rulerCheckBoxItem.Name = "rulerCheckBoxItem";
            resources.ApplyResources(this.rulerCheckBoxItem, "rulerCheckBoxItem");
            //
            // itemContainer29
            //
            this.itemContainer29.ItemSpacing = 0;
            this.itemContainer29.Name = "itemContainer29";
            this.itemContainer29.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rulerUnitLabel,
            this.RulerUnitComboBox});
            //
            // rulerUnitLabel
            //
            this.rulerUnitLabel.Image = ((System.Drawing.Image)(resources.GetObject("rulerUnitLabel.Image")));
            this.rulerUnitLabel.Name = "rulerUnitLabel";
            resources.ApplyResources(this.rulerUnitLabel, "rulerUnitLabel");
            //
            // RulerUnitComboBox
            //
            resources.ApplyResources(this.RulerUnitComboBox, "RulerUnitComboBox");
            this.RulerUnitComboBox.ComboWidth = 75;
            this.RulerUnitComboBox.DropDownHeight = 106;
            this.RulerUnitComboBox.Items.AddRange(new object[] {
            this.RulerUnitMilliMeter,
            this.RulerUnitPixel});
            this.RulerUnitComboBox.Name = "RulerUnitComboBox";
            this.RulerUnitComboBox.SelectedIndexChanged += new System.EventHandler(this.RulerUnitComboBox_SelectedIndexChanged);
            //
            // RulerUnitMilliMeter
            //
            resources.ApplyResources(this.RulerUnitMilliMeter, "RulerUnitMilliMeter");
            //
            // RulerUnitPixel
            //
            resources.ApplyResources(this.RulerUnitPixel, "RulerUnitPixel");
            //
            // itemContainer31
            //
            this.itemContainer31.BackgroundStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.itemContainer31.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.itemContainer31.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer31.Name = "itemContainer31";
            this.itemContainer31.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem6});
            //
            // labelItem6
            //
            this.labelItem6.CanCustomize = false;
            this.labelItem6.Name = "labelItem6";
            //
            // itemContainer8
            //
            this.itemContainer8.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.SnapToGridRadioButton,
            this.itemContainer30,
            this.itemContainer28});
            //
            // SnapToGridRadioButton
            //
            this.SnapToGridRadioButton.Name = "SnapToGridRadioButton";
            resources.ApplyResources(this.SnapToGridRadioButton, "SnapToGridRadioButton");
            this.SnapToGridRadioButton.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.SnapToGrid_CheckedChanged);
            //
            // itemContainer30
            //
            this.itemContainer30.Name = "itemContainer30";
            this.itemContainer30.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem5,
            this.GridSizeComboBox});
            //
            // labelItem5
            //
            this.labelItem5.Image = ((System.Drawing.Image)(resources.GetObject("labelItem5.Image")));
            this.labelItem5.Name = "labelItem5";
            resources.ApplyResources(this.labelItem5, "labelItem5");
            this.labelItem5.Width = 75;
            //
            // GridSizeComboBox
            //
            resources.ApplyResources(this.GridSizeComboBox, "GridSizeComboBox");
            this.GridSizeComboBox.DropDownHeight = 106;
            this.GridSizeComboBox.Items.AddRange(new object[] {
            this.GridSize1_1,
            this.GridSize2_2,
            this.GridSize3_3,
            this.GridSize4_4,
            this.GridSize5_5,
            this.GridSize6_6,
            this.GridSize7_7,
            this.GridSize8_8,
            this.GridSize9_9,
            this.GridSize10_10});
            this.GridSizeComboBox.Name = "GridSizeComboBox";
            this.GridSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.GridSize_Changed);
            //
            // GridSize1_1
            //
            resources.ApplyResources(this.GridSize1_1, "GridSize1_1");
            this.GridSize1_1.TextLineAlignment = System.Drawing.StringAlignment.Far;
            //
            // GridSize2_2
            //
            resources.ApplyResources(this.GridSize2_2, "GridSize2_2");
            //
            // GridSize3_3
            //
            resources.ApplyResources(this.GridSize3_3, "GridSize3_3");
            //
            // GridSize4_4
            //
            resources.ApplyResources(this.GridSize4_4, "GridSize4_4");
            //
            // GridSize5_5
            //
            resources.ApplyResources(this.GridSize5_5, "GridSize5_5");
            //
            // GridSize6_6
            //
            resources.ApplyResources(this.GridSize6_6, "GridSize6_6");
            //
            // GridSize7_7
            //
            resources.ApplyResources(this.GridSize7_7, "GridSize7_7");
            //
            // GridSize8_8
            //
            resources.ApplyResources(this.GridSize8_8, "GridSize8_8");
            //
            // GridSize9_9
            //
            resources.ApplyResources(this.GridSize9_9, "GridSize9_9");
            //
            // GridSize10_10
            //
            resources.ApplyResources(this.GridSize10_10, "GridSize10_10");
            //
            // itemContainer28
            //
            this.itemContainer28.Name = "itemContainer28";
            this.itemContainer28.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem13,
            this.gridModeComboBox});
            //
            // labelItem13
            //
            this.labelItem13.Image = ((System.Drawing.Image)(resources.GetObject("labelItem13.Image")));
            this.labelItem13.Name = "labelItem13";
            resources.ApplyResources(this.labelItem13, "labelItem13");
            this.labelItem13.Width = 75;
            //
            // gridModeComboBox
            //
            resources.ApplyResources(this.gridModeComboBox, "gridModeComboBox");
            this.gridModeComboBox.DropDownHeight = 106;
            this.gridModeComboBox.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2,
            this.comboItem3});
            this.gridModeComboBox.Name = "gridModeComboBox";
            //
            // comboItem1
            //
            resources.ApplyResources(this.comboItem1, "comboItem1");
            //
            // comboItem2
            //
            resources.ApplyResources(this.comboItem2, "comboItem2");
            //
            // comboItem3
            //
            resources.ApplyResources(this.comboItem3, "comboItem3");
            //
            // ribbonPanel4
            //
            this.ribbonPanel4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonPanel4.Controls.Add(this.ShapeStyleBar);
            this.ribbonPanel4.Controls.Add(this.AppearanceBar);
            this.ribbonPanel4.Controls.Add(this.ribbonBar14);
            this.ribbonPanel4.Controls.Add(this.ribbonBar11);
            this.ribbonPanel4.Controls.Add(this.ribbonBar7);
            resources.ApplyResources(this.ribbonPanel4, "ribbonPanel4");
            this.ribbonPanel4.Name = "ribbonPanel4";
            //
            // ShapeStyleBar
            //
            this.ShapeStyleBar.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ShapeStyleBar, "ShapeStyleBar");
            this.ShapeStyleBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.shapeColorPickerDropDown,
            this.outlineColorPickerDropDown});
            this.ShapeStyleBar.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ShapeStyleBar.Name = "ShapeStyleBar";
            this.ShapeStyleBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // shapeColorPickerDropDown
            //
            this.shapeColorPickerDropDown.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.shapeColorPickerDropDown.Image = ((System.Drawing.Image)(resources.GetObject("shapeColorPickerDropDown.Image")));
            this.shapeColorPickerDropDown.ImagePaddingHorizontal = 8;
            this.shapeColorPickerDropDown.Name = "shapeColorPickerDropDown";
            this.shapeColorPickerDropDown.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.shapeColorPickerDropDown, "shapeColorPickerDropDown");
            //
            // outlineColorPickerDropDown
            //
            this.outlineColorPickerDropDown.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.outlineColorPickerDropDown.Image = ((System.Drawing.Image)(resources.GetObject("outlineColorPickerDropDown.Image")));
            this.outlineColorPickerDropDown.ImagePaddingHorizontal = 8;
            this.outlineColorPickerDropDown.Name = "outlineColorPickerDropDown";
            this.outlineColorPickerDropDown.SubItemsExpandWidth = 14;
            resources.ApplyResources(this.outlineColorPickerDropDown, "outlineColorPickerDropDown");
            //
            // AppearanceBar
            //
            this.AppearanceBar.AutoOverflowEnabled = true;
            resources.ApplyResources(this.AppearanceBar, "AppearanceBar");
            this.AppearanceBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer20,
            this.itemContainer14});
            this.AppearanceBar.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.AppearanceBar.Name = "AppearanceBar";
            this.AppearanceBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // itemContainer20
            //
            this.itemContainer20.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer20.Name = "itemContainer20";
            this.itemContainer20.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer22,
            this.itemContainer21,
            this.rerouteButtonItem});
            //
            // itemContainer22
            //
            this.itemContainer22.Name = "itemContainer22";
            this.itemContainer22.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItemStartConnector,
            this.comboBoxItemStartArrow});
            //
            // labelItemStartConnector
            //
            this.labelItemStartConnector.Name = "labelItemStartConnector";
            resources.ApplyResources(this.labelItemStartConnector, "labelItemStartConnector");
            this.labelItemStartConnector.Width = 80;
            //
            // comboBoxItemStartArrow
            //
            resources.ApplyResources(this.comboBoxItemStartArrow, "comboBoxItemStartArrow");
            this.comboBoxItemStartArrow.ComboWidth = 55;
            this.comboBoxItemStartArrow.DropDownHeight = 106;
            this.comboBoxItemStartArrow.Name = "comboBoxItemStartArrow";
            //
            // itemContainer21
            //
            this.itemContainer21.Name = "itemContainer21";
            this.itemContainer21.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItemEndConnector,
            this.comboBoxItemEndArrow});
            //
            // labelItemEndConnector
            //
            this.labelItemEndConnector.Name = "labelItemEndConnector";
            resources.ApplyResources(this.labelItemEndConnector, "labelItemEndConnector");
            this.labelItemEndConnector.Width = 80;
            //
            // comboBoxItemEndArrow
            //
            resources.ApplyResources(this.comboBoxItemEndArrow, "comboBoxItemEndArrow");
            this.comboBoxItemEndArrow.ComboWidth = 55;
            this.comboBoxItemEndArrow.DropDownHeight = 106;
            this.comboBoxItemEndArrow.Name = "comboBoxItemEndArrow";
            //
            // rerouteButtonItem
            //
            this.rerouteButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.rerouteButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("rerouteButtonItem.Image")));
            this.rerouteButtonItem.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.rerouteButtonItem.ImagePaddingHorizontal = 8;
            this.rerouteButtonItem.Name = "rerouteButtonItem";
            resources.ApplyResources(this.rerouteButtonItem, "rerouteButtonItem");
            //
            // itemContainer14
            //
            this.itemContainer14.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer14.Name = "itemContainer14";
            this.itemContainer14.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem2,
            this.lineStyleStraightFormatCheckBox,
            this.lineStyleCurvedFormatCheckBox,
            this.lineStyleElbowFormatCheckBox});
            //
            // labelItem2
            //
            this.labelItem2.Name = "labelItem2";
            resources.ApplyResources(this.labelItem2, "labelItem2");
            //
            // lineStyleStraightFormatCheckBox
            //
            this.lineStyleStraightFormatCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.lineStyleStraightFormatCheckBox.Name = "lineStyleStraightFormatCheckBox";
            resources.ApplyResources(this.lineStyleStraightFormatCheckBox, "lineStyleStraightFormatCheckBox");
            //
            // lineStyleCurvedFormatCheckBox
            //
            this.lineStyleCurvedFormatCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.lineStyleCurvedFormatCheckBox.Name = "lineStyleCurvedFormatCheckBox";
            resources.ApplyResources(this.lineStyleCurvedFormatCheckBox, "lineStyleCurvedFormatCheckBox");
            //
            // lineStyleElbowFormatCheckBox
            //
            this.lineStyleElbowFormatCheckBox.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.lineStyleElbowFormatCheckBox.Name = "lineStyleElbowFormatCheckBox";
            resources.ApplyResources(this.lineStyleElbowFormatCheckBox, "lineStyleElbowFormatCheckBox");
            //
            // ribbonBar14
            //
            this.ribbonBar14.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar14, "ribbonBar14");
            this.ribbonBar14.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer16});
            this.ribbonBar14.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ribbonBar14.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar14.MinimumSize = new System.Drawing.Size(155, 93);
            this.ribbonBar14.Name = "ribbonBar14";
            this.ribbonBar14.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // itemContainer16
            //
            this.itemContainer16.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer16.Name = "itemContainer16";
            this.itemContainer16.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer36,
            this.itemContainer37,
            this.itemContainer38});
            //
            // itemContainer36
            //
            this.itemContainer36.Name = "itemContainer36";
            this.itemContainer36.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem10,
            this.DiagramItemTextBox});
            //
            // labelItem10
            //
            this.labelItem10.Image = ((System.Drawing.Image)(resources.GetObject("labelItem10.Image")));
            this.labelItem10.Name = "labelItem10";
            resources.ApplyResources(this.labelItem10, "labelItem10");
            this.labelItem10.Width = 80;
            //
            // DiagramItemTextBox
            //
            resources.ApplyResources(this.DiagramItemTextBox, "DiagramItemTextBox");
            this.DiagramItemTextBox.Name = "DiagramItemTextBox";
            this.DiagramItemTextBox.TextBoxWidth = 125;
            this.DiagramItemTextBox.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.DiagramItemTextBox.LostFocus += new System.EventHandler(this.ItemText_LostFocus);
            //
            // itemContainer37
            //
            this.itemContainer37.Name = "itemContainer37";
            this.itemContainer37.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.AltTextLabel,
            this.AltTextTextBox});
            //
            // AltTextLabel
            //
            this.AltTextLabel.Image = global::ProcessMap3.Properties.Resources.alttext_48;
            this.AltTextLabel.Name = "AltTextLabel";
            resources.ApplyResources(this.AltTextLabel, "AltTextLabel");
            this.AltTextLabel.Width = 80;
            //
            // AltTextTextBox
            //
            resources.ApplyResources(this.AltTextTextBox, "AltTextTextBox");
            this.AltTextTextBox.Name = "AltTextTextBox";
            this.AltTextTextBox.TextBoxWidth = 125;
            this.AltTextTextBox.WatermarkColor = System.Drawing.SystemColors.GrayText;
            //
            // itemContainer38
            //
            this.itemContainer38.Name = "itemContainer38";
            this.itemContainer38.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem12,
            this.linkEditorButton});
            //
            // labelItem12
            //
            this.labelItem12.CanCustomize = false;
            this.labelItem12.Image = ((System.Drawing.Image)(resources.GetObject("labelItem12.Image")));
            this.labelItem12.Name = "labelItem12";
            //
            // linkEditorButton
            //
            this.linkEditorButton.ImagePaddingHorizontal = 8;
            this.linkEditorButton.Name = "linkEditorButton";
            resources.ApplyResources(this.linkEditorButton, "linkEditorButton");
            //
            // ribbonBar11
            //
            this.ribbonBar11.AutoOverflowEnabled = true;
            this.ribbonBar11.Controls.Add(this.numericUserControl1);
            resources.ApplyResources(this.ribbonBar11, "ribbonBar11");
            this.ribbonBar11.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer23});
            this.ribbonBar11.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ribbonBar11.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar11.MinimumSize = new System.Drawing.Size(162, 93);
            this.ribbonBar11.Name = "ribbonBar11";
            this.ribbonBar11.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // numericUserControl1
            //
            resources.ApplyResources(this.numericUserControl1, "numericUserControl1");
            this.numericUserControl1.Name = "numericUserControl1";
            //
            // itemContainer23
            //
            this.itemContainer23.Name = "itemContainer23";
            //
            // ribbonBar7
            //
            this.ribbonBar7.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar7, "ribbonBar7");
            this.ribbonBar7.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer17,
            this.itemContainer18});
            this.ribbonBar7.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar7.Name = "ribbonBar7";
            this.ribbonBar7.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // itemContainer17
            //
            this.itemContainer17.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer17.Name = "itemContainer17";
            this.itemContainer17.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.format_BringToFrontButtonItem,
            this.buttonItem54});
            //
            // format_BringToFrontButtonItem
            //
            this.format_BringToFrontButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.format_BringToFrontButtonItem.Image = global::ProcessMap3.Properties.Resources.bring_to_front;
            this.format_BringToFrontButtonItem.ImagePaddingHorizontal = 8;
            this.format_BringToFrontButtonItem.Name = "format_BringToFrontButtonItem";
            this.format_BringToFrontButtonItem.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.format_BringToFront_BringToFrontButtonItem,
            this.buttonItem52});
            resources.ApplyResources(this.format_BringToFrontButtonItem, "format_BringToFrontButtonItem");
            //
            // format_BringToFront_BringToFrontButtonItem
            //
            this.format_BringToFront_BringToFrontButtonItem.Image = global::ProcessMap3.Properties.Resources.bring_to_front;
            this.format_BringToFront_BringToFrontButtonItem.ImagePaddingHorizontal = 8;
            this.format_BringToFront_BringToFrontButtonItem.Name = "format_BringToFront_BringToFrontButtonItem";
            resources.ApplyResources(this.format_BringToFront_BringToFrontButtonItem, "format_BringToFront_BringToFrontButtonItem");
            //
            // buttonItem52
            //
            this.buttonItem52.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem52.Image")));
            this.buttonItem52.ImagePaddingHorizontal = 8;
            this.buttonItem52.Name = "buttonItem52";
            resources.ApplyResources(this.buttonItem52, "buttonItem52");
            //
            // buttonItem54
            //
            this.buttonItem54.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem54.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem54.Image")));
            this.buttonItem54.ImagePaddingHorizontal = 8;
            this.buttonItem54.Name = "buttonItem54";
            this.buttonItem54.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.format_SendToBack_SendToBackButtonItem,
            this.buttonItem66});
            resources.ApplyResources(this.buttonItem54, "buttonItem54");
            //
            // format_SendToBack_SendToBackButtonItem
            //
            this.format_SendToBack_SendToBackButtonItem.Image = global::ProcessMap3.Properties.Resources.send_to_back;
            this.format_SendToBack_SendToBackButtonItem.ImagePaddingHorizontal = 8;
            this.format_SendToBack_SendToBackButtonItem.Name = "format_SendToBack_SendToBackButtonItem";
            resources.ApplyResources(this.format_SendToBack_SendToBackButtonItem, "format_SendToBack_SendToBackButtonItem");
            //
            // buttonItem66
            //
            this.buttonItem66.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem66.Image")));
            this.buttonItem66.ImagePaddingHorizontal = 8;
            this.buttonItem66.Name = "buttonItem66";
            resources.ApplyResources(this.buttonItem66, "buttonItem66");
            //
            // itemContainer18
            //
            this.itemContainer18.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer18.Name = "itemContainer18";
            this.itemContainer18.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem56,
            this.buttonItem57,
            this.rotateButton});
            //
            // buttonItem56
            //
            this.buttonItem56.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem56.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem56.Image")));
            this.buttonItem56.ImagePaddingHorizontal = 8;
            this.buttonItem56.Name = "buttonItem56";
            this.buttonItem56.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.AlignLeft,
            this.AlignCenter,
            this.AlignRight,
            this.Aligntop,
            this.AlignMiddle,
            this.AlignBottom,
            this.DistributeVert,
            this.DistributeHor});
            resources.ApplyResources(this.buttonItem56, "buttonItem56");
            //
            // AlignLeft
            //
            this.AlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("AlignLeft.Image")));
            this.AlignLeft.ImagePaddingHorizontal = 8;
            this.AlignLeft.Name = "AlignLeft";
            resources.ApplyResources(this.AlignLeft, "AlignLeft");
            //
            // AlignCenter
            //
            this.AlignCenter.Image = ((System.Drawing.Image)(resources.GetObject("AlignCenter.Image")));
            this.AlignCenter.ImagePaddingHorizontal = 8;
            this.AlignCenter.Name = "AlignCenter";
            resources.ApplyResources(this.AlignCenter, "AlignCenter");
            //
            // AlignRight
            //
            this.AlignRight.Image = ((System.Drawing.Image)(resources.GetObject("AlignRight.Image")));
            this.AlignRight.ImagePaddingHorizontal = 8;
            this.AlignRight.Name = "AlignRight";
            resources.ApplyResources(this.AlignRight, "AlignRight");
            //
            // Aligntop
            //
            this.Aligntop.Image = ((System.Drawing.Image)(resources.GetObject("Aligntop.Image")));
            this.Aligntop.ImagePaddingHorizontal = 8;
            this.Aligntop.Name = "Aligntop";
            resources.ApplyResources(this.Aligntop, "Aligntop");
            //
            // AlignMiddle
            //
            this.AlignMiddle.Image = ((System.Drawing.Image)(resources.GetObject("AlignMiddle.Image")));
            this.AlignMiddle.ImagePaddingHorizontal = 8;
            this.AlignMiddle.Name = "AlignMiddle";
            resources.ApplyResources(this.AlignMiddle, "AlignMiddle");
            //
            // AlignBottom
            //
            this.AlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("AlignBottom.Image")));
            this.AlignBottom.ImagePaddingHorizontal = 8;
            this.AlignBottom.Name = "AlignBottom";
            resources.ApplyResources(this.AlignBottom, "AlignBottom");
            //
            // DistributeVert
            //
            this.DistributeVert.Image = ((System.Drawing.Image)(resources.GetObject("DistributeVert.Image")));
            this.DistributeVert.ImagePaddingHorizontal = 8;
            this.DistributeVert.Name = "DistributeVert";
            resources.ApplyResources(this.DistributeVert, "DistributeVert");
            //
            // DistributeHor
            //
            this.DistributeHor.Image = ((System.Drawing.Image)(resources.GetObject("DistributeHor.Image")));
            this.DistributeHor.ImagePaddingHorizontal = 8;
            this.DistributeHor.Name = "DistributeHor";
            resources.ApplyResources(this.DistributeHor, "DistributeHor");
            //
            // buttonItem57
            //
            this.buttonItem57.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem57.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem57.Image")));
            this.buttonItem57.ImagePaddingHorizontal = 8;
            this.buttonItem57.Name = "buttonItem57";
            this.buttonItem57.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.Group,
            this.UnGroup});
            resources.ApplyResources(this.buttonItem57, "buttonItem57");
            //
            // Group
            //
            this.Group.Image = ((System.Drawing.Image)(resources.GetObject("Group.Image")));
            this.Group.ImagePaddingHorizontal = 8;
            this.Group.Name = "Group";
            resources.ApplyResources(this.Group, "Group");
            //
            // UnGroup
            //
            this.UnGroup.Image = ((System.Drawing.Image)(resources.GetObject("UnGroup.Image")));
            this.UnGroup.ImagePaddingHorizontal = 8;
            this.UnGroup.Name = "UnGroup";
            resources.ApplyResources(this.UnGroup, "UnGroup");
            //
            // rotateButton
            //
            this.rotateButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.rotateButton.Image = ((System.Drawing.Image)(resources.GetObject("rotateButton.Image")));
            this.rotateButton.ImagePaddingHorizontal = 8;
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.RotateRight90,
            this.RotateLeft90});
            resources.ApplyResources(this.rotateButton, "rotateButton");
            //
            // RotateRight90
            //
            this.RotateRight90.Image = ((System.Drawing.Image)(resources.GetObject("RotateRight90.Image")));
            this.RotateRight90.ImagePaddingHorizontal = 8;
            this.RotateRight90.Name = "RotateRight90";
            resources.ApplyResources(this.RotateRight90, "RotateRight90");
            //
            // RotateLeft90
            //
            this.RotateLeft90.Image = ((System.Drawing.Image)(resources.GetObject("RotateLeft90.Image")));
            this.RotateLeft90.ImagePaddingHorizontal = 8;
            this.RotateLeft90.Name = "RotateLeft90";
            resources.ApplyResources(this.RotateLeft90, "RotateLeft90");
            //
            // ribbonPanel2
            //
            this.ribbonPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonPanel2.Controls.Add(this.ribbonBar8);
            this.ribbonPanel2.Controls.Add(this.ribbonBar2);
            resources.ApplyResources(this.ribbonPanel2, "ribbonPanel2");
            this.ribbonPanel2.Name = "ribbonPanel2";
            //
            // ribbonBar8
            //
            this.ribbonBar8.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar8, "ribbonBar8");
            this.ribbonBar8.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.galleryContainer3,
            this.itemContainer34,
            this.itemContainer19,
            this.itemContainer33,
            this.itemContainer32});
            this.ribbonBar8.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar8.MaximumSize = new System.Drawing.Size(400, 93);
            this.ribbonBar8.Name = "ribbonBar8";
            this.ribbonBar8.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // galleryContainer3
            //
            this.galleryContainer3.DefaultSize = new System.Drawing.Size(220, 72);
            this.galleryContainer3.MinimumSize = new System.Drawing.Size(58, 58);
            this.galleryContainer3.Name = "galleryContainer3";
            this.galleryContainer3.StretchGallery = true;
            //
            // itemContainer34
            //
            this.itemContainer34.BackgroundStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.itemContainer34.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.itemContainer34.CanCustomize = false;
            this.itemContainer34.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer34.Name = "itemContainer34";
            this.itemContainer34.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem8});
            //
            // labelItem8
            //
            this.labelItem8.CanCustomize = false;
            this.labelItem8.Name = "labelItem8";
            //
            // itemContainer19
            //
            this.itemContainer19.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer19.Name = "itemContainer19";
            this.itemContainer19.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1,
            this.checkBoxItem4,
            this.checkBoxItem5,
            this.checkBoxItem6});
            this.itemContainer19.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            //
            // labelItem1
            //
            this.labelItem1.Name = "labelItem1";
            resources.ApplyResources(this.labelItem1, "labelItem1");
            //
            // checkBoxItem4
            //
            this.checkBoxItem4.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxItem4.Checked = true;
            this.checkBoxItem4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxItem4.Name = "checkBoxItem4";
            resources.ApplyResources(this.checkBoxItem4, "checkBoxItem4");
            //
            // checkBoxItem5
            //
            this.checkBoxItem5.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxItem5.Name = "checkBoxItem5";
            resources.ApplyResources(this.checkBoxItem5, "checkBoxItem5");
            //
            // checkBoxItem6
            //
            this.checkBoxItem6.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxItem6.Name = "checkBoxItem6";
            resources.ApplyResources(this.checkBoxItem6, "checkBoxItem6");
            //
            // itemContainer33
            //
            this.itemContainer33.BackgroundStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.itemContainer33.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.itemContainer33.CanCustomize = false;
            this.itemContainer33.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer33.Name = "itemContainer33";
            this.itemContainer33.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem7});
            //
            // labelItem7
            //
            this.labelItem7.CanCustomize = false;
            this.labelItem7.Name = "labelItem7";
            //
            // itemContainer32
            //
            this.itemContainer32.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer32.Name = "itemContainer32";
            this.itemContainer32.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rerouteAllButtonItem});
            //
            // rerouteAllButtonItem
            //
            this.rerouteAllButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.rerouteAllButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("rerouteAllButtonItem.Image")));
            this.rerouteAllButtonItem.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.rerouteAllButtonItem.ImagePaddingHorizontal = 8;
            this.rerouteAllButtonItem.Name = "rerouteAllButtonItem";
            resources.ApplyResources(this.rerouteAllButtonItem, "rerouteAllButtonItem");
            //
            // ribbonBar2
            //
            this.ribbonBar2.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar2, "ribbonBar2");
            this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.galleryContainer2});
            this.ribbonBar2.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar2.Name = "ribbonBar2";
            this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // galleryContainer2
            //
            this.galleryContainer2.DefaultSize = new System.Drawing.Size(156, 72);
            this.galleryContainer2.MinimumSize = new System.Drawing.Size(58, 58);
            this.galleryContainer2.Name = "galleryContainer2";
            this.galleryContainer2.StretchGallery = true;
            //
            // homePanel
            //
            this.homePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.homePanel.Controls.Add(this.miniInsertRibbonBar);
            this.homePanel.Controls.Add(this.ribbonBar13);
            this.homePanel.Controls.Add(this.ribbonBar5);
            this.homePanel.Controls.Add(this.ribbonBar1);
            resources.ApplyResources(this.homePanel, "homePanel");
            this.homePanel.Name = "homePanel";
            //
            // miniInsertRibbonBar
            //
            this.miniInsertRibbonBar.AutoOverflowEnabled = true;
            resources.ApplyResources(this.miniInsertRibbonBar, "miniInsertRibbonBar");
            this.miniInsertRibbonBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.miniInsertGalleryContainer});
            this.miniInsertRibbonBar.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.miniInsertRibbonBar.Name = "miniInsertRibbonBar";
            this.miniInsertRibbonBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            //
            // miniInsertGalleryContainer
            //
            this.miniInsertGalleryContainer.DefaultSize = new System.Drawing.Size(156, 72);
            this.miniInsertGalleryContainer.MinimumSize = new System.Drawing.Size(58, 72);
            this.miniInsertGalleryContainer.Name = "miniInsertGalleryContainer";
            this.miniInsertGalleryContainer.StretchGallery = true;
            //
            // ribbonBar13
            //
            this.ribbonBar13.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar13, "ribbonBar13");
            this.ribbonBar13.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer26,
            this.buttonItem65});
            this.ribbonBar13.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar13.Name = "ribbonBar13";
            this.ribbonBar13.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar13.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            //
            // itemContainer26
            //
            this.itemContainer26.Name = "itemContainer26";
            this.itemContainer26.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer27});
            this.itemContainer26.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            //
            // itemContainer27
            //
            this.itemContainer27.Name = "itemContainer27";
            this.itemContainer27.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem10,
            this.buttonItem11,
            this.buttonItem60});
            //
            // buttonItem10
            //
            this.buttonItem10.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem10.Image")));
            this.buttonItem10.ImagePaddingHorizontal = 8;
            this.buttonItem10.Name = "buttonItem10";
            resources.ApplyResources(this.buttonItem10, "buttonItem10");
            //
            // buttonItem11
            //
            this.buttonItem11.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem11.Image")));
            this.buttonItem11.ImagePaddingHorizontal = 8;
            this.buttonItem11.Name = "buttonItem11";
            resources.ApplyResources(this.buttonItem11, "buttonItem11");
            //
            // buttonItem60
            //
            this.buttonItem60.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem60.Image")));
            this.buttonItem60.ImagePaddingHorizontal = 8;
            this.buttonItem60.Name = "buttonItem60";
            resources.ApplyResources(this.buttonItem60, "buttonItem60");
            //
            // buttonItem65
            //
            this.buttonItem65.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem65.Image")));
            this.buttonItem65.ImagePaddingHorizontal = 8;
            this.buttonItem65.Name = "buttonItem65";
            this.buttonItem65.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.AlignTopTextbox,
            this.AlignMiddleTextBox,
            this.AlignBottomTextbox});
            resources.ApplyResources(this.buttonItem65, "buttonItem65");
            //
            // AlignTopTextbox
            //
            this.AlignTopTextbox.Image = ((System.Drawing.Image)(resources.GetObject("AlignTopTextbox.Image")));
            this.AlignTopTextbox.ImagePaddingHorizontal = 8;
            this.AlignTopTextbox.Name = "AlignTopTextbox";
            resources.ApplyResources(this.AlignTopTextbox, "AlignTopTextbox");
            //
            // AlignMiddleTextBox
            //
            this.AlignMiddleTextBox.Image = ((System.Drawing.Image)(resources.GetObject("AlignMiddleTextBox.Image")));
            this.AlignMiddleTextBox.ImagePaddingHorizontal = 8;
            this.AlignMiddleTextBox.Name = "AlignMiddleTextBox";
            resources.ApplyResources(this.AlignMiddleTextBox, "AlignMiddleTextBox");
            //
            // AlignBottomTextbox
            //
            this.AlignBottomTextbox.Image = ((System.Drawing.Image)(resources.GetObject("AlignBottomTextbox.Image")));
            this.AlignBottomTextbox.ImagePaddingHorizontal = 8;
            this.AlignBottomTextbox.Name = "AlignBottomTextbox";
            resources.ApplyResources(this.AlignBottomTextbox, "AlignBottomTextbox");
            //
            // ribbonBar5
            //
            this.ribbonBar5.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar5, "ribbonBar5");
            this.ribbonBar5.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer9,
            this.itemContainer10});
            this.ribbonBar5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ribbonBar5.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar5.Name = "ribbonBar5";
            this.ribbonBar5.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar5.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            //
            // itemContainer9
            //
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.comboBoxItem3,
            this.comboBoxItem4,
            this.itemContainer11});
            this.itemContainer9.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            //
            // comboBoxItem3
            //
            resources.ApplyResources(this.comboBoxItem3, "comboBoxItem3");
            this.comboBoxItem3.ComboWidth = 125;
            this.comboBoxItem3.DropDownHeight = 106;
            this.comboBoxItem3.DropDownWidth = 242;
            this.comboBoxItem3.FontCombo = true;
            this.comboBoxItem3.Name = "comboBoxItem3";
            //
            // comboBoxItem4
            //
            resources.ApplyResources(this.comboBoxItem4, "comboBoxItem4");
            this.comboBoxItem4.DropDownHeight = 106;
            this.comboBoxItem4.DropDownWidth = 64;
            this.comboBoxItem4.Name = "comboBoxItem4";
            //
            // itemContainer11
            //
            this.itemContainer11.Name = "itemContainer11";
            this.itemContainer11.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem27,
            this.buttonItem28,
            this.buttonItem29});
            //
            // buttonItem27
            //
            this.buttonItem27.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem27.Image")));
            this.buttonItem27.ImagePaddingHorizontal = 8;
            this.buttonItem27.Name = "buttonItem27";
            resources.ApplyResources(this.buttonItem27, "buttonItem27");
            this.buttonItem27.Click += new System.EventHandler(this.FontSizeDecreaseIncrease_Click);
            //
            // buttonItem28
            //
            this.buttonItem28.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem28.Image")));
            this.buttonItem28.ImagePaddingHorizontal = 8;
            this.buttonItem28.Name = "buttonItem28";
            resources.ApplyResources(this.buttonItem28, "buttonItem28");
            this.buttonItem28.Click += new System.EventHandler(this.FontSizeDecreaseIncrease_Click);
            //
            // buttonItem29
            //
            this.buttonItem29.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem29.Image")));
            this.buttonItem29.ImagePaddingHorizontal = 8;
            this.buttonItem29.Name = "buttonItem29";
            resources.ApplyResources(this.buttonItem29, "buttonItem29");
            this.buttonItem29.Click += new System.EventHandler(this.ResetFont_Click);
            //
            // itemContainer10
            //
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer12,
            this.itemContainer13});
            //
            // itemContainer12
            //
            this.itemContainer12.Name = "itemContainer12";
            this.itemContainer12.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem31,
            this.buttonItem32,
            this.buttonItem33});
            //
            // buttonItem31
            //
            this.buttonItem31.AutoCheckOnClick = true;
            this.buttonItem31.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem31.Image")));
            this.buttonItem31.ImagePaddingHorizontal = 8;
            this.buttonItem31.Name = "buttonItem31";
            resources.ApplyResources(this.buttonItem31, "buttonItem31");
            this.buttonItem31.Click += new System.EventHandler(this.Font_Changed);
            //
            // buttonItem32
            //
            this.buttonItem32.AutoCheckOnClick = true;
            this.buttonItem32.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem32.Image")));
            this.buttonItem32.ImagePaddingHorizontal = 8;
            this.buttonItem32.Name = "buttonItem32";
            resources.ApplyResources(this.buttonItem32, "buttonItem32");
            this.buttonItem32.Click += new System.EventHandler(this.Font_Changed);
            //
            // buttonItem33
            //
            this.buttonItem33.AutoCheckOnClick = true;
            this.buttonItem33.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem33.Image")));
            this.buttonItem33.ImagePaddingHorizontal = 8;
            this.buttonItem33.Name = "buttonItem33";
            this.buttonItem33.SplitButton = true;
            resources.ApplyResources(this.buttonItem33, "buttonItem33");
            this.buttonItem33.Click += new System.EventHandler(this.Font_Changed);
            //
            // itemContainer13
            //
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.colorPickerDropDown4});
            //
            // colorPickerDropDown4
            //
            this.colorPickerDropDown4.Image = ((System.Drawing.Image)(resources.GetObject("colorPickerDropDown4.Image")));
            this.colorPickerDropDown4.ImagePaddingHorizontal = 8;
            this.colorPickerDropDown4.Name = "colorPickerDropDown4";
            resources.ApplyResources(this.colorPickerDropDown4, "colorPickerDropDown4");
            this.colorPickerDropDown4.SelectedColorChanged += new System.EventHandler(this.Font_Changed);
            //
            // ribbonBar1
            //
            this.ribbonBar1.AutoOverflowEnabled = true;
            resources.ApplyResources(this.ribbonBar1, "ribbonBar1");
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer5,
            this.itemContainer6});
            this.ribbonBar1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBar1.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
            //
            // itemContainer5
            //
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.LargePasteButton});
            //
            // LargePasteButton
            //
            this.LargePasteButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.LargePasteButton.Enabled = false;
            this.LargePasteButton.Image = ((System.Drawing.Image)(resources.GetObject("LargePasteButton.Image")));
            this.LargePasteButton.ImagePaddingHorizontal = 8;
            this.LargePasteButton.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.LargePasteButton.Name = "LargePasteButton";
            resources.ApplyResources(this.LargePasteButton, "LargePasteButton");
            //
            // itemContainer6
            //
            this.itemContainer6.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cutButton,
            this.copyButton,
            this.formatPainterButton});
            //
            // cutButton
            //
            this.cutButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.cutButton.Image = ((System.Drawing.Image)(resources.GetObject("cutButton.Image")));
            this.cutButton.ImagePaddingHorizontal = 8;
            this.cutButton.Name = "cutButton";
            resources.ApplyResources(this.cutButton, "cutButton");
            this.cutButton.Click += new System.EventHandler(this.CutButton_Click);
            //
            // copyButton
            //
            this.copyButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.copyButton.Image = ((System.Drawing.Image)(resources.GetObject("copyButton.Image")));
            this.copyButton.ImagePaddingHorizontal = 8;
            this.copyButton.Name = "copyButton";
            resources.ApplyResources(this.copyButton, "copyButton");
            this.copyButton.Click += new System.EventHandler(this.CopyButton_Click);
            //
            // formatPainterButton
            //
            this.formatPainterButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.formatPainterButton.Enabled = false;
            this.formatPainterButton.Image = ((System.Drawing.Image)(resources.GetObject("formatPainterButton.Image")));
            this.formatPainterButton.ImagePaddingHorizontal = 8;
            this.formatPainterButton.Name = "formatPainterButton";
            resources.ApplyResources(this.formatPainterButton, "formatPainterButton");
            this.formatPainterButton.DoubleClick += new System.EventHandler(this.FormatPainterButton_DoubleClick);
            //
            // homeTab
            //
            this.homeTab.Checked = true;
            this.homeTab.ImagePaddingHorizontal = 8;
            this.homeTab.Name = "homeTab";
            this.homeTab.Panel = this.homePanel;
            resources.ApplyResources(this.homeTab, "homeTab");
            //
            // ribbonTabItem2
            //
            this.ribbonTabItem2.ImagePaddingHorizontal = 8;
            this.ribbonTabItem2.Name = "ribbonTabItem2";
            this.ribbonTabItem2.Panel = this.ribbonPanel2;
            resources.ApplyResources(this.ribbonTabItem2, "ribbonTabItem2");
            //
            // ribbonTabItem3
            //
            this.ribbonTabItem3.ImagePaddingHorizontal = 8;
            this.ribbonTabItem3.Name = "ribbonTabItem3";
            this.ribbonTabItem3.Panel = this.ribbonPanel3;
            resources.ApplyResources(this.ribbonTabItem3, "ribbonTabItem3");
            //
            // ribbonTabItem4
            //
            this.ribbonTabItem4.Group = this.ribbonTabItemGroup1;
            this.ribbonTabItem4.ImagePaddingHorizontal = 8;
            this.ribbonTabItem4.Name = "ribbonTabItem4";
            this.ribbonTabItem4.Panel = this.ribbonPanel4;
            resources.ApplyResources(this.ribbonTabItem4, "ribbonTabItem4");
            this.ribbonTabItem4.Visible = false;
            //
            // ribbonTabItemGroup1
            //
            resources.ApplyResources(this.ribbonTabItemGroup1, "ribbonTabItemGroup1");
            this.ribbonTabItemGroup1.Name = "ribbonTabItemGroup1";
            this.ribbonTabItemGroup1.Style.BackColor = System.Drawing.Color.FromArgb(174, 109, 148);
            this.ribbonTabItemGroup1.Style.BackColor2 = System.Drawing.Color.FromArgb(144, 72, 123);
            this.ribbonTabItemGroup1.Style.BackColorGradientAngle = 90;
            this.ribbonTabItemGroup1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ribbonTabItemGroup1.Style.BorderBottomWidth = 1;
            this.ribbonTabItemGroup1.Style.BorderColor = System.Drawing.Color.FromArgb(154, 58, 59);
            this.ribbonTabItemGroup1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ribbonTabItemGroup1.Style.BorderLeftWidth = 1;
            this.ribbonTabItemGroup1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ribbonTabItemGroup1.Style.BorderRightWidth = 1;
            this.ribbonTabItemGroup1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ribbonTabItemGroup1.Style.BorderTopWidth = 1;
            this.ribbonTabItemGroup1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.ribbonTabItemGroup1.Style.TextColor = System.Drawing.Color.White;
            this.ribbonTabItemGroup1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.ribbonTabItemGroup1.Style.TextShadowColor = System.Drawing.Color.Black;
            this.ribbonTabItemGroup1.Style.TextShadowOffset = new System.Drawing.Point(1, 1);
            //
            // office2007StartButton1
            //
            this.office2007StartButton1.AutoExpandOnClick = true;
            this.office2007StartButton1.CanCustomize = false;
            this.office2007StartButton1.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.office2007StartButton1.Image = ((System.Drawing.Image)(resources.GetObject("office2007StartButton1.Image")));
            this.office2007StartButton1.ImagePaddingHorizontal = 2;
            this.office2007StartButton1.ImagePaddingVertical = 2;
            this.office2007StartButton1.Name = "office2007StartButton1";
            this.office2007StartButton1.ShowSubItems = false;
            this.office2007StartButton1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
            resources.ApplyResources(this.office2007StartButton1, "office2007StartButton1");
            this.office2007StartButton1.Click += new System.EventHandler(this.office2007StartButton1_Click);
            //
            // itemContainer1
            //
            this.itemContainer1.BackgroundStyle.Class = "RibbonFileMenuContainer";
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer2,
            this.itemContainer4});
            //
            // itemContainer2
            //
            this.itemContainer2.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            this.itemContainer2.ItemSpacing = 0;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3});
            //
            // itemContainer3
            //
            this.itemContainer3.BackgroundStyle.Class = "RibbonFileMenuColumnOneContainer";
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.saveButtonItem,
            this.printButtonItem,
            this.importExportButtonItem,
            this.copyMapButtonItem});
            //
            // saveButtonItem
            //
            this.saveButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.saveButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Image")));
            this.saveButtonItem.ImagePaddingHorizontal = 8;
            this.saveButtonItem.Name = "saveButtonItem";
            this.saveButtonItem.SubItemsExpandWidth = 24;
            resources.ApplyResources(this.saveButtonItem, "saveButtonItem");
            //
            // printButtonItem
            //
            this.printButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.printButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("printButtonItem.Image")));
            this.printButtonItem.ImagePaddingHorizontal = 8;
            this.printButtonItem.Name = "printButtonItem";
            this.printButtonItem.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer24});
            this.printButtonItem.SubItemsExpandWidth = 24;
            resources.ApplyResources(this.printButtonItem, "printButtonItem");
            //
            // itemContainer24
            //
            this.itemContainer24.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer24.Name = "itemContainer24";
            this.itemContainer24.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer25});
            //
            // itemContainer25
            //
            this.itemContainer25.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer25.Name = "itemContainer25";
            this.itemContainer25.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.RibbonButtonPrintItem,
            this.RibbonButtonPrintPreviewItem});
            //
            // RibbonButtonPrintItem
            //
            this.RibbonButtonPrintItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.RibbonButtonPrintItem.Image = ((System.Drawing.Image)(resources.GetObject("RibbonButtonPrintItem.Image")));
            this.RibbonButtonPrintItem.ImagePaddingHorizontal = 8;
            this.RibbonButtonPrintItem.Name = "RibbonButtonPrintItem";
            resources.ApplyResources(this.RibbonButtonPrintItem, "RibbonButtonPrintItem");
            //
            // RibbonButtonPrintPreviewItem
            //
            this.RibbonButtonPrintPreviewItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.RibbonButtonPrintPreviewItem.Image = ((System.Drawing.Image)(resources.GetObject("RibbonButtonPrintPreviewItem.Image")));
            this.RibbonButtonPrintPreviewItem.ImagePaddingHorizontal = 8;
            this.RibbonButtonPrintPreviewItem.Name = "RibbonButtonPrintPreviewItem";
            resources.ApplyResources(this.RibbonButtonPrintPreviewItem, "RibbonButtonPrintPreviewItem");
            //
            // importExportButtonItem
            //
            this.importExportButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.importExportButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("importExportButtonItem.Image")));
            this.importExportButtonItem.ImagePaddingHorizontal = 8;
            this.importExportButtonItem.Name = "importExportButtonItem";
            resources.ApplyResources(this.importExportButtonItem, "importExportButtonItem");
            this.importExportButtonItem.Visible = false;
            //
            // copyMapButtonItem
            //
            this.copyMapButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.copyMapButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("copyMapButtonItem.Image")));
            this.copyMapButtonItem.ImagePaddingHorizontal = 8;
            this.copyMapButtonItem.Name = "copyMapButtonItem";
            resources.ApplyResources(this.copyMapButtonItem, "copyMapButtonItem");
            //
            // itemContainer4
            //
            this.itemContainer4.BackgroundStyle.Class = "RibbonFileMenuBottomContainer";
            this.itemContainer4.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.optionsButtonItem,
            this.exitButtonItem});
            //
            // optionsButtonItem
            //
            this.optionsButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.optionsButtonItem.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.optionsButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("optionsButtonItem.Image")));
            this.optionsButtonItem.ImagePaddingHorizontal = 8;
            this.optionsButtonItem.Name = "optionsButtonItem";
            this.optionsButtonItem.SubItemsExpandWidth = 24;
            resources.ApplyResources(this.optionsButtonItem, "optionsButtonItem");
            this.optionsButtonItem.Visible = false;
            //
            // exitButtonItem
            //
            this.exitButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.exitButtonItem.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.exitButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("exitButtonItem.Image")));
            this.exitButtonItem.ImagePaddingHorizontal = 8;
            this.exitButtonItem.Name = "exitButtonItem";
            this.exitButtonItem.SubItemsExpandWidth = 24;
            resources.ApplyResources(this.exitButtonItem, "exitButtonItem");
            //
            // saveButton
            //
            this.saveButton.Image = ((System.Drawing.Image)(resources.GetObject("saveButton.Image")));
            this.saveButton.ImagePaddingHorizontal = 8;
            this.saveButton.Name = "saveButton";
            resources.ApplyResources(this.saveButton, "saveButton");
            //
            // QASPrintButton
            //
            this.QASPrintButton.Image = ((System.Drawing.Image)(resources.GetObject("QASPrintButton.Image")));
            this.QASPrintButton.ImagePaddingHorizontal = 8;
            this.QASPrintButton.Name = "QASPrintButton";
            resources.ApplyResources(this.QASPrintButton, "QASPrintButton");
            //
            // undoButton
            //
            this.undoButton.Enabled = false;
            this.undoButton.Image = ((System.Drawing.Image)(resources.GetObject("undoButton.Image")));
            this.undoButton.ImagePaddingHorizontal = 8;
            this.undoButton.Name = "undoButton";
            resources.ApplyResources(this.undoButton, "undoButton");
            this.undoButton.Click += new System.EventHandler(this.UndoButton_Click);
            //
            // redoButton
            //
            this.redoButton.Enabled = false;
            this.redoButton.Image = ((System.Drawing.Image)(resources.GetObject("redoButton.Image")));
            this.redoButton.ImagePaddingHorizontal = 8;
            this.redoButton.Name = "redoButton";
            resources.ApplyResources(this.redoButton, "redoButton");
            this.redoButton.Click += new System.EventHandler(this.RedoButton_Click);
            //
            // HelpButton
            //
            this.HelpButton.Image = ((System.Drawing.Image)(resources.GetObject("HelpButton.Image")));
            this.HelpButton.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.HelpButton.ImagePaddingHorizontal = 8;
            this.HelpButton.Name = "HelpButton";
            resources.ApplyResources(this.HelpButton, "HelpButton");
            //
            // qatCustomizeItem1
            //
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            //
            // PolyLine
            //
            resources.ApplyResources(this.PolyLine, "PolyLine");
            //
            // Beizer
            //
            resources.ApplyResources(this.Beizer, "Beizer");
            //
            // Cascading
            //
            resources.ApplyResources(this.Cascading, "Cascading");
            //
            // bar1
            //
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.bar1.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.sliderItem1,
            this.buttonItem9});
            this.bar1.Name = "bar1";
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabStop = false;
            //
            // sliderItem1
            //
            this.sliderItem1.Maximum = 200;
            this.sliderItem1.Minimum = 10;
            this.sliderItem1.Name = "sliderItem1";
            resources.ApplyResources(this.sliderItem1, "sliderItem1");
            this.sliderItem1.Value = 100;
            this.sliderItem1.ValueChanged += new System.EventHandler(this.ZoomFactor_ValueChanged);
            //
            // buttonItem9
            //
            this.buttonItem9.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem9.Image")));
            this.buttonItem9.ImagePaddingHorizontal = 8;
            this.buttonItem9.Name = "buttonItem9";
            resources.ApplyResources(this.buttonItem9, "buttonItem9");
            this.buttonItem9.Click += new System.EventHandler(this.ZoomToFit_Click);
            //
            // ruler1
            //
            this.ruler1.AllowDrop = true;
            this.ruler1.Controls.Add(this.diagramView1);
            resources.ApplyResources(this.ruler1, "ruler1");
            this.ruler1.Name = "ruler1";
            this.ruler1.TextColor = System.Drawing.SystemColors.ControlText;
            //
            // diagramView1
            //
            this.diagramView1.AllowInplaceEdit = true;
            this.diagramView1.Behavior = MindFusion.Diagramming.Behavior.Modify;
            this.diagramView1.ControlHandlesStyle = MindFusion.Diagramming.HandlesStyle.Thick;
            this.diagramView1.ControlMouseAction = MindFusion.Diagramming.ControlMouseAction.TemporaryClickAction;
            this.diagramView1.DelKeyAction = MindFusion.Diagramming.DelKeyAction.DeleteSelectedItems;
            this.diagramView1.Diagram = this.diagram1;
            resources.ApplyResources(this.diagramView1, "diagramView1");
            this.diagramView1.InplaceEditFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagramView1.MiddleButtonActions = MindFusion.Diagramming.MouseButtonActions.None;
            this.diagramView1.ModificationStart = MindFusion.Diagramming.ModificationStart.SelectedOnly;
            this.diagramView1.Name = "diagramView1";
            this.diagramView1.RightButtonActions = MindFusion.Diagramming.MouseButtonActions.Pan;
            this.diagramView1.DestroyEditControl += new MindFusion.Diagramming.WinForms.InPlaceEditEventHandler(this.Diagram_DestroyEditControl);
            this.diagramView1.EnterInplaceEditMode += new MindFusion.Diagramming.WinForms.InPlaceEditEventHandler(this.Diagram_EnterInplaceEditMode);
            this.diagramView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Diagram_MouseWheel);
            this.diagramView1.CreateEditControl += new MindFusion.Diagramming.WinForms.InPlaceEditEventHandler(this.Diagram_CreateEditControl);
            this.diagramView1.LeaveInplaceEditMode += new MindFusion.Diagramming.WinForms.InPlaceEditEventHandler(this.Diagram_LeaveInplaceEditMode);
            this.diagramView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Diagram_MouseDown);
            this.diagramView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.diagramView1_KeyPress);
            this.diagramView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Diagram_KeyDown);
            //
            // contextMenuStrip2
            //
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem1,
            this.toolStripMenuItem4,
            this.groupingToolStripMenuItem,
            this.alignmentToolStripMenuItem,
            this.bringToFrontToolStripMenuItem,
            this.sendToBackToolStripMenuItem,
            this.toolStripMenuItem5,
            this.sizeAndPositionToolStripMenuItem,
            this.toolStripMenuItem6,
            this.formatShapeToolStripMenuItem,
            this.EditTextSeparator,
            this.editTextToolStripMenuItem,
            this.hyperTextSeperator,
            this.hyperlinkToolStripMenuItem,
            this.connectorTypesToolStripMenuItem,
            this.rerouteConnectorsToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu2_Opening);
            //
            // deleteToolStripMenuItem
            //
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            //
            // cutToolStripMenuItem
            //
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.CutButton_Click);
            //
            // copyToolStripMenuItem
            //
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyButton_Click);
            //
            // pasteToolStripMenuItem1
            //
            resources.ApplyResources(this.pasteToolStripMenuItem1, "pasteToolStripMenuItem1");
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.Paste_Click);
            //
            // toolStripMenuItem4
            //
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            //
            // groupingToolStripMenuItem
            //
            this.groupingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.groupToolStripMenuItem,
            this.unGrooupToolStripMenuItem});
            resources.ApplyResources(this.groupingToolStripMenuItem, "groupingToolStripMenuItem");
            this.groupingToolStripMenuItem.Name = "groupingToolStripMenuItem";
            //
            // groupToolStripMenuItem
            //
            resources.ApplyResources(this.groupToolStripMenuItem, "groupToolStripMenuItem");
            this.groupToolStripMenuItem.Name = "groupToolStripMenuItem";
            //
            // unGrooupToolStripMenuItem
            //
            resources.ApplyResources(this.unGrooupToolStripMenuItem, "unGrooupToolStripMenuItem");
            this.unGrooupToolStripMenuItem.Name = "unGrooupToolStripMenuItem";
            //
            // alignmentToolStripMenuItem
            //
            this.alignmentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.topToolStripMenuItem,
            this.middlebottomToolStripMenuItem,
            this.bottomToolStripMenuItem,
            this.toolStripMenuItem1,
            this.leftToolStripMenuItem,
            this.centerToolStripMenuItem,
            this.rightToolStripMenuItem,
            this.toolStripMenuItem2,
            this.distributeToolStripMenuItem,
            this.distributeVerticallyToolStripMenuItem});
            resources.ApplyResources(this.alignmentToolStripMenuItem, "alignmentToolStripMenuItem");
            this.alignmentToolStripMenuItem.Name = "alignmentToolStripMenuItem";
            //
            // topToolStripMenuItem
            //
            resources.ApplyResources(this.topToolStripMenuItem, "topToolStripMenuItem");
            this.topToolStripMenuItem.Name = "topToolStripMenuItem";
            //
            // middlebottomToolStripMenuItem
            //
            resources.ApplyResources(this.middlebottomToolStripMenuItem, "middlebottomToolStripMenuItem");
            this.middlebottomToolStripMenuItem.Name = "middlebottomToolStripMenuItem";
            //
            // bottomToolStripMenuItem
            //
            resources.ApplyResources(this.bottomToolStripMenuItem, "bottomToolStripMenuItem");
            this.bottomToolStripMenuItem.Name = "bottomToolStripMenuItem";
            //
            // toolStripMenuItem1
            //
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            //
            // leftToolStripMenuItem
            //
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            //
            // centerToolStripMenuItem
            //
            resources.ApplyResources(this.centerToolStripMenuItem, "centerToolStripMenuItem");
            this.centerToolStripMenuItem.Name = "centerToolStripMenuItem";
            //
            // rightToolStripMenuItem
            //
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            //
            // toolStripMenuItem2
            //
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            //
            // distributeToolStripMenuItem
            //
            resources.ApplyResources(this.distributeToolStripMenuItem, "distributeToolStripMenuItem");
            this.distributeToolStripMenuItem.Name = "distributeToolStripMenuItem";
            //
            // distributeVerticallyToolStripMenuItem
            //
            resources.ApplyResources(this.distributeVerticallyToolStripMenuItem, "distributeVerticallyToolStripMenuItem");
            this.distributeVerticallyToolStripMenuItem.Name = "distributeVerticallyToolStripMenuItem";
            //
            // bringToFrontToolStripMenuItem
            //
            this.bringToFrontToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bringToFrontToolStripMenuItem2,
            this.bringForwardToolStripMenuItem});
            resources.ApplyResources(this.bringToFrontToolStripMenuItem, "bringToFrontToolStripMenuItem");
            this.bringToFrontToolStripMenuItem.Name = "bringToFrontToolStripMenuItem";
            //
            // bringToFrontToolStripMenuItem2
            //
            resources.ApplyResources(this.bringToFrontToolStripMenuItem2, "bringToFrontToolStripMenuItem2");
            this.bringToFrontToolStripMenuItem2.Name = "bringToFrontToolStripMenuItem2";
            //
            // bringForwardToolStripMenuItem
            //
            resources.ApplyResources(this.bringForwardToolStripMenuItem, "bringForwardToolStripMenuItem");
            this.bringForwardToolStripMenuItem.Name = "bringForwardToolStripMenuItem";
            //
            // sendToBackToolStripMenuItem
            //
            this.sendToBackToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendToBackToolStripMenuItem2,
            this.sendBackwardToolStripMenuItem});
            resources.ApplyResources(this.sendToBackToolStripMenuItem, "sendToBackToolStripMenuItem");
            this.sendToBackToolStripMenuItem.Name = "sendToBackToolStripMenuItem";
            //
            // sendToBackToolStripMenuItem2
            //
            resources.ApplyResources(this.sendToBackToolStripMenuItem2, "sendToBackToolStripMenuItem2");
            this.sendToBackToolStripMenuItem2.Name = "sendToBackToolStripMenuItem2";
            //
            // sendBackwardToolStripMenuItem
            //
            resources.ApplyResources(this.sendBackwardToolStripMenuItem, "sendBackwardToolStripMenuItem");
            this.sendBackwardToolStripMenuItem.Name = "sendBackwardToolStripMenuItem";
            //
            // toolStripMenuItem5
            //
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            //
            // sizeAndPositionToolStripMenuItem
            //
            resources.ApplyResources(this.sizeAndPositionToolStripMenuItem, "sizeAndPositionToolStripMenuItem");
            this.sizeAndPositionToolStripMenuItem.Name = "sizeAndPositionToolStripMenuItem";
            this.sizeAndPositionToolStripMenuItem.Click += new System.EventHandler(this.SizeAndPositionToolStripMenuItem_Click);
            //
            // toolStripMenuItem6
            //
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            //
            // formatShapeToolStripMenuItem
            //
            resources.ApplyResources(this.formatShapeToolStripMenuItem, "formatShapeToolStripMenuItem");
            this.formatShapeToolStripMenuItem.Name = "formatShapeToolStripMenuItem";
            this.formatShapeToolStripMenuItem.Click += new System.EventHandler(this.ShowShapeFormat_Click);
            //
            // EditTextSeparator
            //
            this.EditTextSeparator.Name = "EditTextSeparator";
            resources.ApplyResources(this.EditTextSeparator, "EditTextSeparator");
            //
            // editTextToolStripMenuItem
            //
            resources.ApplyResources(this.editTextToolStripMenuItem, "editTextToolStripMenuItem");
            this.editTextToolStripMenuItem.Name = "editTextToolStripMenuItem";
            this.editTextToolStripMenuItem.Click += new System.EventHandler(this.EditTextToolStripMenuItem_Click);
            //
            // hyperTextSeperator
            //
            this.hyperTextSeperator.Name = "hyperTextSeperator";
            resources.ApplyResources(this.hyperTextSeperator, "hyperTextSeperator");
            //
            // hyperlinkToolStripMenuItem
            //
            resources.ApplyResources(this.hyperlinkToolStripMenuItem, "hyperlinkToolStripMenuItem");
            this.hyperlinkToolStripMenuItem.Name = "hyperlinkToolStripMenuItem";
            //
            // connectorTypesToolStripMenuItem
            //
            this.connectorTypesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.straightConnectorToolStripMenuItem,
            this.straightSelectedConnectorToolStripMenuItem,
            this.elbowConnectorToolStripMenuItem,
            this.elbowSelectedConnectorToolStripMenuItem,
            this.curvedToolStripMenuItem,
            this.curvedSelectedToolStripMenuItem});
            resources.ApplyResources(this.connectorTypesToolStripMenuItem, "connectorTypesToolStripMenuItem");
            this.connectorTypesToolStripMenuItem.Name = "connectorTypesToolStripMenuItem";
            //
            // straightConnectorToolStripMenuItem
            //
            resources.ApplyResources(this.straightConnectorToolStripMenuItem, "straightConnectorToolStripMenuItem");
            this.straightConnectorToolStripMenuItem.Name = "straightConnectorToolStripMenuItem";
            //
            // straightSelectedConnectorToolStripMenuItem
            //
            resources.ApplyResources(this.straightSelectedConnectorToolStripMenuItem, "straightSelectedConnectorToolStripMenuItem");
            this.straightSelectedConnectorToolStripMenuItem.Name = "straightSelectedConnectorToolStripMenuItem";
            //
            // elbowConnectorToolStripMenuItem
            //
            resources.ApplyResources(this.elbowConnectorToolStripMenuItem, "elbowConnectorToolStripMenuItem");
            this.elbowConnectorToolStripMenuItem.Name = "elbowConnectorToolStripMenuItem";
            //
            // elbowSelectedConnectorToolStripMenuItem
            //
            resources.ApplyResources(this.elbowSelectedConnectorToolStripMenuItem, "elbowSelectedConnectorToolStripMenuItem");
            this.elbowSelectedConnectorToolStripMenuItem.Name = "elbowSelectedConnectorToolStripMenuItem";
            //
            // curvedToolStripMenuItem
            //
            resources.ApplyResources(this.curvedToolStripMenuItem, "curvedToolStripMenuItem");
            this.curvedToolStripMenuItem.Name = "curvedToolStripMenuItem";
            //
            // curvedSelectedToolStripMenuItem
            //
            resources.ApplyResources(this.curvedSelectedToolStripMenuItem, "curvedSelectedToolStripMenuItem");
            this.curvedSelectedToolStripMenuItem.Name = "curvedSelectedToolStripMenuItem";
            //
            // rerouteConnectorsToolStripMenuItem
            //
            resources.ApplyResources(this.rerouteConnectorsToolStripMenuItem, "rerouteConnectorsToolStripMenuItem");
            this.rerouteConnectorsToolStripMenuItem.Name = "rerouteConnectorsToolStripMenuItem";
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem7,
            this.rulerToolStripMenuItem,
            this.gridSettingsToolStripMenuItem,
            this.toolStripMenuItem8,
            this.formatBackgroundToolStripMenuItem,
            this.rerouteAllConnectorsToolStripMenuItem,
            this.crossingToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Opening);
            //
            // pasteToolStripMenuItem
            //
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.Paste_Click);
            //
            // toolStripMenuItem7
            //
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            //
            // rulerToolStripMenuItem
            //
            resources.ApplyResources(this.rulerToolStripMenuItem, "rulerToolStripMenuItem");
            this.rulerToolStripMenuItem.Name = "rulerToolStripMenuItem";
            this.rulerToolStripMenuItem.Click += new System.EventHandler(this.RulerToolStripMenuItem_Click);
            //
            // gridSettingsToolStripMenuItem
            //
            resources.ApplyResources(this.gridSettingsToolStripMenuItem, "gridSettingsToolStripMenuItem");
            this.gridSettingsToolStripMenuItem.Name = "gridSettingsToolStripMenuItem";
            this.gridSettingsToolStripMenuItem.Click += new System.EventHandler(this.GridSettingsToolStripMenuItem_Click);
            //
            // toolStripMenuItem8
            //
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            //
            // formatBackgroundToolStripMenuItem
            //
            resources.ApplyResources(this.formatBackgroundToolStripMenuItem, "formatBackgroundToolStripMenuItem");
            this.formatBackgroundToolStripMenuItem.Name = "formatBackgroundToolStripMenuItem";
            //
            // rerouteAllConnectorsToolStripMenuItem
            //
            resources.ApplyResources(this.rerouteAllConnectorsToolStripMenuItem, "rerouteAllConnectorsToolStripMenuItem");
            this.rerouteAllConnectorsToolStripMenuItem.Name = "rerouteAllConnectorsToolStripMenuItem";
            //
            // crossingToolStripMenuItem
            //
            this.crossingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.straightToolStripMenuItem,
            this.straightSelectedToolStripMenuItem,
            this.arcsToolStripMenuItem,
            this.arcsSelectedToolStripMenuItem,
            this.breakOffToolStripMenuItem,
            this.breakOffSelectedToolStripMenuItem});
            resources.ApplyResources(this.crossingToolStripMenuItem, "crossingToolStripMenuItem");
            this.crossingToolStripMenuItem.Name = "crossingToolStripMenuItem";
            //
            // straightToolStripMenuItem
            //
            resources.ApplyResources(this.straightToolStripMenuItem, "straightToolStripMenuItem");
            this.straightToolStripMenuItem.Name = "straightToolStripMenuItem";
            //
            // straightSelectedToolStripMenuItem
            //
            resources.ApplyResources(this.straightSelectedToolStripMenuItem, "straightSelectedToolStripMenuItem");
            this.straightSelectedToolStripMenuItem.Name = "straightSelectedToolStripMenuItem";
            //
            // arcsToolStripMenuItem
            //
            resources.ApplyResources(this.arcsToolStripMenuItem, "arcsToolStripMenuItem");
            this.arcsToolStripMenuItem.Name = "arcsToolStripMenuItem";
            //
            // arcsSelectedToolStripMenuItem
            //
            resources.ApplyResources(this.arcsSelectedToolStripMenuItem, "arcsSelectedToolStripMenuItem");
            this.arcsSelectedToolStripMenuItem.Name = "arcsSelectedToolStripMenuItem";
            //
            // breakOffToolStripMenuItem
            //
            resources.ApplyResources(this.breakOffToolStripMenuItem, "breakOffToolStripMenuItem");
            this.breakOffToolStripMenuItem.Name = "breakOffToolStripMenuItem";
            //
            // breakOffSelectedToolStripMenuItem
            //
            resources.ApplyResources(this.breakOffSelectedToolStripMenuItem, "breakOffSelectedToolStripMenuItem");
            this.breakOffSelectedToolStripMenuItem.Name = "breakOffSelectedToolStripMenuItem";
            //
            // comboBoxItem7
            //
            resources.ApplyResources(this.comboBoxItem7, "comboBoxItem7");
            this.comboBoxItem7.DropDownHeight = 106;
            this.comboBoxItem7.Name = "comboBoxItem7";
            //
            // dotNetBarManager1
            //
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.dotNetBarManager1.BottomDockSite = this.dockSite4;
            this.dotNetBarManager1.DefinitionName = "";
            this.dotNetBarManager1.EnableFullSizeDock = false;
            this.dotNetBarManager1.LeftDockSite = this.dockSite1;
            this.dotNetBarManager1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.dotNetBarManager1.ParentForm = this;
            this.dotNetBarManager1.RightDockSite = this.dockSite2;
            this.dotNetBarManager1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.dotNetBarManager1.ToolbarBottomDockSite = this.dockSite8;
            this.dotNetBarManager1.ToolbarLeftDockSite = this.dockSite5;
            this.dotNetBarManager1.ToolbarRightDockSite = this.dockSite6;
            this.dotNetBarManager1.ToolbarTopDockSite = this.dockSite7;
            this.dotNetBarManager1.TopDockSite = this.dockSite3;
            //
            // dockSite4
            //
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite4, "dockSite4");
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.TabStop = false;
            //
            // dockSite1
            //
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite1, "dockSite1");
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.TabStop = false;
            //
            // dockSite2
            //
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite2, "dockSite2");
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.TabStop = false;
            //
            // dockSite8
            //
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite8, "dockSite8");
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.TabStop = false;
            //
            // dockSite5
            //
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite5, "dockSite5");
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.TabStop = false;
            //
            // dockSite6
            //
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite6, "dockSite6");
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.TabStop = false;
            //
            // dockSite7
            //
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite7, "dockSite7");
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.TabStop = false;
            //
            // dockSite3
            //
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this.dockSite3, "dockSite3");
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.TabStop = false;
            //
            // imageList1
            //
            this.imageList1.Images.AddStrip(new System.Drawing.Bitmap(176, 16)); // 11 blank 16x16 images in place of the serialized image stream
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "CheckSpellingHS.png");
            this.imageList1.Images.SetKeyName(1, "RecolorPictureHS.png");
            this.imageList1.Images.SetKeyName(2, "LineColorHS.png");
            this.imageList1.Images.SetKeyName(3, "HighlightHS.png");
            this.imageList1.Images.SetKeyName(4, "boldhs.png");
            this.imageList1.Images.SetKeyName(5, "ItalicHS.png");
            this.imageList1.Images.SetKeyName(6, "AlignObjectsLeftHS.png");
            this.imageList1.Images.SetKeyName(7, "BarCodeHS.png");
            this.imageList1.Images.SetKeyName(8, "Color_fontHS.png");
            this.imageList1.Images.SetKeyName(9, "AlignObjectsLeftHS.png");
            this.imageList1.Images.SetKeyName(10, "AlignObjectsRightHS.png");
            //
            // buttonItem25
            //
            this.buttonItem25.ImagePaddingHorizontal = 8;
            this.buttonItem25.Name = "buttonItem25";
            resources.ApplyResources(this.buttonItem25, "buttonItem25");
            //
            // Panel_QuickFormatBar
            //
            this.Panel_QuickFormatBar.CanvasColor = System.Drawing.SystemColors.Control;
            this.Panel_QuickFormatBar.Controls.Add(this.bar3);
            this.Panel_QuickFormatBar.Controls.Add(this.bar2);
            resources.ApplyResources(this.Panel_QuickFormatBar, "Panel_QuickFormatBar");
            this.Panel_QuickFormatBar.Name = "Panel_QuickFormatBar";
            this.Panel_QuickFormatBar.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.Panel_QuickFormatBar.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.Panel_QuickFormatBar.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.Panel_QuickFormatBar.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.Panel_QuickFormatBar.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.Panel_QuickFormatBar.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.Panel_QuickFormatBar.Style.GradientAngle = 90;
            this.Panel_QuickFormatBar.Leave += new System.EventHandler(this.Panel_QuickFormatBar_Leave);
            //
            // bar3
            //
            this.bar3.AutoHide = true;
            resources.ApplyResources(this.bar3, "bar3");
            this.bar3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.ContextBarBoldBtn,
            this.ContextBarItalicBtn,
            this.ContextBarUnderlinedBtn,
            this.ContextbarAlignLeftBtn,
            this.ContextbarAlignCenterBtn,
            this.ContextBarAlignRightBtn});
            this.bar3.Name = "bar3";
            this.bar3.RoundCorners = false;
            this.bar3.Stretch = true;
            this.bar3.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar3.TabStop = false;
            //
            // ContextBarBoldBtn
            //
            this.ContextBarBoldBtn.AutoCheckOnClick = true;
            this.ContextBarBoldBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextBarBoldBtn.Image")));
            this.ContextBarBoldBtn.ImagePaddingHorizontal = 8;
            this.ContextBarBoldBtn.Name = "ContextBarBoldBtn";
            this.ContextBarBoldBtn.PopupType = DevComponents.DotNetBar.ePopupType.ToolBar;
            resources.ApplyResources(this.ContextBarBoldBtn, "ContextBarBoldBtn");
            this.ContextBarBoldBtn.Click += new System.EventHandler(this.ContextBarBoldBtn_Click);
            //
            // ContextBarItalicBtn
            //
            this.ContextBarItalicBtn.AutoCheckOnClick = true;
            this.ContextBarItalicBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextBarItalicBtn.Image")));
            this.ContextBarItalicBtn.ImagePaddingHorizontal = 8;
            this.ContextBarItalicBtn.Name = "ContextBarItalicBtn";
            this.ContextBarItalicBtn.PopupType = DevComponents.DotNetBar.ePopupType.ToolBar;
            resources.ApplyResources(this.ContextBarItalicBtn, "ContextBarItalicBtn");
            this.ContextBarItalicBtn.Click += new System.EventHandler(this.ContextBarItalicBtn_Click);
            //
            // ContextBarUnderlinedBtn
            //
            this.ContextBarUnderlinedBtn.AutoCheckOnClick = true;
            this.ContextBarUnderlinedBtn.BeginGroup = true;
            this.ContextBarUnderlinedBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextBarUnderlinedBtn.Image")));
            this.ContextBarUnderlinedBtn.ImagePaddingHorizontal = 8;
            this.ContextBarUnderlinedBtn.Name = "ContextBarUnderlinedBtn";
            this.ContextBarUnderlinedBtn.PopupType = DevComponents.DotNetBar.ePopupType.ToolBar;
            resources.ApplyResources(this.ContextBarUnderlinedBtn, "ContextBarUnderlinedBtn");
            this.ContextBarUnderlinedBtn.Click += new System.EventHandler(this.ContextBarUnderlinedBtn_Click);
            //
            // ContextbarAlignLeftBtn
            //
            this.ContextbarAlignLeftBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextbarAlignLeftBtn.Image")));
            this.ContextbarAlignLeftBtn.ImagePaddingHorizontal = 8;
            this.ContextbarAlignLeftBtn.Name = "ContextbarAlignLeftBtn";
            this.ContextbarAlignLeftBtn.Click += new System.EventHandler(this.ContextBarAlign_Click);
            //
            // ContextbarAlignCenterBtn
            //
            this.ContextbarAlignCenterBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextbarAlignCenterBtn.Image")));
            this.ContextbarAlignCenterBtn.ImagePaddingHorizontal = 8;
            this.ContextbarAlignCenterBtn.Name = "ContextbarAlignCenterBtn";
            resources.ApplyResources(this.ContextbarAlignCenterBtn, "ContextbarAlignCenterBtn");
            this.ContextbarAlignCenterBtn.Click += new System.EventHandler(this.ContextBarAlign_Click);
            //
            // ContextBarAlignRightBtn
            //
            this.ContextBarAlignRightBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextBarAlignRightBtn.Image")));
            this.ContextBarAlignRightBtn.ImagePaddingHorizontal = 8;
            this.ContextBarAlignRightBtn.Name = "ContextBarAlignRightBtn";
            resources.ApplyResources(this.ContextBarAlignRightBtn, "ContextBarAlignRightBtn");
            this.ContextBarAlignRightBtn.Click += new System.EventHandler(this.ContextBarAlign_Click);
            //
            // bar2
            //
            resources.ApplyResources(this.bar2, "bar2");
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.ContextBarFontComboBox,
            this.ContextBarFontSizeComboBox,
            this.ContextBarIncreaseFontBtn,
            this.ContextBarDecreaseFontBtn});
            this.bar2.Name = "bar2";
            this.bar2.RoundCorners = false;
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar2.TabStop = false;
            //
            // ContextBarFontComboBox
            //
            this.ContextBarFontComboBox.AutoCollapseOnClick = false;
            this.ContextBarFontComboBox.DropDownHeight = 106;
            this.ContextBarFontComboBox.DropDownWidth = 242;
            this.ContextBarFontComboBox.FontCombo = true;
            this.ContextBarFontComboBox.ItemHeight = 16;
            this.ContextBarFontComboBox.Name = "ContextBarFontComboBox";
            this.ContextBarFontComboBox.Stretch = true;
            this.ContextBarFontComboBox.SelectedIndexChanged += new System.EventHandler(this.ContextBarFontComboBox_SelectedIndexChanged);
            //
            // ContextBarFontSizeComboBox
            //
            this.ContextBarFontSizeComboBox.DropDownHeight = 106;
            this.ContextBarFontSizeComboBox.ItemHeight = 14;
            this.ContextBarFontSizeComboBox.Name = "ContextBarFontSizeComboBox";
            this.ContextBarFontSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.ContextBarFontSizeComboBox_SelectedIndexChanged);
            //
            // ContextBarIncreaseFontBtn
            //
            this.ContextBarIncreaseFontBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextBarIncreaseFontBtn.Image")));
            this.ContextBarIncreaseFontBtn.ImagePaddingHorizontal = 8;
            this.ContextBarIncreaseFontBtn.Name = "ContextBarIncreaseFontBtn";
            resources.ApplyResources(this.ContextBarIncreaseFontBtn, "ContextBarIncreaseFontBtn");
            this.ContextBarIncreaseFontBtn.Click += new System.EventHandler(this.ContextBarIncreaseFontBtn_Click);
            //
            // ContextBarDecreaseFontBtn
            //
            this.ContextBarDecreaseFontBtn.Image = ((System.Drawing.Image)(resources.GetObject("ContextBarDecreaseFontBtn.Image")));
            this.ContextBarDecreaseFontBtn.ImagePaddingHorizontal = 8;
            this.ContextBarDecreaseFontBtn.Name = "ContextBarDecreaseFontBtn";
            resources.ApplyResources(this.ContextBarDecreaseFontBtn, "ContextBarDecreaseFontBtn");
            this.ContextBarDecreaseFontBtn.Click += new System.EventHandler(this.ContextBarDecreaseFontBtn_Click);
            //
            // panel1
            //
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ruler1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            //
            // contextMenuStrip3
            //
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            resources.ApplyResources(this.contextMenuStrip3, "contextMenuStrip3");
            this.contextMenuStrip3.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip3_Opening);
            //
            // buttonItem15
            //
            this.buttonItem15.ImagePaddingHorizontal = 8;
            this.buttonItem15.Name = "buttonItem15";
            resources.ApplyResources(this.buttonItem15, "buttonItem15");
            //
            // buttonItem45
            //
            this.buttonItem45.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem45.Image")));
            this.buttonItem45.ImagePaddingHorizontal = 8;
            this.buttonItem45.Name = "buttonItem45";
            resources.ApplyResources(this.buttonItem45, "buttonItem45");
            //
            // ProcessMapEditorView
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.Panel_QuickFormatBar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.ribbonControl1);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite4);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.KeyPreview = true;
            this.Name = "ProcessMapEditorView";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDotnetBar_KeyDown);
            this.ribbonControl1.ResumeLayout(false);
            this.ribbonControl1.PerformLayout();
            this.ribbonPanel3.ResumeLayout(false);
            this.ribbonPanel4.ResumeLayout(false);
            this.ribbonBar11.ResumeLayout(false);
            this.ribbonPanel2.ResumeLayout(false);
            this.homePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ruler1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.Panel_QuickFormatBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
