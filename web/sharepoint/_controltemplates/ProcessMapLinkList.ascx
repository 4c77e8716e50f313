<%@ Control Language="C#" %>
<%-- The links of the map in the connected viewer (of the chosen symbol while one is chosen), limited to the link
     properties in "Properties" ("|"-separated; empty: all links). --%>
<asp:HiddenField ID="ProcessMapViewerID" runat="server" />
<asp:HiddenField ID="Properties" runat="server" />
<ul id="<%= ClientID %>_Links" class="pmLinkList"></ul>
<script type="text/javascript">
function <%= ClientID %>_properties() {
    var value = document.getElementById('<%= Properties.ClientID %>').value;
    return value ? value.split('|') : [];
}
function <%= ClientID %>_show(links) {
    var list = document.getElementById('<%= ClientID %>_Links');
    list.innerHTML = '';
    for (var i = 0; i < links.length; i++) {
        var l = links[i], item = document.createElement('li'), a = document.createElement('a');
        if (l[4]) { item.style.backgroundImage = 'url(' + l[4] + ')'; }
        a.textContent = l[1] || l[0];
        a.title = l[5] || '';
        if (l[3] == 'ProcessMap') {
            a.href = '#';
            a.onclick = (function (url) { return function () { window[document.getElementById('<%= ProcessMapViewerID.ClientID %>').value + '_LoadProcessMap'](encodeURIComponent(url)); return false; }; })(l[0]);
        } else {
            a.href = l[0];
            if (l[2]) { a.target = l[2]; }
        }
        item.appendChild(a);
        list.appendChild(item);
    }
}
function <%= ClientID %>_ProcessMapViewer_OnMapLoad(viewerId, mapUrl, title) {
    ProcessMapViewer_Call('GetProcessMapLinksForMap', { mapUrl: mapUrl, propertyList: <%= ClientID %>_properties() }, <%= ClientID %>_show);
}
function <%= ClientID %>_ProcessMapViewer_OnSymbolClick(viewerId, mapUrl, symbolIndex) {
    ProcessMapViewer_Call('GetProcessMapLinksForSymbol', { mapUrl: mapUrl, symbolIndex: symbolIndex, propertyList: <%= ClientID %>_properties() }, <%= ClientID %>_show);
}
function <%= ClientID %>_ProcessMapViewer_OnSymbolLostFocus(viewerId, mapUrl, symbolIndex) {
    <%= ClientID %>_ProcessMapViewer_OnMapLoad(viewerId, mapUrl, null);
}
</script>
