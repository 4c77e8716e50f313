// Stand-in for the DevComponents DotNetBar items (BaseItem and its kinds), written from the editor's calls.
// Each item shows as a plain Windows Forms control (button, label, check box, combo box, text box, track bar,
// flow panel) that raises the item's events; sub-items of buttons open in a drop-down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Ordered list of items; tells its owner when it changes.</summary>
    public class SubItemsCollection : IEnumerable<BaseItem>
    {
        private readonly List<BaseItem> list = new List<BaseItem>();
        private readonly BaseItem owner;
        private readonly Action changed;

        internal SubItemsCollection(BaseItem owner, Action changed)
        {
            this.owner = owner;
            this.changed = changed;
        }

        public int Count { get { return list.Count; } }
        public BaseItem this[int index] { get { return list[index]; } }
        public BaseItem this[string name] { get { return list.Find(i => i.Name == name); } }

        public void Add(BaseItem item)
        {
            item.Parent = owner;
            item.Siblings = this;
            list.Add(item);
            changed();
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                item.Parent = owner;
                item.Siblings = this;
                list.Add(item);
            }
            changed();
        }

        public void Clear()
        {
            list.Clear();
            changed();
        }

        public bool Contains(string name) { return this[name] != null; }
        public IEnumerator<BaseItem> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }

        /// <summary>Puts the controls of the items into parent, replacing the ones put there before.</summary>
        internal void Show(Control parent, List<Control> shown)
        {
            parent.SuspendLayout();
            foreach (Control c in shown)
                parent.Controls.Remove(c);
            shown.Clear();
            int index = 0;
            foreach (BaseItem item in list)
            {
                Control view = item.View;
                if (view == null)
                    continue;
                parent.Controls.Add(view);
                parent.Controls.SetChildIndex(view, index++);
                shown.Add(view);
            }
            parent.ResumeLayout(true);
        }
    }

    public class BaseItem
    {
        private string text;
        private bool visible = true, enabled = true, beginGroup;
        private Control view;
        private SubItemsCollection subItems;
        private List<Control> shown = new List<Control>();

        public BaseItem()
        {
            subItems = new SubItemsCollection(this, OnSubItemsChanged);
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public object CommandParameter { get; set; }
        public bool CanCustomize { get; set; }
        public BaseItem Parent { get; internal set; }
        public SubItemsCollection SubItems { get { return subItems; } }
        internal SubItemsCollection Siblings { get; set; }

        public string Text { get { return text; } set { text = value; Sync(); } }
        public bool Visible { get { return visible; } set { visible = value; Sync(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }
        public bool BeginGroup { get { return beginGroup; } set { beginGroup = value; Sync(); } }

        public event EventHandler Click;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;

        /// <summary>A copy with the same settings and event handlers, not yet placed anywhere.</summary>
        public object Clone()
        {
            BaseItem copy = (BaseItem)MemberwiseClone();
            copy.view = null;
            copy.Parent = null;
            copy.Siblings = null;
            copy.shown = new List<Control>();
            copy.subItems = new SubItemsCollection(copy, copy.OnSubItemsChanged);
            foreach (BaseItem item in subItems)
                copy.subItems.Add((BaseItem)item.Clone());
            return copy;
        }

        public override string ToString() { return text ?? Name; }

        /// <summary>The control that shows this item, made on first use.</summary>
        internal Control View
        {
            get
            {
                if (view == null)
                {
                    view = CreateView();
                    if (view == null)
                        return null;
                    view.Click += (s, e) => OnViewClick();
                    view.MouseEnter += (s, e) => { if (MouseEnter != null) MouseEnter(this, e); };
                    view.MouseLeave += (s, e) => { if (MouseLeave != null) MouseLeave(this, e); };
                    Sync();
                }
                return view;
            }
        }

        internal Control ExistingView { get { return view; } }

        internal virtual Control CreateView()
        {
            return new Label { AutoSize = true, Padding = new Padding(2, 4, 2, 2) };
        }

        /// <summary>Brings the control in line with the item's settings.</summary>
        internal virtual void Sync()
        {
            if (view == null)
                return;
            view.Visible = visible;
            view.Enabled = enabled;
            view.Margin = new Padding(beginGroup ? 8 : 1, 1, 1, 1);
            if (!(view is ComboBox) && !(view is TrackBar) && !(view is TextBox) && !(view is Panel))
                view.Text = text;
        }

        internal virtual void OnViewClick()
        {
            RaiseClick();
        }

        internal void RaiseClick()
        {
            RaiseClickEvent();
            CloseOpenPopups();
        }

        internal bool RaiseClickEvent()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>A click inside a drop-down closes the drop-downs it lies in.</summary>
        internal void CloseOpenPopups()
        {
            for (BaseItem item = Parent; item != null; item = item.Parent)
            {
                ButtonItem button = item as ButtonItem;
                if (button != null)
                    button.ClosePopup();
            }
        }

        internal virtual void OnSubItemsChanged()
        {
            ShowItemsIn(null);
        }

        /// <summary>Shows the sub-items in the given panel (or the one they were last shown in).</summary>
        internal void ShowItemsIn(Control panel)
        {
            if (panel == null)
                panel = shown.Count > 0 ? shown[0].Parent : view as Panel;
            if (panel != null)
                subItems.Show(panel, shown);
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private Image image;
        private eImagePosition imagePosition;
        private ToolStripDropDown popup;
        private int lastClick = -10000, pressX;

        public ButtonItem() { }

        public ButtonItem(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnCheckedChanged();
                Sync();
            }
        }

        public Image Image { get { return image; } set { image = value; Sync(); } }
        public eImagePosition ImagePosition { get { return imagePosition; } set { imagePosition = value; Sync(); } }
        public bool AutoCheckOnClick { get; set; }
        public bool SplitButton { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        /// <summary>
        /// Only stored here, and the button always shows both its image and its text; in DotNetBar
        /// this style chooses whether the item draws its image, its text or both.
        /// </summary>
        public eButtonStyle ButtonStyle { get; set; }
        public eButtonColor ColorTable { get; set; }
        public ePopupType PopupType { get; set; }
        public int SubItemsExpandWidth { get; set; }

        public event EventHandler DoubleClick;

        internal virtual void OnCheckedChanged() { }

        /// <summary>Whether a click opens the drop-down of sub-items.</summary>
        internal virtual bool HasPopup { get { return SubItems.Count > 0; } }

        internal override Control CreateView()
        {
            Button button = new Button { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlatStyle = FlatStyle.Flat };
            button.FlatAppearance.BorderSize = 0;
            button.MouseDown += (s, e) => pressX = e.X;
            return button;
        }

        internal override void Sync()
        {
            base.Sync();
            Button button = ExistingView as Button;
            if (button == null)
                return;
            button.Image = image;
            button.TextImageRelation = imagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText
                : imagePosition == eImagePosition.Bottom ? TextImageRelation.TextAboveImage : TextImageRelation.ImageBeforeText;
            button.BackColor = isChecked ? Color.LightSkyBlue : SystemColors.Control;
            button.FlatAppearance.BorderSize = isChecked ? 1 : 0;
            if (HasPopup && ShowArrow)
                button.Text = Text + " \u25BE";
        }

        internal virtual bool ShowArrow { get { return true; } }

        internal override void OnSubItemsChanged()
        {
            base.OnSubItemsChanged();
            Sync();
        }

        internal override void OnViewClick()
        {
            int now = Environment.TickCount;
            bool doubleClick = now - lastClick <= SystemInformation.DoubleClickTime;
            lastClick = doubleClick ? -10000 : now;
            Control view = ExistingView;
            if (HasPopup && (!SplitButton || pressX > view.Width - 14))
            {
                ShowPopup(view);
                return;
            }
            if (AutoCheckOnClick)
                Checked = !Checked;
            RaiseClick();
            if (doubleClick && DoubleClick != null)
                DoubleClick(this, EventArgs.Empty);
        }

        internal virtual void OnPopupOpen() { }
        internal virtual void OnPopupClose() { }

        /// <summary>Opens the sub-items in a drop-down below the given control.</summary>
        internal void ShowPopup(Control anchor)
        {
            OnPopupOpen();
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, Font = anchor.Font };
            ShowItemsIn(panel);
            popup = new DropDown { Padding = Padding.Empty, Font = anchor.Font };
            panel.Size = panel.GetPreferredSize(Size.Empty);
            popup.Items.Add(new ToolStripControlHost(panel) { AutoSize = false, Size = panel.Size, Margin = Padding.Empty, Padding = Padding.Empty });
            ToolStripDropDown opened = popup;
            popup.Closed += (s, e) =>
            {
                if (popup == opened)
                    popup = null;
                OnPopupClose();
                // The items keep their controls for the next drop-down; the closed one is let go.
                panel.Controls.Clear();
                opened.Dispose();
            };
            popup.Show(anchor, new Point(0, anchor.Height));
        }

        /// <summary>Gives the keyboard back on closing (Mono's message loop would send the next keys to the closed drop-down).</summary>
        private class DropDown : ToolStripDropDown
        {
            protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
            {
                OnItemClicked(new ToolStripItemClickedEventArgs(null));
                base.OnClosed(e);
            }
        }

        internal void ClosePopup()
        {
            if (popup != null)
                popup.Close();
        }
    }

    public class Office2007StartButton : ButtonItem
    {
        public bool AutoExpandOnClick { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public int ImagePaddingVertical { get; set; }
        public bool ShowSubItems { get; set; }
        internal override bool ShowArrow { get { return ShowSubItems; } }
        internal override bool HasPopup { get { return AutoExpandOnClick && SubItems.Count > 0; } }

        internal override void OnViewClick()
        {
            if (!HasPopup)
            {
                base.OnViewClick();
                return;
            }
            RaiseClick();
            ShowPopup(ExistingView);
        }
    }

    public class RibbonTabItem : ButtonItem
    {
        internal RibbonControl Ribbon { get; set; }
        public RibbonTabItemGroup Group { get; set; }
        private RibbonPanel panel;

        /// <summary>A selected tab shows its panel as soon as it gets one.</summary>
        public RibbonPanel Panel
        {
            get { return panel; }
            set
            {
                panel = value;
                if (Ribbon != null && Ribbon.SelectedRibbonTabItem == this)
                    Ribbon.RecalcLayout();
            }
        }

        public void Select()
        {
            if (Ribbon != null)
                Ribbon.SelectedRibbonTabItem = this;
        }

        internal override void OnCheckedChanged()
        {
            if (Checked && Ribbon != null && Ribbon.SelectedRibbonTabItem != this)
                Select();
        }

        internal override void Sync()
        {
            base.Sync();
            if (Ribbon != null)
                Ribbon.PerformLayout();
        }

        internal override void OnViewClick()
        {
            Select();
            RaiseClick();
        }
    }

    public class QatCustomizeItem : BaseItem
    {
        /// <summary>
        /// No control is made, so this item shows nothing at all in this stub; in DotNetBar it
        /// shows the button that opens the quick access toolbar's customize menu.
        /// </summary>
        internal override Control CreateView() { return null; }
    }

    public class LabelItem : BaseItem
    {
        private Image image;
        private Color backColor = Color.Empty;
        private int paddingLeft, width;

        public LabelItem() { }
        public LabelItem(string name) { Name = name; }
        public LabelItem(string name, string text) { Name = name; Text = text; }

        public Image Image { get { return image; } set { image = value; Sync(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Sync(); } }
        public int PaddingLeft { get { return paddingLeft; } set { paddingLeft = value; Sync(); } }
        public int Width { get { return width; } set { width = value; Sync(); } }

        internal override void Sync()
        {
            base.Sync();
            Label label = ExistingView as Label;
            if (label == null)
                return;
            label.Image = image;
            label.BackColor = backColor.IsEmpty ? Color.Transparent : backColor;
            label.Padding = new Padding(paddingLeft + (image != null ? image.Width + 4 : 2), 4, 2, 2);
            label.ImageAlign = ContentAlignment.MiddleLeft;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.AutoSize = image == null && width <= 0;
            if (!label.AutoSize)
            {
                Size size = TextRenderer.MeasureText(Text ?? "", label.Font);
                label.Size = new Size(width > 0 ? width : label.Padding.Left + size.Width + 4,
                    Math.Max(image != null ? image.Height + 4 : 0, size.Height + 6));
            }
        }
    }

    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    public class CheckBoxChangeEventArgs : EventArgs { }

    public class CheckBoxItem : BaseItem
    {
        private bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (value && CheckBoxStyle == eCheckBoxStyle.RadioButton && Siblings != null)
                    foreach (BaseItem item in Siblings)
                    {
                        CheckBoxItem other = item as CheckBoxItem;
                        if (other != null && other != this && other.CheckBoxStyle == eCheckBoxStyle.RadioButton)
                            other.Checked = false;
                    }
                Sync();
                if (CheckedChanged != null)
                    CheckedChanged(this, new CheckBoxChangeEventArgs());
            }
        }

        public CheckState CheckState { get { return isChecked ? CheckState.Checked : CheckState.Unchecked; } set { Checked = value != CheckState.Unchecked; } }
        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public event CheckBoxChangeEventHandler CheckedChanged;

        internal override Control CreateView() { return new CheckBox { AutoSize = true, AutoCheck = false }; }

        internal override void Sync()
        {
            base.Sync();
            CheckBox box = ExistingView as CheckBox;
            if (box != null)
                box.Checked = isChecked;
        }

        /// <summary>A tick toggles; a radio-style item is set (which clears the radio-style items beside it).</summary>
        internal override void OnViewClick()
        {
            Checked = CheckBoxStyle == eCheckBoxStyle.RadioButton || !Checked;
            RaiseClick();
        }
    }

    public class ComboBoxItem : BaseItem
    {
        private readonly ComboBox combo = new ComboBox { DrawMode = DrawMode.OwnerDrawFixed, Width = 120 };

        public ComboBoxItem()
        {
            combo.DrawItem += DrawComboItem;
            combo.SelectedIndexChanged += (s, e) => { if (SelectedIndexChanged != null) SelectedIndexChanged(this, e); };
            combo.LostFocus += (s, e) => { if (LostFocus != null) LostFocus(this, e); };
        }

        public ComboBoxItem(string name, string text) : this()
        {
            Name = name;
            Text = text;
        }

        public ComboBox.ObjectCollection Items { get { return combo.Items; } }
        /// <summary>The text in the combo's edit box.</summary>
        public new string Text { get { return base.Text; } set { base.Text = value; combo.Text = value; } }
        public int SelectedIndex { get { return combo.SelectedIndex; } set { combo.SelectedIndex = value; } }
        public object SelectedItem { get { return combo.SelectedItem; } set { combo.SelectedItem = value; } }
        public bool Expanded { get { return combo.DroppedDown; } }
        public string ControlText { get { return combo.Text; } }
        public ComboBoxStyle DropDownStyle { get { return combo.DropDownStyle; } set { combo.DropDownStyle = value; } }
        public int ComboWidth { get { return combo.Width; } set { combo.Width = value; } }
        public int DropDownHeight { get { return combo.DropDownHeight; } set { combo.DropDownHeight = value; } }
        public int DropDownWidth { get { return combo.DropDownWidth; } set { combo.DropDownWidth = value; } }
        public int ItemHeight { get { return combo.ItemHeight; } set { combo.ItemHeight = value; } }
        public bool Stretch { get; set; }
        public bool AutoCollapseOnClick { get; set; }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler LostFocus;

        /// <summary>A font combo lists the installed fonts by name.</summary>
        public bool FontCombo
        {
            get { return fontCombo; }
            set
            {
                fontCombo = value;
                if (value && combo.Items.Count == 0)
                    foreach (FontFamily family in FontFamily.Families)
                        combo.Items.Add(new DevComponents.Editors.ComboItem { Text = family.Name });
            }
        }
        private bool fontCombo;

        internal override Control CreateView() { return combo; }

        internal static void DrawComboItem(object sender, DrawItemEventArgs e)
        {
            ComboBox box = (ComboBox)sender;
            e.DrawBackground();
            if (e.Index < 0)
                return;
            object item = box.Items[e.Index];
            DevComponents.Editors.ComboItem comboItem = item as DevComponents.Editors.ComboItem;
            int x = e.Bounds.X + 2;
            if (comboItem != null && comboItem.Image != null)
            {
                e.Graphics.DrawImage(comboItem.Image, x, e.Bounds.Y + (e.Bounds.Height - comboItem.Image.Height) / 2);
                x += comboItem.Image.Width + 2;
            }
            TextRenderer.DrawText(e.Graphics, box.GetItemText(item), e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height),
                e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class TextBoxItem : BaseItem
    {
        private readonly TextBox box = new TextBox { Width = 120 };

        public TextBoxItem()
        {
            box.LostFocus += (s, e) => { if (LostFocus != null) LostFocus(this, e); };
        }

        public new string Text { get { return base.Text; } set { base.Text = value; box.Text = value; } }
        public string ControlText { get { return box.Text; } }
        public int TextBoxWidth { get { return box.Width; } set { box.Width = value; } }
        /// <summary>
        /// Only stored here, and the text box never draws a watermark; in DotNetBar the watermark
        /// text of a TextBoxItem is drawn in this colour while the box is empty.
        /// </summary>
        public Color WatermarkColor { get; set; }
        public event EventHandler LostFocus;

        internal override Control CreateView() { return box; }
    }

    public class SliderItem : BaseItem
    {
        private readonly TrackBar bar = new TrackBar { AutoSize = false, Size = new Size(100, 26), TickStyle = TickStyle.None, Maximum = 100 };

        public SliderItem()
        {
            bar.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, e); };
        }

        public int Value { get { return bar.Value; } set { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value)); } }
        public int Minimum { get { return bar.Minimum; } set { bar.Minimum = value; } }
        public int Maximum { get { return bar.Maximum; } set { bar.Maximum = value; } }
        public event EventHandler ValueChanged;

        internal override Control CreateView() { return bar; }
    }

    public class ItemContainer : BaseItem
    {
        private readonly ElementStyle backgroundStyle = new ElementStyle();
        private eOrientation layoutOrientation = eOrientation.Horizontal;

        public eOrientation LayoutOrientation { get { return layoutOrientation; } set { layoutOrientation = value; Sync(); } }
        /// <summary>
        /// Both alignments are stored but never used for layout in this stub; in DotNetBar they
        /// place the items inside the container.
        /// </summary>
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }
        /// <summary>
        /// Only stored here, since each item's gap comes from the fixed margins set in Sync; in
        /// DotNetBar this is the spacing the container puts between its items.
        /// </summary>
        public int ItemSpacing { get; set; }
        /// <summary>
        /// Only stored here, and the panel sizes itself to its items; in DotNetBar the container is
        /// kept at least this size.
        /// </summary>
        public Size MinimumSize { get; set; }
        public ElementStyle BackgroundStyle { get { return backgroundStyle; } }

        internal override Control CreateView()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(1), Padding = Padding.Empty };
            ShowItemsIn(panel);
            return panel;
        }

        internal override void Sync()
        {
            base.Sync();
            FlowLayoutPanel panel = ExistingView as FlowLayoutPanel;
            if (panel != null)
                panel.FlowDirection = layoutOrientation == eOrientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
        }
    }

    public class GalleryContainer : ItemContainer
    {
        private Size defaultSize = new Size(160, 72);

        public Size DefaultSize { get { return defaultSize; } set { defaultSize = value; Sync(); } }
        /// <summary>
        /// Only stored here, and the gallery keeps DefaultSize; in DotNetBar a stretched gallery
        /// fills the width it is given.
        /// </summary>
        public bool StretchGallery { get; set; }

        internal override Control CreateView()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoScroll = true, WrapContents = true, Size = defaultSize, BorderStyle = BorderStyle.FixedSingle };
            ShowItemsIn(panel);
            return panel;
        }

        internal override void Sync()
        {
            base.Sync();
            if (ExistingView != null)
            {
                ((FlowLayoutPanel)ExistingView).FlowDirection = FlowDirection.LeftToRight;
                ExistingView.Size = defaultSize;
            }
        }
    }

    /// <summary>A colour swatch; clicking it picks its colour in the colour picker it lies in.</summary>
    public class ColorItem : BaseItem
    {
        public ColorItem(string name, string text, Color color)
        {
            Name = name;
            Text = text;
            Color = color;
        }

        public Color Color { get; private set; }

        internal override Control CreateView()
        {
            Button swatch = new Button { FlatStyle = FlatStyle.Flat, Size = new Size(16, 16), Margin = new Padding(1), BackColor = Color };
            swatch.FlatAppearance.BorderColor = Color.Gray;
            return swatch;
        }

        internal override void Sync()
        {
            base.Sync();
            if (ExistingView != null)
                ExistingView.Text = "";
        }

        internal override void OnViewClick()
        {
            // A swatch the program handles through its Click only raises that; the others pick the colour.
            if (!RaiseClickEvent())
                for (BaseItem item = Parent; item != null; item = item.Parent)
                    if (item is ColorPickerDropDown)
                    {
                        ((ColorPickerDropDown)item).SelectedColor = Color;
                        break;
                    }
            CloseOpenPopups();
        }
    }
}

namespace DevComponents.DotNetBar
{
    /// <summary>A button whose drop-down offers colour swatches, and which keeps the picked colour.</summary>
    public class ColorPickerDropDown : ButtonItem
    {
        private Color selectedColor = Color.Empty;
        private bool opened;
        /// <summary>
        /// These are internal fields that default to true in this stub, whereas DotNetBar exposes
        /// them as public properties of the colour picker.
        /// </summary>
        internal bool DisplayThemeColors = true, DisplayStandardColors = true, DisplayMoreColors = true;

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (selectedColor == value)
                    return;
                selectedColor = value;
                if (ExistingView != null)
                    ExistingView.Invalidate();
                if (SelectedColorChanged != null)
                    SelectedColorChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedColorChanged;
        public event EventHandler PopupOpen;
        public event EventHandler PopupClose;

        internal override bool HasPopup { get { return true; } }

        internal override Control CreateView()
        {
            Control view = base.CreateView();
            view.Paint += (s, e) =>
            {
                if (!selectedColor.IsEmpty)
                    using (SolidBrush brush = new SolidBrush(selectedColor))
                        e.Graphics.FillRectangle(brush, 3, view.Height - 5, view.Width - 6, 4);
            };
            return view;
        }

        internal override void OnPopupOpen()
        {
            // The first drop-down offers the built-in swatches unless the program has put its own items in.
            if (!opened && SubItems.Count == 0)
                AddBuiltInItems();
            opened = true;
            if (PopupOpen != null)
                PopupOpen(this, EventArgs.Empty);
        }

        internal override void OnPopupClose()
        {
            if (PopupClose != null)
                PopupClose(this, EventArgs.Empty);
        }

        private void AddBuiltInItems()
        {
            // Here each group is a single row of swatches; the DotNetBar picker also shows rows of
            // lighter and darker shades beneath its theme colours.
            if (DisplayThemeColors)
                AddSwatches("Theme Colors", Color.White, Color.Black, Color.FromArgb(238, 236, 225), Color.FromArgb(31, 73, 125),
                    Color.FromArgb(79, 129, 189), Color.FromArgb(192, 80, 77), Color.FromArgb(155, 187, 89),
                    Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198), Color.FromArgb(247, 150, 70));
            if (DisplayStandardColors)
                AddSwatches("Standard Colors", Color.FromArgb(192, 0, 0), Color.Red, Color.FromArgb(255, 192, 0), Color.Yellow,
                    Color.FromArgb(146, 208, 80), Color.FromArgb(0, 176, 80), Color.FromArgb(0, 176, 240),
                    Color.FromArgb(0, 112, 192), Color.FromArgb(0, 32, 96), Color.FromArgb(112, 48, 160));
            if (DisplayMoreColors)
            {
                ButtonItem more = new ButtonItem("sys_CPMoreColors", "&More Colors...");
                more.Click += (s, e) =>
                {
                    using (ColorDialog dialog = new ColorDialog { Color = selectedColor.IsEmpty ? Color.Black : selectedColor, FullOpen = true })
                        if (dialog.ShowDialog() == DialogResult.OK)
                            SelectedColor = dialog.Color;
                };
                SubItems.Add(more);
            }
        }

        private void AddSwatches(string title, params Color[] colors)
        {
            SubItems.Add(new LabelItem("sys_CP" + title.Replace(" ", ""), title));
            ItemContainer row = new ItemContainer();
            foreach (Color color in colors)
                row.SubItems.Add(new ColorItem(color.Name, color.Name, color));
            SubItems.Add(row);
        }
    }
}
