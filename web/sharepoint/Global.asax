<%@ Application Language="C#" %>
<script runat="server">
// Stands in for SharePoint's list forms: every list's display and edit form (Lists/<list>/DispForm.aspx?ID=n,
// EditForm.aspx?ID=n) is served by the one form page listform.aspx.
protected void Application_BeginRequest(object sender, EventArgs e)
{
    string form = VirtualPathUtility.GetFileName(Request.Path);
    if (form == "DispForm.aspx" || form == "EditForm.aspx")
    {
        Context.RewritePath("~/listform.aspx");
    }
}
</script>
