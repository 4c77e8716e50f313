/*
 * Scans process-map diagrams linked from CMS pages, checks every link in them, and reports the
 * broken ones as an HTML file and by mail. Execute finds pages of the configured page types below
 * the site start page and passes each process-map property value to ParseXml. ParseXml picks a
 * JSON-style or a pipe-separated reader, and that reader loads the diagram XML from the data
 * directory and builds Link objects. ParseLinks then sets StatusCode and StatusMessage on each
 * link in place; BrokenLinks keeps the failures, which are written to a file and handed to Send.
 * Settings come lazily from web.config and are cached in static fields for the life of the app
 * domain.
 */
using EPiServer;
using EPiServer.Configuration;
using EPiServer.Core;
using EPiServer.Framework;
using EPiServer.Personalization;
using EPiServer.PlugIn;
using EPiServer.Security;
using EPiServer.Web;
using ProcessMap.EPiServer7.Common.Core;
using ProcessMap.Server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using EPiServer.Filters;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace ProcessMap.EPiServer7.Common.Jobs
{

    [ScheduledPlugIn(DisplayName = "ProcessMapBrokenLinkReporter", Description = "Reports broken links in ProcessMap", LanguagePath = "/ProcessMap/Scheduler/ProcessMapBrokenLinkReporter")]
    public class BrokenLinkReporterJob
    {
        #region Config properties
        /// <summary>
        /// Parsed once per app domain and then reused, so changes to web.config reach this job only
        /// after the application restarts. The file is loaded directly so the custom se.beldavia
        /// section can be read with XPath.
        /// </summary>
        private static XmlDocument _config = null;
        /// <summary>
        /// Loaded on first access; XmlDocument.Load throws if web.config is missing or malformed,
        /// so every settings property below that reads Config throws as well.
        /// </summary>
        private static XmlDocument Config
        {
            get
            {
                if (_config == null)
                {
                    _config = new XmlDocument();
                    DirectoryInfo baseDir = new DirectoryInfo(Global.BaseDirectory);
                    _config.Load(baseDir.FullName + "\\web.config");
                }
                return _config;
            }
        }

        private static DirectoryInfo _xmlDirectory = null;
        /// <summary>
        /// The path comes from the data service rather than from web.config; touching Config here
        /// only forces the file to load. The directory is cached only once a non-empty path is
        /// returned, so an empty path is asked for again on the next access.
        /// </summary>
        private static DirectoryInfo XmlDirectory
        {
            get
            {
                if (_xmlDirectory == null && Config != null)
                {
                    string path = ((ServerDataServiceBase)DataService.Instance).ProcessMapXmlDataPath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        _xmlDirectory = new DirectoryInfo(path);
                    }
                }

                return _xmlDirectory;
            }
        }

        private static string[] _pageTypeIDs = null;
        /// <summary>
        /// Parses a comma-separated list and trims each entry, so " 12, 34 ,56" becomes
        /// {"12","34","56"}. string.Split always returns at least one element, so an empty value
        /// yields a single empty ID. When the key is absent the field stays null and the lookup
        /// repeats on each access.
        /// </summary>
        private static string[] PageTypeIDs
        {
            get
            {
                if (_pageTypeIDs == null)
                {
                    XmlNode pageTypesNode = Config.SelectSingleNode("/configuration/se.beldavia/ProcessMap/appSettings/add["
                        + "@key=\"ProcessMapPageTypeIDs\"]");

                    if (pageTypesNode != null && pageTypesNode.Attributes != null && pageTypesNode.Attributes["value"] != null && pageTypesNode.Attributes["value"].Value != null)
                    {
                        string pageTypes = pageTypesNode.Attributes["value"].Value;
                        if (pageTypes != null)
                        {
                            string[] pageTypeArr = pageTypes.Split(',');
                            if (pageTypeArr != null && pageTypeArr.Length > 0)
                            {
                                _pageTypeIDs = new string[pageTypeArr.Length];
                                for (int i = 0; i < pageTypeArr.Length; i++)
                                {
                                    _pageTypeIDs[i] = pageTypeArr[i].Trim();
                                }
                            }
                        }
                    }
                }

                return _pageTypeIDs;
            }

        }

        private static bool sendBrokenLinkReportsToEditorChecked = false;
        private static bool _sendBrokenLinkReportsToEditor = false;
        /// <summary>
        /// The separate checked flag is needed because false is both the default and a valid
        /// result; without it a missing key would be looked up again on every access. The value is
        /// trimmed and lower-cased before comparing, so " True " gives true while "yes" or "1"
        /// gives false.
        /// </summary>
        private static bool SendBrokenLinkReportsToEditor
        {
            get
            {
                if (!sendBrokenLinkReportsToEditorChecked)
                {
                    sendBrokenLinkReportsToEditorChecked = true;

                    XmlNode sendBrokenLinkReportsToEditorNode = Config.SelectSingleNode("/configuration/se.beldavia/ProcessMap/appSettings/add["
                        + "@key=\"SendBrokenLinkReportsToEditor\"]");

                    if (sendBrokenLinkReportsToEditorNode != null && sendBrokenLinkReportsToEditorNode.Attributes != null && sendBrokenLinkReportsToEditorNode.Attributes["value"] != null && sendBrokenLinkReportsToEditorNode.Attributes["value"].Value != null)
                    {
                        string sendBrokenLinkReportsToEditor = sendBrokenLinkReportsToEditorNode.Attributes["value"].Value;
                        _sendBrokenLinkReportsToEditor = sendBrokenLinkReportsToEditor != null && sendBrokenLinkReportsToEditor.Trim().ToLower().Equals("true");
                    }
                }

                return _sendBrokenLinkReportsToEditor;
            }

        }

        private static string _brokenLinksResponsibleMailAddress = null;
        /// <summary>
        /// Cached only when the key is found; an absent key returns null, and the three-argument
        /// Send then returns without mailing the summary.
        /// </summary>
        private static string BrokenLinksResponsibleMailAddress
        {
            get
            {
                if (_brokenLinksResponsibleMailAddress == null)
                {
                    XmlNode brokenLinksResponsibleMailAddressNode = Config.SelectSingleNode("/configuration/se.beldavia/ProcessMap/appSettings/add["
                        + "@key=\"BrokenLinksResponsibleMailAddress\"]");

                    if (brokenLinksResponsibleMailAddressNode != null && brokenLinksResponsibleMailAddressNode.Attributes != null && brokenLinksResponsibleMailAddressNode.Attributes["value"] != null && brokenLinksResponsibleMailAddressNode.Attributes["value"].Value != null)
                    {
                        _brokenLinksResponsibleMailAddress = brokenLinksResponsibleMailAddressNode.Attributes["value"].Value;
                    }
                }

                return _brokenLinksResponsibleMailAddress;
            }

        }

        private static string _brokenLinksFromMailAddress = null;
        /// <summary>
        /// Used as the sender of every report mail; cached only when the key is present, otherwise
        /// null on each access.
        /// </summary>
        private static string BrokenLinksFromMailAddress
        {
            get
            {
                if (_brokenLinksFromMailAddress == null)
                {
                    XmlNode brokenLinksFromMailAddressNode = Config.SelectSingleNode("/configuration/se.beldavia/ProcessMap/appSettings/add["
                        + "@key=\"BrokenLinksFromMailAddress\"]");

                    if (brokenLinksFromMailAddressNode != null && brokenLinksFromMailAddressNode.Attributes != null && brokenLinksFromMailAddressNode.Attributes["value"] != null && brokenLinksFromMailAddressNode.Attributes["value"].Value != null)
                    {
                        _brokenLinksFromMailAddress = brokenLinksFromMailAddressNode.Attributes["value"].Value;
                    }
                }

                return _brokenLinksFromMailAddress;
            }

        }

        private static DirectoryInfo _brokenLinksOutputDirectory = null;
        /// <summary>
        /// Besides reading the path, the getter creates the directory on first access if it does
        /// not exist. Null when the key is absent.
        /// </summary>
        private static DirectoryInfo BrokenLinksOutputDirectory
        {
            get
            {
                if (_brokenLinksOutputDirectory == null)
                {
                    XmlNode brokenLinksOutputDirectoryNode = Config.SelectSingleNode("/configuration/se.beldavia/ProcessMap/appSettings/add["
                        + "@key=\"BrokenLinksOutputDirectory\"]");

                    if (brokenLinksOutputDirectoryNode != null && brokenLinksOutputDirectoryNode.Attributes != null && brokenLinksOutputDirectoryNode.Attributes["value"] != null && brokenLinksOutputDirectoryNode.Attributes["value"].Value != null)
                    {
                        _brokenLinksOutputDirectory = new DirectoryInfo(brokenLinksOutputDirectoryNode.Attributes["value"].Value);
                    }

                    if (_brokenLinksOutputDirectory != null && !_brokenLinksOutputDirectory.Exists)
                    {
                        _brokenLinksOutputDirectory.Create();
                    }
                }

                return _brokenLinksOutputDirectory;
            }
        }
        #endregion

        /// <summary>
        /// Runs the whole job and returns the status text shown by the scheduler. Order matters:
        /// links are collected, then checked by ParseLinks, then filtered, written to disk and
        /// finally mailed.
        /// </summary>
        public static string Execute()
        {
            LinkList links = new LinkList();

            int pageCount = 0;
            // Without a data directory or any page type IDs nothing is scanned and the method
            // falls through to "No broken links found".
            if (XmlDirectory != null && PageTypeIDs != null && PageTypeIDs.Length > 0)
            {
                foreach (string pageTypeID in PageTypeIDs)
                {
                    PropertyCriteriaCollection criterias = new PropertyCriteriaCollection();

                    // One criterion per page type, matching pages whose PageTypeID equals the
                    // configured value.
                    PropertyCriteria criteria = new PropertyCriteria { Condition = CompareCondition.Equal, Type = PropertyDataType.PageType, Value = pageTypeID, Name = "PageTypeID", Required = true };
                    criterias.Add(criteria);

                    // The search is rooted at the site start page, so only pages below it are
                    // found. A page type listed twice in the config is searched, and its pages
                    // counted, twice.
                    PageDataCollection pages = DataFactory.Instance.FindPagesWithCriteria(new PageReference(Settings.Instance.PageStartId), criterias);
                    if (pages != null && pages.Count > 0)
                    {
                        // Counts every matched page, including pages that carry no process-map
                        // property.
                        pageCount += pages.Count;
                        foreach (PageData page in pages)
                        {
                            if (page != null)
                            {
                                // Only properties deriving from PropertyProcessMapBase are read;
                                // their string form is the value ParseXml expects.
                                List<PropertyData> properties = page.Property.Where(prop => (prop as PropertyProcessMapBase) != null).ToList();
                                if (properties.Any())
                                {
                                    foreach (PropertyData prop in properties)
                                    {
                                        if (prop.Value != null)
                                        {
                                            LinkList parsedLinks = ParseXml(prop.Value.ToString(), page);
                                            links.Add(parsedLinks);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (links.Count > 0)
            {
                // ParseLinks sets results on the same Link objects; BrokenLinks then keeps each
                // link whose StatusCode is not 200. That includes links that were never given a
                // code, such as unsupported schemes or failed page lookups, whose code stays 0.
                ParseLinks(links);
                links = links.BrokenLinks;

                if (links.Count <= 0)
                {
                    return "No broken links found";
                }

                DateTime now = DateTime.Now;
                // Colons are replaced because Windows file names cannot contain them, so 10:05:30
                // becomes 10-05-30. Two runs within the same second write the same file name, and
                // the second overwrites the first since append is false.
                string nowStr = now.ToString("yyyy-MM-dd HH:mm:ss");
                FileInfo reportFile = new FileInfo(BrokenLinksOutputDirectory.FullName + "\\" + nowStr.Replace(":", "-") + ".html");

                // The file gets its own html/head/body opening here, so GenerateMailBody is called
                // without the header; the closing tags come from GenerateMailBody.
                StreamWriter writer = new StreamWriter(reportFile.FullName, false, Encoding.UTF8);
                writer.WriteLine("<html>\r\n\t<head>\r\n\t\t<title>Broken links " + nowStr + "</title>\r\n\t</head>\r\n\t<body>\r\n");

                writer.WriteLine(GenerateMailBody(links, false, false));

                writer.Flush();
                writer.Close();

                // Mailing happens after the file is written, so a failure while writing stops the
                // job before any mail is sent.
                Send(links);

                // links.Pages counts distinct originating pages among the broken links only.
                return pageCount + " pages was checked. Found " + links.Count + " broken links found in " + links.Pages.Count + " pages";
            }

            return "No broken links found";
        }

        /// <summary>
        /// Chooses a reader by the shape of the stored value. A value starting with "{" and holding
        /// a "Filename" key is read as the newer JSON form; any other value containing "|" is the
        /// legacy form, as in "map1.xml|...". Anything else yields an empty list.
        /// </summary>
        private static LinkList ParseXml(string propertyData, PageData page)
        {
            LinkList links = new LinkList();

            // The JSON test comes first because a JSON value may itself contain "|" and would
            // otherwise be routed to the legacy reader.
            if (propertyData.StartsWith("{") && propertyData.Contains("\"Filename\":"))
            {
                return ParseEPi7XmlFile(propertyData, page);
            }
            else if (propertyData.Contains("|"))
            {
                return ParseLegacyXmlFile(propertyData, page);
            }

            return links;
        }

        private static LinkList ParseEPi7XmlFile(string propertyData, PageData page)
        {
            var links = new LinkList();

            // Parse returning null, or a file name that does not exist in the data directory, both
            // give an empty list rather than an error.
            var pmData = ProcessMapDataType.Parse(propertyData);
            if (pmData == null)
                return links;

            var xmlFile = new FileInfo(XmlDirectory.FullName + "\\" + pmData.Filename);
            if (!xmlFile.Exists)
                return links;

            var doc = new XmlDocument();
            doc.Load(xmlFile.FullName);

            // The XPath is relative to the document node, so it only matches when the root element
            // is Diagram; any other root gives no links.
            XmlNode boxesNode = doc.SelectSingleNode("Diagram/Nodes");
            if (boxesNode == null)
                return links;

            foreach (XmlNode boxNode in boxesNode.ChildNodes)
            {
                // Boxes with no links are skipped before their Id is read. For the rest, int.Parse
                // throws on a missing or non-numeric Id, and nothing here catches it, so the
                // exception leaves Execute.
                XmlNode linksNode = boxNode.SelectSingleNode("Tag/ProcessItem/Links");
                if (linksNode == null || linksNode.ChildNodes.Count <= 0)
                    continue;

                int boxID = int.Parse(boxNode.Attributes["Id"].Value);

                // The box text is HTML-encoded here because GenerateMailBody appends BoxText into
                // the report without encoding it. The italic placeholder is deliberately left as
                // markup.
                string boxText = "<i>no text found</i>";
                XmlNode textNode = boxNode.SelectSingleNode("Text");
                if (textNode != null && !string.IsNullOrEmpty(textNode.InnerText))
                {
                    boxText = HttpUtility.HtmlEncode(textNode.InnerText);
                }

                foreach (XmlNode linkNode in linksNode.ChildNodes)
                {
                    XmlNode urlNode = linkNode.SelectSingleNode("Url");
                    XmlNode linkTextNode = linkNode.SelectSingleNode("Text");
                    // A link with no Url element is skipped; a missing Text element gives an empty
                    // text.
                    if (urlNode == null)
                        continue;

                    var link = new Link()
                    {
                        URL = urlNode.InnerText,
                        Text = linkTextNode == null ? string.Empty : linkTextNode.InnerText,
                        BoxID = boxID,
                        OriginatingPage = page,
                        BoxText = boxText
                    };
                    links.Add(link);
                }
            }

            return links;
        }

        /// <summary>
        /// Reads the legacy form: the first pipe-separated field is the diagram file name inside
        /// the data directory, so "map1.xml|a|b" loads map1.xml.
        /// </summary>
        private static LinkList ParseLegacyXmlFile(string propertyData, PageData page)
        {
            LinkList links = new LinkList();

            if (propertyData == null)
            {
                return links;
            }

            string[] values = propertyData.Split('|');
            if (values.Length <= 0)
            {
                return links;
            }

            string filename = values[0];
            FileInfo xmlFile = new FileInfo(XmlDirectory.FullName + "\\" + filename);
            if (!xmlFile.Exists)
            {
                return links;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile.FullName);

            // Legacy diagrams keep boxes under Diagram/Boxes, and each link stores its fields in a
            // pipe-separated Data attribute rather than in child elements.
            XmlNode boxesNode = doc.SelectSingleNode("Diagram/Boxes");
            if (boxesNode == null)
            {
                return links;
            }

            foreach (XmlNode boxNode in boxesNode.ChildNodes)
            {
                XmlNode linksNode = boxNode.SelectSingleNode("Links");
                if (linksNode != null && linksNode.ChildNodes.Count > 0)
                {
                    int boxID = int.Parse(boxNode.Attributes["Id"].Value);

                    foreach (XmlNode linkNode in linksNode.ChildNodes)
                    {
                        if (linkNode.Attributes != null && linkNode.Attributes["Data"] != null && linkNode.Attributes["Data"].Value != null)
                        {
                            // The URL is the last field and the text the fourth, so
                            // "a|b|c|Home|/start" gives Text "Home" and URL "/start". Data with
                            // fewer than four fields makes the index 3 lookup throw, and the
                            // exception leaves Execute.
                            string[] linkNodeValues = linkNode.Attributes["Data"].Value.Split('|');
                            if (linkNodeValues.Length > 0)
                            {
                                Link link = new Link
                                {
                                    URL = linkNodeValues[linkNodeValues.Length - 1],
                                    Text = linkNodeValues[3],
                                    BoxID = boxID,
                                    OriginatingPage = page,
                                    BoxText = GetBoxText(doc, boxID)
                                };

                                links.Add(link);
                            }
                        }
                    }
                }
            }

            return links;
        }

        /// <summary>
        /// In legacy diagrams a box's visible text sits on boxes attached to it. The method finds
        /// the Group whose MainObject has this Id, reads the Text of every box named by its
        /// Attachment/Object entries and joins them with ", ". For example, attachments 5 and 7
        /// with texts "Start" and "Review" give "Start, Review".
        /// </summary>
        private static string GetBoxText(XmlDocument xmlDocument, int boxID)
        {
            StringList texts = new StringList();

            XmlNode mainObjectNode = xmlDocument.SelectSingleNode("/Diagram/Groups/Group/MainObject[@Id=\"" + boxID + "\"]");
            if (mainObjectNode != null)
            {
                XmlNodeList attachmentNodes = mainObjectNode.ParentNode.SelectNodes("Attachments/Attachment");
                if (attachmentNodes != null)
                {
                    for (int attachmentNodeIndex = 0; attachmentNodeIndex < attachmentNodes.Count; attachmentNodeIndex++)
                    {
                        XmlNode attachmentNode = attachmentNodes[attachmentNodeIndex];
                        XmlNode objectNode = attachmentNode.SelectSingleNode("Object");

                        if (objectNode != null)
                        {
                            // A non-numeric Object value becomes -1 and is skipped instead of
                            // throwing.
                            int attachedBoxID = ToInt(objectNode.InnerText, -1);
                            if (attachedBoxID > -1)
                            {
                                texts.Add(GetBoxTextValue(xmlDocument, attachedBoxID));
                            }
                        }
                    }
                }
            }

            string res = texts.ToString();

            if (!string.IsNullOrEmpty(res))
            {
                return res;
            }

            // Reached when there is no matching group, no attachments, or only empty texts,
            // because StringList.ToString returns null when the list is empty.
            return "<i>no text found</i>";
        }

        private static string GetBoxTextValue(XmlDocument doc, int boxID)
        {
            // Returns null when the box has no Text; StringList.Add discards null and blank
            // values, so such boxes add nothing to the joined text.
            XmlNode textNode = doc.SelectSingleNode("/Diagram/Boxes/Box[@Id=\"" + boxID + "\"]/Text");
            if (textNode == null)
            {
                return null;
            }

            string textValue = HttpUtility.HtmlEncode(textNode.InnerText);
            return textValue;
        }

        /// <summary>
        /// One link found in a diagram, together with the result of checking it. StatusCode stays 0
        /// until a check sets it, and BrokenLinks treats 0 as broken.
        /// </summary>
        internal class Link
        {

            private string _uRL;

            public string URL
            {
                get
                {
                    return _uRL;
                }
                set
                {
                    _uRL = value;
                    // Clearing the cached public URL makes PublicUrl rebuild from the new value.
                    _publicUrl = null;
                }
            }
            public String Text;

            public int StatusCode;

            public string StatusMessage;

            public int BoxID;

            public string BoxText = "";

            private PageData _originatingPage = null;

            public PageData OriginatingPage
            {
                get
                {
                    return _originatingPage;
                }

                set
                {
                    _originatingPage = value;
                }
            }

            private EPiServerProfile _editor = null;

            /// <summary>
            /// Profile of the user who last changed the originating page, looked up on first use
            /// and cached. If the lookup returns null it is repeated on the next access.
            /// </summary>
            public EPiServerProfile Editor
            {
                get
                {
                    if (_editor == null && OriginatingPage != null && OriginatingPage.ChangedBy != null)
                    {
                        _editor = EPiServerProfile.Get(OriginatingPage.ChangedBy);
                    }

                    return _editor;
                }
            }

            private string _publicUrl = null;
            /// <summary>
            /// Any URL without "://" is treated as site-relative and prefixed with the site URL
            /// without its trailing slash. A "/" is inserted only when missing, so with a site root
            /// ending in "/", both "page" and "/page" become root plus "/page". The result is
            /// cached until URL is set again.
            /// </summary>
            public string PublicUrl
            {
                get
                {
                    if (_publicUrl == null && URL != null)
                    {
                        _publicUrl = "";
                        if (URL.IndexOf("://", StringComparison.Ordinal) == -1)
                        {
                            _publicUrl = Settings.Instance.SiteUrl.AbsoluteUri.TrimEnd('/') + (URL.StartsWith("/") ? "" : "/");
                        }
                        _publicUrl += URL;
                    }

                    return _publicUrl;
                }
            }
        }

        /// <summary>
        /// Untyped collection of Link objects in insertion order; duplicates are kept, and every
        /// filtering member returns a new list that shares the same Link instances.
        /// </summary>
        internal class LinkList : CollectionBase
        {

            internal int Length
            {
                get { return Count; }
            }

            internal Link this[int i]
            {
                get { return List[i] as Link; }
            }

            /// <summary>
            /// Keeps the Link instances whose StatusCode is anything but 200, so links with code 0,
            /// 404 or a redirect status all count as broken.
            /// </summary>
            internal LinkList BrokenLinks
            {
                get
                {
                    LinkList returnLinkList = new LinkList();
                    for (int i = 0; i < Count; i++)
                    {
                        if (this[i].StatusCode != 200)
                        {
                            returnLinkList.Add(this[i]);
                        }
                    }
                    return returnLinkList;
                }
            }

            internal int Add(Link link)
            {
                return InnerList.Add(link);
            }

            /// <summary>
            /// Appends the other list's links in their order; the argument list itself is not
            /// changed.
            /// </summary>
            internal void Add(LinkList links)
            {
                for (int i = 0; i < links.Count; i++)
                {
                    Add(links[i]);
                }
            }

            /// <summary>
            /// Distinct editor profiles in order of first appearance; UserSidList drops null
            /// profiles and repeated user names.
            /// </summary>
            internal UserSidList Editors
            {
                get
                {
                    UserSidList list = new UserSidList();
                    for (int i = 0; i < Count; i++)
                    {
                        list.Add(this[i].Editor);
                    }

                    return list;
                }
            }

            /// <summary>
            /// Distinct originating pages, compared by PageLink, in order of first appearance; this
            /// order sets the order of the report tables. Every parser sets OriginatingPage to the
            /// page being scanned, so it is not null here.
            /// </summary>
            internal PageDataCollection Pages
            {
                get
                {
                    PageDataCollection list = new PageDataCollection();
                    for (int i = 0; i < Count; i++)
                    {
                        if (!list.Exists(this[i].OriginatingPage.PageLink))
                        {
                            list.Add(this[i].OriginatingPage);
                        }
                    }

                    return list;
                }
            }

            /// <summary>
            /// Matches on UserName rather than on the profile instance, so separately loaded
            /// profiles of the same user still match. A null user gives an empty list.
            /// </summary>
            internal LinkList GetByEditor(EPiServerProfile user)
            {
                var list = new LinkList();
                if (user == null)
                {
                    return list;
                }

                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Editor != null && this[i].Editor.UserName == user.UserName)
                    {
                        list.Add(this[i]);
                    }
                }

                return list;
            }

            /// <summary>
            /// Matches on page ID only; the page version and provider in the PageLink are not
            /// compared.
            /// </summary>
            internal LinkList GetByPageID(int pageID)
            {
                var list = new LinkList();

                for (int i = 0; i < Count; i++)
                {
                    if (this[i].OriginatingPage.PageLink.ID == pageID)
                    {
                        list.Add(this[i]);
                    }
                }

                return list;
            }

            /// <summary>
            /// Sorts in place by originating page ID. ArrayList.Sort is not stable, so links on the
            /// same page may change their relative order.
            /// </summary>
            internal void SortByOriginatingPage()
            {
                InnerList.Sort(new PageComparer());
            }

            private class PageComparer : IComparer
            {
                /// <summary>
                /// The untyped entry point used by ArrayList.Sort; null items compare as equal, and
                /// the virtual call lets EditorComparer replace the ordering.
                /// </summary>
                public int Compare(object x, object y)
                {
                    if (x == null || y == null)
                    {
                        return 0;
                    }

                    return Compare((Link)x, (Link)y);
                }

                public virtual int Compare(Link x, Link y)
                {
                    if (x == null || y == null || x.OriginatingPage == null || y.OriginatingPage == null)
                    {
                        return 0;
                    }

                    return x.OriginatingPage.PageLink.ID.CompareTo(y.OriginatingPage.PageLink.ID);
                }

            }

            /// <summary>
            /// Sorts in place by editor user name using ordinal comparison; links without an editor
            /// compare equal to every other link.
            /// </summary>
            internal void SortByEditor()
            {
                InnerList.Sort(new EditorComparer());
            }

            private class EditorComparer : PageComparer
            {
                public override int Compare(Link x, Link y)
                {
                    if (x.Editor == null || y.Editor == null)
                    {
                        return 0;
                    }

                    return String.CompareOrdinal(x.Editor.UserName, y.Editor.UserName);
                }
            }
        }

        /// <summary>
        /// Collection of profiles that keeps insertion order in the list and uses the hashtable
        /// keyed by user name to reject duplicates in constant time.
        /// </summary>
        internal class UserSidList : CollectionBase
        {
            private Hashtable hash = new Hashtable();

            internal EPiServerProfile this[int i]
            {
                get { return List[i] as EPiServerProfile; }
            }

            internal void Add(EPiServerProfile user)
            {
                // Null profiles and user names already present are ignored, so the first profile
                // seen for a user name is the one kept.
                if (user == null || hash.Contains(user.UserName))
                {
                    return;
                }

                InnerList.Add(user);
                hash.Add(user.UserName, user);
            }
        }

        /// <summary>
        /// Collection of non-blank strings used to join box texts.
        /// </summary>
        internal class StringList : CollectionBase
        {
            internal string this[int i]
            {
                get { return List[i] as string; }
            }

            internal void Add(string that)
            {
                // Null, empty and whitespace-only strings are not stored, so the joined result
                // never has empty parts between separators.
                if (that != null && that.Trim().Length > 0)
                {
                    List.Add(that);
                }
            }
            public string ToString(string separator)
            {
                // Returns null rather than an empty string when nothing was added, which callers
                // use to detect that no text was found.
                if (Count > 0)
                {
                    StringBuilder builder = new StringBuilder(this[0]);
                    for (int i = 1; i < Count; i++)
                    {
                        builder.Append(separator);
                        builder.Append(this[i]);
                    }

                    return builder.ToString();
                }

                return null;
            }

            public override string ToString()
            {
                return ToString(", ");
            }

        }

        /// <summary>
        /// Any parse failure, including non-numeric text or a value outside the int range, returns
        /// the default; for example "12" gives 12 and "x" gives -1 when the default is -1.
        /// </summary>
        private static int ToInt(string that, int defaultValue)
        {
            if (that == null)
            {
                return defaultValue;
            }

            try
            {
                return int.Parse(that);
            }
            catch { }

            return defaultValue;
        }

        private static void ParseLinks(LinkList links)
        {
            if (links == null || links.Count == 0)
            {
                return;
            }

            // Guarantees a trailing slash so relative paths can be appended directly.
            string siteUrl = Settings.Instance.SiteUrl.AbsoluteUri;
            if (!siteUrl.EndsWith("/"))
            {
                siteUrl += "/";
            }

            for (int i = 0; i < links.Count; i++)
            {
                Link link = links[i];
                if (link.URL != null)
                {
                    string url = link.URL;
                    FileInfo fileInfo = null;

                    bool isUrlExternal = false;

                    // Case-insensitive scheme tests, since the URL is lower-cased only for the
                    // comparison and keeps its original case.
                    if (url.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0 ||
                        url.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0)
                    {
                        isUrlExternal = true;

                    }
                    else if (url.ToLower().IndexOf("file://", StringComparison.Ordinal) == 0)
                    {
                        url = url.Substring("file://".Length);
                        while (url.StartsWith("/") && url.Length > 0)
                        {
                            url = url.Substring(1);
                        }

                        fileInfo = new FileInfo(url);

                    }
                    else if (url.ToLower().IndexOf("mailto:", StringComparison.Ordinal) == 0)
                    {
                        isUrlExternal = true;

                    }
                    else if (url.IndexOf("://", StringComparison.Ordinal) > -1)
                    {
                        link.StatusMessage = "Protocol currently not supported (" + url.Substring(0, url.IndexOf("://", StringComparison.Ordinal) + 3) + ")";
                        continue;
                    }

                    if (fileInfo == null)
                    {
                        try
                        {
                            if (!isUrlExternal)
                            {
                                // Internal URLs are first resolved as CMS pages. When a page
                                // reference is found the outcome is final: a successful GetPage
                                // gives 200, a failure keeps code 0 with the exception message,
                                // and continue skips the HTTP request. URLs that do not resolve
                                // fall through to the HTTP check below.
                                PageReference pageRef = PageReference.ParseUrl(url);
                                if (!PageReference.IsNullOrEmpty(pageRef))
                                {
                                    try
                                    {
                                        DataFactory.Instance.GetPage(pageRef);
                                        link.StatusCode = 200;
                                        link.StatusMessage = "OK";
                                    }
                                    catch (Exception ex)
                                    {
                                        link.StatusMessage = ex.Message;
                                    }
                                    continue;
                                }
                            }

                            if (url.ToLower().IndexOf("mailto:", StringComparison.Ordinal) == 0)
                            {
                                // Seven characters is the length of "mailto:". A failed validation
                                // or DNS lookup throws, which the general catch below turns into a
                                // message with StatusCode 0.
                                string mailAddress = url.Substring(7);
                                if (!ProcessMapEditor.Data.Util.EmailValidator.Instance.IsValid(mailAddress))
                                {
                                    throw new Exception("Non-valid email address found.");
                                }

                                string[] mailAddressParts = mailAddress.Split('@');
                                // The part after the first "@" is taken as the mail domain and
                                // must resolve to at least one address.
                                string mailAddressDomain = mailAddressParts[1];
                                System.Net.IPHostEntry ipHostEntry = Dns.GetHostEntry(mailAddressDomain);
                                if (ipHostEntry.AddressList.Length == 0)
                                {
                                    throw new Exception("Non-existing server in an email address found.");
                                }

                                link.StatusMessage = "OK";
                                link.StatusCode = 200;
                            }
                            else
                            {
                                // Relative URLs are made absolute against the site URL, so "/a/b"
                                // becomes the site URL followed by "a/b".
                                if (url.IndexOf("://", StringComparison.Ordinal) == -1)
                                {
                                    if (url.StartsWith("/"))
                                    {
                                        url = url.Substring(1);
                                    }

                                    url = siteUrl + url;
                                }

                                WebRequest webRequest = WebRequest.Create(url);
                                // The timeout is in milliseconds, so each request waits at most
                                // ten seconds.
                                webRequest.Timeout = 10000;
                                // GetResponse throws WebException for error statuses such as 404
                                // or 500; those are handled in the catch below, so the code set
                                // here is normally a success code.
                                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();

                                link.StatusMessage = "" + webResponse.StatusCode;
                                link.StatusCode = (int)webResponse.StatusCode;

                                webResponse.Close();
                            }
                        }
                        catch (WebException ex)
                        {
                            // With a response, the HTTP status is recorded, for example 404 with
                            // its description. Without one, as on a timeout or a DNS failure, only
                            // the message is set and the code stays 0.
                            if (ex.Response != null)
                            {
                                link.StatusCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                                link.StatusMessage = ((HttpWebResponse)ex.Response).StatusDescription;
                            }
                            else
                            {
                                link.StatusMessage = ex.Message;
                            }
                        }
                        catch (Exception ex)
                        {
                            link.StatusMessage = ex.Message;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Refresh makes Exists reflect the disk at check time rather than any
                            // earlier cached state.
                            fileInfo.Refresh();

                            if (fileInfo.Exists)
                            {
                                link.StatusCode = 200;
                                link.StatusMessage = "File exists";
                            }
                            else
                            {
                                link.StatusCode = 404;
                                link.StatusMessage = "File not found";
                            }
                        }
                        catch (Exception ex)
                        {
                            link.StatusMessage = ex.Message;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The full list always goes to the responsible address first. Only when per-editor reports
        /// are enabled does each editor whose profile email contains "@" also get the subset of
        /// links from pages they last changed.
        /// </summary>
        private static void Send(LinkList links)
        {
            Send(links, BrokenLinksResponsibleMailAddress, false);

            if (!SendBrokenLinkReportsToEditor)
            {
                return;
            }

            UserSidList editors = links.Editors;
            for (int i = 0; i < editors.Count; i++)
            {
                EPiServerProfile editor = editors[i];
                if (editor.Email != null && editor.Email.IndexOf("@") > -1)
                {
                    LinkList pageLinks = links.GetByEditor(editor);
                    if (pageLinks.Count > 0)
                    {
                        Send(pageLinks, editor.Email, true);
                    }
                }
            }
        }

        private static void Send(LinkList links, string emailAddress, bool isEditor)
        {
            // Requires an "@" after the first character, so a null address, one without "@", or
            // one starting with "@" sends nothing.
            if (emailAddress == null || emailAddress.IndexOf("@", StringComparison.Ordinal) <= 0)
            {
                return;
            }

            // Create the message.
            System.Net.Mail.MailMessage message =
                new System.Net.Mail.MailMessage(BrokenLinksFromMailAddress, emailAddress);
            message.Subject = "Broken ProcessMap links";
            message.Body = GenerateMailBody(links, isEditor, true);

            message.IsBodyHtml = true;

            message.Headers["X-Mailer"] = "EPiServer 7";

            // Send the message.
            System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient();
            // The default credentials, set directly: Mono's SmtpClient does not implement UseDefaultCredentials.
            client.Credentials = CredentialCache.DefaultNetworkCredentials;

            try
            {
                client.Send(message);
            }
            catch (Exception ex)
            {
                // Send failures are only written to the console, so one failed mail does not stop
                // the job or the mails to other editors.
                Console.WriteLine("Exception caught when sending message: {0}", ex);
            }
        }

        /// <summary>
        /// Builds one HTML table per distinct page among the given links, with a row group per
        /// link. The header is added for mail only, because Execute writes its own opening tags
        /// into the report file; the closing body and html tags are always appended.
        /// </summary>
        private static string GenerateMailBody(LinkList links, bool isEditor, bool addHeader)
        {
            StringBuilder body = new StringBuilder();

            if (addHeader)
            {
                AddMailHeader(body);
            }

            body.Append("Broken links found in process maps");
            body.Append("<br/>");

            if (isEditor)
            {
                body.Append("These broken links were found on pages that you have been editing.");
                body.Append("<br/>");
            }

            PageDataCollection pages = links.Pages;
            foreach (PageData page in pages)
            {
                // The links are regrouped by page ID, so every page from Pages gets at least one
                // link and the check below always passes for lists built by this job.
                LinkList link = links.GetByPageID(page.PageLink.ID);
                if (link.Count > 0)
                {
                    body.Append("<br/>");

                    body.Append(
                        "\r\n<table border=1 cellspacing=0 cellpadding=3>" +
                        "\r\n\t<tr>" +
                        "\r\n\t\t<td><h3>Page name</h3></td>" +
                        "\r\n\t\t<td><h3>" + HttpUtility.HtmlEncode(page.PageName) + "</h3></td>" +
                        "\r\n\t</tr>" +
                        "\r\n\t<tr>" +
                        "\r\n\t\t<td><b>Number of broken links</b></td>" +
                        "\r\n\t\t<td>" + link.Count + "</td>" +
                        "\r\n\t</tr>" +
                        "\r\n\t<tr>" +
                        "\r\n\t\t<td>" +
                        "\r\n"
                    );

                    body.Append("\r\n\t\t\t<a target=_blank href=\"");
                    // Pages that are external shortcuts already hold an absolute URL, so the site
                    // root is prefixed only for other pages before the link is converted to its
                    // external form.
                    if ((PageShortcutType)page["PageShortcutType"] != PageShortcutType.External)
                    {
                        body.Append(Settings.Instance.SiteUrl.AbsoluteUri.TrimEnd('/'));
                    }
                    var url = new UrlBuilder(page.LinkURL);
                    EPiServer.Global.UrlRewriteProvider.ConvertToExternal(url, page.PageLink, Encoding.UTF8);
                    body.Append(HttpUtility.HtmlAttributeEncode(url.ToString()));

                    body.Append(
                        "\">Read</a>" +
                        "\r\n\t\t</td>" +
                        "\r\n\t\t<td>" +
                        "\r\n\t\t\t<a target=_blank href=\"" + UriSupport.UIUrl + "#context=epi.cms.contentdata:///" + page.PageLink.ID + "\">Edit</a>" +
                        "\r\n\t\t</td>" +
                        "\r\n\t</tr>" +
                        "\r\n\t<tr>" +
                        "\r\n\t\t<td><b>Editor</b></td>" +
                        "\r\n\t\t<td>" + HttpUtility.HtmlEncode(link[0].Editor != null ? link[0].Editor.DisplayName : page.ChangedBy) + "</td>" +
                        "\r\n\t</tr>\r\n");

                    foreach (Link l in link)
                    {
                        body.Append(
                            "\r\n\t<tr>" +
                            "\r\n\t\t<td><b>Symbol text</b></td>" +
                            "\r\n\t\t<td>" +
                            "\r\n"
                        );
                        // BoxText is inserted as markup: the parsers encode the diagram text when
                        // reading it, and the no-text placeholder relies on its italic tags.
                        body.Append(l.BoxText);
                        body.Append(
                            "\r\n\t\t</td>" +
                            "\r\n\t</tr>\r\n"
                        );

                        body.Append(
                            "\r\n\t<tr>" +
                            "\r\n\t\t<td><b>Link</b></td>" +
                            "\r\n\t\t<td>" +
                            "\r\n"
                        );
                        // PublicUrl is encoded separately for the attribute and for the visible
                        // text.
                        body.Append("<a target=\"_blank\" href=\"" + HttpUtility.HtmlAttributeEncode(l.PublicUrl) + "\">" + HttpUtility.HtmlEncode(l.PublicUrl) + "</a>");
                        body.Append(
                            "\r\n\t\t</td>" +
                            "\r\n\t</tr>");

                        // The error code row is shown only when a check set a code; links that
                        // never got one, such as unsupported schemes or failed DNS lookups, show
                        // only the message.
                        if (l.StatusCode > 0)
                        {
                            body.Append(
                            "\r\n\t<tr>" +
                            "\r\n\t\t<td><b>Error code</b></td>" +
                            "\r\n\t\t<td>" + l.StatusCode + "</td>" +
                            "\r\n\t</tr>\r\n");
                        }

                        body.Append(
                            "\r\n\t<tr>" +
                            "\r\n\t\t<td><b>Error message</b></td>" +
                            "\r\n\t\t<td>" + HttpUtility.HtmlEncode(l.StatusMessage) + "</td>" +
                            "\r\n\t</tr>" +
                            "\r\n\t<tr>" +
                            "\r\n\t\t<td colspan=2 height=2>&nbsp;</td>" +
                            "\r\n\t</tr>\r\n"
                        );
                    }

                    body.Append(
                        "\r\n</table>"
                    );
                }
            }

            body.Append(
                "\r\n</body>" +
                "\r\n</html>"
            );
            return body.ToString();
        }

        /// <summary>
        /// Opens the html, head and body elements that GenerateMailBody closes at its end.
        /// </summary>
        private static void AddMailHeader(StringBuilder body)
        {
            body.Append("<html>");
            body.Append("<head>");
            body.Append("<title>Broken ProcessMap links</title>");
            body.Append("</head>");
            body.Append("<body>");
        }
    }
}
