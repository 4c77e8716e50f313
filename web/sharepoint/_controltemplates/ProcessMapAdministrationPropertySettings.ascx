<%@ Control Language="C#" Inherits="ProcessMap.SharePoint.Core.WebControls.ProcessMapAdministrationPropertySettings, ProcessMap.SharePoint" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%-- Link properties (every entry of the list is posted on save) and property rules (edit, delete, add). Properties are
     added and removed on the server, so that the list posts only entries it knows. --%>
<script runat="server">
protected void AddProperty_Click(object sender, EventArgs e)
{
    if (newPropertyTextBox.Text.Trim().Length > 0 && avaliablePropertiesListBox.Items.FindByValue(newPropertyTextBox.Text.Trim()) == null)
    {
        avaliablePropertiesListBox.Items.Add(newPropertyTextBox.Text.Trim());
    }
    newPropertyTextBox.Text = "";
}

protected void RemoveProperty_Click(object sender, EventArgs e)
{
    for (int i = avaliablePropertiesListBox.Items.Count - 1; i >= 0; i--)
    {
        if (avaliablePropertiesListBox.Items[i].Selected)
        {
            avaliablePropertiesListBox.Items.RemoveAt(i);
        }
    }
}
</script>
<h3><%= ResourceString("Administration_PropertySettings_Properties") %></h3>
<p><%= ResourceString("Administration_PropertySettings_PropertiesDescription") %></p>
<asp:ListBox ID="avaliablePropertiesListBox" runat="server" SelectionMode="Multiple" Rows="6" />
<asp:TextBox ID="newPropertyTextBox" runat="server" Columns="16" />
<asp:Button ID="addPropertyButton" runat="server" Text="Add" OnClick="AddProperty_Click" />
<asp:Button ID="removePropertyButton" runat="server" Text="Remove" OnClick="RemoveProperty_Click" />
<h3><%= ResourceString("Administration_PropertySettings_PropertyRules") %></h3>
<p><%= ResourceString("Administration_PropertySettings_PropertyRulesDescription") %></p>
<SharePoint:SPGridView ID="availableRulesGridView" runat="server" AutoGenerateColumns="false" DataKeyNames="Name"
    OnRowEditing="availableRulesGridView_OnEditing" OnRowDeleting="availableRulesGridView_OnDeleting">
    <Columns>
        <asp:BoundField DataField="Name" />
        <asp:BoundField DataField="Condition" />
        <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
    </Columns>
</SharePoint:SPGridView>
<asp:Button ID="AddRuleButton" runat="server" Text="New rule" OnClick="AddRuleButton_Click" />
<asp:Button ID="EditRuleButton" runat="server" Visible="false" />
<p>
<asp:Button ID="saveButton" runat="server" Text="OK" OnClick="UpdateEditorSettings_Click" OnClientClick="pmAdmin_selectAll()" />
<asp:Button ID="cancelButton" runat="server" Text="Cancel" OnClick="CancelButton_Click" />
</p>
<script type="text/javascript">
function pmAdmin_selectAll() {
    var l = document.getElementById('<%= avaliablePropertiesListBox.ClientID %>');
    for (var i = 0; i < l.options.length; i++) { l.options[i].selected = true; }
}
</script>
