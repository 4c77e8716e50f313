<%@ Page Language="C#" %>
<%@ Import Namespace="EPiServer" %>
<%@ Import Namespace="EPiServer.Core" %>
<%@ Import Namespace="EPiServer.ServiceLocation" %>
<%@ Import Namespace="EPiServer.Web.Routing" %>
<script runat="server">
	// The template of the "Start page" type: the page's name, main body and the links to its children.
	protected PageData CurrentPage
	{
		get { return ServiceLocator.Current.GetInstance<PageRouteHelper>().Page; }
	}
</script>
<!DOCTYPE html>
<html>
<head><title><%= HttpUtility.HtmlEncode(CurrentPage.PageName) %></title></head>
<body>
	<h1><%= HttpUtility.HtmlEncode(CurrentPage.PageName) %></h1>
	<p><%= HttpUtility.HtmlEncode(CurrentPage["MainBody"] as string) %></p>
	<ul>
	<% foreach (PageData child in DataFactory.Instance.GetChildren<PageData>(CurrentPage.PageLink)) { %>
		<li><a href="<%= new UrlResolver().GetUrl(child.PageLink, child.LanguageBranch) %>"><%= HttpUtility.HtmlEncode(child.PageName) %></a></li>
	<% } %>
	</ul>
</body>
</html>
