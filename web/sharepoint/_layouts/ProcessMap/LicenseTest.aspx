<%@ Page Language="C#" Inherits="ProcessMap.SharePoint.Core.WebPages.LicenseTest, ProcessMap.SharePoint" %>
