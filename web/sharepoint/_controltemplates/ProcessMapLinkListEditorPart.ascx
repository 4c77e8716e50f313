<%@ Control Language="C#" %>
<%-- Editor of the link list: which link properties it lists. --%>
<div><span id="TitleLabel" runat="server"></span></div>
<asp:CheckBoxList ID="PropertyCheckBoxList" runat="server" />
