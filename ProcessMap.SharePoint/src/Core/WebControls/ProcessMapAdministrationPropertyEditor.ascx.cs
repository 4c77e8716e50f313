/*
 * Provides an administration form for adding or editing one property rule: a name, a parsed
 * condition, and the effects of background color, border color, shadow and hiding. On load, a rule
 * name from the previous page fills the form from the matching rule and disables the name box,
 * which marks edit mode. Otherwise the existing rule names are kept in ViewState for the
 * duplicate-name check. Three custom validators check name uniqueness, condition parsing and
 * effect choice. The add button saves only when the page is valid, and saving either appends the
 * rule or replaces it by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.Property;
using ProcessMap.Server;
using ProcessMap.SharePoint.Core.WebPages;
using ProcessMap.SharePoint.Properties;
using System.Web.UI.WebControls;

namespace ProcessMap.SharePoint.Core.WebControls {
    public class ProcessMapAdministrationPropertyEditor : ProcessMapAdministrationEditorSettingsBaseControl {
        protected Microsoft.SharePoint.WebControls.InputFormSection InputFormSection1;
        protected Microsoft.SharePoint.WebControls.InputFormControl InputFormControl1;
        protected TextBox NameTextBox;
        protected TextBox ConditionTextBox;
        protected CustomValidator NameValidator;
        protected CustomValidator ConditionValidator;
        protected CustomValidator EffectValidator;
        protected CheckBox BackgroundColorCheckBox;
        protected CheckBox BorderColorCheckBox;
        protected CheckBox ShadowCheckBox;
        protected CheckBox HiddenCheckBox;
        protected HiddenField BackgroundColorHiddenField;
        protected HiddenField BorderColorHiddenField;
        protected Label BackgroundColorLabel;
        protected Label BorderColorLabel;
        /// <summary>
        /// Filled only in add mode; it is restored from ViewState in NameValidator_Validate because
        /// instance fields do not survive postbacks.
        /// </summary>
        private List<string> ruleNames;

        protected override string RedirectUrl {
            get { return "ProcessMap/ProcessMapAdministration.aspx?section=PropertySettings"; }
        }

        protected override void LoadSettingsFromConfiguration(EditorConfiguration conf) {
            // The explicit cast throws if the previous page is of another type, and yields null
            // when there is no cross-page post.
            ProcessMapAdministration previousPage = (ProcessMapAdministration)this.Page.PreviousPage;
            if (previousPage != null && !string.IsNullOrEmpty(previousPage.RuleName)) {
                // Every rule whose name matches fills the form; FillForm only sets checkboxes and
                // never clears them.
                foreach (PropertyRule rule in conf.PropertyRules) {
                    if (rule.Name == previousPage.RuleName)
                        FillForm(rule);
                }
                // The disabled name box is the edit-mode flag read by NameValidator_Validate and
                // SaveSettingsToConfiguration.
                NameTextBox.Enabled = false;
                InputFormSection1.Title = Properties.ProcessMap.Administration_PropertySettings_EditRule;
                InputFormSection1.Description = Properties.ProcessMap.Administration_PropertySettings_EditRuleDescription;
                InputFormControl1.LabelText = Properties.ProcessMap.Administration_PropertySettings_EditRule;
            } else {
                ruleNames = new List<string>();
                foreach (PropertyRule rule in conf.PropertyRules) {
                    ruleNames.Add(rule.Name);
                }
                ViewState["RuleNames"] = ruleNames;
            }
        }

        /// <summary>
        /// Effects are matched by exact runtime type, so subclasses of these effect types are
        /// ignored. Each color is written to a hidden field as an HTML color and shown as the label
        /// background.
        /// </summary>
        private void FillForm(PropertyRule rule) {
            NameTextBox.Text = rule.Name;
            ConditionTextBox.Text = rule.Condition.ToString();
            foreach (PropertyEffect effect in rule.Effects) {
                if (effect.GetType() == typeof(ColorPropertyEffect)) {
                    ColorPropertyEffect ce = (ColorPropertyEffect)effect;
                    if (ce.Location == ColorPropertyEffect.Locations.Background) {
                        BackgroundColorCheckBox.Checked = true;
                        BackgroundColorLabel.BackColor = ce.Color;
                        BackgroundColorHiddenField.Value = ColorTranslator.ToHtml(ce.Color);
                    }
                    else if (ce.Location == ColorPropertyEffect.Locations.Border) {
                        BorderColorCheckBox.Checked = true;
                        BorderColorLabel.BackColor = ce.Color;
                        BorderColorHiddenField.Value = ColorTranslator.ToHtml(ce.Color);
                    }
                }
                else if (effect.GetType() == typeof(ShadowPropertyEffect)) {
                    ShadowPropertyEffect se = (ShadowPropertyEffect)effect;
                    ShadowCheckBox.Checked = se.Enabled;
                }
                else if (effect.GetType() == typeof(HideLinkEffect)) {
                    HideLinkEffect he = (HideLinkEffect)effect;
                    HiddenCheckBox.Checked = he.Enabled;
                }
            }
        }

        /// <summary>
        /// Builds a fresh rule from the form every time, adding effects in the fixed order
        /// background, border, shadow, hidden. For example, background checked with "#FF0000" plus
        /// shadow gives Effects = [red background color, enabled shadow].
        /// </summary>
        protected override void SaveSettingsToConfiguration(EditorConfiguration conf) {
            PropertyRule rule = new PropertyRule();
            rule.Name = NameTextBox.Text;
            rule.Condition = PropertyCondition.Parse(ConditionTextBox.Text);
            rule.Effects = new List<PropertyEffect>();

            if (BackgroundColorCheckBox.Checked) {
                ColorPropertyEffect effect = new ColorPropertyEffect();
                effect.Color = ColorTranslator.FromHtml(BackgroundColorHiddenField.Value);
                effect.Location = ColorPropertyEffect.Locations.Background;
                rule.Effects.Add(effect);
            }

            if (BorderColorCheckBox.Checked) {
                ColorPropertyEffect effect = new ColorPropertyEffect();
                effect.Color = ColorTranslator.FromHtml(BorderColorHiddenField.Value);
                effect.Location = ColorPropertyEffect.Locations.Border;
                rule.Effects.Add(effect);
            }

            if (ShadowCheckBox.Checked) {
                ShadowPropertyEffect effect = new ShadowPropertyEffect();
                effect.Enabled = true;
                rule.Effects.Add(effect);
            }

            if (HiddenCheckBox.Checked) {
                HideLinkEffect effect = new HideLinkEffect(true);
                rule.Effects.Add(effect);
            }

            // Add mode appends the rule; edit mode replaces every entry with the same name. The
            // cache is marked dirty in both cases.
            if (NameTextBox.Enabled)
                conf.PropertyRules.Add(rule);
            else {
                for (int i = 0; i < conf.PropertyRules.Count; i++) {
                    if (rule.Name == conf.PropertyRules[i].Name) {
                        conf.PropertyRules[i] = rule;
                    }
                }
            }
            conf.MarkCacheAsDirty();
        }

        #region Validation
        protected void NameValidator_Validate(object source, ServerValidateEventArgs arguments) {
            // In edit mode the name cannot change, so the duplicate check is skipped.
            if (!NameTextBox.Enabled) {
                arguments.IsValid = true;
                return;
            }

            ruleNames = (List<string>)ViewState["RuleNames"];
            foreach (string name in ruleNames) {
                // Uses exact, case-sensitive string equality, so "Rule" and "rule" do not collide.
                if (arguments.Value == name) {
                    arguments.IsValid = false;
                    return;
                }
            }
            arguments.IsValid = true;
        }

        protected void ConditionValidator_Validate(object source, ServerValidateEventArgs arguments) {
            PropertyCondition cond = null;
            // A parse exception's message becomes the validator's error text; a null result is
            // also invalid.
            try {
                cond = PropertyCondition.Parse(arguments.Value);
            }
            catch (Exception ex) {
                ConditionValidator.ErrorMessage = ex.Message;
                arguments.IsValid = false;
                return;
            }
            arguments.IsValid = cond != null;
        }

        /// <summary>
        /// Requires at least one effect, plus a chosen color for each checked color effect. The
        /// checks run in order, so only the first failure's message is shown.
        /// </summary>
        protected void EffectValidator_Validate(object source, ServerValidateEventArgs arguments) {
            if (!BackgroundColorCheckBox.Checked &&
                !BorderColorCheckBox.Checked &&
                !ShadowCheckBox.Checked &&
                !HiddenCheckBox.Checked) {
                EffectValidator.ErrorMessage =  Properties.ProcessMap.Administration_PropertySettings_NoEffectError;
                arguments.IsValid = false;
                return;
            }
            if (BackgroundColorCheckBox.Checked && BackgroundColorHiddenField.Value == "") {
                EffectValidator.ErrorMessage = Properties.ProcessMap.Administration_PropertySettings_NoBackgroundColorError;
                arguments.IsValid = false;
                return;
            }
            if (BorderColorCheckBox.Checked && BorderColorHiddenField.Value == "") {
                EffectValidator.ErrorMessage = Properties.ProcessMap.Administration_PropertySettings_NoBorderColorError;
                arguments.IsValid = false;
                return;
            }
            arguments.IsValid = true;
        }
        #endregion
        protected void AddRuleButton_Click(object sender, EventArgs e) {
            if (this.Page.IsValid) {
                UpdateEditorSettings_Click(sender, e);
            }
            else {
                // After failed validation, the swatches are set again from the hidden fields so
                // the colors picked before the postback stay visible.
                if(BackgroundColorHiddenField.Value != "")
                    BackgroundColorLabel.BackColor = ColorTranslator.FromHtml(BackgroundColorHiddenField.Value);
                if (BorderColorHiddenField.Value != "")
                    BorderColorLabel.BackColor = ColorTranslator.FromHtml(BorderColorHiddenField.Value);
            }
        }
    }
}
