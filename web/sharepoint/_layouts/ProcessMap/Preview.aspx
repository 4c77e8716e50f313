<%@ Page Language="C#" Inherits="ProcessMap.SharePoint.Core.WebPages.Preview, ProcessMap.SharePoint" %>
