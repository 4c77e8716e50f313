using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using ProcessMap.Server;

namespace ProcessMap.SharePoint.Core.WebPages
{
    /// <summary>
    /// Page that launches the client application used for ProcessMap administration.
    /// </summary>
    public class ProcessMapAdminClient : ApplicationLauncherBasePage
    {
        /// <summary>
        /// Fixes the base page to start the Admin client application.
        /// </summary>
        protected ProcessMapAdminClient()
            : base(ClientApplication.Admin)
        {
        }

    }
}
