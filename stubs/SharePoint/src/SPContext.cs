// Stand-in for SharePoint: the request context. Inside an HTTP request (or a WCF call, which the host runs with ASP.NET
// compatibility) it is the site collection and web that the request URL falls in; outside a request (or outside every
// site) it is null.
namespace Microsoft.SharePoint
{
    using System.IO;
    using System.ServiceModel;
    using System.Web;

    public sealed class SPContext
    {
        private const string ItemKey = "Microsoft.SharePoint.SPContext";
        private readonly SPSite site;
        private readonly SPWeb web;

        private SPContext(SPSite site)
        {
            this.site = site;
            this.web = site.OpenWeb();
        }

        public static SPContext Current
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    return GetContext(HttpContext.Current);
                }
                // Mono runs a WCF operation without the HttpContext of its request: its URL is taken from the call.
                OperationContext operation = OperationContext.Current;
                if (operation == null || operation.IncomingMessageProperties.Via == null)
                {
                    return null;
                }
                try
                {
                    return new SPContext(new SPSite(operation.IncomingMessageProperties.Via.ToString()));
                }
                catch (FileNotFoundException)
                {
                    return null;
                }
            }
        }

        public SPSite Site
        {
            get { return this.site; }
        }

        public SPWeb Web
        {
            get { return this.web; }
        }

        /// <summary>The context of the request, made once per request; null when the URL lies in no site collection.</summary>
        internal static SPContext GetContext(HttpContext context)
        {
            SPContext current = context.Items[ItemKey] as SPContext;
            if (current == null)
            {
                try
                {
                    current = new SPContext(new SPSite(context.Request.Url.ToString()));
                }
                catch (FileNotFoundException)
                {
                    return null;
                }
                context.Items[ItemKey] = current;
            }
            return current;
        }
    }
}
