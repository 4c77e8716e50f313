<%@ Control Language="C#" %>
<%-- Editor of the viewer: the map it shows, typed or chosen in the browser dialog. --%>
<div><span id="TitleLabel" runat="server"></span></div>
<asp:TextBox ID="MapToDisplayTextBox" runat="server" Width="100%" />
<button id="BrowseButton" runat="server" type="button"></button>
