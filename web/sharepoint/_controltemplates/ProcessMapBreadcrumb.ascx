<%@ Control Language="C#" %>
<%-- Breadcrumb of the maps opened in the connected viewer; a step opens its map again. --%>
<asp:HiddenField ID="ProcessMapViewerID" runat="server" />
<div id="<%= ClientID %>_Path" class="pmBreadcrumb"></div>
<script type="text/javascript">
var <%= ClientID %>_steps = [];
function <%= ClientID %>_ProcessMapViewer_OnMapLoad(viewerId, mapUrl, title) {
    var steps = <%= ClientID %>_steps, i;
    for (i = 0; i < steps.length && steps[i].url != mapUrl; i++) { }
    steps.length = i;
    steps.push({ url: mapUrl, title: title });
    var html = '';
    for (i = 0; i < steps.length; i++) {
        var text = document.createElement('span');
        text.textContent = steps[i].title;
        html += (i > 0 ? ' &gt; ' : '') + (i < steps.length - 1
            ? '<a href="#" onclick="' + viewerId + '_LoadProcessMap(' + <%= ClientID %>_quote(steps[i].url) + ');return false;">' + text.innerHTML + '</a>'
            : text.innerHTML);
    }
    document.getElementById('<%= ClientID %>_Path').innerHTML = html;
}
function <%= ClientID %>_quote(s) {
    return "'" + encodeURIComponent(s) + "'";
}
</script>
