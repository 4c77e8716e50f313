<%@ Control Language="C#" %>
<%-- The rendering template of the ProcessMap field: the map's image and the edit button. --%>
<button id="EditButton" runat="server" type="button"></button>
<img id="ProcessMapImage" runat="server" alt="" />
