/*
 * Editor part for the link list's property filter. It loads its template, labels the title from
 * resources and fills a checkbox list with the configured link properties. SyncChanges checks the
 * boxes found in the web part's filter, and ApplyChanges rewrites the filter from the checked
 * boxes.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Beldavia.Collections.Generic;
using Microsoft.SharePoint.WebControls;
using ProcessMap.Server;

namespace ProcessMap.SharePoint.Core.WebParts
{
    public class ProcessMapLinkListEditorPart : EditorPart
    {
        protected CheckBoxList checkBoxList;

        protected override void CreateChildControls()
        {
            Control control = Page.LoadControl("/_controltemplates/ProcessMapLinkListEditorPart.ascx");
            Controls.Add(control);

            var titleLabel = (HtmlGenericControl) control.FindControl("TitleLabel");
            titleLabel.Attributes.Add("title", Properties.ProcessMap.ProcessMapLinkListFilterDescription);
            titleLabel.InnerHtml = Properties.ProcessMap.ProcessMapLinkListFilter;

            checkBoxList = (CheckBoxList) control.FindControl("PropertyCheckBoxList");

            // The configuration is fetched through ServerDataFactory each time the child controls
            // are created.
            var configuration = ServerDataFactory.Instance.GetConfiguration();

            foreach (string item in configuration.LinkProperties)
            {
                checkBoxList.Items.Add(new ListItem(item, item));
            }
        }

        public override bool ApplyChanges()
        {
            EnsureChildControls();

            // Clears and refills the web part's own list in place. Entries not offered as
            // checkboxes are therefore dropped.
            UniqueList<string> filter = ((ProcessMapLinkList) WebPartToEdit).PropertyFilter;
            filter.Clear();

            foreach (ListItem item in checkBoxList.Items)
            {
                if (item.Selected)
                {
                    filter.Add(item.Value);
                }
            }

            // Always reports success.
            return true;
        }

        public override void SyncChanges()
        {
            EnsureChildControls();

            // With no web part to edit, every box is unchecked.
            if (WebPartToEdit == null)
            {
                foreach (ListItem item in checkBoxList.Items)
                {
                    item.Selected = false;
                }
            }
            else
            {
                foreach (ListItem item in checkBoxList.Items)
                {
                    item.Selected = ((ProcessMapLinkList) WebPartToEdit).PropertyFilter.Contains(item.Value);
                }
            }
        }
    }
}
