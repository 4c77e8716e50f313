<%@ WebService Class="ProcessMap.SharePoint.Core.WebServices.ProcessMapViewerService, ProcessMap.SharePoint" %>
