/*
 * Builds the ribbon form that displays and edits a process map diagram, and acts as the view that
 * ProcessMapEditorController drives. Init does all the setup, in order: client startup and UI
 * culture, the designer controls, a controller with a new ProcessMapEditorModel, authentication,
 * the data connection, syncing the ribbon to the ruler, grid, zoom and grouping state, loading the
 * diagram, and hooking up events. The view and controller share the model: Model is reached
 * through Controller, and the diagram view takes both its Behavior and its Diagram from it. Init
 * must run before Controller or Model is used, because _controller stays null until Init creates
 * it.
 */
#region Namespace Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using MindFusion.Diagramming.WinForms;
using DevComponents.DotNetBar.SuperGrid;

using ProcessMap.Client;
using ProcessMap3.Resources;
using Beldavia.Windows.Forms.Mvc;
using ProcessMap.Client.Services;
using ProcessMap3.Services;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Entities;
using Label = MindFusion.Diagramming.Label;
using Color = System.Drawing.Color;
using Beldavia.Core.Http;
using Newtonsoft.Json.Linq;
using ProcessMap.Client.Dtos;
using ProcessMap.Client.Models;
using Beldavia.Core.Diagnostics;

#endregion

namespace ProcessMap3
{
    public partial class ProcessMapEditorView : DevComponents.DotNetBar.Office2007RibbonForm, IProcessMapEditorView, IView<ProcessMapEditorController>
    {
        #region Constants
        private const float DefaultFontSize = 12.0F;
        #endregion

        #region Fields
        /// <summary>
        /// Set to homeTab near the end of Init, so it starts out matching the tab Init selects.
        /// </summary>
        private RibbonTabItem _lastRibbonTabItem;
        /// <summary>
        /// Readonly and set only by the bool constructor; the parameterless constructor leaves it
        /// false. When it is true, Init drops a LoadDiagram exception without showing a message
        /// box.
        /// </summary>
        private readonly bool _suppressAllMessages;
        /// <summary>
        /// Null until Init creates the controller, so Controller returns null and Model throws
        /// NullReferenceException if either is read before Init.
        /// </summary>
        private ProcessMapEditorController _controller;
		private DiagramItem _storedFormatPainterNode;
        private ProcessMap3.Controls.InplaceEditControl _editor = new ProcessMap3.Controls.InplaceEditControl();
        private CommandCollection _changeCommandList = new CommandCollection();
        /// <summary>
        /// Init sets this timer's interval to 50 ms and attaches TimerUpdateSelectionFont to its
        /// Tick event, but does not start it.
        /// </summary>
        private readonly System.Windows.Forms.Timer _updateSelectionFontTimer = new System.Windows.Forms.Timer();
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Controls
        /// <summary>
        /// None of these fields has an initializer, so each stays null until InitializeComponent
        /// assigns it; Init calls InitializeComponent before it touches any of them.
        /// </summary>
        private RibbonControl ribbonControl1;
        private RibbonPanel homePanel;
        private RibbonBar ribbonBar1;
        private RibbonPanel ribbonPanel2;
        private RibbonTabItem homeTab;
        private RibbonTabItem ribbonTabItem2;
        private Office2007StartButton office2007StartButton1;
        private ItemContainer itemContainer1;
        private ItemContainer itemContainer2;
        private ItemContainer itemContainer3;
        private ButtonItem saveButtonItem;
        private ButtonItem printButtonItem;
        private ItemContainer itemContainer4;
        private ButtonItem optionsButtonItem;
        private ButtonItem exitButtonItem;
        private ButtonItem saveButton;
        private QatCustomizeItem qatCustomizeItem1;
        private Bar bar1;
        private SliderItem sliderItem1;
        private MindFusion.Diagramming.WinForms.Ruler ruler1;
        private RibbonBar ribbonBar2;
        private GalleryContainer galleryContainer2;
        private ItemContainer itemContainer5;
        private ButtonItem LargePasteButton;
        private ItemContainer itemContainer6;
        private ButtonItem cutButton;
        private ButtonItem copyButton;
        private ButtonItem formatPainterButton;
        private RibbonPanel ribbonPanel3;
        private RibbonBar ribbonBar3;
        private RibbonTabItem ribbonTabItem3;
        private ItemContainer itemContainer7;
        private CheckBoxItem rulerCheckBoxItem;
        private ItemContainer itemContainer8;
        private CheckBoxItem SnapToGridRadioButton;
        private RibbonBar ribbonBar4;
        private ButtonItem buttonItem26;
        private RibbonPanel ribbonPanel4;
        private RibbonTabItem ribbonTabItem4;
        private RibbonTabItemGroup ribbonTabItemGroup1;
        private RibbonBar ribbonBar7;
        private RibbonBar ribbonBar8;
        private ItemContainer itemContainer17;
        private ButtonItem format_BringToFrontButtonItem;
        private ButtonItem buttonItem54;
        private ItemContainer itemContainer18;
        private ButtonItem buttonItem56;
        private ButtonItem buttonItem57;
        private ButtonItem rotateButton;
        private GalleryContainer galleryContainer3;
        private ItemContainer itemContainer19;
        private ComboItem PolyLine;
        private ComboItem Beizer;
        private ComboItem Cascading;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem groupingToolStripMenuItem;
        private ToolStripMenuItem groupToolStripMenuItem;
        private ToolStripMenuItem unGrooupToolStripMenuItem;
        private ToolStripMenuItem alignmentToolStripMenuItem;
        private ToolStripMenuItem topToolStripMenuItem;
        private ToolStripMenuItem middlebottomToolStripMenuItem;
        private ToolStripMenuItem bottomToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem centerToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem distributeToolStripMenuItem;
        private ToolStripMenuItem distributeVerticallyToolStripMenuItem;
        private ToolStripMenuItem bringToFrontToolStripMenuItem;
        private ToolStripMenuItem bringToFrontToolStripMenuItem2;
        private ToolStripMenuItem bringForwardToolStripMenuItem;
        private ToolStripMenuItem sendToBackToolStripMenuItem;
        private ToolStripMenuItem sendToBackToolStripMenuItem2;
        private ToolStripMenuItem sendBackwardToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem sizeAndPositionToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem formatShapeToolStripMenuItem;
        private ToolStripSeparator EditTextSeparator;
        private ToolStripMenuItem editTextToolStripMenuItem;
        private ToolStripSeparator hyperTextSeperator;
        private ToolStripMenuItem hyperlinkToolStripMenuItem;
        private ToolStripMenuItem connectorTypesToolStripMenuItem;
        private ToolStripMenuItem straightConnectorToolStripMenuItem;
        private ToolStripMenuItem elbowConnectorToolStripMenuItem;
        private ToolStripMenuItem curvedToolStripMenuItem;
        private ToolStripMenuItem rerouteConnectorsToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem rulerToolStripMenuItem;
        private ToolStripMenuItem gridSettingsToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem formatBackgroundToolStripMenuItem;
        private ToolStripMenuItem rerouteAllConnectorsToolStripMenuItem;
        private RibbonBar ribbonBar10;
        private RibbonBar ribbonBar9;
        private ColorPickerDropDown backgroundColorPickerDropDown;
        private ButtonItem buttonItem59;
        private ComboBoxItem comboBoxItem7;
        private RibbonBar ribbonBar11;
        private ItemContainer itemContainer23;
        private ItemContainer itemContainer24;
        private ItemContainer itemContainer25;
        private ButtonItem RibbonButtonPrintItem;
        private ButtonItem RibbonButtonPrintPreviewItem;
        private ButtonItem importExportButtonItem;
        private ButtonItem copyMapButtonItem;
        private DotNetBarManager dotNetBarManager1;
        private DockSite dockSite4;
        private DockSite dockSite1;
        private DockSite dockSite2;
        private DockSite dockSite3;
        private DockSite dockSite5;
        private DockSite dockSite6;
        private DockSite dockSite7;
        private DockSite dockSite8;
        private System.Windows.Forms.ImageList imageList1;
        private ButtonItem buttonItem9;
        private RibbonBar ribbonBar13;
        private ItemContainer itemContainer26;
        private ItemContainer itemContainer27;
        private ButtonItem buttonItem10;
        private ButtonItem buttonItem11;
        private ButtonItem buttonItem60;
        private ButtonItem buttonItem65;
        private RibbonBar ribbonBar5;
        private ItemContainer itemContainer9;
        private ComboBoxItem comboBoxItem3;
        private ComboBoxItem comboBoxItem4;
        private ItemContainer itemContainer11;
        private ButtonItem buttonItem27;
        private ButtonItem buttonItem28;
        private ButtonItem buttonItem29;
        private ItemContainer itemContainer10;
        private ItemContainer itemContainer12;
        private ButtonItem buttonItem31;
        private ButtonItem buttonItem32;
        private ButtonItem buttonItem33;
        private ItemContainer itemContainer13;
        private LabelItem labelItem1;
        private CheckBoxItem checkBoxItem4;
        private CheckBoxItem checkBoxItem5;
        private CheckBoxItem checkBoxItem6;
        private ItemContainer itemContainer15;
        private ComboBoxItem zoomComboBox;
        private ComboItem to100Pcnt;
        private ComboItem to50Pcnt;
        private ComboItem to25Pcnt;
        private ComboItem to200Pcnt;
        private ComboItem to166Pcnt;
        private ComboItem to133Pcnt;
        private ComboItem to125Pcnt;
        private ComboItem to33Pcnt;
        private ComboItem to66Pcnt;
        private ButtonItem buttonItem48;
        private ButtonItem buttonItem25;
        private RibbonBar ribbonBar14;
        private ButtonItem QASPrintButton;
        private ButtonItem undoButton;
        private ButtonItem redoButton;
        private ButtonItem buttonItem52;
        private ButtonItem buttonItem66;
        private ButtonItem AlignLeft;
        private ButtonItem AlignCenter;
        private ButtonItem AlignRight;
        private ButtonItem Aligntop;
        private ButtonItem AlignMiddle;
        private ButtonItem AlignBottom;
        private ButtonItem DistributeVert;
        private ButtonItem DistributeHor;
        private ButtonItem RotateRight90;
        private ButtonItem RotateLeft90;
        private LabelItem labelItem3;
        private ButtonItem AlignTopTextbox;
        private ButtonItem AlignMiddleTextBox;
        private ButtonItem AlignBottomTextbox;
        private ButtonItem Group;
        private ButtonItem UnGroup;
        private BalloonTip balloonTip1;
        private ProcessMap3.Controls.NumericUserControl numericUserControl1;
        private ItemContainer itemContainer16;
        private ItemContainer itemContainer29;
        private LabelItem rulerUnitLabel;
        private ComboBoxItem RulerUnitComboBox;
        private ItemContainer itemContainer30;
        private LabelItem labelItem5;
        private ComboBoxItem GridSizeComboBox;
        private ComboItem GridSize2_2;
        private ComboItem GridSize3_3;
        private ComboItem GridSize4_4;
        private ItemContainer itemContainer31;
        private LabelItem labelItem6;
        private RibbonBar miniInsertRibbonBar;
        private GalleryContainer miniInsertGalleryContainer;
        private ItemContainer itemContainer32;
        private ButtonItem rerouteAllButtonItem;
        private ItemContainer itemContainer33;
        private LabelItem labelItem7;
        private ItemContainer itemContainer34;
        private LabelItem labelItem8;
        private ButtonItem buttonItem45;
        private ColorPickerDropDown colorPickerDropDown4;
        private PanelEx Panel_QuickFormatBar;
        private Bar bar3;
        private Bar bar2;
        private ComboBoxItem ContextBarFontComboBox;
        private ComboBoxItem ContextBarFontSizeComboBox;
        private ButtonItem ContextBarIncreaseFontBtn;
        private ButtonItem ContextBarDecreaseFontBtn;
        private ButtonItem ContextBarBoldBtn;
        private ButtonItem ContextBarItalicBtn;
        private ButtonItem ContextBarUnderlinedBtn;
        private ButtonItem ContextbarAlignLeftBtn;
        private ButtonItem ContextbarAlignCenterBtn;
        private ButtonItem ContextBarAlignRightBtn;
        private ButtonItem buttonItem15;
        private ComboItem RulerUnitMilliMeter;
        private ComboItem RulerUnitPixel;
        private ComboItem GridSize1_1;
        private ComboItem GridSize5_5;
        private ComboItem GridSize6_6;
        private ComboItem GridSize7_7;
        private ComboItem GridSize8_8;
        private ComboItem GridSize9_9;
        private ComboItem GridSize10_10;
        private System.Windows.Forms.Panel panel1;
        private ItemContainer itemContainer35;
        private ToolStripMenuItem straightSelectedConnectorToolStripMenuItem;
        private ToolStripMenuItem elbowSelectedConnectorToolStripMenuItem;
        private ToolStripMenuItem curvedSelectedToolStripMenuItem;
        private ItemContainer itemContainer36;
        private ItemContainer itemContainer37;
        private ItemContainer itemContainer38;
        private LabelItem labelItem10;
        private TextBoxItem DiagramItemTextBox;
        private LabelItem AltTextLabel;
        private TextBoxItem AltTextTextBox;
        private LabelItem labelItem12;
        private ButtonItem linkEditorButton;
        private ItemContainer itemContainer39;
        private LabelItem AltTextBackgroundLabel;
        private TextBoxItem AltTextBackgroundTextBox;
        private ToolStripMenuItem crossingToolStripMenuItem;
        private ToolStripMenuItem straightToolStripMenuItem;
        private ToolStripMenuItem straightSelectedToolStripMenuItem;
        private ToolStripMenuItem arcsToolStripMenuItem;
        private ToolStripMenuItem arcsSelectedToolStripMenuItem;
        private ToolStripMenuItem breakOffToolStripMenuItem;
        private ToolStripMenuItem breakOffSelectedToolStripMenuItem;
        private MindFusion.Diagramming.WinForms.DiagramView diagramView1;
        private MindFusion.Diagramming.Diagram diagram1;
        private MindFusion.Diagramming.Diagram diagram2;
        private ComboItem to10Pcnt;
        private RibbonBar ShapeStyleBar;
        private ColorPickerDropDown shapeColorPickerDropDown;
        private ColorPickerDropDown outlineColorPickerDropDown;
        private RibbonBar AppearanceBar;
        private ItemContainer itemContainer20;
        private ItemContainer itemContainer22;
        private ComboBoxItem comboBoxItemStartArrow;
        private ItemContainer itemContainer21;
        private ComboBoxItem comboBoxItemEndArrow;
        private ButtonItem rerouteButtonItem;
        private ItemContainer itemContainer14;
        private LabelItem labelItem2;
        private CheckBoxItem lineStyleStraightFormatCheckBox;
        private CheckBoxItem lineStyleCurvedFormatCheckBox;
        private CheckBoxItem lineStyleElbowFormatCheckBox;
        private ButtonItem HelpButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private LabelItem labelItemStartConnector;
        private LabelItem labelItemEndConnector;
        private ItemContainer itemContainer28;
        private LabelItem labelItem13;
        private ComboBoxItem gridModeComboBox;
        private ComboItem comboItem1;
        private ComboItem comboItem2;
        private ComboItem comboItem3;
        private ButtonItem format_BringToFront_BringToFrontButtonItem;
        private ButtonItem format_SendToBack_SendToBackButtonItem;
        #endregion

        #region Properties
        /// <summary>
        /// Returns the controller Init created, or null if Init has not run yet.
        /// </summary>
        public ProcessMapEditorController Controller
        {
            get
            {
                return this._controller;
            }
        }

        /// <summary>
        /// Converts the diagram view's client rectangle into document coordinates with ClientToDoc,
        /// so the result is the part of the diagram now visible under the current scroll position
        /// and zoom.
        /// </summary>
        public RectangleF DiagramViewBounds
        {
            get { return this.diagramView1.ClientToDoc(this.diagramView1.ClientRectangle); }
        }

        /// <summary>
        /// Forwards to Controller.Model and has no null check, so it is only usable once Init has
        /// assigned _controller.
        /// </summary>
        private ProcessMapEditorModel Model
        {
            get { return this.Controller.Model; }
        }

        /// <summary>
        /// Init sets this to false.
        /// </summary>
        private bool Editing { get; set; }
        /// <summary>
        /// Changing this property changes the ruler unit and keeps the ribbon's unit controls in
        /// step with it.
        /// </summary>
        private RulerUnit ActiveRulerUnit
        {
            get
            {
                return this.ruler1.Unit;
            }
            set
            {
                // Returning early when the unit is unchanged skips a redundant SyncUIToRulerUnit
                // call, so assigning the current unit does nothing.
                if (this.ruler1.Unit == value)
                {
                    return;
                }
                this.ruler1.Unit = value;
                // Refreshes the ribbon after a real change of unit, so the displayed unit follows
                // ruler1.Unit.
                SyncUIToRulerUnit();
            }
        }

        #endregion

        #region Constructors
		/// <summary>
		/// Only stores the message flag. The controls are not built here; Init creates them.
		/// </summary>
		internal ProcessMapEditorView(bool suppressAllMessages)
        {
            _suppressAllMessages = suppressAllMessages;
        }

        /// <summary>
        /// Leaves _suppressAllMessages false, so Init shows a message box if loading the diagram
        /// fails.
        /// </summary>
        internal ProcessMapEditorView()
        {
        }
    	#endregion

        #region Methods
        /// <summary>
        /// Returns false only when authentication setup fails. Any other failure, in the data
        /// connection or in LoadDiagram, still lets Init go on and return true. The culture is set
        /// before InitializeComponent, so anything that reads the UI culture while the controls are
        /// built sees the chosen language.
        /// </summary>
        internal bool Init()
        {
            ClientApplication.Initialize();
            ProcessMapEditorController.InitializeUICulture(ClientApplication.Language);
            InitializeComponent();
            // The controller is created after InitializeComponent, so the view it receives already
            // has its controls. From here on, Model is usable.
            this._controller = new ProcessMapEditorController(this, new ProcessMapEditorModel());

            // If authentication fails, the controls and controller already exist, but no data
            // connection, diagram or event wiring has been set up yet.
            if (!ClientApplication.SetupAuthentication()) return false;

            // Any exception from DataFactory.Instance.Init is caught and discarded, so Init
            // carries on to the UI setup whether or not a connection was made.
            try
            {
                // Get a db connection if required
                DataFactory.Instance.Init(ClientApplication.Filename);
            }
            catch
            {
            }
            // The view edits using the behavior object held by the model.
            diagramView1.Behavior = this.Model.DiagramBehavior;

            // Opens the form on the Home tab.
            ribbonControl1.SelectedRibbonTabItem = homeTab;
            // Initialize UI elements
            ActiveRulerUnit = ruler1.Unit;
            // These calls bring the ruler unit, snap to grid, zoom and group/ungroup ribbon
            // controls in line with the current state before the diagram loads.
            SyncUIToRulerUnit();
            SyncUIToSnapToGridActiveState();
            SyncUIToZoomFactor();
            SyncUIToGroupPossibleChanged();
            SyncUIToUngroupPossibleChanged();

            // Puts translated text into the ribbon's built-in captions.
            ApplyLocalization();

            // Updates the UI to show the application's modified state.
            SyncUIAppModified();


            // Updates the UI to match the link style of the current selection.
            SyncUIToSelectionLinkStyle();
            Editing = false;

            // The same 20 font sizes, from 5 to 72 points, are offered in the quick format bar's
            // size box and in comboBoxItem4.
            int[] allowedSizes = { 5, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 38, 44, 50, 56, 62, 72 };
            foreach (int i in allowedSizes)
            {
                // Each ComboItem instance is added to both combo boxes' Items collections, so both
                // lists hold the same objects.
                ComboItem sizeItem = new ComboItem { Text = i.ToString() };
                ContextBarFontSizeComboBox.Items.Add(sizeItem);
                comboBoxItem4.Items.Add(sizeItem);
            }
            // The Center entry in the context menu uses the same icon as the AlignCenter ribbon
            // button.
            this.centerToolStripMenuItem.Image = this.AlignCenter.Image;

            // Binds the view to the model's diagram, so the view shows whatever LoadDiagram puts
            // into that diagram.
            this.diagramView1.Diagram = this.Model.Diagram;
            // The Delete key removes the selected items.
            diagramView1.DelKeyAction = DelKeyAction.DeleteSelectedItems;
            Controller.CheckHelpFile();
            // Calls the snap to grid handler directly to apply the checkbox's starting state. That
            // handler must therefore cope with a null sender and null event args.
            SnapToGrid_CheckedChanged(null, null);
            ApplyConfigSettings();
            // If LoadDiagram throws, SyncUIAltTextBackGround is skipped. The error message is
            // shown unless messages are suppressed, and Init carries on with the rest of the
            // setup.
            try
            {
                this.Controller.LoadDiagram();
                SyncUIAltTextBackGround();
            }
            catch (Exception ex)
            {
                if (!_suppressAllMessages)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            
            // With SelectionOnTop off, selected items are drawn at their own Z-order instead of
            // being lifted above other items.
            diagramView1.Diagram.SelectionOnTop = false;



            // Sets the default font size before the static config settings are applied.
            SetDefaultFontSize();
            ApplyStaticConfigSettings();

            // Records Home as the last tab, matching the tab selected earlier in Init.
            _lastRibbonTabItem = this.homeTab;
            // Loads the symbols before the events are hooked up.
            LoadSymbols();
            
            // Events are wired after the diagram is loaded and the UI is synced.
            SetEvents();
            // A 50 ms interval means several selection changes in quick succession lead to one
            // font update on the next tick.
            _updateSelectionFontTimer.Interval = 50;
            _updateSelectionFontTimer.Tick += TimerUpdateSelectionFont;

            // The background handler is attached to the model's diagram, the same object bound to
            // diagramView1 above.
            Model.Diagram.DrawBackground += Diagram_DrawBackground;
			// Reached after every step past authentication, including when the data connection or
			// the diagram load failed.
			return true;
        }

        /// <summary>
        /// Copies translated strings from Translations into the ribbon's system text: the minimize
        /// and maximize ribbon captions and the quick access toolbar's customize menu, placement
        /// options and dialog labels. Init calls it after the UI culture is set, so the strings
        /// come in the chosen language.
        /// </summary>
        private void ApplyLocalization()
        {
	        ribbonControl1.SystemText.MaximizeRibbonText = Translations.MaximizeRibbonText;
	        ribbonControl1.SystemText.MinimizeRibbonText = Translations.MinimizeRibbonText;
	        ribbonControl1.SystemText.QatAddItemText = Translations.QatAddItemText;
	        ribbonControl1.SystemText.QatCustomizeMenuLabel = Translations.QatCustomizeMenuLabel;
	        ribbonControl1.SystemText.QatCustomizeText = Translations.QatCustomizeText;
	        ribbonControl1.SystemText.QatDialogAddButton = Translations.QatDialogAddButton;
	        ribbonControl1.SystemText.QatDialogCancelButton = Translations.QatDialogCancelButton;
	        ribbonControl1.SystemText.QatDialogCaption = Translations.QatDialogCaption;
	        ribbonControl1.SystemText.QatDialogCategoriesLabel = Translations.QatDialogCategoriesLabel;
	        ribbonControl1.SystemText.QatDialogOkButton = Translations.QatDialogOkButton;
	        ribbonControl1.SystemText.QatDialogPlacementCheckbox = Translations.QatDialogPlacementCheckbox;
	        ribbonControl1.SystemText.QatDialogRemoveButton = Translations.QatDialogRemoveButton;
	        ribbonControl1.SystemText.QatPlaceAboveRibbonText = Translations.QatPlaceAboveRibbonText;
	        ribbonControl1.SystemText.QatPlaceBelowRibbonText = Translations.QatPlaceBelowRibbonText;
            ribbonControl1.SystemText.QatRemoveItemText = Translations.QatRemoveItemText;
        }
        #endregion
    }
}
