<%@ Page Language="C#" %>
<%@ Import Namespace="Microsoft.SharePoint" %>
<%@ Import Namespace="Microsoft.SharePoint.WebControls" %>
<%@ Import Namespace="ProcessMap.SharePoint.Core.Fields" %>
<script runat="server">
// Stands in for SharePoint's list forms (a list's DispForm.aspx and EditForm.aspx, which Global.asax hands to this
// page): it finds the list from the requested URL and its item from ?ID=, creates the rendering control of the map
// column (the FieldProcessMap "XmlDefinition", the column that holds the map), hands it the field, the item, the list
// and the form's control mode, and shows it.
protected void Page_Init(object sender, EventArgs e)
{
    SPList list = SPContext.Current.Web.GetList(Request.RawUrl);
    SPListItem item = list.GetItemById(int.Parse(Request.QueryString["ID"]));
    SPField field = new FieldProcessMap(new SPFieldCollection(), "XmlDefinition");
    BaseFieldControl control = field.FieldRenderingControl;
    control.Field = field;
    control.Item = item;
    control.List = list;
    control.ControlMode = Request.RawUrl.Contains("/EditForm.aspx") ? SPControlMode.Edit : SPControlMode.Display;
    ItemTitle.Text = item.Title;
    form1.Controls.Add(control);
}
</script>
<!DOCTYPE html>
<html>
<head><title>ProcessMap</title></head>
<body>
<form id="form1" runat="server"><h1><asp:Literal ID="ItemTitle" runat="server" Mode="Encode" /></h1></form>
</body>
</html>
