using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;
using Beldavia.License;

namespace ProcessMap.Server.Services
{
    /// <summary>
    /// Contract defining the exposed endpoints of the ProcessMap service.
    /// </summary>
    [ServiceContract]
    interface IProcessMapService
    {
        #region NEW ISERVERDATASERVICE FOR PROCESSMAP

        /// <summary>
        /// Gets an icon by its key
        /// </summary>
        /// <param name="iconKey">The key of the icon to retreive.</param>
        /// <returns>The bytes of the image file</returns>
        [OperationContract]
        [WebGet(UriTemplate = "icons/{iconKey}")]
        Stream GetIcon(String iconKey);
        
        #endregion

    }
}
