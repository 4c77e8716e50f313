namespace ProcessMap.EPiServer75.Plugins.ProcessMap
{
    using System;
    using System.Web;

    /// <summary>
    /// An obsolete HTTP module that does nothing.
    /// </summary>
    [Obsolete("This handler is not used anymore. Configuration can be safely removed from web.config")]
    public class PluginStartup : IHttpModule
    {
        public void Init(HttpApplication objApp)
        { }

        public void Dispose()
        { }
    }
}
