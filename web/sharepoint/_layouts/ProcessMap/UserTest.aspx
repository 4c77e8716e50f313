<%@ Page Language="C#" Inherits="ProcessMap.SharePoint.Core.WebPages.UserTest, ProcessMap.SharePoint" %>
