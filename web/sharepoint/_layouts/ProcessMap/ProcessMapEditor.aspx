<%@ Page Language="C#" Inherits="ProcessMap.SharePoint.Core.WebPages.ProcessMapEditor, ProcessMap.SharePoint" %>
