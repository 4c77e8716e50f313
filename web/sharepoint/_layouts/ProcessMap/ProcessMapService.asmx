<%@ WebService Class="ProcessMap.Server.WebServices.ProcessMapService, ProcessMap.Server" %>
