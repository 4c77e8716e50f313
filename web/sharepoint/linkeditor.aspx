<%@ Page Language="C#" %>
<%@ Import Namespace="System.Reflection" %>
<%@ Import Namespace="BeldaviaLinkEditor" %>
<%@ Import Namespace="BeldaviaLinkEditor.Config" %>
<script runat="server">
// Stands in for the maker's web link editor host, which is not part of this project: it reads the plug-ins configured
// in se.beldavia/BeldaviaLinkEditor (assembly names), creates every IBeldaviaLinkEditorPlugin type of each assembly and
// shows each as a tab: its TabName, CustomScripts, CustomTabControl and the input named by ValueInputID. A tab's OK
// sends that input (a plain GET form, so the tab controls start afresh) and the tab shows what the plug-in's
// ValidateURL answers.
protected void Page_Init(object sender, EventArgs e)
{
    var section = (BeldaviaLinkEditorConfigurationSection)ConfigurationManager.GetSection("se.beldavia/BeldaviaLinkEditor");
    foreach (PluginElement element in section.Plugins)
    {
        foreach (Type type in Assembly.Load(element.TypeName).GetTypes())
        {
            if (typeof(IBeldaviaLinkEditorPlugin).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var plugin = (IBeldaviaLinkEditorPlugin)Activator.CreateInstance(type);
                string url = Request.QueryString[plugin.ValueInputID];
                Tabs.Controls.Add(new LiteralControl("<div class=\"tab\"><h2>" + HttpUtility.HtmlEncode(plugin.TabName) + "</h2>" + plugin.CustomScripts));
                Tabs.Controls.Add(plugin.CustomTabControl);
                Tabs.Controls.Add(new LiteralControl(string.Format("<input type=\"text\" id=\"{0}\" name=\"{0}\" form=\"check\" value=\"{1}\" />"
                    + "<button type=\"submit\" name=\"plugin\" value=\"{2}\" form=\"check\">OK</button>{3}</div>",
                    plugin.ValueInputID, HttpUtility.HtmlAttributeEncode(url), plugin.UniquePluginName,
                    Request.QueryString["plugin"] != plugin.UniquePluginName ? "" : plugin.ValidateURL(url) ? " accepted" : " refused")));
            }
        }
    }
}
</script>
<!DOCTYPE html>
<html>
<head><title>Link editor</title></head>
<body>
<form id="form1" runat="server"><asp:PlaceHolder ID="Tabs" runat="server" /></form>
<form id="check" method="get"></form>
</body>
</html>
