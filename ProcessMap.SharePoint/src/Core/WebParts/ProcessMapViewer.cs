using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using log4net;
using ProcessMap.SharePoint.Core.Attributes;
using ProcessMap.SharePoint.Core.WebServices;

namespace ProcessMap.SharePoint.Core.WebParts
{
    /// <summary>
    /// Web part that shows a process map: its title, its image and the image map with the links of
    /// its symbols. Connected web parts register client function names; the client script
    /// (/_layouts/ProcessMap/ProcessMapViewer.js) calls them when a map loads (also on drill-down
    /// through {ClientID}_LoadProcessMap) and when a symbol is clicked or loses focus.
    /// </summary>
    public class ProcessMapViewer : WebPart, IProcessMapViewer
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(ProcessMapViewer));

        private readonly List<string> onMapLoad = new List<string>();
        private readonly List<string> onSymbolClick = new List<string>();
        private readonly List<string> onSymbolLostFocus = new List<string>();

        public IList<string> OnMapLoad
        {
            get { return onMapLoad; }
        }

        public IList<string> OnSymbolClick
        {
            get { return onSymbolClick; }
        }

        public IList<string> OnSymbolLostFocus
        {
            get { return onSymbolLostFocus; }
        }

        /// <summary>
        /// The map shown: an absolute map URL or a short map link. Edited through ProcessMapViewerEditorPart.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared), WebBrowsable(false)]
        [ProcessMapWebDisplayName("ProcessMapViewerUrl"), ProcessMapWebDescription("ProcessMapViewerUrlDescription")]
        public string MapUrl { get; set; }

        /// <summary>
        /// The client id of the viewer; client script reaches the viewer through it.
        /// </summary>
        public string JavascriptReferenceID
        {
            get { return ClientID; }
        }

        /// <summary>
        /// Title, image URL, image map HTML and URL of the map shown, as GetProcessMap of the
        /// viewer service answers; kept between postbacks.
        /// </summary>
        private string[] CurrentMap
        {
            get { return (string[])ViewState["CurrentMap"]; }
            set { ViewState["CurrentMap"] = value; }
        }

        [ConnectionProvider("Event Provider")]
        public IProcessMapViewer GetConnectionInterface()
        {
            return this;
        }

        /// <summary>
        /// Forgets the map shown, so it is read again (e.g. after MapUrl changed).
        /// </summary>
        public void ClearCurrentMap()
        {
            CurrentMap = null;
        }

        public override EditorPartCollection CreateEditorParts()
        {
            var editors = new ArrayList();
            editors.Add(new ProcessMapViewerEditorPart { ID = ClientID + "_editorPart" });
            return new EditorPartCollection(editors);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptInclude(typeof(ProcessMapViewer), "ProcessMapViewer", "/_layouts/ProcessMap/ProcessMapViewer.js");
            if (CurrentMap == null && !string.IsNullOrEmpty(MapUrl))
            {
                try
                {
                    CurrentMap = new ProcessMapViewerService().GetProcessMap(MapUrl, ClientID, ClientID + "_ImageMap");
                }
                catch (Exception ex)
                {
                    Log.Error("The map " + MapUrl + " could not be shown", ex);
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string[] map = CurrentMap;
            writer.Write("<div id=\"{0}_Title\" class=\"pmViewerTitle\">{1}</div>", ClientID, map == null ? "" : HttpUtility.HtmlEncode(map[0]));
            writer.Write("<div id=\"{0}_Map\" class=\"pmViewerMap\">", ClientID);
            if (map != null)
            {
                writer.Write("<img id=\"{0}_Image\" src=\"{1}\" usemap=\"#{0}_ImageMap\" alt=\"{2}\" border=\"0\" />{3}",
                    ClientID, HttpUtility.HtmlAttributeEncode(map[1]), HttpUtility.HtmlAttributeEncode(map[0]), map[2]);
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(string.IsNullOrEmpty(MapUrl) ? Properties.ProcessMap.ProcessMapViewerNoMapText : Properties.ProcessMap.ProcessMapViewerNoValidUrlText));
            }
            writer.Write("</div>");

            var settings = new Dictionary<string, object>
            {
                {"mapUrl", map == null ? null : map[3]},
                {"title", map == null ? null : map[0]},
                {"editorPartID", ClientID + "_editorPart"},
                {"onMapLoad", onMapLoad},
                {"onSymbolClick", onSymbolClick},
                {"onSymbolLostFocus", onSymbolLostFocus}
            };
            writer.Write("<script type=\"text/javascript\">ProcessMapViewer_Init('{0}', {1});</script>", ClientID, new JavaScriptSerializer().Serialize(settings));
        }
    }
}
