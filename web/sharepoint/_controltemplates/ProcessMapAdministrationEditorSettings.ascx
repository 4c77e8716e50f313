<%@ Control Language="C#" Inherits="ProcessMap.SharePoint.Core.WebControls.ProcessMapAdministrationEditorSettings, ProcessMap.SharePoint" %>
<%-- Editor settings: symbol and line palettes, colours, line and grid settings, allowed adjustments. Before saving,
     every option of the lists is selected, so that the form posts them all. --%>
<h3><%= ResourceString("Administration_EditorSettings_SymbolPalette") %></h3>
<p><%= ResourceString("Administration_EditorSettings_SymbolPalette_Description") %></p>
<table><tr>
<td><%= ResourceString("Administration_EditorSettings_AvailableTemplates") %><br /><select id="selAvailableTemplates" runat="server" multiple="true" size="10"></select></td>
<td><input type="button" value="<%= ResourceString("Administration_EditorSettings_AddButton") %>" onclick="pmAdmin_move('<%= selAvailableTemplates.ClientID %>','<%= selSelectedTemplates.ClientID %>')" /><br />
<input type="button" value="<%= ResourceString("Administration_EditorSettings_RemoveButton") %>" onclick="pmAdmin_move('<%= selSelectedTemplates.ClientID %>','<%= selAvailableTemplates.ClientID %>')" /></td>
<td><%= ResourceString("Administration_EditorSettings_SelectedTemplates") %><br /><select id="selSelectedTemplates" runat="server" multiple="true" size="10"></select></td>
</tr></table>
<h3><%= ResourceString("Administration_EditorSettings_LinePalette") %></h3>
<p><%= ResourceString("Administration_EditorSettings_LinePalette_Description") %></p>
<table><tr>
<td><%= ResourceString("Administration_EditorSettings_AvailableLines") %><br /><select id="selNotSelectedLines" runat="server" multiple="true" size="6"></select></td>
<td><input type="button" value="<%= ResourceString("Administration_EditorSettings_AddButton") %>" onclick="pmAdmin_move('<%= selNotSelectedLines.ClientID %>','<%= selSelectedLines.ClientID %>')" /><br />
<input type="button" value="<%= ResourceString("Administration_EditorSettings_RemoveButton") %>" onclick="pmAdmin_move('<%= selSelectedLines.ClientID %>','<%= selNotSelectedLines.ClientID %>')" /></td>
<td><%= ResourceString("Administration_EditorSettings_SelectedLines") %><br /><select id="selSelectedLines" runat="server" multiple="true" size="6"></select></td>
</tr></table>
<h3><%= ResourceString("Administration_EditorSettings_BackgroundColors_Title") %></h3>
<p><%= ResourceString("Administration_EditorSettings_BackgroundColors_Description") %></p>
<select id="selBackgroundColors" runat="server" multiple="true" size="6"></select>
<input type="text" id="pmBackgroundColor" size="10" /><input type="button" value="<%= ResourceString("Administration_EditorSettings_AddButton") %>" onclick="pmAdmin_addColor('pmBackgroundColor','<%= selBackgroundColors.ClientID %>')" />
<input type="button" value="<%= ResourceString("Administration_EditorSettings_RemoveButton") %>" onclick="pmAdmin_remove('<%= selBackgroundColors.ClientID %>')" />
<h3><%= ResourceString("Administration_EditorSettings_TextColors_Title") %></h3>
<p><%= ResourceString("Administration_EditorSettings_TextColors_Description") %></p>
<select id="selTextColors" runat="server" multiple="true" size="6"></select>
<input type="text" id="pmTextColor" size="10" /><input type="button" value="<%= ResourceString("Administration_EditorSettings_AddButton") %>" onclick="pmAdmin_addColor('pmTextColor','<%= selTextColors.ClientID %>')" />
<input type="button" value="<%= ResourceString("Administration_EditorSettings_RemoveButton") %>" onclick="pmAdmin_remove('<%= selTextColors.ClientID %>')" />
<h3><%= ResourceString("Administration_EditorSettings_LineSettings") %></h3>
<p><%= ResourceString("Administration_EditorSettings_LineSettings_Description") %></p>
<%= ResourceString("Administration_EditorSettings_LineColor") %>
<input type="hidden" id="hf_lineColor" runat="server" />
<div id="div_lineColor" runat="server" style="display:inline-block;width:20px;height:14px;border:1px solid #000"></div>
<input type="text" id="pmLineColor" size="16" onchange="pmAdmin_lineColor(this.value)" />
<br /><%= ResourceString("Administration_EditorSettings_DefaultLineType") %> <select id="defaultLineType" runat="server"></select>
<br /><%= ResourceString("Administration_EditorSettings_ArrowSize") %> <asp:TextBox ID="arrowSizeTextBox" runat="server" Columns="4" />
<h3><%= ResourceString("Administration_EditorSettings_GridSettings") %></h3>
<p><%= ResourceString("Administration_EditorSettings_GridSettings_Description") %></p>
<%= ResourceString("Administration_EditorSettings_GridMode") %> <asp:DropDownList ID="gridModeDropDownBox" runat="server" />
<br /><%= ResourceString("Administration_EditorSettings_GridSize") %> <asp:TextBox ID="gridSizeTextBox" runat="server" Columns="4" />
<h3><%= ResourceString("Administration_EditorSettings_AllowedAdjustments") %></h3>
<p><%= ResourceString("Administration_EditorSettings_AllowedAdjustmentsDescription") %></p>
<asp:CheckBoxList ID="allowedAdjustmentsCheckBoxList" runat="server" />
<p>
<asp:Button ID="saveButton" runat="server" Text="OK" OnClick="UpdateEditorSettings_Click" OnClientClick="pmAdmin_selectAll()" />
<asp:Button ID="cancelButton" runat="server" Text="Cancel" OnClick="CancelButton_Click" />
</p>
<script type="text/javascript">
function pmAdmin_move(from, to) {
    var f = document.getElementById(from), t = document.getElementById(to);
    for (var i = f.options.length - 1; i >= 0; i--) {
        if (f.options[i].selected) { var o = f.options[i]; f.remove(i); o.selected = false; t.add(o); }
    }
}
function pmAdmin_remove(list) {
    var l = document.getElementById(list);
    for (var i = l.options.length - 1; i >= 0; i--) { if (l.options[i].selected) { l.remove(i); } }
}
function pmAdmin_addColor(input, list) {
    var value = document.getElementById(input).value;
    if (!value) { return; }
    var o = new Option(value, value);
    o.style.backgroundColor = value;
    document.getElementById(list).add(o);
}
function pmAdmin_lineColor(value) {
    document.getElementById('<%= hf_lineColor.ClientID %>').value = value;
    document.getElementById('<%= div_lineColor.ClientID %>').style.backgroundColor = value;
}
function pmAdmin_selectAll() {
    var lists = ['<%= selSelectedTemplates.ClientID %>', '<%= selSelectedLines.ClientID %>', '<%= selBackgroundColors.ClientID %>', '<%= selTextColors.ClientID %>'];
    for (var i = 0; i < lists.length; i++) {
        var l = document.getElementById(lists[i]);
        for (var j = 0; j < l.options.length; j++) { l.options[j].selected = true; }
    }
}
</script>
