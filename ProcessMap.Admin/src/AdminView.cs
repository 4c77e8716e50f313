/*
 * A Windows Forms editor for an EditorConfiguration. The constructor builds seven tab pages from
 * static factory helpers, and each ConfigurationChanged event of the model refills every control
 * from the model's Config through Fill. WorkConfig goes the other way: it clones the model's
 * configuration and overwrites it with what the controls hold, so settings the window does not
 * show keep their values. Property rules live in _rules, which Fill replaces, the rule buttons and
 * dialog change, and FillRules redraws. In the selection lists and colour lists, each item carries
 * its configuration value as ImageKey or Name, and its Text is only the caption.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Beldavia.Drawing;
using Beldavia.Windows.Forms.Mvc;
using ProcessMap.Admin.Controls;
using ProcessMap.Admin.Resources;
using ProcessMap.Client;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.Property;
using ProcessMapEditor.Data.Util;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Admin
{
    /// <summary>
    /// The administration window over the site's editor configuration, one tab per group of
    /// settings. It fills itself each time the model's configuration changes; "Save and close"
    /// raises <see cref="Save"/>, whose handler reads <see cref="WorkConfig"/>.
    /// </summary>
    public class AdminView : Form, IView
    {
        private readonly AdminModel _model;
        private readonly TabControl Tabs = new TabControl() { Dock = DockStyle.Fill };
        /// <summary>
        /// Of the four selection controls, only Lines allows a default item, and WorkConfig saves
        /// it as DefaultLineType.
        /// </summary>
        private readonly SelectUnselectControl TemplatesControl = NewSelectUnselect("Templates", false);
        private readonly SelectUnselectControl LinesControl = NewSelectUnselect("Lines", true);
        private readonly SelectUnselectControl ArrowHeadsControl = NewSelectUnselect("ArrowHeads", false);
        private readonly SelectUnselectControl FontsControl = NewSelectUnselect("Fonts", false);
        /// <summary>
        /// NumericUpDown's Minimum defaults to 0, so Fill needs ArrowSize and GridSize within 0 to
        /// 1000.
        /// </summary>
        private readonly NumericUpDown ArrowSizeUpDown = new NumericUpDown() { Name = "ArrowSize", Maximum = 1000 };
        private readonly NumericUpDown GridSizeUpDown = new NumericUpDown() { Name = "GridSize", Maximum = 1000 };
        /// <summary>
        /// The combo boxes hold the enum's names as strings. Fill selects one with ToString, and
        /// WorkConfig turns it back into the value with Enum.Parse, so the round trip goes by name.
        /// </summary>
        private readonly ComboBox LinkCrossingComboBox = NewComboBox("LinkCrossing", typeof(MindFusion.Diagramming.LinkCrossings));
        private readonly ComboBox GridModeComboBox = NewComboBox("GridMode", typeof(GridMode));
        /// <summary>
        /// Each colour list has its own ImageList, which AddColor fills with one swatch per colour
        /// key.
        /// </summary>
        private readonly ListView ShapeColorsListView = NewColorListView("ShapeColors");
        private readonly ListView LineColorsListView = NewColorListView("LineColors");
        private readonly ListView TextColorsListView = NewColorListView("TextColors");
        private readonly ListView BackgroundColorsListView = NewColorListView("BackgroundColors");
        private readonly CheckBox ChangeShapeColorCheckBox = NewCheckBox("ChangeShapeColor", Translations.ChangeShapeColor);
        private readonly CheckBox ChangeLineColorCheckBox = NewCheckBox("ChangeLineColor", Translations.ChangeLineColor);
        private readonly CheckBox ChangeLinkCrossingCheckBox = NewCheckBox("ChangeLinkCrossing", Translations.ChangeLinkCrossing);
        private readonly CheckBox ChangeFontCheckBox = NewCheckBox("ChangeFont", Translations.ChangeFont);
        private readonly CheckBox ChangeTextColorCheckBox = NewCheckBox("ChangeTextColor", Translations.ChangeTextColor);
        private readonly CheckBox ChangeBackgroundColorCheckBox = NewCheckBox("ChangeBackgroundColor", Translations.ChangeBackgroundColor);
        private readonly CheckBox ChangeGridCheckBox = NewCheckBox("ChangeGrid", Translations.ChangeGrid);
        private readonly CheckBox ChangeAltTextCheckBox = NewCheckBox("ChangeAltText", Translations.ChangeAltText);
        private readonly CheckBox MenuAlwaysShowCheckBox = NewCheckBox("MenuAlwaysShow", Translations.MenuAlwaysShow);
        private readonly CheckBox MakeAllAreasClickableCheckBox = NewCheckBox("MakeAllAreasClickable", Translations.MakeAllAreasClickableCheckBox);
        private readonly TextBox AltTextTextBox = new TextBox() { Name = "AltText", Width = 400 };
        private readonly TextBox CssPathTextBox = new TextBox() { Name = "CssPath", Width = 400 };
        private readonly TextBox PreviewPageUrlTextBox = new TextBox() { Name = "PreviewPageUrl", Width = 400 };
        private readonly ListBox LinkPropertiesListBox = new ListBox() { Name = "LinkProperties", Size = new Size(400, 150) };
        private readonly TextBox NewLinkPropertyTextBox = new TextBox() { Name = "NewLinkProperty", Width = 400 };
        private readonly Label LanguagesLabel = new Label() { AutoSize = true };
        /// <summary>
        /// Only one row can be selected, and rows are added in _rules order, so a row's index is
        /// also its rule's index in _rules.
        /// </summary>
        private readonly ListView PropertyRulesListView = new ListView() { Name = "PropertyRules", Size = new Size(540, 300), View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };

        /// <summary>The rules as edited; the dialog makes a new rule for every change.</summary>
        private List<PropertyRule> _rules = new List<PropertyRule>();

        /// <summary>
        /// Raised by "Save and close" before the window closes.
        /// </summary>
        public event EventHandler Save;

        public AdminView(AdminModel model)
        {
            _model = model;
            Text = "ProcessMap Admin";
            ClientSize = new Size(780, 600);
            StartPosition = FormStartPosition.CenterScreen;

            // Each AddPage returns a top-down panel, so controls appear in the order they are
            // added below.
            FlowLayoutPanel page = AddPage(Translations.Templates);
            page.Controls.Add(TemplatesControl);
            AddColorList(page, Translations.ShapeColors, ShapeColorsListView);
            page.Controls.Add(ChangeShapeColorCheckBox);

            page = AddPage(Translations.Lines);
            page.Controls.Add(LinesControl);
            AddLabeled(page, Translations.ArrowHeads, ArrowHeadsControl);
            AddLabeled(page, Translations.ArrowSize, ArrowSizeUpDown);
            AddLabeled(page, Translations.LinkCrossing, LinkCrossingComboBox);
            page.Controls.Add(ChangeLinkCrossingCheckBox);
            AddColorList(page, Translations.LineColors, LineColorsListView);
            page.Controls.Add(ChangeLineColorCheckBox);

            page = AddPage(Translations.Text);
            AddLabeled(page, Translations.Fonts, FontsControl);
            page.Controls.Add(ChangeFontCheckBox);
            AddColorList(page, Translations.TextColors, TextColorsListView);
            page.Controls.Add(ChangeTextColorCheckBox);

            page = AddPage(Translations.Background);
            AddColorList(page, Translations.BackgroundColors, BackgroundColorsListView);
            page.Controls.Add(ChangeBackgroundColorCheckBox);
            AddLabeled(page, Translations.GridMode, GridModeComboBox);
            AddLabeled(page, Translations.GridSize, GridSizeUpDown);
            page.Controls.Add(ChangeGridCheckBox);

            page = AddPage(Translations.Misc);
            AddLabeled(page, Translations.AltText, AltTextTextBox);
            page.Controls.Add(ChangeAltTextCheckBox);
            AddLabeled(page, Translations.CssPath, CssPathTextBox);
            AddLabeled(page, Translations.PreviewPageUrl, PreviewPageUrlTextBox);
            page.Controls.Add(MenuAlwaysShowCheckBox);
            page.Controls.Add(MakeAllAreasClickableCheckBox);

            page = AddPage(Translations.LinkProperties);
            page.Controls.Add(LinkPropertiesListBox);
            AddLabeled(page, Translations.NewLinkProperty, NewLinkPropertyTextBox);
            // Add appends the text box's text as it stands, even if it is empty or already listed.
            page.Controls.Add(NewButtonRow(
                NewButton("AddLinkProperty", Translations.Add, delegate { LinkPropertiesListBox.Items.Add(NewLinkPropertyTextBox.Text); }),
                NewButton("EditLinkProperty", Translations.Edit, delegate
                {
                    // SelectedIndex is -1 when nothing is selected, so Edit and Remove then do
                    // nothing.
                    if (LinkPropertiesListBox.SelectedIndex >= 0)
                        LinkPropertiesListBox.Items[LinkPropertiesListBox.SelectedIndex] = NewLinkPropertyTextBox.Text;
                }),
                NewButton("RemoveLinkProperty", Translations.Remove, delegate
                {
                    if (LinkPropertiesListBox.SelectedIndex >= 0)
                        LinkPropertiesListBox.Items.RemoveAt(LinkPropertiesListBox.SelectedIndex);
                })));
            // Editing starts from the chosen name.
            LinkPropertiesListBox.SelectedIndexChanged += delegate
            {
                // SelectedItem is null when the selection is cleared, for example after a remove,
                // and the text box then keeps its text.
                if (LinkPropertiesListBox.SelectedItem != null)
                    NewLinkPropertyTextBox.Text = (string)LinkPropertiesListBox.SelectedItem;
            };
            // Fill sets this label's text from the model's languages.
            page.Controls.Add(LanguagesLabel);

            page = AddPage(Translations.PropertyRules);
            PropertyRulesListView.Columns.Add(Translations.Name, 150);
            PropertyRulesListView.Columns.Add(Translations.Condition, 380);
            page.Controls.Add(PropertyRulesListView);
            page.Controls.Add(NewButtonRow(
                NewButton("AddPropertyRule", Translations.Add, delegate { EditRule(-1); }),
                NewButton("EditPropertyRule", Translations.Edit, delegate
                {
                    // Edit and Remove act only when exactly one row is selected, and that row's
                    // index picks the rule.
                    if (PropertyRulesListView.SelectedIndices.Count == 1)
                        EditRule(PropertyRulesListView.SelectedIndices[0]);
                }),
                NewButton("RemovePropertyRule", Translations.Remove, delegate
                {
                    if (PropertyRulesListView.SelectedIndices.Count == 1)
                    {
                        // The list view only mirrors _rules, so the rule is removed from the list
                        // first and the rows are then rebuilt.
                        _rules.RemoveAt(PropertyRulesListView.SelectedIndices[0]);
                        FillRules();
                    }
                })));

            // The row flows right to left, so "Save and close" sits at the right edge with Cancel
            // to its left. Cancel closes without raising Save.
            FlowLayoutPanel bottom = NewButtonRow(
                NewButton("SaveAndClose", Translations.SaveAndClose, SaveAndClose_Click),
                NewButton("Cancel", Translations.Cancel, delegate { Close(); }));
            bottom.Dock = DockStyle.Bottom;
            bottom.FlowDirection = FlowDirection.RightToLeft;
            // Docking works from the last control in the collection, so the bottom row takes its
            // strip first and the Fill tab control gets the rest; adding them in the other order
            // would let the tabs cover the row.
            Controls.Add(Tabs);
            Controls.Add(bottom);

            // The controller loads the configuration after the view exists, so the view listens from the start.
            _model.ConfigurationChanged += delegate { Fill(_model.Config); };
        }

        /// <summary>
        /// A copy of the model's configuration with the values of the window.
        /// </summary>
        public EditorConfiguration WorkConfig
        {
            get
            {
                // Each read builds a new configuration. Cloning first keeps the values of settings
                // the window has no control for.
                EditorConfiguration config = _model.Config.Clone();
                // Fill keys template items by their id in invariant culture, so the key parses
                // straight back. Example: the key "42" gives 42. Fill drops stored -1 ids, so they
                // are not written back.
                config.SelectedTemplates = ItemKeys(TemplatesControl.SelectedListView).Select(id => int.Parse(id, CultureInfo.InvariantCulture)).ToArray();
                config.SelectedLines = ItemKeys(LinesControl.SelectedListView);
                // With no default item, the cloned DefaultLineType stays as it was.
                if (LinesControl.DefaultItem != null)
                {
                    config.DefaultLineType = LinesControl.DefaultItem.ImageKey;
                }
                config.ArrowHeads = ItemKeys(ArrowHeadsControl.SelectedListView);
                config.ArrowSize = (int)ArrowSizeUpDown.Value;
                config.LinkCrossing = (MindFusion.Diagramming.LinkCrossings)Enum.Parse(typeof(MindFusion.Diagramming.LinkCrossings), (string)LinkCrossingComboBox.SelectedItem);
                config.Fonts = ItemKeys(FontsControl.SelectedListView);
                config.ShapeColors = ColorKeys(ShapeColorsListView);
                config.LineColors = ColorKeys(LineColorsListView);
                config.TextColors = ColorKeys(TextColorsListView);
                config.BackgroundColors = ColorKeys(BackgroundColorsListView);
                config.GridMode = (GridMode)Enum.Parse(typeof(GridMode), (string)GridModeComboBox.SelectedItem);
                config.GridSize = (int)GridSizeUpDown.Value;
                config.ChangeShapeColor = ChangeShapeColorCheckBox.Checked;
                config.ChangeLineColor = ChangeLineColorCheckBox.Checked;
                config.ChangeLinkCrossing = ChangeLinkCrossingCheckBox.Checked;
                config.ChangeFont = ChangeFontCheckBox.Checked;
                config.ChangeTextColor = ChangeTextColorCheckBox.Checked;
                config.ChangeBackgroundColor = ChangeBackgroundColorCheckBox.Checked;
                config.ChangeGrid = ChangeGridCheckBox.Checked;
                config.ChangeAltText = ChangeAltTextCheckBox.Checked;
                config.MenuAlwaysShow = MenuAlwaysShowCheckBox.Checked;
                config.MakeAllAreasClickable = MakeAllAreasClickableCheckBox.Checked;
                config.AltText = AltTextTextBox.Text;
                config.CssPath = CssPathTextBox.Text;
                config.PreviewPageUrl = PreviewPageUrlTextBox.Text;
                // Only strings are ever added to this list box, so the cast holds.
                config.LinkProperties = LinkPropertiesListBox.Items.Cast<string>().ToList();
                // A copy, so later edits in the window do not change the list of a configuration
                // already returned.
                config.PropertyRules = new List<PropertyRule>(_rules);
                // The settings change how maps are drawn, so the generated images are made again.
                config.MarkCacheAsDirty();
                return config;
            }
        }

        private void SaveAndClose_Click(object sender, EventArgs e)
        {
            if (Save != null)
            {
                // Save is raised before Close, so a handler still finds the window's values in
                // WorkConfig. With no handler, the window just closes.
                Save(this, EventArgs.Empty);
            }
            Close();
        }

        /// <summary>
        /// Shows a configuration; templates and fonts to choose from come from the server.
        /// </summary>
        private void Fill(EditorConfiguration config)
        {
            // Templates are sorted by name, keyed by id, and shown with a swatch of their fill
            // colour. Selected ids keep their stored order; -1 is skipped, and a null array
            // selects none.
            FillSelection(TemplatesControl,
                _model.AllTemplates.OrderBy(t => t.Name).Select(t => NewItem(t.Id.ToString(CultureInfo.InvariantCulture), t.Name, IconUtil.GetColorImage(ImageUtil.ParseColor(t.FillColor)))),
                (config.SelectedTemplates ?? new int[0]).Where(id => id != -1).Select(id => id.ToString(CultureInfo.InvariantCulture)), null);
            // Every connector gets the same solid-line icon. The stored DefaultLineType becomes
            // the default only if it is among the selected lines.
            FillSelection(LinesControl,
                ProcessItemConnector.ProcessItemConnectorArr.Select(c => NewItem(c.Name, c.Name, IconUtil.GetLineStyleImage(DashStyle.Solid, null))),
                config.SelectedLines, config.DefaultLineType);
            FillSelection(ArrowHeadsControl,
                MindFusionHelper.ArrowHeadNames.Select(n => NewItem(n, n, IconUtil.GetArrowHeadImage(MindFusionHelper.GetArrorHeadFromName(n)))),
                config.ArrowHeads, null);
            // Fonts the server no longer has are still shown, so a choice is not lost silently.
            FillSelection(FontsControl,
                (_model.AllFonts ?? new string[0]).Union(config.Fonts ?? new string[0]).OrderBy(f => f).Select(f => NewItem(f, f, null)),
                config.Fonts, null);
            ArrowSizeUpDown.Value = config.ArrowSize;
            // Selecting by the name matches one of the strings that NewComboBox filled in from
            // Enum.GetNames.
            LinkCrossingComboBox.SelectedItem = config.LinkCrossing.ToString();
            FillColors(ShapeColorsListView, config.ShapeColors);
            FillColors(LineColorsListView, config.LineColors);
            FillColors(TextColorsListView, config.TextColors);
            FillColors(BackgroundColorsListView, config.BackgroundColors);
            GridModeComboBox.SelectedItem = config.GridMode.ToString();
            GridSizeUpDown.Value = config.GridSize;
            ChangeShapeColorCheckBox.Checked = config.ChangeShapeColor;
            ChangeLineColorCheckBox.Checked = config.ChangeLineColor;
            ChangeLinkCrossingCheckBox.Checked = config.ChangeLinkCrossing;
            ChangeFontCheckBox.Checked = config.ChangeFont;
            ChangeTextColorCheckBox.Checked = config.ChangeTextColor;
            ChangeBackgroundColorCheckBox.Checked = config.ChangeBackgroundColor;
            ChangeGridCheckBox.Checked = config.ChangeGrid;
            ChangeAltTextCheckBox.Checked = config.ChangeAltText;
            MenuAlwaysShowCheckBox.Checked = config.MenuAlwaysShow;
            MakeAllAreasClickableCheckBox.Checked = config.MakeAllAreasClickable;
            AltTextTextBox.Text = config.AltText;
            CssPathTextBox.Text = config.CssPath;
            PreviewPageUrlTextBox.Text = config.PreviewPageUrl;
            // Clearing first keeps repeated Fill calls from adding the names twice.
            LinkPropertiesListBox.Items.Clear();
            LinkPropertiesListBox.Items.AddRange((config.LinkProperties ?? new List<string>()).ToArray());
            // With no languages from the model, the label shows only its lead text.
            LanguagesLabel.Text = Translations.LangKeyInfo + " " + string.Join(", ", _model.AllLanguages ?? new string[0]);
            // A copy, so edits to _rules leave the model's configuration alone until WorkConfig
            // copies them out.
            _rules = new List<PropertyRule>(config.PropertyRules ?? new List<PropertyRule>());
            FillRules();
        }

        private void FillRules()
        {
            // All rows are rebuilt in _rules order, which keeps row index and rule index equal; a
            // rule with no condition shows an empty cell.
            PropertyRulesListView.Items.Clear();
            foreach (PropertyRule rule in _rules)
            {
                PropertyRulesListView.Items.Add(new ListViewItem(new[] { rule.Name, rule.Condition == null ? "" : rule.Condition.ToString() }));
            }
        }

        /// <summary>
        /// Adds a rule (index -1) or replaces the rule at the index with the dialog's result.
        /// </summary>
        private void EditRule(int index)
        {
            // An existing rule is handed to the dialog, and -1 opens an empty one. The using block
            // disposes the dialog only after its Rule has been read.
            using (PropertyRulesDialog dialog = index < 0 ? new PropertyRulesDialog() : new PropertyRulesDialog(_rules[index]))
            {
                // Any result other than OK leaves _rules untouched, and the rows are not redrawn.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (index < 0)
                    _rules.Add(dialog.Rule);
                else
                    _rules[index] = dialog.Rule;
            }
            FillRules();
        }

        /// <summary>
        /// Puts the chosen keys, in their order, in the selected list and the rest in the other.
        /// </summary>
        private static void FillSelection(SelectUnselectControl control, IEnumerable<ListViewItem> all, IEnumerable<string> selectedKeys, string defaultKey)
        {
            // One new image list serves both list views, so an item keeps its icon when the
            // control moves it between them.
            ImageList images = new ImageList();
            control.SelectedListView.Items.Clear();
            control.NotSelectedListView.Items.Clear();
            control.SelectedListView.SmallImageList = images;
            control.NotSelectedListView.SmallImageList = images;
            // The previous default is cleared before the items it pointed to are dropped.
            control.SetDefaultItem(null);
            List<ListViewItem> items = all.ToList();
            // Items without an image, such as fonts, get no entry and show no icon.
            foreach (ListViewItem item in items.Where(i => i.Tag != null))
            {
                images.Images.Add(item.ImageKey, (Image)item.Tag);
            }
            // The selected list follows the order of selectedKeys, and keys with no matching item
            // are skipped. Removing each match from items also skips duplicates: for the keys "A",
            // "A" the second lookup finds nothing.
            foreach (string key in selectedKeys ?? new string[0])
            {
                ListViewItem item = items.FirstOrDefault(i => i.ImageKey == key);
                if (item == null)
                    continue;
                items.Remove(item);
                control.SelectedListView.Items.Add(item);
                // The default is set only when its key is selected; otherwise no item is the
                // default, and WorkConfig keeps the cloned value.
                if (key == defaultKey)
                    control.SetDefaultItem(item);
            }
            // The unselected items keep the order in which the caller listed them.
            control.NotSelectedListView.Items.AddRange(items.ToArray());
            control.UpdateButtonStatus();
        }

        /// <summary>An item keyed by ImageKey; its image travels in Tag until it is in the image list.</summary>
        private static ListViewItem NewItem(string key, string text, Image image)
        {
            return new ListViewItem(text) { ImageKey = key, Tag = image };
        }

        private static string[] ItemKeys(ListView listView)
        {
            // The list's order is the order that is saved.
            return listView.Items.Cast<ListViewItem>().Select(i => i.ImageKey).ToArray();
        }

        private static void FillColors(ListView listView, IEnumerable<string> colors)
        {
            // Only the items are cleared. Images stay in the image list, and AddColor reuses them
            // by key.
            listView.Items.Clear();
            foreach (string color in colors ?? new string[0])
            {
                AddColor(listView, color);
            }
        }

        /// <summary>
        /// Adds a colour as stored in the configuration: the item's Name keeps the stored text,
        /// the caption shows it the way the rule dialog does.
        /// </summary>
        private static void AddColor(ListView listView, string key)
        {
            Color c = ImageUtil.ParseColor(key);
            // The image is keyed by the stored text, so a colour listed twice shares one swatch.
            if (!listView.SmallImageList.Images.ContainsKey(key))
            {
                listView.SmallImageList.Images.Add(key, IconUtil.GetColorImage(c));
            }
            // A named colour shows its name, for example "Red"; any other colour shows its RGB
            // values, for example "(10,20,30)". Alpha is not shown.
            string text = c.IsNamedColor ? c.Name : String.Format("({0},{1},{2})", c.R, c.G, c.B);
            // Name keeps the stored text, which ColorKeys reads back, so saving writes the stored
            // form and not the caption.
            listView.Items.Add(new ListViewItem(text) { Name = key, ImageKey = key });
        }

        private static string[] ColorKeys(ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Select(i => i.Name).ToArray();
        }

        /// <summary>
        /// A colour list with Add (colour dialog), Remove, Up and Down under it.
        /// </summary>
        private static void AddColorList(FlowLayoutPanel page, string title, ListView listView)
        {
            AddLabeled(page, title, listView);
            page.Controls.Add(NewButtonRow(
                NewButton(listView.Name + "Add", Translations.Add, delegate
                {
                    using (ColorDialog cd = new ColorDialog())
                    {
                        if (cd.ShowDialog() == DialogResult.Cancel)
                            return;
                        // A named colour is stored by its name, and any other by ImageUtil's ARGB
                        // text.
                        AddColor(listView, cd.Color.IsNamedColor ? cd.Color.Name : ImageUtil.ColorToArgbString(cd.Color));
                    }
                }),
                NewButton(listView.Name + "Remove", Translations.Remove, delegate
                {
                    foreach (ListViewItem item in listView.SelectedItems)
                        listView.Items.Remove(item);
                }),
                NewButton(listView.Name + "Up", Translations.Up, delegate { MoveColor(listView, -1); }),
                NewButton(listView.Name + "Down", Translations.Down, delegate { MoveColor(listView, 1); })));
        }

        private static void MoveColor(ListView listView, int offset)
        {
            // Moving needs exactly one selected item.
            if (listView.SelectedItems.Count != 1)
                return;
            ListViewItem item = listView.SelectedItems[0];
            int index = item.Index + offset;
            // Example: in a list of three, Up on the first item gives index -1 and nothing
            // happens; Down on it gives 1, so it becomes the second item.
            if (index < 0 || index >= listView.Items.Count)
                return;
            listView.Items.Remove(item);
            listView.Items.Insert(index, item);
            // Removing the item drops its selection, so it is selected again and repeated presses
            // keep moving the same item.
            item.Selected = true;
        }

        private FlowLayoutPanel AddPage(string title)
        {
            // The panel does not wrap, so a long page grows downward and scrolls.
            FlowLayoutPanel panel = new FlowLayoutPanel() { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            TabPage page = new TabPage(title);
            page.Controls.Add(panel);
            Tabs.TabPages.Add(page);
            return panel;
        }

        private static void AddLabeled(FlowLayoutPanel page, string label, Control control)
        {
            page.Controls.Add(new Label() { Text = label, AutoSize = true, Margin = new Padding(3, 8, 3, 0) });
            page.Controls.Add(control);
        }

        private static SelectUnselectControl NewSelectUnselect(string name, bool defaultEnabled)
        {
            return new SelectUnselectControl()
            {
                Name = name,
                SelectedText = Translations.Selected,
                NotSelectedText = Translations.NotSelected,
                MoveUpButtonText = Translations.Up,
                MoveDownButtonText = Translations.Down,
                DefaultButtonText = name == "Lines" ? Translations.DefaultLineType : Translations.Default,
                DefaultEnabled = defaultEnabled
            };
        }

        private static ComboBox NewComboBox(string name, Type enumType)
        {
            // DropDownList allows only a listed name, and WorkConfig relies on that to parse the
            // choice back.
            ComboBox comboBox = new ComboBox() { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            comboBox.Items.AddRange(Enum.GetNames(enumType));
            return comboBox;
        }

        private static ListView NewColorListView(string name)
        {
            // SmallIcon view shows each colour's swatch from this list's own ImageList.
            return new ListView() { Name = name, Size = new Size(540, 60), View = View.SmallIcon, SmallImageList = new ImageList(), HideSelection = false, UseCompatibleStateImageBehavior = false };
        }

        private static CheckBox NewCheckBox(string name, string text)
        {
            return new CheckBox() { Name = name, Text = text, AutoSize = true };
        }

        private static Button NewButton(string name, string text, EventHandler click)
        {
            Button button = new Button() { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private static FlowLayoutPanel NewButtonRow(params Button[] buttons)
        {
            // Buttons stay on one line, and the row sizes to fit them.
            FlowLayoutPanel row = new FlowLayoutPanel() { AutoSize = true, WrapContents = false };
            row.Controls.AddRange(buttons);
            return row;
        }
    }
}
