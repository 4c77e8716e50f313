<%@ Page Language="C#" Inherits="ProcessMap.SharePoint.Core.WebPages.ProcessMapAdministration, ProcessMap.SharePoint" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="pm" TagName="EditorSettings" Src="~/_controltemplates/ProcessMapAdministrationEditorSettings.ascx" %>
<%@ Register TagPrefix="pm" TagName="PropertySettings" Src="~/_controltemplates/ProcessMapAdministrationPropertySettings.ascx" %>
<%@ Register TagPrefix="pm" TagName="PropertyEditor" Src="~/_controltemplates/ProcessMapAdministrationPropertyEditor.ascx" %>
<%@ Register TagPrefix="pm" TagName="ViewerSettings" Src="~/_controltemplates/ProcessMapAdministrationViewerSettings.ascx" %>
<%@ Register TagPrefix="pm" TagName="LicenseSettings" Src="~/_controltemplates/ProcessMapAdministrationLicenseSettings.ascx" %>
<%@ Register TagPrefix="pm" TagName="OtherSettings" Src="~/_controltemplates/ProcessMapAdministrationOtherSettings.ascx" %>
<!DOCTYPE html>
<html>
<head><title><SharePoint:EncodedLiteral ID="administrationPageTitle" runat="server" /></title></head>
<body>
<form id="form1" runat="server">
<h2><SharePoint:EncodedLiteral ID="administrationTitle" runat="server" /></h2>
<asp:MultiView ID="multiView" runat="server">
<asp:View ID="viewNone" runat="server">
<p><%= ProcessMap.SharePoint.Properties.ProcessMap.Administration_Description %></p>
<p><%= ProcessMap.SharePoint.Properties.ProcessMap.Administration_Instructions %></p>
<ul>
<li><a href="?section=EditorSettings"><%= ProcessMap.SharePoint.Properties.ProcessMap.Administration_EditorSettings_Name %></a></li>
<li><a href="?section=ViewerSettings"><%= ProcessMap.SharePoint.Properties.ProcessMap.Administration_ViewerSettings_Name %></a></li>
<li><a href="?section=PropertySettings"><%= ProcessMap.SharePoint.Properties.ProcessMap.Administration_PropertySettings_Name %></a></li>
<li><a href="?section=LicenseSettings"><%= ProcessMap.SharePoint.Properties.ProcessMap.Administration_LicenseSettings_Name %></a></li>
<li><a href="?section=OtherSettings"><%= ProcessMap.SharePoint.Properties.ProcessMap.Administration_OtherSettings_Name %></a></li>
</ul>
</asp:View>
<asp:View ID="viewEditorSettings" runat="server"><pm:EditorSettings ID="editorSettings" runat="server" /></asp:View>
<asp:View ID="viewPropertySettings" runat="server"><pm:PropertySettings ID="propertySettings" runat="server" /></asp:View>
<asp:View ID="viewPropertyEditor" runat="server"><pm:PropertyEditor ID="propertyEditor" runat="server" /></asp:View>
<asp:View ID="viewViewerSettings" runat="server"><pm:ViewerSettings ID="viewerSettings" runat="server" /></asp:View>
<asp:View ID="viewLicenseSettings" runat="server"><pm:LicenseSettings ID="licenseSettings" runat="server" /></asp:View>
<asp:View ID="viewOtherSettings" runat="server"><pm:OtherSettings ID="otherSettings" runat="server" /></asp:View>
</asp:MultiView>
</form>
</body>
</html>
