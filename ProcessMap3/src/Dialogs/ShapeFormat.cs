using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using ProcessMap3.Commands;
using ProcessMap3.Resources;

using Point = System.Drawing.Point;
using Color = System.Drawing.Color;
using ComboBox = System.Windows.Forms.ComboBox;
using Label = System.Windows.Forms.Label;
using Keys = System.Windows.Forms.Keys;

namespace ProcessMap3.Dialogs
{
    #region FormatDefinitions

    /// <summary>
    /// Holds all the types the user can choose for shape line types
    /// </summary>
    public enum ShapeLineType
    {
        /// <summary>
        /// The flat line cap style
        /// </summary>
        FlatCap,

        /// <summary>
        /// The square cap style
        /// </summary>
        SquareCap,

        /// <summary>
        /// The round cap style
        /// </summary>
        RoundCap,

        /// <summary>
        /// The round anchor cap style
        /// </summary>
        RoundAnchorCap,

        /// <summary>
        /// The diamond anchor cap style
        /// </summary>
        DiamondAnchorCap,

        /// <summary>
        /// The arrow anchor style
        /// </summary>
        ArrowAnchorCap,

        /// <summary>
        /// The square anchor cap style
        /// </summary>
        SquareAnchorCap,

        /// <summary>
        /// The triangle anchor style
        /// </summary>
        TriangleAnchorCap,

        /// <summary>
        /// The half-diamond anchor cap style
        /// </summary>
        HalfDiamondAnchorCap,

        /// <summary>
        /// The square solid anchor cap style
        /// </summary>
        SquareSolidAnchorCap,

        /// <summary>
        /// The two connector fork anchor cap style
        /// </summary>
        TwoConnectorForkAnchorCap,

        /// <summary>
        /// The one connector fork anchor cap style
        /// </summary>
        OneConnectorForkAnchorCap,

        /// <summary>
        /// The triple bar anchor cap style
        /// </summary>
        TripleBarAnchorCap,

        /// <summary>
        /// The vectrix anchor cap style
        /// </summary>
        VectrixAnchorCap
    }

    /// <summary>
    /// Holds all possible shape fill types of a shape.
    /// </summary>
    public enum ShapeFill
    {
        /// <summary>
        /// Displays a solidly filled shape.
        /// </summary>
        SolidFill,

        /// <summary>
        /// Displays a picture as the fill
        /// </summary>
        PictureFill,

        /// <summary>
        /// Uses a gradient pattern to fill the space
        /// </summary>
        GradientFill
    }

    /// <summary>
    /// Holds the possible line fill types.
    /// </summary>
    public enum LineFillType
    {
        /// <summary>
        /// Displays a solidly filled line.
        /// </summary>
        SolidFill,

        /// <summary>
        /// Uses a gradient pattern for filling the space.
        /// </summary>
        GradientFill
    }

    #endregion

    /// <summary>
    /// Allows user to see the shape format of an item on a diagram
    /// </summary>
    public partial class ShapeFormat : Form
    {
        /// <summary>
        /// The current location and size of the label placeholder
        /// </summary>
        private readonly Point _labelStartPoint = new Point(131, 6);
        private readonly Size _labelSize = new Size(311, 433);

        /// <summary>
        /// Stores a reference to the controller.
        /// </summary>
        private readonly ProcessMapEditorController _controller;

        /// <summary>
        /// A boolean that indicates if the diagrams background fill is what is being changed.
        /// </summary>
        private bool _isBackgroundFill;

        /// <summary>
        /// Flag to indicate the dialog is updating itself and not to respond to events
        /// until it is completed.
        /// </summary>
        private bool _isUpdating;

        /// <summary>
        /// List of gradient colors/percentages to use when drawing a gradient.
        /// </summary>
        private List<GradientColorObject> _gradientList = new List<GradientColorObject>();

        /// <summary>
        /// Tracks changes we make to the shape format
        /// </summary>
        private readonly CommandCollection _changeCommandList;

        /// <summary>
        /// The background command object to track history on.
        /// </summary>
        private readonly DiagramBackgroundCommand _backgroundCommand;

        /// <summary>
        /// whether any changes were made, used to know whether undoing is necessary
        /// </summary>
        private bool _formatAltered;

        /// <summary>
        /// Gets status indicating whether any alterations were made by this form while it was open.
        /// </summary>
        public bool FormatAltered => _formatAltered;

        /// <summary>
        /// Used to get the current transparency of the active brush
        /// as a number from 0 - 255.
        /// </summary>
        private int Transparancy
        {
            get
            {
                // Converts the 0-100 transparency percentage to a 0-255 alpha, inverted so 0%
                // transparency gives alpha 255. Example: an input of 40 gives (100 - 40) * 2.55 =
                // 153.
                return (int)((transparencyIntegerInput.Value * -1 + 100) * 2.55);
            }
            set
            {
                // Inverse of the getter: alpha 255 gives 0% and alpha 0 gives 100%. Example: alpha
                // 153 gives 100 - 60 = 40. Integer truncation can make a value read back one lower
                // than it was written.
                transparencyIntegerInput.Value = (int) (100 - (value / 2.55));
            }
        }

        /// <summary>
        /// Holds the preset list of color gradients that a user can choose from.
        /// </summary>
        private static List<List<GradientColorObject>> PresetColorList
        {
            get
            {
                // A new list is built on every get, so a caller can change the returned gradients
                // without affecting later calls.
                List<List<GradientColorObject>> presetColorList = new List<List<GradientColorObject>>();

                List<GradientColorObject> tealList = new List<GradientColorObject>
                 {
                     new GradientColorObject(Color.FromArgb(3, 212, 168), 0.0f),
                     new GradientColorObject(Color.FromArgb(33, 214, 224), 0.25f),
                     new GradientColorObject(Color.FromArgb(0, 135, 230), 0.75f),
                     new GradientColorObject(Color.FromArgb(0, 92, 191), 1.0f)
                 };

                List<GradientColorObject> coolBlueList = new List<GradientColorObject>
                 {
                     new GradientColorObject(Color.FromArgb(132, 136, 196), 0.0f),
                     new GradientColorObject(Color.FromArgb(212, 222, 255), 0.53f),
                     new GradientColorObject(Color.FromArgb(212, 222, 255), 0.83f),
                     new GradientColorObject(Color.FromArgb(150, 171, 148), 1.0f)
                 };

                List<GradientColorObject> stoplightList = new List<GradientColorObject>
                 {
                     new GradientColorObject(Color.Red, 0.0f),
                     new GradientColorObject(Color.Yellow, 0.5f),
                     new GradientColorObject(Color.Green, 1.0f)
                 };

                List<GradientColorObject> redList = new List<GradientColorObject>
                 {
                     new GradientColorObject(Color.Black, 0.0f),
                     new GradientColorObject(Color.DarkRed, 0.25f),
                     new GradientColorObject(Color.LightSalmon, 0.75f),
                     new GradientColorObject(Color.White, 1.0f)
                 };

                presetColorList.Add(tealList);
                presetColorList.Add(coolBlueList);
                presetColorList.Add(stoplightList);
                presetColorList.Add(redList);

                return presetColorList;
            }
        }

        /// <summary>
        /// Holds the common compound arrays used to make compound lines.
        /// </summary>
        private static List<float[]> CompoundList
        {
            get
            {
                List<float[]> compoundList = new List<float[]>();

                // Each array lists the start and end positions of the pen's stripes across the
                // line width, from 0 to 1, in pairs. The first entry is a single full-width line.
                compoundList.Add(new[] { 0.0f, 1.0f });
                compoundList.Add(new[] { 0.0f, .15f, .3f, .45f });
                compoundList.Add(new[] { 0.0f, .3f, .45f, .6f });
                compoundList.Add(new[] { 0.0f, .15f, .3f, .6f });
                compoundList.Add(new[] { 0.0f, .15f, .3f, .6f, .75f, .9f });

                return compoundList;
            }
        }

        /// <summary>
        /// C'tor passes in a diagram and a selection, and if we are just dealing with the background or not
        /// </summary>
        /// <param name="controller">The main controller of the app.</param>
        /// <param name="isBackgroundFill">True if just the background is being modified.</param>
        public ShapeFormat(ProcessMapEditorController controller, bool isBackgroundFill)
        {
            InitializeComponent();

            // Copy the current controller & diagram reference to a local variable so that this form
            // always has access to them.
            _controller = controller;

            // If just the background is being modified then setup the form to reflect that.
            if (isBackgroundFill)
            {
                // Must run before ApplyConfigSettings and SetupForm, because it sets
                // _isBackgroundFill and both of those read it.
                InitBackgroundFill();
                // Background mode records its history in a single DiagramBackgroundCommand. The
                // shape command list stays null in this mode, and OnClosing relies on
                // _isBackgroundFill to choose which one to use.
                _backgroundCommand = new DiagramBackgroundCommand(_controller.Model.Diagram, "Background Change");
            }
            else
            {
                _changeCommandList = _controller.GetNewUndoCommandList();
            }
            // Runs before SetupForm so that LoadCurrentFormat, which returns early when
            // fillPanelEx is disabled, sees the limits from the configuration.
            ApplyConfigSettings();
            SetupForm();
            // Panels are shown only after the form is set up, so the format read into the controls
            // matches the current selection.
            SelectFirstAvailablePanel();
            // Handlers are attached last, so setting checkboxes and pickers during setup does not
            // trigger change handlers.
            SetupEvents();
            // Sets the final size after layout is done, which overrides whatever size the designer
            // produced.
            Size = new Size(454, 500);
        }
        
        /// <summary>
        /// Hands the tracked changes over to the diagram's history when the form closes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_isBackgroundFill)
            {
                // The background command is executed only when the form closes, so every
                // background change made while the dialog is open goes into history as one step.
                _controller.Model.Diagram.ExecuteCommand(_backgroundCommand);
            }
            else
            {
                // The collected shape and connector changes are handed to the controller together
                // on close, so one undo covers the whole dialog session.
                _controller.ExecuteUndoCommandList(_changeCommandList);
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Sets up all the event handlers for this form.
        /// </summary>
        private void SetupEvents()
        {
            noFillCheckBox.MouseUp += FillSelect;
            solidFillCheckBox.MouseUp += FillSelect;
            gradientFillCheckBox.MouseUp += FillSelect;
            texttureFillCheckBox.MouseUp += FillSelect;
            slideFillCheckBox.MouseUp += FillSelect;
            lineNoFillCheckBox.MouseUp += LineFillSelect;
            lineSolidFillCheckBox.MouseUp += LineFillSelect;
            lineGradientFillCheckBox.MouseUp += LineFillSelect;
            gradientPositionSlider.ValueChanged += GradientSliderUpdate;
            gradientTransparencySlider.ValueChanged += GradientSliderUpdate;
            gradientColorPicker.SelectedColorChanged += updateGradient;
            gradientColorPicker.PopupOpen += ColorPickerPopupOpen;
            shapeSolidFillcolorPicker.PopupOpen += ColorPickerPopupOpen;
            lineSolidFillcolorPicker.PopupOpen += ColorPickerPopupOpen;
            shadowSolidFillcolorPicker.PopupOpen += ColorPickerPopupOpen;
            shapeSolidFillcolorPicker.PopupClose += SolidColorPickerPopupClose;
            lineSolidFillcolorPicker.PopupClose += SolidColorPickerPopupClose;
            shadowSolidFillcolorPicker.PopupClose += SolidColorPickerPopupClose;
            stepsComboBoxEx.SelectedIndexChanged += GradientStepIndexChanged;
            fileDialog.FileOk += UpdateTexture;
            arrowHeadPicker.PopupOpen += InitArrowTypeDropDowns;
            arrowEndPicker.PopupOpen += InitArrowTypeDropDowns;
            beginSizeDoubleInput.ValueChanged += ArrowHeadSizeChange;
            endSizeDoubleInput.ValueChanged += ArrowHeadSizeChange;
            compuondTypePicker.PopupOpen += InitCompoundDropDown;
            pictureFillPanel.VisibleChanged += (param0, param1) =>
            {
                if (pictureFillPanel.Visible)
                {
                    InitAlignmentDropDown();
                }
            };
            alignImageComboBox.SelectedIndexChanged += UpdateTexture;
            VerticalTextBoxComboBox.SelectedIndexChanged += UpdateTextFormat;
            HorizontalTextBoxComboBox.SelectedIndexChanged += UpdateTextFormat;
            linkStyleComboBox.SelectedIndexChanged += UpdateTextFormat;
            lineStyleJoinComboBox.SelectedIndexChanged += lineStyleChanged;
            HelpButtonClicked += ShapeFormat_HelpButtonClicked;
        }

        /// <summary>
        /// Validates which controls can be changed based on the preferences in the application settings.
        /// </summary>
        private void ApplyConfigSettings()
        {
            // Each limit applies only to its own mode: background colour limits affect background
            // mode, and shape or line limits affect selection mode.
            if(!_controller.Model.Configuration.ChangeBackgroundColor && _isBackgroundFill)
            {
                fillPanelEx.Enabled = false;
                fillButtonItem.Enabled = false;
            }
            if(!_controller.Model.Configuration.ChangeShapeColor && !_isBackgroundFill)
            {
                fillPanelEx.Enabled = false;
                fillButtonItem.Enabled = false;
                SolidFillPanel.Visible = false;
                pictureFillPanel.Visible = false;
                GradientFillPanel.Visible = false;
            }
            if(!_controller.Model.Configuration.ChangeLineColor && !_isBackgroundFill)
            {
                lineColorPanelEx.Enabled = false;
                lineColorButtonItem.Enabled = false;
            }
        }

        /// <summary>
        /// Gets the initial form's format based upon what is displayed in the diagram at the current moment.
        /// </summary>
        private void SetupForm()
        {
            bool connectorSelected = false;
            bool shapeSelected = false;
            bool useShadows = true;

            #region overcome_dotnetbar_slider_bug
            /*
             *just call the setter, aperently this forces the slider to use its default tick spacing
            */

            gradientTransparencySlider.Width = 2;
            // Shrinking the slider and then restoring its width forces it to recalculate its
            // default tick spacing. Keep both assignments.
            gradientTransparencySlider.Width = 200;
            gradientPositionSlider.Width = 2;
            gradientPositionSlider.Width = 200;
            transparencySlider.Width = 2;
            transparencySlider.Width = 217;

            #endregion

            // If just the background is being modified then check which fill type was applied to the background.
            if (_isBackgroundFill)
            {
                // The controller's transparent placeholder image counts as no picture, so it does
                // not select texture fill.
                if (_controller.Model.Diagram.BackgroundImage != null && _controller.Model.Diagram.BackgroundImage != _controller.TransparentbackgroundImage)
                {
                    texttureFillCheckBox.Checked = true;
                }
                else if (_controller.Model.Diagram.BackBrush != null)
                {
                    MindFusion.Drawing.Brush bgFormat = _controller.Model.Diagram.BackBrush;

                    if (bgFormat is MindFusion.Drawing.SolidBrush)
                    {
                        // A solid brush with alpha 0 is treated as "no fill" rather than as a
                        // solid colour.
                        if (((MindFusion.Drawing.SolidBrush)bgFormat).Color.A == 0)
                        {
                            noFillCheckBox.Checked = true;
                        }
                        else
                        {
                            solidFillCheckBox.Checked = true;
                        }
                    }
                    else if (bgFormat is MindFusion.Drawing.PathGradientBrush)
                    {
                        gradientFillCheckBox.Checked = true;
                    }
                    else if (bgFormat is MindFusion.Drawing.LinearGradientBrush)
                    {
                        gradientFillCheckBox.Checked = true;
                    }
                }
                ShowFillPanels();
            }

            // Determine if we are selecting shapes, connectors, or both.
            foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
            {
                if (item is ShapeNode)
                {
                    shapeSelected = true;
                    // One selected process item whose template has shadows turned off is enough to
                    // disable the shadow page for the whole selection.
                    if (item.Tag != null && item.Tag is ProcessMapEditor.Data.V3.ProcessItem)
                    {
                        if (((ProcessMapEditor.Data.V3.ProcessItem)item.Tag).ProcessMapTemplate != null)
                        {
                            if (!((ProcessMapEditor.Data.V3.ProcessItem)item.Tag).ProcessMapTemplate.Shadow)
                            {
                                useShadows = false;
                            }
                        }
                    }
                }
                else if (item is DiagramLink)
                {
                    connectorSelected = true;
                }
            }

            gradientTypeComboBox.SelectedIndex = 0;
            gradientAngelIntegerInput.Value = 0;

            //If nothing can be configured then return to the user.
            if (!connectorSelected && !shapeSelected)
            {
                // With no shapes or links selected, the method returns before any page is disabled
                // and before the white placeholder label is added.
                return;
            }

            if (!shapeSelected)
            {
                // A selection of only connectors disables the shape fill options, and a selection
                // of only shapes disables the arrow controls. A mixed selection keeps both.
                DisableShapeItems();
            }
            else if (!connectorSelected)
            {
                DisableConnectorItems();
            }

            // Shapes that define their own outline cannot have their line style or colour changed
            // here.
            if (_controller.GetUserDefinedOutlineInSelection() != ProcessMapEditorController.ShapesUserDefinedOutline.None)
            {
                lineStyleButtonItem.Enabled = false;
                lineColorButtonItem.Enabled = false;
            }

            if (!useShadows)
            {
                shadowButtonItem.Enabled = false;
            }

            //before_creating_placeholder:clear_the_label
            Label panelLabel = new Label
            {
                Size = _labelSize,
                Location = _labelStartPoint,
                BackColor = Color.White
            };
            // The white label fills the panel area behind every panel. DisplayPanel gives each
            // panel the same location and size, so they line up with it.
            panelLabel.SendToBack();
            panelLabel.Visible = true;
            Controls.Add(panelLabel);
        }

        /// <summary>
        /// Disables all the shape items.
        /// </summary>
        private void DisableShapeItems()
        {
            Control[] controlArray = { noFillCheckBox, solidFillCheckBox, gradientFillCheckBox, texttureFillCheckBox, slideFillCheckBox};
            foreach (Control controlObject in controlArray)
            {
                controlObject.Enabled = false;
            }
            fillButtonItem.Enabled = false;
        }

        /// <summary>
        /// Disables all the connector items.
        /// </summary>
        private void DisableConnectorItems()
        {
            Control[] connectorItemsArray = { beginSizeDoubleInput, endSizeDoubleInput, arrowHeadPicker, arrowEndPicker };
            foreach (Control controlObject in connectorItemsArray)
            {
                controlObject.Enabled = false;
            }
        }

        /// <summary>
        /// Displays the passed in panel and hides the rest.
        /// </summary>
        /// <param name="panel">The panel to display.</param>
        private void DisplayPanel(Control panel)
        {
            // Start by hiding all the panels.
            lineSolidFillcolorPicker.Visible = false;
            shapeSolidFillcolorPicker.Visible = false;
            shadowSolidFillcolorPicker.Visible = false;
            fillPanelEx.Visible = false;
            lineColorPanelEx.Visible = false;
            SolidFillPanel.Visible = false;
            pictureFillPanel.Visible = false;
            GradientFillPanel.Visible = false;
            lineStylePanelEx.Visible = false;
            shadowPanelEx.Visible = false;
            textBoxPanelEx.Visible = false;

            // Display the panel we told the form to display.
            panel.Visible = true;
            // Each panel is moved onto the shared placeholder rectangle, so designer positions do
            // not matter.
            panel.Location = _labelStartPoint;
            panel.Size = _labelSize;
        }

        /// <summary>
        /// When just the background fill is being configured we want to hide
        /// many of the fill options and just display the background color picker.
        /// </summary>
        private void InitBackgroundFill()
        {
            lineColorButtonItem.Enabled = false;
            lineStyleButtonItem.Enabled = false;
            shadowButtonItem.Enabled = false;
            textBoxButtonItem.Enabled = false;
            slideFillCheckBox.Enabled = false;

            _isBackgroundFill = true;

            Text = Translations.BackgroundFormat;
        }

        /// <summary>
        /// Takes a look at the currently selected shape/link and sets the checkboxes accordingly.
        /// </summary>
        private void LoadCurrentFormat()
        {
            // A fill page disabled by configuration, and background mode, both leave the fill
            // checkboxes as they are.
            if (!fillPanelEx.Enabled)
            {
                return;
            }
            if( _isBackgroundFill)
            {
                return;
            }

            DiagramItem item;

            foreach (DiagramItem selectionItem in _controller.Model.Diagram.Selection.Items)
            {
                item = selectionItem;
                
                if (item is ShapeNode)
                {
                    // An image on the node or on its shape takes priority over any brush, and the
                    // first image found selects texture fill.
                    if (((ShapeNode)item).Image != null || ((ShapeNode)item).Shape.Image != null)
                    {
                        texttureFillCheckBox.Checked = true;
                        ShowFillPanels();
                        return;
                    }
                }
            }

            //Makes sure that every item selected has the same brush in order to set the starting checkbox selected
            MindFusion.Drawing.Brush startingBrush = null;

            foreach (DiagramItem selectionItem in _controller.Model.Diagram.Selection.Items)
            {
                item = selectionItem;
                // Brushes are compared by reference. If any item has a different brush object, no
                // fill type is preselected.
                if (startingBrush != null && startingBrush != item.Brush)
                {
                    startingBrush = null;
                    break;
                }
                startingBrush = item.Brush;
            }

            if (startingBrush != null)
            {
                if (startingBrush is MindFusion.Drawing.SolidBrush)
                {
                    if (((MindFusion.Drawing.SolidBrush)startingBrush).Color.A == 0)
                    {
                        noFillCheckBox.Checked = true;
                    }
                    else
                    {
                        solidFillCheckBox.Checked = true;
                    }
                    ShowFillPanels();
                }
                else if (startingBrush is MindFusion.Drawing.PathGradientBrush || startingBrush is MindFusion.Drawing.LinearGradientBrush)
                {
                    gradientFillCheckBox.Checked = true;
                    ShowFillPanels();
                }
            }
        }

        /// <summary>
        /// Takes a lookat the currently selected item or items and sets the checkboxes accordingly.
        /// </summary>
        private void LoadCurrentLineFormat()
        {
            //Check if the line properties are user defined by the shape.
            ProcessMapEditorController.ShapesUserDefinedOutline isOutline = _controller.GetUserDefinedOutlineInSelection();


            if (isOutline == ProcessMapEditorController.ShapesUserDefinedOutline.None)
            {
                // The shared pen is read through the controller and may be null, for example when
                // the selected items differ.
                MindFusion.Drawing.Pen currentPen = (MindFusion.Drawing.Pen)_controller.GetSelectionProperty("Pen");

                //Checking be sure we don't have a null refrence first.
                if (currentPen != null)
                {
                    //Checking to see if this is a brush filled pen or a color filled pen
                    if (currentPen.Brush == null)
                    {
                        // A pen with no brush and alpha 0 is treated as "no line".
                        if (currentPen.Color.A == 0)
                        {
                            lineNoFillCheckBox.Checked = true;
                        }
                        else
                        {
                            lineSolidFillCheckBox.Checked = true;
                            //set the color picker to the correct color
                            lineSolidFillcolorPicker.SelectedColor = currentPen.Color;
                            //Determines the correct transparency value to set the transparency to.
                            Transparancy = currentPen.Color.A;
                        }
                    }
                    else if (currentPen.Brush is MindFusion.Drawing.LinearGradientBrush || currentPen.Brush is MindFusion.Drawing.PathGradientBrush)
                    {
                        lineGradientFillCheckBox.Checked = true;
                    }
                }
            }
            else
            {
                //If we got to here then we have a shape that has its line styles defined by the user.
                //Disable the line fill types we don't support for it.
                lineGradientFillCheckBox.Enabled = false;
                lineNoFillCheckBox.Enabled = false;
                lineSolidFillCheckBox.Enabled = false;
            }
            ShowLineFillPanels();
        }

        /// <summary>
        /// Updates the transparency slider with the correct transparency & the solid color picker with the correct color
        /// </summary>
        private void SetSolidBrushColor()
        {
            int transparancy = -1;
            Color color = new Color();

            if (_isBackgroundFill)
            {
                MindFusion.Drawing.SolidBrush solidBrush = _controller.Model.Diagram.BackBrush as MindFusion.Drawing.SolidBrush;
                if (solidBrush != null)
                {
                    if (solidBrush.Color.A == 0)
                    {
                        // A fully transparent brush maps to 0 here, not to 100 as the formula
                        // would give.
                        transparancy = 0;
                    }
                    else
                    {
                        // The cast to int applies before the negation, so the percentage is
                        // truncated toward zero first. Example: alpha 128 gives 50.19 - 100 =
                        // -49.8, truncated to -49, then 49.
                        transparancy = (int)((solidBrush.Color.A / 2.55) - 100) * -1;
                    }

                    // Alpha is dropped here because transparency is carried separately in the
                    // integer input.
                    color = Color.FromArgb(solidBrush.Color.R, solidBrush.Color.G, solidBrush.Color.B);
                }
            }
            else
            {
                MindFusion.Drawing.Brush brush;
                
                foreach (DiagramItem item in _controller.Model.Diagram.Selection.Items)
                {
                    if (fillPanelEx.Visible)
                    {
                        brush = item.Brush;
                    }
                    else if (lineColorPanelEx.Visible)
                    {
                        // A pen without a brush is drawn from its plain colour, so it is wrapped
                        // in a SolidBrush and compared the same way as a fill.
                        brush = item.Pen.Brush ?? new MindFusion.Drawing.SolidBrush(item.Pen.Color);
                    }
                    else if (shadowPanelEx.Visible)
                    {
                        brush = item.ShadowBrush;
                    }
                    else
                    {
                        // With no fill, line or shadow panel visible there is no picker to fill,
                        // so the method ends before reading any brush.
                        return;
                    }

                    MindFusion.Drawing.SolidBrush solidBrush = brush as MindFusion.Drawing.SolidBrush;

                    if (solidBrush != null)
                    {
                        // Uses the same alpha-to-percentage conversion as the background branch,
                        // so shapes that share an alpha get equal values here and count as a
                        // match.
                        int tempTransparency = (int)((solidBrush.Color.A / 2.55) - 100) * -1;
                        // -1 means no brush has been read yet. Once a brush has been read, any
                        // selected item with a different transparency stops the method without
                        // touching the controls.
                        if (transparancy != -1 && transparancy != tempTransparency)
                        {
                            return;
                        }
                        transparancy = tempTransparency;
                        Color tempColor = Color.FromArgb(solidBrush.Color.R, solidBrush.Color.G, solidBrush.Color.B);
                        // default(Color) stands for "no colour read yet". A later item with a
                        // different RGB colour stops the method, so a mixed selection leaves the
                        // pickers as they were.
                        if (color != default(Color) && color != tempColor)
                        {
                            return;
                        }
                        color = tempColor;
                    }
                    else
                    {
                        // A non-solid brush anywhere in the selection ends the method, because a
                        // gradient or texture has no single colour to show.
                        return;
                    }
                }
            }

            //if there's a match with the brush's transparencies we'll set the slider accordingly
            if (color != default(Color))
            {
                if (fillPanelEx.Visible)
                {
                    shapeSolidFillcolorPicker.SelectedColor = color;
                }
                else if (lineColorPanelEx.Visible)
                {
                    lineSolidFillcolorPicker.SelectedColor = color;
                }
                else if (shadowPanelEx.Visible)
                {
                    shadowSolidFillcolorPicker.SelectedColor = color;
                }

                if (transparancy != -1)
                {
                    transparencyIntegerInput.Value = transparancy;
                }
            }
        }

        #region Controls

        private IContainer components = null;
        private ItemPanel itemPanel1;
        private ButtonItem fillButtonItem;
        private PanelEx fillPanelEx;
        private CheckBoxX slideFillCheckBox;
        private LabelX labelX1;
        private CheckBoxX texttureFillCheckBox;
        private CheckBoxX gradientFillCheckBox;
        private CheckBoxX solidFillCheckBox;
        private CheckBoxX noFillCheckBox;
        private PanelEx SolidFillPanel;
        private Slider transparencySlider;
        private LabelX labelX2;
        private IntegerInput transparencyIntegerInput;
        private PanelEx GradientFillPanel;
        private ColorPickerButton gradientPresetColorPickerButton;
        private LabelX labelX3;
        private ComboBoxEx gradientTypeComboBox;
        private LabelX labelX4;
        private LabelX labelX6;
        private LabelX labelX5;
        private ButtonItem lineColorButtonItem;
        private PanelEx lineColorPanelEx;
        private LabelX labelX7;
        private CheckBoxX lineGradientFillCheckBox;
        private CheckBoxX lineSolidFillCheckBox;
        private CheckBoxX lineNoFillCheckBox;
        private ButtonItem lineStyleButtonItem;
        private ButtonItem shadowButtonItem;
        private ButtonItem textBoxButtonItem;
        private PanelEx lineStylePanelEx;
        private LabelX labelX8;
        private PanelEx shadowPanelEx;
        private LabelX labelX9;
        private PanelEx textBoxPanelEx;
        private LabelX labelX10;
        private ButtonX closeButton;
        private IntegerInput offsetYIntegerInput;
        private IntegerInput offsetXIintegerInput;
        private LabelX labelX12;
        private LabelX labelX11;
        private ComboBoxEx comboBoxEx4;
        private ComboBoxEx VerticalTextBoxComboBox;
        private LabelX labelX14;
        private LabelX labelX13;
        private ComboItem linearComboItem;
        private ComboItem pathComboItem;
        private IntegerInput gradientAngelIntegerInput;
        private ColorPickerButton gradientDirectionPickerButton;
        private LabelItem labelItem1;
        private LabelItem labelItem2;
        private LabelItem labelItem3;
        private LabelX labelX15;
        private ComboBoxEx lineStyleJoinComboBox;
        private LabelX labelX19;
        private ComboBoxEx lineStyleCapComboBox;
        private LabelX labelX18;
        private LabelX labelX17;
        private LabelX labelX16;
        private GroupPanel groupPanel1;
        private LabelX labelX22;
        private LabelX labelX23;
        private ColorPickerButton arrowEndPicker;
        private LabelX labelX21;
        private ColorPickerButton arrowHeadPicker;
        private LabelX labelX20;
        private DoubleInput lineWidthInput;
        private ComboItem lineSquareComboItem;
        private ComboItem lineCapRoundComboItem;
        private ComboItem lineFlatComboItem;
        private ComboItem lineJoinRoundComboItem;
        private ComboItem lineBevelComboItem;
        private ComboItem lineMiterComboItem;
        private ColorPickerButton dashTypePicker;
        private PanelEx pictureFillPanel;
        private ButtonX fileButton;
        private OpenFileDialog fileDialog;
        private ButtonX removeButton;
        private ButtonX addStepButton;
        private ComboBoxEx stepsComboBoxEx;
        private IntegerInput gradientPositionSliderintegerInput;
        private Slider gradientPositionSlider;
        private IntegerInput gradientTransparencyintegerInput;
        private ColorPickerButton gradientColorPicker;
        private LabelX labelX24;
        private Slider gradientTransparencySlider;
        private DoubleInput endSizeDoubleInput;
        private DoubleInput beginSizeDoubleInput;
        private ColorPickerButton compuondTypePicker;
        private LabelX labelX25;
        private ComboBoxEx alignImageComboBox;
        private ComboBoxEx HorizontalTextBoxComboBox;
        private LabelX labelX26;
        private ComboItem HorizontalAlignmentNearComboItem;
        private ComboItem HorizontalAlignmentCenterComboItem;
        private ComboItem HorizontalAlignmentFarComboItem;
        private ComboItem VerticalAlignmentNearComboItem;
        private ComboItem VerticalAlignmentCenterComboItem;
        private ComboItem VerticalAlignmentFarComboItem;
        private GroupPanel LinkTextGroupPanel;
        private LabelX labelX27;
        private ComboBoxEx linkStyleComboBox;
        private ComboItem TextStyleFollowComboItem;
        private ComboItem TextStyleSegmentComboItem;
        private ComboItem TextStyleRotateComboItem;
        private GroupPanel ShapeTextGroupPanel;
        private ComboItem TextStyleCenterComboItem;
        private ColorPickerButton lineSolidFillcolorPicker;
        private ColorPickerButton shapeSolidFillcolorPicker;
        private ColorPickerButton shadowSolidFillcolorPicker;
        private GroupPanel groupBox1;

        #endregion
    }
}
