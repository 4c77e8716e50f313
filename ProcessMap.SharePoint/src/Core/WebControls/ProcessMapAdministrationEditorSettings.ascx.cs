/*
 * Moves editor settings between an EditorConfiguration and an administration control.
 * LoadSettingsFromConfiguration fills the template and connector pick lists, the color lists, the
 * line color swatch, the line types, the arrow size, the grid settings and the adjustment
 * checkboxes. SaveSettingsToConfiguration reads the posted form values and control states back
 * into the same configuration. The two halves share a fixed ordering: the three adjustment
 * checkboxes are added in one order on load and read back by position on save. Load also tolerates
 * the null lists that save can store.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using ProcessMap.SharePoint.Properties;
using ProcessMap.Server;
using System.Web.UI.HtmlControls;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.SharePoint.Core.WebControls
{
    public class ProcessMapAdministrationEditorSettings : ProcessMapAdministrationEditorSettingsBaseControl
    {
        /// <summary>
        /// The available and selected template lists both use the template ID as the option value,
        /// which save reads back as integers.
        /// </summary>
        protected HtmlSelect selAvailableTemplates;
        protected HtmlSelect selSelectedTemplates;
        protected HtmlSelect selBackgroundColors;
        protected HtmlSelect selTextColors;
        /// <summary>
        /// The connector lists use the connector name as the option value, so connectors round-trip
        /// by name.
        /// </summary>
        protected HtmlSelect selNotSelectedLines;
        protected HtmlSelect selSelectedLines;
        protected HtmlSelect defaultLineType;
        protected TextBox arrowSizeTextBox;
        protected TextBox gridSizeTextBox;
        protected CheckBoxList allowedAdjustmentsCheckBoxList;
        protected DropDownList gridModeDropDownBox;
        /// <summary>
        /// Holds the single line color that is posted back; div_lineColor shows the same value as a
        /// visual swatch.
        /// </summary>
        protected HtmlInputHidden hf_lineColor;
        protected HtmlGenericControl div_lineColor;

        #region Load Configuration to Page
        protected override void LoadSettingsFromConfiguration(EditorConfiguration conf) {
            LoadSymbolsAndConnectors(conf);
            LoadColors(conf);
            // Falls back to black when LineColors is null or empty; only the first entry is ever
            // shown, which matches save writing exactly one.
            var lineColor = "RGB(0,0,0)";
            if (conf.LineColors != null && conf.LineColors.Length > 0) lineColor = conf.LineColors[0];
            hf_lineColor.Value = lineColor;
            div_lineColor.Style.Add("Background-Color", lineColor);
            LoadLineTypes(conf);
            arrowSizeTextBox.Text = conf.ArrowSize.ToString();
            LoadGridModeDropDown(conf);
            gridSizeTextBox.Text = conf.GridSize.ToString();
            LoadAllowedAdjustments(conf);
        }

        /// <summary>
        /// Template IDs equal to -1, or for which GetTemplate returns null, are dropped, and the
        /// remaining templates keep their configured order. The available list holds every template
        /// whose ID is not selected, sorted by name. For example, SelectedTemplates {3, -1, 9} with
        /// 9 unknown and all templates {3, 5, 7} gives selected [3] and available [5, 7].
        /// </summary>
        private void LoadSymbolsAndConnectors(EditorConfiguration conf) {
            ProcessMapItemTemplateList selectedTemplates = new ProcessMapItemTemplateList();
            if (conf.SelectedTemplates != null) {
                foreach (int id in conf.SelectedTemplates) {
                    if (id != -1) {
                        ProcessMapItemTemplate temp = ServerDataFactory.Instance.GetTemplate(id);
                        if (temp != null)
                            selectedTemplates.Add(temp);
                    }
                }
            }
            selSelectedTemplates.Items.Clear();
            foreach (ProcessMapItemTemplate t in selectedTemplates) {
                selSelectedTemplates.Items.Add(new ListItem(t.Name, t.Id.ToString()));
            }

            ProcessMapItemTemplateList notSelectedTemplates = new ProcessMapItemTemplateList();
            ProcessMapItemTemplateList allTemplates = ServerDataFactory.Instance.DataService.GetAllTemplates();
            foreach (ProcessMapItemTemplate t in allTemplates) {
                if (!selectedTemplates.ContainsID(t.Id))
                    notSelectedTemplates.Add(t);
            }
            notSelectedTemplates.SortByName();
            selAvailableTemplates.Items.Clear();
            foreach (ProcessMapItemTemplate t in notSelectedTemplates) {
                selAvailableTemplates.Items.Add(new ListItem(t.Name, t.Id.ToString()));
            }

            List<ProcessItemConnector> selectedConnectors = new List<ProcessItemConnector>();
            if (conf.SelectedLines != null) {
                foreach (string name in conf.SelectedLines) {
                    // Connectors are resolved by name, and names that GetProcessItemConnector
                    // cannot resolve are left out of both lists.
                    ProcessItemConnector pic = ProcessItemConnector.GetProcessItemConnector(name);
                    if (pic != null)
                        selectedConnectors.Add(pic);
                }
            }
            selSelectedLines.Items.Clear();
            foreach (ProcessItemConnector conn in selectedConnectors) {
                // A null connector name becomes an empty option value, so the item still renders.
                selSelectedLines.Items.Add(new ListItem(conn.Name, conn.Name ?? ""));
            }
            List<ProcessItemConnector> notSelectedConnectors = new List<ProcessItemConnector>();
            foreach (ProcessItemConnector conn in ProcessItemConnector.ProcessItemConnectorArr) {
                // With nothing selected, every connector goes to the not-selected list; otherwise
                // connectors found by List.Contains in the selected list are excluded.
                if (selectedConnectors.Count == 0 || !selectedConnectors.Contains(conn))
                    notSelectedConnectors.Add(conn);
            }
            selNotSelectedLines.Items.Clear();
            foreach (ProcessItemConnector conn in notSelectedConnectors) {
                selNotSelectedLines.Items.Add(new ListItem(conn.Name, conn.Name ?? ""));
            }
        }

        /// <summary>
        /// Each color string serves as both text and value, and is also applied as the option's
        /// background so the entry shows its own color. A null color list leaves its select empty.
        /// </summary>
        private void LoadColors(EditorConfiguration conf) {
            selBackgroundColors.Items.Clear();
            if (conf.BackgroundColors != null) {
                foreach (var col in conf.BackgroundColors)
                {
                    var list = new ListItem(col, col);
                    list.Attributes.Add("style","background-color:"+col);
                    selBackgroundColors.Items.Add(list);
                }
            }
            selTextColors.Items.Clear();
            if (conf.TextColors != null) {
                foreach (var col in conf.TextColors) {
                    var list = new ListItem(col, col);
                    list.Attributes.Add("style", "background-color:" + col);
                    selTextColors.Items.Add(list);
                }
            }
        }

        /// <summary>
        /// The values Polyline, Bezier and Perpendicular are the strings that save stores back as
        /// DefaultLineType from whichever item is selected.
        /// </summary>
        private void LoadLineTypes(EditorConfiguration conf) {
            defaultLineType.Items.Clear();
            defaultLineType.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_LineTypePolyline, "Polyline", conf.DefaultLineType));
            defaultLineType.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_LineTypeBezier, "Bezier", conf.DefaultLineType));
            defaultLineType.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_LineTypePerpendicular, "Perpendicular", conf.DefaultLineType));
        }

        private void LoadGridModeDropDown(EditorConfiguration conf) {
            gridModeDropDownBox.Items.Clear();
            // Values come from GridMode.ToString, so Enum.Parse in save turns the selected value
            // back into the same enum member.
            gridModeDropDownBox.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_GridModeDots, GridMode.Dots.ToString(), conf.GridMode == GridMode.Dots));
            gridModeDropDownBox.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_GridModeHidden, GridMode.Hidden.ToString(), conf.GridMode == GridMode.Hidden));
            gridModeDropDownBox.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_GridModeNone, GridMode.None.ToString(), conf.GridMode == GridMode.None));
        }

        private void LoadAllowedAdjustments(EditorConfiguration conf) {
            allowedAdjustmentsCheckBoxList.Items.Clear();
            // The order ChangeLineColor, ChangeFont, ChangeTextColor must match indexes 0, 1 and 2
            // in SaveSettingsToConfiguration.
            allowedAdjustmentsCheckBoxList.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_ChangeLineColor, "ChangeLineColor", conf.ChangeLineColor));
            allowedAdjustmentsCheckBoxList.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_ChangeFonts, "ChangeFont", conf.ChangeFont));
            allowedAdjustmentsCheckBoxList.Items.Add(CreateListItem(Properties.ProcessMap.Administration_EditorSettings_ChangeTextColor, "ChangeTextColor", conf.ChangeTextColor));
        }
        #endregion

        #region Save Configuration from Page
        protected override void SaveSettingsToConfiguration(EditorConfiguration conf) {
            // Lists are read from the raw posted form by control Name, so only the options the
            // browser submitted are stored. A missing field yields null: templates turn that into
            // an empty array, while lines and colors store null, which the load methods accept.
            string[] selectedTemplates = Request.Form.GetValues(selSelectedTemplates.Name);
            int[] selectedTemplatesInt = selectedTemplates != null ? Array.ConvertAll(selectedTemplates, input => Beldavia.StringUtil.ToInt32(input, 0)) : new int[0];
            conf.SelectedTemplates = selectedTemplatesInt;
            conf.SelectedLines = Request.Form.GetValues(selSelectedLines.Name);
            conf.BackgroundColors = Request.Form.GetValues(selBackgroundColors.Name);
            conf.TextColors = Request.Form.GetValues(selTextColors.Name);
            // Always stores exactly one line color, the one held in the hidden field.
            conf.LineColors = new [] { hf_lineColor.Value };
            conf.DefaultLineType = defaultLineType.Items[defaultLineType.SelectedIndex].Value;
            // int.Parse throws on empty or non-numeric text, and the same applies to the grid size
            // below.
            conf.ArrowSize = int.Parse(arrowSizeTextBox.Text);
            conf.GridMode = (GridMode)Enum.Parse(typeof(GridMode), this.gridModeDropDownBox.SelectedValue);
            conf.GridSize = int.Parse(gridSizeTextBox.Text);
            // The indexes rely on the item order set in LoadAllowedAdjustments.
            conf.ChangeLineColor = allowedAdjustmentsCheckBoxList.Items[0].Selected;
            conf.ChangeFont = allowedAdjustmentsCheckBoxList.Items[1].Selected;
            conf.ChangeTextColor = allowedAdjustmentsCheckBoxList.Items[2].Selected;
        }
        #endregion
    }
}
