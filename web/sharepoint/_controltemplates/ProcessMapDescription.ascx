<%@ Control Language="C#" %>
<%-- Description of the map in the connected viewer; while a symbol is chosen, the description of the map it links to. --%>
<div id="<%= ClientID %>_Title" class="pmDescriptionTitle"></div>
<div id="<%= ClientID %>_Text" class="pmDescription"></div>
<script type="text/javascript">
var <%= ClientID %>_map = null;
function <%= ClientID %>_show(title, text) {
    document.getElementById('<%= ClientID %>_Title').textContent = title || '';
    document.getElementById('<%= ClientID %>_Text').innerHTML = text || '';
}
function <%= ClientID %>_ProcessMapViewer_OnMapLoad(viewerId, mapUrl, title) {
    <%= ClientID %>_map = { url: mapUrl, title: title };
    ProcessMapViewer_Call('GetProcessMapOverviewDescription', { mapUrl: mapUrl }, function (d) { <%= ClientID %>_show(title, d); });
}
function <%= ClientID %>_ProcessMapViewer_OnSymbolClick(viewerId, mapUrl, symbolIndex) {
    ProcessMapViewer_Call('GetProcessMapLinkDescription', { mapUrl: mapUrl, symbolIndex: symbolIndex }, function (d) {
        if (d[0] != null) { <%= ClientID %>_show(d[0], d[1]); }
    });
}
function <%= ClientID %>_ProcessMapViewer_OnSymbolLostFocus(viewerId, mapUrl, symbolIndex) {
    <%= ClientID %>_ProcessMapViewer_OnMapLoad(viewerId, mapUrl, <%= ClientID %>_map.title);
}
</script>
