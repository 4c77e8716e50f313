<%@ Control Language="C#" Inherits="ProcessMap.SharePoint.Core.WebControls.ProcessMapAdministrationViewerSettings, ProcessMap.SharePoint" %>
<%-- Viewer settings: when the viewer shows a symbol's link menu. --%>
<h3><%= ResourceString("Administration_ViewerSettings_Menu") %></h3>
<p><%= ResourceString("Administration_ViewerSettings_MenuDescription") %></p>
<asp:CheckBoxList ID="menuSettingsCheckBoxList" runat="server" />
<p>
<asp:Button ID="saveButton" runat="server" Text="OK" OnClick="UpdateEditorSettings_Click" />
<asp:Button ID="cancelButton" runat="server" Text="Cancel" OnClick="CancelButton_Click" />
</p>
