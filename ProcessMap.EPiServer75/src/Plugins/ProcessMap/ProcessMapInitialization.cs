namespace ProcessMap.EPiServer75.Plugins.ProcessMap
{
    using System.Web;

    using global::ProcessMap.EPiServer75.Core;

    /// <summary>
    /// Starts the plug-in before the first request of the site is handled, so that the pages, the handlers and
    /// the scheduled jobs find <c>DataService.Instance</c> and the paths set (see <see cref="DataServiceFactory.Start"/>).
    /// </summary>
    public class ProcessMapInitialization : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) => DataServiceFactory.Start();
        }

        public void Dispose()
        { }
    }
}
