<%@ Page Language="C#" %>
<%@ Import Namespace="Microsoft.SharePoint" %>
<%@ Import Namespace="Microsoft.SharePoint.WebPartPages" %>
<%@ Import Namespace="System.Web.UI.WebControls.WebParts" %>
<%@ Register TagPrefix="pm" Namespace="ProcessMap.SharePoint.Core.WebParts" Assembly="ProcessMap.SharePoint" %>
<script runat="server">
// The start page and preview page: the four web parts, the viewer showing the map named by ?map= (its URL or short
// link) or ?PreviewProcessMap=, else the one chosen in edit mode. Mono has no WebPartManager, so the parts stand as
// plain controls and the page makes the connections the web part page would, and keeps the parts' shared
// personalization in the stand-in's store. Mono's WebPart cannot render its own frame (Direction is not implemented
// there), so each zone renders its parts' contents, each in a div with the part's id, as a web part zone would.
// ?edit=1 is the edit mode: a tool pane, as SharePoint's, with the editor parts of the viewer and the link list,
// filled by SyncChanges; OK applies them (ApplyChanges), keeps the parts' shared properties and shows the page.
private SPLimitedWebPartManager manager;

protected void Page_Init(object sender, EventArgs e)
{
    manager = SPContext.Current.Web.GetLimitedWebPartManager(Request.Path, PersonalizationScope.Shared);
    manager.ApplyPersonalizationState(Viewer);
    manager.ApplyPersonalizationState(LinkList);
    ToolPane.Visible = Request.QueryString["edit"] == "1";
    if (ToolPane.Visible)
    {
        AddEditorParts(Viewer, Viewer.CreateEditorParts());
        AddEditorParts(LinkList, LinkList.CreateEditorParts());
    }
}

// Mono's EditorPart has no setters of the part it edits and of its zone; the tool pane sets their fields.
private void AddEditorParts(WebPart part, EditorPartCollection editorParts)
{
    var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
    foreach (EditorPart editorPart in editorParts)
    {
        typeof(EditorPart).GetField("webPartToEdit", flags).SetValue(editorPart, part);
        typeof(EditorPart).GetField("zone", flags).SetValue(editorPart, EditorZone);
        EditorZone.Controls.Add(editorPart);
        editorPart.SyncChanges();
    }
}

protected void Ok_Click(object sender, EventArgs e)
{
    foreach (EditorPart editorPart in EditorZone.Controls)
    {
        editorPart.ApplyChanges();
    }
    manager.SaveChanges(Viewer);
    manager.SaveChanges(LinkList);
    Response.Redirect(Request.Path);
}

protected void Page_Load(object sender, EventArgs e)
{
    LeftZone.SetRenderMethodDelegate(RenderZone);
    RightZone.SetRenderMethodDelegate(RenderZone);
    EditorZone.SetRenderMethodDelegate(RenderZone);
    Viewer.MapUrl = Request.QueryString["map"] ?? Request.QueryString["PreviewProcessMap"] ?? Viewer.MapUrl;
    Breadcrumb.GetConnectionInterface(Viewer.GetConnectionInterface());
    Description.GetConnectionInterface(Viewer.GetConnectionInterface());
    LinkList.GetConnectionInterface(Viewer.GetConnectionInterface());
}

private static void RenderZone(HtmlTextWriter writer, Control zone)
{
    var renderContents = typeof(WebControl).GetMethod("RenderContents", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
    foreach (Control part in zone.Controls)
    {
        if (part is Part)
        {
            writer.Write("<div id=\"" + part.ClientID + "\" class=\"pmWebPart\">");
            renderContents.Invoke(part, new object[] { writer });
            writer.Write("</div>");
        }
    }
}
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>ProcessMap</title>
<style type="text/css">
.pmLinkPopupHidden { display: none; }
.pmLinkPopup { display: block; position: absolute; background: #fff; border: 1px solid #888; padding: 4px; }
.pmLinkPopup li { list-style: none; background-repeat: no-repeat; padding-left: 20px; }
</style>
</head>
<body>
<form id="form1" runat="server">
<p><a href="/_layouts/ProcessMap/ProcessMapAdministration.aspx">Administration</a></p>
<table><tr>
<td valign="top"><asp:PlaceHolder ID="LeftZone" runat="server"><pm:ProcessMapBreadcrumb ID="Breadcrumb" runat="server" /><pm:ProcessMapViewer ID="Viewer" runat="server" /></asp:PlaceHolder></td>
<td valign="top"><asp:PlaceHolder ID="RightZone" runat="server"><pm:ProcessMapDescription ID="Description" runat="server" /><pm:ProcessMapLinkList ID="LinkList" runat="server" /></asp:PlaceHolder></td>
<td valign="top" id="ToolPane" runat="server"><asp:PlaceHolder ID="EditorZone" runat="server" /><asp:Button ID="OkButton" runat="server" Text="OK" OnClick="Ok_Click" /></td>
</tr></table>
</form>
</body>
</html>
