/*
 * Edits one property rule: a name, a condition typed as text, and effects chosen with check boxes,
 * two of which carry a colour picked through ColorDialog. Each colour is held as the only item of
 * a small ListView whose Name encodes it, and BackgroundColor and BorderColor read it back from
 * there. The Rule setter copies a rule into the controls, OKButton_Click validates the controls
 * before closing with OK, and the Rule getter builds a rule from them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ProcessMapEditor.Data.Property;
using Beldavia.Drawing;
using ProcessMap.Client;
using ProcessMap.Admin.Resources;

namespace ProcessMap.Admin
{
    public sealed partial class PropertyRulesDialog : Form
    {
        /// <summary>
        /// Cache for the Rule getter; null means the next read rebuilds the rule from the controls.
        /// </summary>
        private PropertyRule _rule;
        private Color BackgroundColor
        {
            // One item means a colour was chosen, since UpdateColor leaves exactly one; otherwise
            // Color.Empty means none has been picked yet.
            get { return BackgroundColorListView.Items.Count == 1 ? ImageUtil.ParseColor(BackgroundColorListView.Items[0].Name) : Color.Empty; }
            set { UpdateColor(BackgroundColorListView, value); }
        }
        private Color BorderColor
        {
            get { return BorderColorListView.Items.Count == 1 ? ImageUtil.ParseColor(BorderColorListView.Items[0].Name) : Color.Empty; }
            set { UpdateColor(BorderColorListView, value); }
        }
        public PropertyRule Rule
        {
            get
            {
                // The rule is built on the first read and cached, so control changes made after
                // that read do not show until Rule is set again. Parse exceptions are not caught
                // here; OKButton_Click is where the condition text is checked.
                if (_rule == null)
                {
                    _rule = new PropertyRule() 
                    {
                        Name = NameTextBox.Text, 
                        Condition = PropertyCondition.Parse(ConditionTextBox.Text), 
                        Effects = new List<PropertyEffect>() 
                    };
                    if (BackgroundColorCheckBox.Checked)
                    {
                        _rule.Effects.Add(new ColorPropertyEffect(ColorPropertyEffect.Locations.Background, this.BackgroundColor));
                    }
                    if (BorderColorCheckBox.Checked)
                    {
                        _rule.Effects.Add(new ColorPropertyEffect(ColorPropertyEffect.Locations.Border, this.BorderColor));
                    }
                    if (ShadowCheckBox.Checked)
                    {
                        _rule.Effects.Add(new ShadowPropertyEffect(true));
                    }
                    if (HideLinkCheckBox.Checked)
                    {
                        _rule.Effects.Add(new HideLinkEffect(true));
                    }
                }
                return _rule;
            }
            set
            {
                // Dropping the cache makes the next read rebuild the rule from the updated
                // controls.
                _rule = null;
                NameTextBox.Text = value.Name;
                ConditionTextBox.Text = value.Condition == null ? null : value.Condition.ToString();
                // Check boxes are only set to true here, so on a new dialog any effect missing
                // from the rule stays unchecked.
                if (value.Effects == null)
                    return;
                foreach (PropertyEffect e in value.Effects)
                {
                    // Types are compared exactly, so a subclass of an effect type matches none of
                    // these branches and is not shown.
                    if (e.GetType() == typeof(ColorPropertyEffect))
                    {
                        ColorPropertyEffect e1 = (ColorPropertyEffect)e;
                        if (e1.Location == ColorPropertyEffect.Locations.Background)
                        {
                            BackgroundColorCheckBox.Checked = true;
                            BackgroundColor = e1.Color;
                        }
                        if (e1.Location == ColorPropertyEffect.Locations.Border)
                        {
                            BorderColorCheckBox.Checked = true;
                            BorderColor = e1.Color;
                        }
                    }
                    if (e.GetType() == typeof(ShadowPropertyEffect))
                    {
                        ShadowCheckBox.Checked = true;
                    }
                    if (e.GetType() == typeof(HideLinkEffect))
                    {
                        HideLinkCheckBox.Checked = true;
                    }
                }
            }
        }
        public PropertyRulesDialog()
        {
            InitializeComponent();
            Localize();
        }
        public PropertyRulesDialog(PropertyRule rule)
        {
            InitializeComponent();
            Localize();
            Rule = rule;
            // When an existing rule is edited, the name is locked and only the condition and
            // effects can change.
            NameTextBox.Enabled = false;
        }

        /// <summary>
        /// Runs after InitializeComponent so the translated captions replace the designer's fixed
        /// texts.
        /// </summary>
        private void Localize()
        {
            Text = Translations.AddNewRule;
            NameLabel.Text = Translations.Name;
            ConditionLabel.Text = Translations.Condition;
            EffectsLabel.Text = Translations.Effects;
            BackgroundColorCheckBox.Text = Translations.BackgroundColor;
            BorderColorCheckBox.Text = Translations.BorderColor;
            ShadowCheckBox.Text = Translations.Shadow;
            HideLinkCheckBox.Text = Translations.HideLink;
            BackgroundColorButton.Text = Translations.PickColor;
            BorderColorButton.Text = Translations.PickColor;
            OKButton.Text = Translations.OK;
            CancelButton.Text = Translations.Cancel;
        }

        private void BackgroundColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            // Cancelling keeps whatever colour was shown before.
            if (cd.ShowDialog() == DialogResult.Cancel)
                return;
            UpdateColor(BackgroundColorListView, cd.Color);
        }

        private void BorderColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.Cancel)
                return;
            UpdateColor(BorderColorListView, cd.Color);
        }

        private static void UpdateColor(ListView listView, Color c)
        { 
            // A new ImageList on each call holds only the new swatch, so ImageIndex 0 refers to
            // it.
            listView.SmallImageList = new ImageList();
            listView.SmallImageList.Images.Add(IconUtil.GetColorImage(c));
            listView.Items.Clear();
            // Named colours use their name as both text and key; others show RGB, so
            // Color.FromArgb(10, 20, 30) displays (10,20,30), while the key comes from
            // ImageUtil.ColorToArgbString so that ImageUtil.ParseColor can read the colour back.
            string name = c.IsNamedColor ? c.Name : String.Format("({0},{1},{2})", c.R, c.G, c.B);
            string key = c.IsNamedColor ? c.Name : ImageUtil.ColorToArgbString(c);
            ListViewItem item = new ListViewItem()
            {
                ImageIndex = 0,
                Name = key,
                Text = name
            };
            listView.Items.Add(item);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure, leaving the dialog open: name,
            // condition parse, condition result, then each ticked colour.
            if (string.IsNullOrEmpty(NameTextBox.Text))
            {
                MessageBox.Show(Translations.NameMissing, Translations.Error, MessageBoxButtons.OK);
                return;
            }
            PropertyCondition condition = null;
            try
            {
                // A bad condition can surface either as an exception, whose message is shown, or
                // as a null result.
                condition = PropertyCondition.Parse(ConditionTextBox.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.Error, MessageBoxButtons.OK);
                return;
            }
            if (condition == null)
            {
                MessageBox.Show(Translations.ConditionNotValid, Translations.Error, MessageBoxButtons.OK);
                return;
            }
            // A ticked colour box with no colour picked would make the Rule getter add an effect
            // with Color.Empty, so the dialog refuses it.
            if (BackgroundColorCheckBox.Checked && this.BackgroundColor == Color.Empty)
            {
                MessageBox.Show(Translations.BackgroundColorMissing, Translations.Error, MessageBoxButtons.OK);
                return;
            }
            if (BorderColorCheckBox.Checked && this.BorderColor == Color.Empty)
            {
                MessageBox.Show(Translations.BorderColorMissing, Translations.Error, MessageBoxButtons.OK);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
