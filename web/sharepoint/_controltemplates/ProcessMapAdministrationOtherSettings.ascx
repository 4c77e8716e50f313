<%@ Control Language="C#" Inherits="ProcessMap.SharePoint.Core.WebControls.ProcessMapAdministrationEditorSettingsBaseControl, ProcessMap.SharePoint" %>
<%-- Other settings: the preview page, which shows a map when "Preview" is chosen on it. --%>
<script runat="server">
protected override void LoadSettingsFromConfiguration(ProcessMapEditor.Data.Configuration.EditorConfiguration conf)
{
    previewPageTextBox.Text = conf.PreviewPageUrl;
}

protected override void SaveSettingsToConfiguration(ProcessMapEditor.Data.Configuration.EditorConfiguration conf)
{
    conf.PreviewPageUrl = previewPageTextBox.Text;
}
</script>
<h3><%= ResourceString("Administration_OtherSettings_PreviewPage") %></h3>
<p><%= ResourceString("Administration_OtherSettings_PreviewPageDescription") %></p>
<asp:TextBox ID="previewPageTextBox" runat="server" Columns="60" />
<p>
<asp:Button ID="saveButton" runat="server" Text="OK" OnClick="UpdateEditorSettings_Click" />
<asp:Button ID="cancelButton" runat="server" Text="Cancel" OnClick="CancelButton_Click" />
</p>
