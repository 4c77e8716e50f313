// Stand-in for SharePoint: the base pages of the "_layouts" application pages, as plain ASP.NET pages that know the
// request's site and web. The stand-in has no users, so no page is refused.
namespace Microsoft.SharePoint.WebControls
{
    using System.Web.UI;

    public class UnsecuredLayoutsPageBase : Page
    {
        public SPWeb Web
        {
            get { return SPContext.Current.Web; }
        }

        public new SPSite Site
        {
            get { return SPContext.Current.Site; }
        }

        protected virtual bool RequireSiteAdministrator
        {
            get { return false; }
        }
    }

    public class LayoutsPageBase : UnsecuredLayoutsPageBase
    {
    }
}
