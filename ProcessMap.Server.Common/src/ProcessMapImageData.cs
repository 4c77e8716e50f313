using System;

namespace ProcessMap.Server.Common
{
    /// <summary>
    /// Adds the page markup and its last change time to the image. LastModified defaults to
    /// DateTime.MinValue until set.
    /// </summary>
    public class ProcessMapImageData : ImageData 
    {

        /// <summary>
        /// HTML source code.
        /// </summary>
        public string Html
        {
            get;
            set;
        }

        /// <summary>
        /// Last Modified date.
        /// </summary>
        public DateTime LastModified
        {
            get;
            set;
        }
    
 
    }
}
