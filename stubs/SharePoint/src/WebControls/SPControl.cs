// Stand-in for SharePoint: the base control and the context web/site of a request.
namespace Microsoft.SharePoint.WebControls
{
    using System.Web;
    using System.Web.UI;

    public class SPControl : Control
    {
        /// <summary>The web the request falls in; null outside every site collection.</summary>
        public static SPWeb GetContextWeb(HttpContext context)
        {
            SPContext spContext = SPContext.GetContext(context);
            return spContext == null ? null : spContext.Web;
        }

        public static SPSite GetContextSite(HttpContext context)
        {
            SPContext spContext = SPContext.GetContext(context);
            return spContext == null ? null : spContext.Site;
        }
    }
}
