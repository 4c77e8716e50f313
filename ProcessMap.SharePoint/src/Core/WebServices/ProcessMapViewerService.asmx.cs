using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using log4net;
using Microsoft.SharePoint;
using Beldavia.SharePoint;
using ProcessMap.Server;
using ProcessMap.SharePoint.Core.Data;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.SharePoint.Core.WebServices
{
    [WebService(Namespace = "http://beldavia.se/ProcessMap/v3/ProcessMapViewerService")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    public class ProcessMapViewerService : WebService
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(ProcessMapViewerService));

        [WebMethod]
        public string[] GetProcessMap(string mapUrl, string clientID, string imageMapID)
        {
            try
            {
                Log.InfoFormat("GetProcessMap(\"{0}\",\"{1}\",\"{2}\")", mapUrl, clientID, imageMapID);
                using (var map = new SPProcessMap(mapUrl))
                {
                    Log.Debug("Map retrieved");
                    // The client-side names are built from clientID. For example, "wp1" gives
                    // OpenProcessMapName "wp1_LoadProcessMap" and UniqueLayerId "wp1".
                    var helper = new Server.Common.HtmlMapHelper
                    {
                        MapName = imageMapID,
                        OpenProcessMapName = clientID + "_LoadProcessMap",
                        UniqueLayerId = clientID
                    };

                    Log.Debug("Helper retrieved");

                    // The result has a fixed layout: [0] title, [1] image URL, [2] HTML fixed up
                    // with the helper, [3] the requested mapUrl echoed back.
                    var result = new string[4];
                    result[0] = map.Title;
                    Log.Debug("Title set");
                    Log.Debug("Title: " + map.Title);
                    result[1] = map.ImageUrl.ToString();
                    Log.Debug("ImageUrl set");
                    Log.Debug("ImageUrl: " + map.ImageUrl);
                    result[2] = Drawer.FixHtml(map.HtmlDefinition, helper);
                    Log.Debug("Html set");
                    Log.Debug("HtmlDefinition: " + map.HtmlDefinition);
                    result[3] = mapUrl;
                    Log.Debug("MapUrl set");
                    Log.Debug("MapUrl: " + mapUrl);
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Every method logs and then rethrows with a bare throw, so the stack trace is
                // kept and the fault still reaches the caller.
                Log.Error(ex);
                throw;
            }
        }

        [WebMethod]
        public string GetProcessMapOverviewDescription(string mapUrl)
        {
            try
            {
                Log.InfoFormat("GetProcessMapOverviewDescription(\"{0}\")", mapUrl);
                using (var map = new SPProcessMap(mapUrl))
                {
                    return map.Description;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }

        [WebMethod]
        public string GetProcessMapColumnValue(string mapUrl, string columnName)
        {
            try
            {
                Log.InfoFormat("GetProcessMapColumnValue(\"{0}\",\"{1}\")", mapUrl, columnName);
                using (var map = new SPProcessMap(mapUrl))
                {
                    // Convert.ToString turns a null column value into an empty string.
                    return Convert.ToString(map.Item[columnName]);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }

        [WebMethod]
        public string[] GetProcessMapLinkDescription(string mapUrl, int symbolIndex)
        {
            try
            {
                Log.InfoFormat("GetProcessMapLinkDescription(\"{0}\",{1})", mapUrl, symbolIndex);

                using (var map = new SPProcessMap(mapUrl))
                {
                    var symbolProperties = map.ProcessMapProperties[symbolIndex];
                    // [0] is the link text and [1] is the overview description, both taken from
                    // the first ProcessMap-typed link. Both stay null when the symbol has no such
                    // link.
                    var result = new string[2];

                    foreach (var link in symbolProperties.Links)
                    {
                        if (link.Type == DocumentTypes.ProcessMap)
                        {
                            result[0] = link.Text;
                            // This calls the web method directly, which opens a second
                            // SPProcessMap for the linked map. An error there is logged once
                            // inside that call and again here.
                            result[1] = GetProcessMapOverviewDescription(link.Url);
                            return result;
                        }
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Find the matching links in a given symbol
        ///     if the list(ProperyList) is null or 0 then all links will be returned in the same way as the GetProcessMapLinksForMap
        /// </summary>
        /// <param name="mapUrl">
        /// The map Url.
        /// </param>
        /// <param name="symbolIndex">
        /// The symbol Index.
        /// </param>
        /// <param name="propertyList">
        /// The property List.
        /// </param>
        /// <returns>
        /// The list with found properties
        /// </returns>
        [WebMethod]
        public List<string[]> GetProcessMapLinksForSymbol(string mapUrl, int symbolIndex, string[] propertyList)
        {
            try
            {
                // A null propertyList is logged as an empty list.
                Log.InfoFormat("GetProcessMapLinksForSymbol(\"{0}\",{1},\"{2}\")", mapUrl, symbolIndex, string.Join("\",\"", propertyList ?? new string[0]));

                // If propertyList is null or empty, ParseProperties returns null. If it holds only
                // empty strings, such as ["", ""], it returns an empty list. Either way every link
                // passes.
                var properties = ParseProperties(propertyList);
                var links = new List<string[]>();

                using (var map = new SPProcessMap(mapUrl))
                {
                    var symbolProperties = map.ProcessMapProperties[symbolIndex];
                    AddMatchingLinks(links, symbolProperties.Links, properties);
                }

                return links;
            }
            catch(Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Find the matching links in a given process map
        ///     if the list(ProperyList) is null or 0 then all links will be returned in the same way as the GetProcessMapLinksForMap
        /// </summary>
        /// <param name="mapUrl">
        /// The map Url.
        /// </param>
        /// <param name="propertyList">
        /// The property List.
        /// </param>
        /// <returns>
        /// The list with found properties
        /// </returns>
        [WebMethod]
        public List<string[]> GetProcessMapLinksForMap(string mapUrl, string[] propertyList)
        {
            try
            {
                Log.InfoFormat("GetProcessMapLinksForMap(\"{0}\",\"{1}\")", mapUrl, string.Join("\",\"", propertyList ?? new string[0]));

                var result = new List<string[]>();

                var properties = ParseProperties(propertyList);

                using (var map = new SPProcessMap(mapUrl))
                {
                    // Links are appended in symbol order. A link that appears under several
                    // symbols is added once per symbol.
                    foreach (var symbol in map.ProcessMapProperties.Items)
                    {
                        AddMatchingLinks(result, symbol.Links, properties);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Cleans the properties from empty strings.
        /// (A regular list can be null or 0 - this can't avoid it)
        /// </summary>
        /// <param name="strings">
        /// The strings.
        /// </param>
        /// <returns>
        /// The cleaned list
        /// </returns>
        private static List<string> ParseProperties(ICollection<string> strings)
        {
            // Returning null here and returning an empty list below are treated the same by
            // AddMatchingLinks: no filtering.
            if (strings == null || strings.Count == 0)
            {
                return null;
            }

            var result = new List<string>();

            foreach (var prop in strings)
            {
                if (!string.IsNullOrEmpty(prop))
                {
                    result.Add(prop);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the matching links to the list
        /// </summary>
        /// <param name="linkList">
        /// The link list.
        /// </param>
        /// <param name="links">
        /// The links.
        /// </param>
        /// <param name="propertyList">
        /// The property list.
        /// </param>
        private static void AddMatchingLinks(ICollection<string[]> linkList, ICollection<ProcessItemLink> links, ICollection<string> propertyList)
        {
            // A symbol with null or no links adds nothing.
            if (links == null || links.Count == 0)
            {
                return;
            }

            foreach (var link in links)
            {
                var pass = propertyList == null || propertyList.Count == 0;

                // if a configured list is defined then only add the links to the list which is in it and thus pass
                if (!pass)
                {
                    // The filter is an OR. One set property out of the list is enough to include
                    // the link.
                    foreach (var prop in propertyList)
                    {
                        if (link.PropertySet[prop])
                        {
                            pass = true;
                            break;
                        }
                    }
                }

                if (pass)
                {
                    // Each row has seven entries in a fixed order: URL, text, target, type marker,
                    // type image URL, alt text, attributes.
                    var ln = new string[7];
                    ln[0] = link.Url;
                    ln[1] = link.Text;
                    ln[2] = link.Target;
                    // Do not use the link.Type.Tostring() because it will return the dunderscore and it isnt 
                    // used today
                    ln[3] = link.Type == DocumentTypes.ProcessMap ? "ProcessMap" : "";
                    ln[4] = ServerDataFactory.Instance.GetImageUrl(link.Type);
                    ln[5] = link.AltText;
                    ln[6] = link.Attributes.ToString();
                    linkList.Add(ln);
                }            
            }
        }
    }
}
