#region Namespace Imports

using System;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using log4net;
using MindFusion.Diagramming;

using ProcessMap.Client;
using ProcessMap3.Resources;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

#endregion

namespace ProcessMap3
{
    /// <summary>
    /// The view's wiring: events of the ribbon, menus, model and diagram, the UI sync of the
    /// model's state, the configuration, the symbol galleries and saving.
    /// </summary>
    public partial class ProcessMapEditorView
    {
        #region Fields
        private static readonly ILog Log = LogManager.GetLogger(typeof(ProcessMapEditorView));
        #endregion

        #region IProcessMapEditorView
        public void DiagramRefresh()
        {
            diagramView1.Invalidate();
        }

        /// <summary>
        /// Shows the selection's keep-ratio state; readOnly when a template fixes the ratio. The
        /// selection is not changed by this.
        /// </summary>
        public void SetKeepAspectRatio(bool keepRatio, bool readOnly)
        {
            numericUserControl1.checkBoxX1.CheckedChanged -= AspectRatio_CheckedChanged;
            numericUserControl1.checkBoxX1.Checked = keepRatio;
            numericUserControl1.checkBoxX1.Enabled = !readOnly;
            numericUserControl1.checkBoxX1.CheckedChanged += AspectRatio_CheckedChanged;
        }
        #endregion

        #region Events
        /// <summary>
        /// Subscribes the handlers the designer does not: ribbon and menu items, the form, the
        /// model's change events and the diagram's selection events.
        /// </summary>
        private void SetEvents()
        {
            // File menu, quick access toolbar and form
            saveButtonItem.Click += SaveButtonClick;
            saveButton.Click += SaveButtonClick;
            exitButtonItem.Click += (s, e) => ProcessMapEditorController.Exit();
            copyMapButtonItem.Click += (s, e) => new Dialogs.CopyFileDialog(Controller).ShowDialog(this);
            FormClosing += ProcessMapEditorView_FormClosing;
            HelpButton.Click += HelpButton_Click;
            ribbonControl1.SelectedRibbonTabChanged += RibbonControl1_SelectedRibbonTabChanged;

            // View tab and status bar
            rulerCheckBoxItem.CheckedChanged += ShowRuler_CheckedChanged;
            gridModeComboBox.SelectedIndexChanged += gridModeComboBox_SelectedIndexChanged;
            formatBackgroundToolStripMenuItem.Click += ShowShapeFormat_Click;

            // Colours
            backgroundColorPickerDropDown.SelectedColorChanged += Background_SelectedColorChanged;
            shapeColorPickerDropDown.SelectedColorChanged += BrushColor_SelectedColorChanged;
            outlineColorPickerDropDown.SelectedColorChanged += PenColor_SelectedColorChanged;
            backgroundColorPickerDropDown.PopupOpen += ColorPickerPopupOpen;
            shapeColorPickerDropDown.PopupOpen += ColorPickerPopupOpen;
            outlineColorPickerDropDown.PopupOpen += ColorPickerPopupOpen;
            colorPickerDropDown4.PopupOpen += ColorPickerPopupOpen;

            // Format tab
            numericUserControl1.checkBoxX1.CheckedChanged += AspectRatio_CheckedChanged;
            numericUserControl1.integerInput1.Leave += HightWidth_Changed;
            numericUserControl1.integerInput2.Leave += HightWidth_Changed;
            numericUserControl1.integerInput1.KeyDown += HightWidth_KeyDown;
            numericUserControl1.integerInput2.KeyDown += HightWidth_KeyDown;
            comboBoxItemStartArrow.SelectedIndexChanged += StartArrow_SelectedIndexChanged;
            comboBoxItemEndArrow.SelectedIndexChanged += EndArrow_SelectedIndexChanged;
            buttonItem10.Click += TextFormatAlignment_Change;
            buttonItem11.Click += TextFormatAlignment_Change;
            buttonItem60.Click += TextFormatAlignment_Change;
            linkEditorButton.Click += LinkEditorButton_Click;
            hyperlinkToolStripMenuItem.Click += LinkEditorButton_Click;

            // Default connector style
            checkBoxItem4.CheckedChanged += DefaultLinkStyle_CheckedChanged;
            checkBoxItem5.CheckedChanged += DefaultLinkStyle_CheckedChanged;
            checkBoxItem6.CheckedChanged += DefaultLinkStyle_CheckedChanged;

            // Model
            Model.DiagramBehaviorChanged += (s, e) => diagramView1.Behavior = Model.DiagramBehavior;
            Model.DiagramPointerCursorChanged += (s, e) => diagramView1.Cursor = Model.DiagramPointerCursor;
            Model.DiagramZoomFactorChanged += (s, e) => SyncUIToZoomFactor();
            Model.RulerActiveStateChanged += (s, e) => SyncUIToRulerActiveState();
            Model.SnapToGridActiveStateChanged += (s, e) => SyncUIToSnapToGridActiveState();
            Model.GridActiveStateChanged += (s, e) => SyncUIToGridMode();
            Model.GridStyleChanged += (s, e) => SyncUIToGridMode();
            Model.GridSizeChanged += (s, e) => SyncUIToGridSize();
            Model.FormatHeightChanged += (s, e) => SyncUIToSizeInput(numericUserControl1.integerInput2, Model.FormatHeight);
            Model.FormatWidthChanged += (s, e) => SyncUIToSizeInput(numericUserControl1.integerInput1, Model.FormatWidth);
            Model.SizeControlEnabledChanged += (s, e) => numericUserControl1.Enabled = Model.SizeControlEnabled;
            Model.RotateEnabledChanged += (s, e) => rotateButton.Enabled = RotateRight90.Enabled = RotateLeft90.Enabled = Model.RotateEnabled;
            Model.PasteEnabledChanged += (s, e) => LargePasteButton.Enabled = Model.PasteEnabled;
            Model.AppModifiedChanged += (s, e) => SyncUIAppModified();
            Model.SelectionLinkStyleChanged += (s, e) => SyncUIToSelectionLinkStyle();
            Model.SelectionHeadArrowChanged += (s, e) => SyncUIToArrow(comboBoxItemEndArrow, EndArrow_SelectedIndexChanged, Model.SelectionHeadArrow);
            Model.SelectionBaseArrowChanged += (s, e) => SyncUIToArrow(comboBoxItemStartArrow, StartArrow_SelectedIndexChanged, Model.SelectionBaseArrow);
            Model.IsGroupPossibleChanged += (s, e) => SyncUIToGroupPossibleChanged();
            Model.IsUngroupPossibleChanged += (s, e) => SyncUIToUngroupPossibleChanged();
            Model.LinkEditorButtonEnabledChanged += (s, e) => linkEditorButton.Enabled = hyperlinkToolStripMenuItem.Enabled = Model.LinkEditorButtonEnabled;
            Model.AltTextEnabledChanged += (s, e) => AltTextTextBox.Enabled = Model.AltTextEnabled && Model.Configuration.ChangeAltText;
            Model.AltTextChanged += (s, e) => AltTextTextBox.Text = Model.AltText;
            Model.ItemTextChanged += (s, e) => DiagramItemTextBox.Text = Model.ItemText;

            // Diagram
            Model.Diagram.NodeSelected += Diagram_NodeSelected;
            Model.Diagram.NodeDeselected += Diagram_NodeDeselected;
            Model.Diagram.NodeDeactivated += Diagram_NodeDeactivated;
            Model.Diagram.LinkSelected += Diagram_LinkSelected;
            Model.Diagram.SelectionChanged += Diagram_SelectionChanged;
            diagramView1.Resize += (s, e) => Controller.AdjustDiagramBounds();
            SetEditingEvents();
        }

        private void StartArrow_SelectedIndexChanged(object sender, EventArgs e)
        {
            ArrowStartConnector_Changed();
        }

        private void EndArrow_SelectedIndexChanged(object sender, EventArgs e)
        {
            ArrowEndConnector_Changed();
        }

        /// <summary>
        /// The radio buttons of the connector bar choose the style of new connectors.
        /// </summary>
        private void DefaultLinkStyle_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            if (((CheckBoxItem)sender).Checked)
            {
                Controller.SetDefaultLinkStyle(sender == checkBoxItem4 ? LinkStyle.Polyline : sender == checkBoxItem5 ? LinkStyle.Bezier : LinkStyle.Cascading);
            }
        }
        #endregion

        #region UI sync
        private void SyncUIToRulerUnit()
        {
            RulerUnitComboBox.SelectedItem = ActiveRulerUnit == RulerUnit.Pixel ? RulerUnitPixel : RulerUnitMilliMeter;
            ruler1.Invalidate();
        }

        /// <summary>
        /// Hiding the ruler moves its scales out of sight: the ruler is shifted up and left by
        /// their width within the panel that holds it, so only the diagram shows.
        /// </summary>
        private void SyncUIToRulerActiveState()
        {
            if (Model.RulerActiveState)
            {
                ruler1.Dock = DockStyle.Fill;
            }
            else if (ruler1.Dock == DockStyle.Fill)
            {
                Point scales = diagramView1.Location;
                ruler1.Dock = DockStyle.None;
                ruler1.Bounds = new Rectangle(-scales.X, -scales.Y, panel1.ClientSize.Width + scales.X, panel1.ClientSize.Height + scales.Y);
                ruler1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }
            rulerCheckBoxItem.Checked = Model.RulerActiveState;
            rulerToolStripMenuItem.Checked = Model.RulerActiveState;
        }

        private void SyncUIToSnapToGridActiveState()
        {
            SnapToGridRadioButton.Checked = Model.SnapToGridActiveState;
        }

        private void SyncUIToGridMode()
        {
            gridModeComboBox.SelectedIndex = !Model.GridActiveState ? 0 : Model.GridStyle == GridStyle.Points ? 1 : 2;
            DiagramRefresh();
        }

        private void SyncUIToGridSize()
        {
            GridSizeComboBox.SelectedIndex = Model.GridSize >= 1 && Model.GridSize <= 10 ? Model.GridSize - 1 : -1;
            DiagramRefresh();
        }

        /// <summary>
        /// The zoom in percent reaches the view, the slider and the zoom box; the diagram's
        /// bounds then cover the area the view shows at that zoom.
        /// </summary>
        private void SyncUIToZoomFactor()
        {
            diagramView1.ZoomFactor = Model.DiagramZoomFactor;
            sliderItem1.Value = Model.DiagramZoomFactor;
            zoomComboBox.Text = Model.DiagramZoomFactor + "%";
            Controller.AdjustDiagramBounds();
        }

        private void SyncUIToGroupPossibleChanged()
        {
            Group.Enabled = groupToolStripMenuItem.Enabled = Model.IsGroupPossible;
        }

        private void SyncUIToUngroupPossibleChanged()
        {
            UnGroup.Enabled = unGrooupToolStripMenuItem.Enabled = Model.IsUngroupPossible;
        }

        /// <summary>
        /// The window title marks unsaved changes with a star.
        /// </summary>
        private void SyncUIAppModified()
        {
            Text = ApplicationTitle + (Model.AppModified ? " *" : "");
        }

        /// <summary>
        /// Checks the line style the selected links share; none when they differ.
        /// </summary>
        private void SyncUIToSelectionLinkStyle()
        {
            lineStyleStraightFormatCheckBox.Checked = Model.SelectionLinkStyle == LinkStyle.Polyline;
            lineStyleCurvedFormatCheckBox.Checked = Model.SelectionLinkStyle == LinkStyle.Bezier;
            lineStyleElbowFormatCheckBox.Checked = Model.SelectionLinkStyle == LinkStyle.Cascading;
        }

        /// <summary>
        /// The map's own alt text is the diagram's tooltip.
        /// </summary>
        private void SyncUIAltTextBackGround()
        {
            AltTextBackgroundTextBox.Text = Model.Diagram.ToolTip;
        }

        /// <summary>
        /// Shows a size of the selection without resizing it again.
        /// </summary>
        private void SyncUIToSizeInput(IntegerInput input, int value)
        {
            input.Value = value;
            input.Text = input.Value.ToString();
        }

        /// <summary>
        /// Selects the arrow the selected links share, without setting it on them again; none
        /// when they differ.
        /// </summary>
        private void SyncUIToArrow(ComboBoxItem comboBox, EventHandler changed, Shape arrow)
        {
            comboBox.SelectedIndexChanged -= changed;
            object selected = null;
            foreach (ComboItem item in comboBox.Items)
            {
                if (arrow != null && item.Tag == arrow)
                {
                    selected = item;
                }
            }
            comboBox.SelectedIndex = -1;
            if (selected != null)
            {
                comboBox.SelectedItem = selected;
            }
            comboBox.SelectedIndexChanged += changed;
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Applies the site's configuration to the UI before the map is loaded: what may be
        /// changed, the offered fonts, arrow heads and link crossing.
        /// </summary>
        private void ApplyConfigSettings()
        {
            EditorConfiguration configuration = Model.Configuration;
            shapeColorPickerDropDown.Enabled = configuration.ChangeShapeColor;
            outlineColorPickerDropDown.Enabled = configuration.ChangeLineColor;
            colorPickerDropDown4.Enabled = configuration.ChangeTextColor;
            backgroundColorPickerDropDown.Enabled = configuration.ChangeBackgroundColor;
            comboBoxItem3.Enabled = ContextBarFontComboBox.Enabled = configuration.ChangeFont;
            AltTextTextBox.Enabled = AltTextBackgroundTextBox.Enabled = configuration.ChangeAltText;
            gridModeComboBox.Enabled = GridSizeComboBox.Enabled = configuration.ChangeGrid;
            crossingToolStripMenuItem.Enabled = configuration.ChangeLinkCrossing;
            Model.Diagram.LinkCrossings = configuration.LinkCrossing;

            if (configuration.Fonts != null && configuration.Fonts.Length > 0)
            {
                comboBoxItem3.Items.Clear();
                ContextBarFontComboBox.Items.Clear();
                foreach (string font in configuration.Fonts)
                {
                    ComboItem fontItem = new ComboItem { Text = font };
                    comboBoxItem3.Items.Add(fontItem);
                    ContextBarFontComboBox.Items.Add(fontItem);
                }
            }

            comboBoxItemStartArrow.Items.Clear();
            comboBoxItemEndArrow.Items.Clear();
            foreach (Shape arrowHead in configuration.GetAllowedArrowHeads())
            {
                Image image = IconUtil.GetArrowHeadImage(arrowHead);
                comboBoxItemStartArrow.Items.Add(new ComboItem { Text = arrowHead.ToString(), Tag = arrowHead, Image = image });
                comboBoxItemEndArrow.Items.Add(new ComboItem { Text = arrowHead.ToString(), Tag = arrowHead, Image = image });
            }
        }

        /// <summary>
        /// Applies the configured editor tools after the map is loaded, so the map's own
        /// settings do not replace them: grid mode and size and the style of new connectors.
        /// </summary>
        private void ApplyStaticConfigSettings()
        {
            EditorConfiguration configuration = Model.Configuration;
            Model.GridActiveState = configuration.GridMode == GridMode.Dots;
            Model.GridStyle = GridStyle.Points;
            gridModeComboBox.SelectedIndex = Model.GridActiveState ? 1 : 0;
            Model.GridSize = configuration.GridSize;
            SyncUIToGridSize();

            CheckBoxItem lineType = configuration.DefaultLineType == "Bezier" ? checkBoxItem5
                : configuration.DefaultLineType == "Perpendicular" ? checkBoxItem6 : checkBoxItem4;
            lineType.Checked = true;
            DefaultLinkStyle_CheckedChanged(lineType, null);
        }

        /// <summary>
        /// Fills the symbol galleries with the site's templates and the connector gallery with
        /// the offered arrow heads. Clicking one starts drawing that shape or connector.
        /// </summary>
        private void LoadSymbols()
        {
            miniInsertGalleryContainer.SubItems.Clear();
            galleryContainer2.SubItems.Clear();
            galleryContainer3.SubItems.Clear();
            ProcessMapItemTemplateList templates = Model.ProcessMapDataInstance.SymbolTemplates;
            if (templates != null)
            {
                foreach (ProcessMapItemTemplate template in templates)
                {
                    Image image = CreateSymbolImage(template);
                    miniInsertGalleryContainer.SubItems.Add(CreateSymbolButton(template, image));
                    galleryContainer2.SubItems.Add(CreateSymbolButton(template, image));
                }
            }
            foreach (Shape arrowHead in Model.Configuration.GetAllowedArrowHeads())
            {
                Shape head = arrowHead;
                ButtonItem connector = new ButtonItem { Text = head.ToString(), Image = IconUtil.GetArrowHeadImage(head), Tag = head };
                connector.Click += (s, e) => Controller.CreateArrow(head);
                galleryContainer3.SubItems.Add(connector);
            }
        }

        private ButtonItem CreateSymbolButton(ProcessMapItemTemplate template, Image image)
        {
            int id = template.Id;
            ButtonItem symbol = new ButtonItem { Text = template.Name, Image = image, Tag = template };
            symbol.Click += (s, e) => Controller.CreateShape(id);
            return symbol;
        }

        /// <summary>
        /// A small picture of a template's shape with its colours.
        /// </summary>
        private static Image CreateSymbolImage(ProcessMapItemTemplate template)
        {
            using (Diagram diagram = new Diagram { Bounds = new RectangleF(0, 0, 10, 8) })
            {
                ShapeNode node = diagram.Factory.CreateShapeNode(1, 1, 8, 6);
                template.ApplyTemplate(node);
                return diagram.CreateImage();
            }
        }

        /// <summary>
        /// The button under a colour palette that picks "no colour".
        /// </summary>
        private BaseItem CreateButton()
        {
            ButtonItem transparent = new ButtonItem { Text = Translations.Transparant };
            transparent.Click += SetTransparent;
            return transparent;
        }
        #endregion

        #region Save
        /// <summary>
        /// Saves the map on the server. Returns false when it was not saved; the error is logged
        /// and the caller tells the user.
        /// </summary>
        private bool SaveDiagram(bool suppressErrorMessage)
        {
            try
            {
                if (!Controller.SaveDiagram(suppressErrorMessage))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Saving the process map failed.", ex);
                return false;
            }
            Model.AppModified = false;
            return true;
        }
        #endregion
    }
}
