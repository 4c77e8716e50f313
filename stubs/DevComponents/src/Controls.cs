// Stand-in for the DevComponents DotNetBar stand-alone controls (panels, labels, buttons, colour picker button,
// check box, combo box, slider, group panel, grid, number inputs), their style settings and enumerations,
// written from the editor's calls. Each one is the matching Windows Forms control.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Look settings of an element; kept for the designer, not drawn.</summary>
    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderRightColor { get; set; }
        public Color TextColor { get; set; }
        public Color TextShadowColor { get; set; }
        public int BackColorGradientAngle { get; set; }
        public int CornerDiameter { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eColorSchemePart BorderTopColorSchemePart { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eCornerType CornerType { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public Point TextShadowOffset { get; set; }
        public string Class { get; set; }
    }

    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class ItemStyle
    {
        private readonly ColorEx backColor1 = new ColorEx(), backColor2 = new ColorEx(), borderColor = new ColorEx(), foreColor = new ColorEx();
        public ColorEx BackColor1 { get { return backColor1; } }
        public ColorEx BackColor2 { get { return backColor2; } }
        public ColorEx BorderColor { get { return borderColor; } }
        public ColorEx ForeColor { get { return foreColor; } }
        public StringAlignment Alignment { get; set; }
        public eBorderType Border { get; set; }
        public DashStyle BorderDashStyle { get; set; }
        public int GradientAngle { get; set; }
    }

    /// <summary>A panel painted with its style's background colours and border.</summary>
    public class PanelEx : Panel
    {
        private readonly ItemStyle style = new ItemStyle();

        public PanelEx()
        {
            ResizeRedraw = true;
        }

        public ItemStyle Style { get { return style; } }
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Color back = style.BackColor1.Color, back2 = style.BackColor2.Color;
            if (!back.IsEmpty && Width > 0 && Height > 0)
                using (Brush brush = back2.IsEmpty ? (Brush)new SolidBrush(back) : new LinearGradientBrush(ClientRectangle, back, back2, style.GradientAngle))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            if (style.Border == eBorderType.SingleLine)
                using (Pen pen = new Pen(style.BorderColor.Color.IsEmpty ? SystemColors.ControlDark : style.BorderColor.Color) { DashStyle = style.BorderDashStyle })
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }

    public class LabelX : Label
    {
        public object CommandParameter { get; set; }
    }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public object CommandParameter { get; set; }
    }

    /// <summary>A button that opens a colour drop-down; the picked colour is drawn over the image's colour area.</summary>
    public class ColorPickerButton : ButtonX
    {
        private readonly ColorPickerDropDown picker = new ColorPickerDropDown();

        public ColorPickerButton()
        {
            picker.SelectedColorChanged += (s, e) => Invalidate();
        }

        public Color SelectedColor { get { return picker.SelectedColor; } set { picker.SelectedColor = value; } }
        public Rectangle SelectedColorImageRectangle { get; set; }
        /// <summary>The button's image; a blank 16x16 one when none is given, so the picked colour has an area to show in.</summary>
        public new Image Image { get { return base.Image ?? (base.Image = new Bitmap(16, 16)); } set { base.Image = value; } }
        public SubItemsCollection SubItems { get { return picker.SubItems; } }
        public bool DisplayMoreColors { get { return picker.DisplayMoreColors; } set { picker.DisplayMoreColors = value; } }
        public bool DisplayStandardColors { get { return picker.DisplayStandardColors; } set { picker.DisplayStandardColors = value; } }
        public bool DisplayThemeColors { get { return picker.DisplayThemeColors; } set { picker.DisplayThemeColors = value; } }
        public bool DisabledImagesGrayScale { get; set; }

        // The events come from the drop-down, so their sender is the ColorPickerDropDown.
        public event EventHandler SelectedColorChanged { add { picker.SelectedColorChanged += value; } remove { picker.SelectedColorChanged -= value; } }
        public event EventHandler PopupOpen { add { picker.PopupOpen += value; } remove { picker.PopupOpen -= value; } }
        public event EventHandler PopupClose { add { picker.PopupClose += value; } remove { picker.PopupClose -= value; } }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            picker.ShowPopup(this);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (Image == null || SelectedColor.IsEmpty)
                return;
            Rectangle area = SelectedColorImageRectangle;
            area.Offset((Width - Image.Width) / 2, (Height - Image.Height) / 2);
            using (SolidBrush brush = new SolidBrush(SelectedColor))
                pevent.Graphics.FillRectangle(brush, area);
        }
    }

    public enum eDotNetBarStyle { Office2000, VS2005, Office2007 }
    public enum eButtonStyle { Default, ImageAndText }
    public enum eButtonColor { Office2007WithBackground, OrangeWithBackground }
    public enum eOrientation { Horizontal, Vertical }
    public enum eVerticalItemsAlignment { Top, Middle }
    public enum eHorizontalItemsAlignment { Left, Right }
    public enum eImagePosition { Left, Top, Bottom }
    public enum ePopupType { Menu, ToolBar }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eStyleBorderType { None, Solid }
    public enum eStyleTextAlignment { Near, Center }
    public enum eColorSchemePart { None, PanelText, PanelBorder, PanelBackground, PanelBackground2, ItemText, BarBackground2 }
    public enum eCornerType { Square, Rounded }
    public enum eBorderType { None, SingleLine }
    public enum eShortcut { None, F1, CtrlA, CtrlC, CtrlV, CtrlX, CtrlY, CtrlZ, Del, Ins }
    public enum eHotTrackingStyle { Default, Image }
    public enum eGrabHandleStyle { None, ResizeHandle }
    public enum eBarType { Toolbar, StatusBar }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A check box; in radio style a click sets it and clears the radio-style boxes beside it.</summary>
    public class CheckBoxX : CheckBox
    {
        private eCheckBoxStyle checkBoxStyle;

        public object CheckValue { get; set; }
        public object CommandParameter { get; set; }

        public eCheckBoxStyle CheckBoxStyle
        {
            get { return checkBoxStyle; }
            set
            {
                checkBoxStyle = value;
                AutoCheck = value != eCheckBoxStyle.RadioButton;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (checkBoxStyle == eCheckBoxStyle.RadioButton)
                Checked = true;
            base.OnClick(e);
        }

        /// <summary>A checked radio button unchecks the other radio buttons beside it.</summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && checkBoxStyle == eCheckBoxStyle.RadioButton && Parent != null)
            {
                foreach (Control control in Parent.Controls)
                {
                    CheckBoxX other = control as CheckBoxX;
                    if (other != null && other != this && other.checkBoxStyle == eCheckBoxStyle.RadioButton)
                        other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx()
        {
            DrawItem += ComboBoxItem.DrawComboItem;
        }

        public object CommandParameter { get; set; }
    }

    public class Slider : TrackBar
    {
        public Slider()
        {
            AutoSize = false;
            TickStyle = TickStyle.None;
            Maximum = 100;
        }

        /// <summary>
        /// LabelWidth is only stored and nothing reads it, and the control draws no label. The real
        /// DotNetBar Slider shows its Text in a label area of that width beside the track.
        /// </summary>
        public int LabelWidth { get; set; }
        public object CommandParameter { get; set; }
    }

    public class GroupPanel : Panel
    {
        private readonly ElementStyle style = new ElementStyle();
        public ElementStyle Style { get { return style; } }
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public bool DrawTitleBox { get; set; }

        /// <summary>
        /// This paint ignores Style, CanvasColor, ColorSchemeStyle and DrawTitleBox. It always
        /// draws a one-pixel ControlDark border around the client area and the Text at a fixed
        /// point 4,2. The real DotNetBar GroupPanel paints its background, border, corners and
        /// title from its Style.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(4, 2), ForeColor);
        }
    }

    public class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; }
    }
}

namespace DevComponents.Editors
{
    /// <summary>An entry of a combo box; shows its Text.</summary>
    public class ComboItem
    {
        public string Text { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public StringAlignment TextLineAlignment { get; set; }
        public override string ToString() { return Text; }
    }

    /// <summary>Settings of an extra button of an input box; kept for the designer.</summary>
    public class InputButtonSettings
    {
        public int DisplayPosition { get; set; }
        public Image Image { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// A number input box: typing a number (or Up/Down by the step) changes the value and raises ValueChanged;
    /// an empty box has no value. Leaving the box brings the value into range.
    /// </summary>
    public class NumberInputBox : TextBox, ISupportInitialize
    {
        private readonly DevComponents.DotNetBar.ElementStyle backgroundStyle = new DevComponents.DotNetBar.ElementStyle();
        private readonly InputButtonSettings buttonClear = new InputButtonSettings(), buttonCustom = new InputButtonSettings(),
            buttonCustom2 = new InputButtonSettings(), buttonDropDown = new InputButtonSettings();
        private double? number;
        private bool updating;
        internal double Min = double.MinValue, Max = double.MaxValue, Step = 1;

        public bool ShowUpDown { get; set; }
        public object CommandParameter { get; set; }
        public DevComponents.DotNetBar.ElementStyle BackgroundStyle { get { return backgroundStyle; } }
        public InputButtonSettings ButtonClear { get { return buttonClear; } }
        public InputButtonSettings ButtonCustom { get { return buttonCustom; } }
        public InputButtonSettings ButtonCustom2 { get { return buttonCustom2; } }
        public InputButtonSettings ButtonDropDown { get { return buttonDropDown; } }
        public event EventHandler ValueChanged;

        internal double? Number
        {
            get { return number; }
            set
            {
                double? clamped = value.HasValue ? Math.Max(Min, Math.Min(Max, value.Value)) : value;
                updating = true;
                Text = clamped.HasValue ? Format(clamped.Value) : "";
                updating = false;
                Change(clamped);
            }
        }

        internal virtual string Format(double value) { return value.ToString(CultureInfo.CurrentCulture); }

        private void Change(double? value)
        {
            if (number == value)
                return;
            number = value;
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            double typed;
            if (updating)
                return;
            if (Text.Trim().Length == 0)
                Change(null);
            else if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out typed))
                Change(typed);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Number = (number ?? 0) + (e.KeyCode == Keys.Up ? Step : -Step);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (number.HasValue)
                Number = number;
            base.OnLeave(e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class IntegerInput : NumberInputBox
    {
        public int Value { get { return (int)Math.Round(Number ?? 0); } set { Number = value; } }
        public int MinValue { get { return (int)Min; } set { Min = value; } }
        public int MaxValue { get { return (int)Max; } set { Max = value; } }
        internal override string Format(double value) { return ((int)Math.Round(value)).ToString(CultureInfo.CurrentCulture); }
    }

    public class DoubleInput : NumberInputBox
    {
        public double Value { get { return Number ?? 0; } set { Number = value; } }
        public object ValueObject { get { return Number; } }
        public double Increment { get { return Step; } set { Step = value; } }
        public double MinValue { get { return Min; } set { Min = value; } }
    }
}
