/*
 * Provides the administration section for link properties and property rules. On load it fills a
 * list box with the configured link properties and, on the first request, binds the rules grid.
 * Deleting a row only records the rule's name in view state and hides the row; on save the link
 * properties are replaced by the posted list box values and the recorded rules are removed.
 * Editing or adding a rule transfers to the PropertyEditor section, and editing first passes the
 * rule name through the page's RuleName.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using ProcessMap.SharePoint.Core.WebPages;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.Property;
using WebControl = System.Web.UI.WebControls.WebControl;

namespace ProcessMap.SharePoint.Core.WebControls
{
    public class ProcessMapAdministrationPropertySettings : ProcessMapAdministrationEditorSettingsBaseControl
    {
        protected ListBox avaliablePropertiesListBox;
        protected Microsoft.SharePoint.WebControls.SPGridView availableRulesGridView;
        protected Button AddRuleButton;
        protected Button EditRuleButton;

        private List<String> _rulesToDelete;
        /// <summary>
        /// The same list object is stored in ViewState, so later Adds persist without reassigning.
        /// Deletions made over several postbacks therefore add up until a save.
        /// </summary>
        protected List<String> RulesToDelete
        {
            get
            {
                if (_rulesToDelete == null)
                {
                    if (ViewState["RulesToDelete"] != null)
                    {
                        _rulesToDelete = (List<String>)ViewState["RulesToDelete"];
                    }
                    else
                    {
                        _rulesToDelete = new List<String>();
                        ViewState["RulesToDelete"] = _rulesToDelete;
                    }
                }
                return _rulesToDelete;
            }
        }

        protected override void LoadSettingsFromConfiguration(EditorConfiguration conf)
        {
            foreach (string item in conf.LinkProperties)
            {
                avaliablePropertiesListBox.Items.Add(item);
            }
            // The grid is bound only on the first request; postbacks rebuild it from view state.
            if (!IsPostBack)
            {
                availableRulesGridView.DataSource = conf.PropertyRules;
                availableRulesGridView.DataBind();
            }
        }

        protected override void SaveSettingsToConfiguration(EditorConfiguration conf)
        {
            conf.LinkProperties.Clear();

            // Reads the raw values the browser posted under the list box's name. When none were
            // posted, LinkProperties is left empty.
            string[] formListValues = Request.Form.GetValues(avaliablePropertiesListBox.UniqueID);
            if (formListValues != null)
            {
                foreach (string value in formListValues)
                {
                    conf.LinkProperties.Add(value);
                }
            }
            if (RulesToDelete.Count > 0)
            {
                foreach (var ruleToDelete in RulesToDelete)
                {
                    // Removes only the first rule with the given name. The break leaves the loop
                    // right after Remove, before the enumerator moves on over the changed
                    // collection.
                    foreach (PropertyRule rule in conf.PropertyRules)
                    {
                        if (rule.Name == ruleToDelete)
                        {
                            conf.PropertyRules.Remove(rule);
                            break;
                        }
                    }
                }
                // The cache is marked dirty only when rules were marked for deletion.
                conf.MarkCacheAsDirty();
            }
        }

        /// <summary>
        /// Reads the rule name from the edited row's data key and stores it on the hosting page. It
        /// then transfers to the PropertyEditor section.
        /// </summary>
        protected void availableRulesGridView_OnEditing(object sender, GridViewEditEventArgs e)
        {
            ProcessMapAdministration administrationPage = (ProcessMapAdministration)Page;
            DataKey key = availableRulesGridView.DataKeys[e.NewEditIndex];
            if (key == null)
            {
                return;
            }
            administrationPage.RuleName = key["Name"].ToString();
            Server.Transfer("ProcessMapAdministration.aspx?section=PropertyEditor");
        }

        protected void availableRulesGridView_OnDeleting(object sender, GridViewDeleteEventArgs e)
        {
            DataKey key = availableRulesGridView.DataKeys[e.RowIndex];
            if (key == null)
            {
                return;
            }
            string name = key["Name"].ToString();
            RulesToDelete.Add(name);
            (availableRulesGridView.Rows[e.RowIndex]).Visible = false;
            // Cancelling stops the grid's own delete. The rule is removed only when the settings
            // are saved.
            e.Cancel = true;
        }

        protected void AddRuleButton_Click(object sender, EventArgs e)
        {
            // Transfers without setting RuleName.
            Server.Transfer("ProcessMapAdministration.aspx?section=PropertyEditor");
        }
    }
}
