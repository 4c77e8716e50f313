/*
 * Rewrites link URLs in every map of the current site collection. In each map's XML, a
 * ProcessItemLink Url that points at an item in a process map list is replaced by that item's
 * short URL, and changed maps are saved through the data service. Any exception ends the whole run
 * and is logged; maps saved earlier keep their changes. Every map is disposed in finally.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using log4net;
using Microsoft.SharePoint;
using ProcessMap.Server;
using ProcessMap.SharePoint.Core;
using ProcessMap.SharePoint.Core.Data;
using ProcessMapEditor.Data;

namespace ProcessMap.SharePoint
{
    internal class LinkRewriteUtil
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (LinkRewriteUtil));

        /// <summary>
        /// Requires SPContext.Current, so it only works inside a SharePoint request.
        /// </summary>
        internal static void RewriteUrls()
        {
            List<SPProcessMap> spprocessMaps = null;
            try
            {
                Guid siteID = SPContext.Current.Site.ID;
                Log.Debug("SPContext.Current.Site.ID = " + siteID);
                spprocessMaps = SharePointUtil.GetAllProcessMaps(siteID);

                foreach (SPProcessMap map in spprocessMaps)
                {
                    bool doUpdate = false;
                    // A null entry throws, which skips all remaining maps.
                    if (map == null)
                    {
                        Log.Error("SPProcessMap is null");
                        throw new Exception("SPProcessMap is null");
                    }

                    if (string.IsNullOrEmpty(map.XmlDefinition))
                    {
                        Log.Info("XmlDefinition is null or empty");
                        continue;
                    }

                    XmlDocument xmlDocument = GetProcessMapXml(map);
                    // Only Url elements on this exact path from the Diagram root are considered.
                    XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/Diagram/Nodes/Node/Tag/ProcessItem/Links/ProcessItemLink/Url");

                    if (xmlNodeList != null)
                    {
                        foreach (XmlNode node in xmlNodeList)
                        {
                            // Every node is visited, so all links are rewritten. One change is
                            // enough to save the map.
                            if (UpdateLink(node))
                            {
                                doUpdate = true;
                            }
                        }

                        if (doUpdate)
                        {
                            SaveProcessMapXml(xmlDocument, map);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error while converting" + ex);
            }
            finally
            {
                if (spprocessMaps != null)
                {
                    foreach (SPProcessMap disposableMap in spprocessMaps)
                    {
                        if (disposableMap != null)
                        {
                            disposableMap.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the node was rewritten. Short URLs are left alone, so a second
        /// run changes nothing more. Parse or lookup failures are logged at debug level and count
        /// as unchanged.
        /// </summary>
        private static bool UpdateLink(XmlNode node)
        {
            Log.Debug("node.InnerText = " + node.InnerText);
            if (string.IsNullOrEmpty(node.InnerText))
            {
                return false;
            }

            if (SPUrl.IsShortUrl(node.InnerText))
            {
                return false;
            }

            try
            {
                using (var url = new SPUrl(node.InnerText))
                {
                    if (url == null)
                    {
                        return false;
                    }

                    using (var web = url.Web)
                    {
                        if (web == null)
                        {
                            return false;
                        }

                        // The item is looked up by the full URL text of the link.
                        SPListItem originalitem = web.GetListItem(node.InnerText);
                        if (originalitem == null)
                        {
                            return false;
                        }

                        // Only links to items in a process map list are rewritten; links to other
                        // content stay as they are.
                        if (SharePointUtil.IsProcessMapList(originalitem.ParentList))
                        {
                            Log.Info("Link URL: " + node.InnerText + ", is replaced with link URL: " + SPUrl.CreateShortUrl(originalitem));
                            node.InnerText = SPUrl.CreateShortUrl(originalitem);
                            return true;
                        }
                    }
                }
            }
            catch(Exception)
            {
                Log.Debug("Unable to parse url or find item for URL: " + node.InnerText);
            }
            return false;
        }

        private static XmlDocument GetProcessMapXml(SPProcessMap map)
        {
            // With XmlResolver null, external resources named in the map XML are not fetched.
            var doc = new XmlDocument { XmlResolver = null };

            doc.LoadXml(map.XmlDefinition);

            return doc;
        }

        private static void SaveProcessMapXml(XmlDocument doc, SPProcessMap map)
        {
            // The map is identified by its short URL, and SaveProcessMap URL-decodes it before
            // opening.
            string identifier = SPUrl.CreateShortUrl(map.Item);
            Log.Debug("Updateing: identifier=" + identifier + ", xml=" + doc.OuterXml);
            ServerDataFactory.Instance.DataService.SaveProcessMap(identifier, doc.OuterXml);
        }
    }
}
