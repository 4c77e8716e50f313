<%@ Control Language="C#" %>
<%-- The template of the ProcessMapBrowser control: the chosen item, its first headline, and the place for the level grids.
     A double-click opens a container (posts its title, URL and type); a click selects an item. --%>
<input type="hidden" id="selectedTitle" runat="server" />
<input type="hidden" id="selectedUrl" runat="server" />
<input type="hidden" id="selectedType" runat="server" />
<input type="hidden" id="initialRowId" runat="server" />
<input type="hidden" name="stepsBackCount" id="stepsBackCount" value="" />
<div id="MainDiv" runat="server">
<asp:Literal ID="HeadLine0" runat="server" />
</div>
<script type="text/javascript">
var ProcessMapBrowser_selectedRow = null;
function ProcessMapBrowser_set(title, url, type) {
    document.getElementById('<%= selectedTitle.ClientID %>').value = title;
    document.getElementById('<%= selectedUrl.ClientID %>').value = url;
    document.getElementById('<%= selectedType.ClientID %>').value = type;
}
function ProcessMapBrowser_selected() {
    return { title: document.getElementById('<%= selectedTitle.ClientID %>').value,
        url: document.getElementById('<%= selectedUrl.ClientID %>').value,
        type: document.getElementById('<%= selectedType.ClientID %>').value };
}
function openItem(title, url, type) {
    ProcessMapBrowser_set(title, url, type);
    document.forms[0].submit();
}
function selectItem(title, url, type, rowId) {
    ProcessMapBrowser_set(title, url, type);
    if (ProcessMapBrowser_selectedRow) { ProcessMapBrowser_selectedRow.style.fontWeight = ''; }
    ProcessMapBrowser_selectedRow = document.getElementById(rowId);
    if (ProcessMapBrowser_selectedRow) { ProcessMapBrowser_selectedRow.style.fontWeight = 'bold'; }
    if (typeof ProcessMapBrowser_SelectedIndexChanged == 'function') {
        ProcessMapBrowser_SelectedIndexChanged(url, type, title);
    }
}
function goBackInBreadcrumb(steps) {
    document.getElementById('stepsBackCount').value = steps;
    document.forms[0].submit();
}
</script>
