/*
 * Stores settings for an HTML map: three link-opening names with fixed defaults, a map name and a
 * unique layer id. Each property only reads and writes its backing field, without validation, so
 * callers can override any default.
 */
namespace ProcessMap.Server.Common
{
    public class HtmlMapHelper
    {

        public string OpenLinkName
        {
            get
            {
                return _openLinkName;
            }
            set
            {
                _openLinkName = value;
            }
        }

        public string OpenLayerByIdName
        {
            get
            {
                return _openLayerByIdName;
            }
            set
            {
                _openLayerByIdName = value;
            }
        }

        public string OpenProcessMapName
        {
            get
            {
                return _openProcessMapName;
            }
            set
            {
                _openProcessMapName = value;
            }
        }

        /// <summary>
        /// This public field has no initializer, so it stays null until a caller assigns it.
        /// </summary>
        public string MapName;

        private string _openLinkName = "OpenSingleLink";
        private string _openLayerByIdName = "OpenLayerById";
        private string _openProcessMapName = "OpenProcessMap";
        /// <summary>
        /// Starts as an empty string rather than null, so UniqueLayerId is non-null until a caller
        /// sets it otherwise.
        /// </summary>
        private string _uniqueLayerId = "";

        public string UniqueLayerId
        {
            get
            {
                return _uniqueLayerId;
            }
            set
            {
                _uniqueLayerId = value;
            }
        }
        
    }

}
