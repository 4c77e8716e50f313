<%@ Page Language="C#" Inherits="ProcessMap.SharePoint.Core.WebPages.ProcessMapBrowserDialog, ProcessMap.SharePoint" %>
<%@ Register TagPrefix="pm" Namespace="ProcessMap.SharePoint.Core.WebControls" Assembly="ProcessMap.SharePoint" %>
<!DOCTYPE html>
<html>
<head><title>ProcessMap</title></head>
<body>
<%-- Picks a map (or another item) and hands its title and URL to the opener's function named by ?Callback=. --%>
<form id="form1" runat="server">
<pm:ProcessMapBrowser ID="ProcessMapBrowser1" runat="server" />
<input type="button" id="SelectButton" runat="server" onclick="ProcessMapBrowserDialog_select()" />
</form>
<script type="text/javascript">
function ProcessMapBrowserDialog_select() {
    var item = ProcessMapBrowser_selected();
    if (!item.url || item.type != 'ProcessMap') {
        alert(<%= Beldavia.StringUtil.EncodeJavaScriptString(ErrorText) %>);
        return;
    }
    window.opener[<%= Beldavia.StringUtil.EncodeJavaScriptString(Request.QueryString["Callback"]) %>](item.title, item.url, item.type);
    window.close();
}
</script>
</body>
</html>
