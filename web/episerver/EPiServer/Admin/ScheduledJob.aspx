<%-- Stand-in for the EPiServer host's admin page "Scheduled jobs": lists the scheduled plug-ins of the site's
     assemblies and, for ?job=<DisplayName>, runs that job's static Execute() now, as "Start manually" does,
     and shows the message it returns. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Reflection" %>
<%@ Import Namespace="EPiServer.PlugIn" %>
<script runat="server">
	protected string Message;

	protected Type[] Jobs
	{
		get
		{
			return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); } })
				.Where(t => t.GetCustomAttributes(typeof(ScheduledPlugInAttribute), false).Length > 0).ToArray();
		}
	}

	protected static string Name(Type job)
	{
		return ((ScheduledPlugInAttribute)job.GetCustomAttributes(typeof(ScheduledPlugInAttribute), false)[0]).DisplayName;
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		Type job = Jobs.FirstOrDefault(t => Name(t) == Request.QueryString["job"]);
		if (job != null)
		{
			Message = (string)job.GetMethod("Execute", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null).Invoke(null, null);
		}
	}
</script>
<!DOCTYPE html>
<html>
<head><title>Scheduled jobs</title></head>
<body>
	<h1>Scheduled jobs</h1>
	<ul>
	<% foreach (Type job in Jobs) { %>
		<li><a href="?job=<%= HttpUtility.UrlEncode(Name(job)) %>"><%= HttpUtility.HtmlEncode(Name(job)) %></a></li>
	<% } %>
	</ul>
	<% if (Message != null) { %><p id="message"><%= HttpUtility.HtmlEncode(Message) %></p><% } %>
</body>
</html>
