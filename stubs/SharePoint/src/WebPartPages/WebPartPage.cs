// Stand-in for SharePoint: the web part page namespace. The plug-in's web parts derive from ASP.NET's own WebPart,
// so this namespace holds only the page type.
namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPartPage : System.Web.UI.Page
    {
    }
}
