<%@ Page Language="C#" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="Microsoft.SharePoint" %>
<%@ Import Namespace="Microsoft.SharePoint.Administration" %>
<%@ Import Namespace="ProcessMap.SharePoint.Core" %>
<%@ Import Namespace="ProcessMap.SharePoint.Core.Events" %>
<script runat="server">
// Sets up the stand-in farm for this site: the site collection at the application root (made when missing);
// ?deactivate=1 deactivates the ProcessMap feature on it (its receiver removes the web.config entries that activation
// wrote); ?activate=1 activates the feature on it (its receiver writes the web.config entries, copies the resources,
// creates the symbol library and the default settings); ?list=Title makes a ProcessMap list (template 10001 of the
// feature) at Lists/<Title without spaces>; with ?map=Name also a map in it (a folder item of that list), and with
// ?description=text the map's Description column.
// Answers one line per step: for the map its URL, ListId, ItemId and UniqueId (the key of its short link).
protected void Page_Load(object sender, EventArgs e)
{
    Response.ContentType = "text/plain";
    string root = Request.Url.GetLeftPart(UriPartial.Authority) + "/";
    SPWebApplication webApplication = SPFarm.Local.Services.GetValue<SPWebService>().WebApplications.First();
    SPSite site = webApplication.Sites.FirstOrDefault(s => s.Url.TrimEnd('/') + "/" == root) ?? webApplication.Sites.Add(root, "ProcessMap");
    Response.Write("site " + site.Url + " " + site.ID + "\n");
    if (Request["deactivate"] == "1")
    {
        new ProcessMapFeatureEventReceiver().FeatureDeactivating(new SPFeatureReceiverProperties(new SPFeature(site)));
        Response.Write("feature deactivated\n");
    }
    if (Request["activate"] == "1")
    {
        new ProcessMapFeatureEventReceiver().FeatureActivated(new SPFeatureReceiverProperties(new SPFeature(site)));
        Response.Write("feature activated\n");
    }
    string title = Request["list"];
    if (string.IsNullOrEmpty(title))
    {
        return;
    }
    SPWeb web = site.RootWeb;
    SPList list = web.Lists.FirstOrDefault(l => l.Title == title);
    if (list == null)
    {
        list = web.Lists[web.Lists.Add(title, "", "Lists/" + title.Replace(" ", ""), SharePointUtil.ProcessMapFeatureId.ToString(), 10001, null, SPListTemplate.QuickLaunchOptions.Default)];
    }
    Response.Write("list " + web.Url + "/" + list.RootFolder.Url + "\n");
    string map = Request["map"];
    if (!string.IsNullOrEmpty(map))
    {
        SPFolder folder = list.RootFolder.SubFolders.Add(map);
        if (Request["description"] != null)
        {
            folder.Item["Description"] = Request["description"];
            folder.Item.Update();
        }
        Response.Write("map " + web.Url + "/" + folder.Url + " ListId=" + list.ID + " ItemId=" + folder.Item.ID + " UniqueId=" + folder.Item.UniqueId + "\n");
    }
}
</script>
