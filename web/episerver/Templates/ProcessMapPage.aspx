<%@ Page Language="C#" %>
<%@ Import Namespace="EPiServer.Core" %>
<%@ Import Namespace="EPiServer.Editor" %>
<%@ Import Namespace="EPiServer.ServiceLocation" %>
<%@ Import Namespace="EPiServer.Web.Routing" %>
<%@ Import Namespace="ProcessMap.EPiServer75.Property" %>
<script runat="server">
	// The template of the "Process page" type: the page's name, its main body and its ProcessMap property,
	// shown by the control the property creates; in edit mode within the page's edit form, which Save posts.
	protected PageData CurrentPage
	{
		get { return ServiceLocator.Current.GetInstance<PageRouteHelper>().Page; }
	}

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		PropertyData property = CurrentPage.Property["ProcessMap"];
		var control = (PropertyProcessMapControl)property.CreatePropertyControl();
		control.PropertyData = property;
		MapHolder.Controls.Add(control);
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server">
	<title><%= HttpUtility.HtmlEncode(CurrentPage.PageName) %></title>
</head>
<body>
	<h1><%= HttpUtility.HtmlEncode(CurrentPage.PageName) %></h1>
	<p><%= HttpUtility.HtmlEncode(CurrentPage["MainBody"] as string) %></p>
	<form method="post">
		<asp:PlaceHolder ID="MapHolder" runat="server" />
		<% if (PageEditing.PageIsInEditMode) { %><p><input type="submit" value="Save" /></p><% } %>
	</form>
</body>
</html>
