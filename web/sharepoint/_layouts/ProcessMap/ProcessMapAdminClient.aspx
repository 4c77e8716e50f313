<%@ Page Language="C#" Inherits="ProcessMap.SharePoint.Core.WebPages.ProcessMapAdminClient, ProcessMap.SharePoint" %>
