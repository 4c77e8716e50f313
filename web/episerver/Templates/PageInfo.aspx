<%@ Page Language="C#" %>
<%@ Import Namespace="EPiServer.Core" %>
<%@ Import Namespace="EPiServer.Scheduler" %>
<%@ Import Namespace="Se.Beldavia.EPiServer.Data" %>
<script runat="server">
	// An example of Se.Beldavia.EPiServer.Data in the site: for ?pageId=N (not "id", which MvcLinkModule redirects),
	// what EPiPageData gives for that page, and EPiUtil's CMS version and the short code of each schedule unit.
	// A missing page shows the library's exception.
	protected EPiPageData Data;
	protected string Missing;

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		try
		{
			Data = new EPiPageData(int.Parse(Request.QueryString["pageId"]), 0);
		}
		catch (ContentNotFoundException ex)
		{
			Response.StatusCode = 404;
			Missing = ex.GetType().Name + ": " + ex.Message;
		}
	}
</script>
<!DOCTYPE html>
<html>
<head><title>Page data</title></head>
<body>
	<% if (Data != null) { %>
	<dl>
		<dt>Id</dt><dd id="id"><%= Data.PageId %></dd>
		<dt>Name</dt><dd id="name"><%= HttpUtility.HtmlEncode(Data.PageName) %></dd>
		<dt>Link URL</dt><dd id="link"><%= HttpUtility.HtmlEncode(Data.PageLinkUrl) %></dd>
		<dt>Status</dt><dd id="status"><%= Data.VersionStatus %> (<%= HttpUtility.HtmlEncode(Data.VersionStatusTranslatedName) %>)</dd>
	</dl>
	<% } else { %><p id="missing"><%= HttpUtility.HtmlEncode(Missing) %></p><% } %>
	<p id="version">EPiServer <%= new EPiUtil(Server.MapPath("~").TrimEnd('/')).EPiVersion %></p>
	<p id="schedule"><% foreach (ScheduledDatePartEnum part in Enum.GetValues(typeof(ScheduledDatePartEnum))) { %><%= part %> = <%= EPiUtil.GetShortScheduleDatePart(part) %>; <% } %></p>
</body>
</html>
