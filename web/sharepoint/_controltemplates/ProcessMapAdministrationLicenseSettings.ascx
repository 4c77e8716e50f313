<%@ Control Language="C#" Inherits="ProcessMap.SharePoint.Core.WebControls.ProcessMapAdministrationLicenseSettings, ProcessMap.SharePoint" %>
<%-- The licence of this server (read only). --%>
<h3><%= ResourceString("Administration_LicenseSettings_CurrentLicense") %></h3>
<p><%= ResourceString("Administration_LicenseSettings_CurrentLicenseDescription") %></p>
<asp:Literal ID="licenseInformationLiteral" runat="server" />
<p><asp:Button ID="cancelButton" runat="server" Text="OK" OnClick="CancelButton_Click" /></p>
