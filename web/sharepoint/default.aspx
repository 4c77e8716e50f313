<%@ Page Language="C#" %>
<%@ Register TagPrefix="pm" Namespace="ProcessMap.SharePoint.Core.WebParts" Assembly="ProcessMap.SharePoint" %>
<script runat="server">
// The start page and preview page: the four web parts, the viewer showing the map named by ?map= (its URL or short
// link) or ?PreviewProcessMap=. Mono has no WebPartManager, so the parts stand as plain controls and the page makes
// the connections the web part page would. Mono's WebPart cannot render its own frame (Direction is not implemented
// there), so each zone renders its parts' contents, each in a div with the part's id, as a web part zone would.
protected void Page_Load(object sender, EventArgs e)
{
    LeftZone.SetRenderMethodDelegate(RenderZone);
    RightZone.SetRenderMethodDelegate(RenderZone);
    Viewer.MapUrl = Request.QueryString["map"] ?? Request.QueryString["PreviewProcessMap"];
    Breadcrumb.GetConnectionInterface(Viewer.GetConnectionInterface());
    Description.GetConnectionInterface(Viewer.GetConnectionInterface());
    LinkList.GetConnectionInterface(Viewer.GetConnectionInterface());
}

private static void RenderZone(HtmlTextWriter writer, Control zone)
{
    var renderContents = typeof(WebControl).GetMethod("RenderContents", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
    foreach (Control part in zone.Controls)
    {
        if (part is System.Web.UI.WebControls.WebParts.WebPart)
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
</tr></table>
</form>
</body>
</html>
