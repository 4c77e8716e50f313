<%@ Control Language="C#" Inherits="ProcessMap.SharePoint.Core.WebControls.ProcessMapAdministrationPropertyEditor, ProcessMap.SharePoint" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%-- A property rule: its name, its condition and its effects (colours are given as HTML colours). --%>
<SharePoint:InputFormSection ID="InputFormSection1" runat="server">
<SharePoint:InputFormControl ID="InputFormControl1" runat="server">
<p><%= ResourceString("Administration_PropertySettings_RuleName") %><br />
<asp:TextBox ID="NameTextBox" runat="server" />
<asp:CustomValidator ID="NameValidator" runat="server" ControlToValidate="NameTextBox" ValidateEmptyText="true" OnServerValidate="NameValidator_Validate" Display="Dynamic" /></p>
<p><%= ResourceString("Administration_PropertySettings_RuleCondition") %><br />
<asp:TextBox ID="ConditionTextBox" runat="server" Columns="60" />
<asp:CustomValidator ID="ConditionValidator" runat="server" ControlToValidate="ConditionTextBox" ValidateEmptyText="true" OnServerValidate="ConditionValidator_Validate" Display="Dynamic" /></p>
<p><%= ResourceString("Administration_PropertySettings_RuleEffects") %><br />
<asp:CheckBox ID="BackgroundColorCheckBox" runat="server" /> <%= ResourceString("Administration_PropertySettings_BackgroundColorEffect") %>
<asp:Label ID="BackgroundColorLabel" runat="server" Width="20px">&nbsp;</asp:Label>
<asp:HiddenField ID="BackgroundColorHiddenField" runat="server" />
<input type="text" size="10" onchange="pmAdmin_color('<%= BackgroundColorHiddenField.ClientID %>','<%= BackgroundColorLabel.ClientID %>',this.value)" /><br />
<asp:CheckBox ID="BorderColorCheckBox" runat="server" /> <%= ResourceString("Administration_PropertySettings_BorderColorEffect") %>
<asp:Label ID="BorderColorLabel" runat="server" Width="20px">&nbsp;</asp:Label>
<asp:HiddenField ID="BorderColorHiddenField" runat="server" />
<input type="text" size="10" onchange="pmAdmin_color('<%= BorderColorHiddenField.ClientID %>','<%= BorderColorLabel.ClientID %>',this.value)" /><br />
<asp:CheckBox ID="ShadowCheckBox" runat="server" /> <%= ResourceString("Administration_PropertySettings_ShadowEffect") %><br />
<asp:CheckBox ID="HiddenCheckBox" runat="server" /> <%= ResourceString("Administration_PropertySettings_HideEffect") %>
<asp:CustomValidator ID="EffectValidator" runat="server" OnServerValidate="EffectValidator_Validate" Display="Dynamic" /></p>
</SharePoint:InputFormControl>
</SharePoint:InputFormSection>
<p>
<asp:Button ID="saveButton" runat="server" Text="OK" OnClick="AddRuleButton_Click" />
<asp:Button ID="cancelButton" runat="server" Text="Cancel" OnClick="CancelButton_Click" CausesValidation="false" />
</p>
<script type="text/javascript">
function pmAdmin_color(field, label, value) {
    document.getElementById(field).value = value;
    document.getElementById(label).style.backgroundColor = value;
}
</script>
