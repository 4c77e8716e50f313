/*
 * Renders a drill-down browser over the SharePoint hierarchy, from web application through site
 * collections, sites and lists down to folders and items, using up to ten headline-and-grid pairs.
 * The current path lives in three parallel stacks of type, URL and title that are pushed and
 * popped together. On the first request the stacks are built from the optional url query value. On
 * each postback they are restored from ViewState and then popped or pushed according to the
 * breadcrumb count or the hidden selection fields. LoadGridViews then fills the grids for the top
 * entry, turning each row into a SharepointItem whose client handlers drive the next postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using log4net;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using StringUtil = Beldavia.StringUtil;

namespace ProcessMap.SharePoint.Core.WebControls
{
    public class ProcessMapBrowser : UserControl
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ProcessMapBrowser));

        /// <summary>
        /// Index 0 is the template's HeadLine0 and carries the breadcrumb. Indices 1 to 9 are
        /// created in CreateChildControls and head the grid with the same index.
        /// </summary>
        private readonly List<Literal> _headlines = new List<Literal>();
        /// <summary>
        /// Ten grids paired by index with _headlines. Grid 0 holds only the up row, and the others
        /// hold one section each.
        /// </summary>
        private readonly List<SPGridView> _gridViews = new List<SPGridView>();
        protected Control userControl;
        /// <summary>
        /// Number of headline/grid pairs LoadGridViews shows for the current level; the shown cases
        /// use 2, 3 or 7.
        /// </summary>
        protected int gridCount;
        /// <summary>
        /// Counts rows across all grids during one request, so each row gets a distinct row_N id on
        /// the page.
        /// </summary>
        protected int globalRowCount;

        /// <summary>
        /// Path from the outermost level to the current one, with the current level on top. Every
        /// push or pop touches all three stacks, so their depths and positions must stay matched.
        /// </summary>
        public Stack<string> SelectedUrl;
        public Stack<string> SelectedType;
        public Stack<string> SelectedTitle;
        /// <summary>
        /// When set to "ProcessMapLists", a site shows only process map lists and subsites, and
        /// only ProcessMap rows get a click handler.
        /// </summary>
        public string ContentFilter;
        /// <summary>
        /// Hidden inputs from the template that carry the client's chosen title, URL and type on
        /// postback, plus the id of the row to preselect.
        /// </summary>
        protected HtmlInputHidden selectedTitle;
        protected HtmlInputHidden selectedUrl;
        protected HtmlInputHidden selectedType;
        protected HtmlInputHidden initialRowId;

        /// <summary>
        /// Loads the template, finds its hidden inputs and MainDiv, then builds ten fixed
        /// headline/grid pairs up front so any level is shown just by toggling visibility. Every
        /// pair starts hidden. Throws if the template, MainDiv or HeadLine0 cannot be found.
        /// </summary>
        protected override void CreateChildControls()
        {
            userControl = Page.LoadControl("/_controltemplates/ProcessMapBrowser.ascx");

            if (userControl == null)
            {
                throw new Exception("ProcessMapBrowser.ascx could not be loaded.");
            }

            Controls.Add(userControl);

            selectedTitle = (HtmlInputHidden)userControl.FindControl("selectedTitle");
            selectedUrl = (HtmlInputHidden)userControl.FindControl("selectedUrl");
            selectedType = (HtmlInputHidden)userControl.FindControl("selectedType");
            initialRowId = (HtmlInputHidden)userControl.FindControl("initialRowId");

            Control placeholder = userControl.FindControl("MainDiv");

            if (placeholder == null)
            {
                throw new ApplicationException("Cannot find MainDiv in usercontrol /_controltemplates/ProcessMapBrowser.ascx");
            }

            // Create 10 Sets of GridView and Headline-Label
            for (int i = 0; i < 10; i++)
            {
                Literal literal;
                // Headline 0 comes from the template rather than from MainDiv, so the breadcrumb
                // sits where the template puts it.
                if (i == 0)
                {
                    literal = userControl.FindControl("HeadLine" + i) as Literal;
                    if (literal == null)
                    {
                        throw new ApplicationException("Cannot find HeadLine0 in usercontrol /_controltemplates/ProcessMapBrowser.ascx");
                    }
                }
                else
                {
                    literal = new Literal();
                    placeholder.Controls.Add(literal);
                }
                literal.Visible = false;
                _headlines.Add(literal);

                // gridView
                SPGridView gridView = new SPGridView
                {
                    EmptyDataText = "<div style\"height:16px\">" + Properties.ProcessMap.EmptyDataText + "</div>",
                    DataKeyNames = new[] { "Url" },
                    ShowHeader = false,
                    AutoGenerateColumns = false,
                    Visible = false
                };

                ImageField icon = new ImageField { DataImageUrlField = "IconUrl" };
                icon.ItemStyle.Width = 25;
                gridView.Columns.Add(icon);

                BoundField title = new BoundField { DataField = "Title" };
                title.ItemStyle.CssClass = "SelectorRow";
                gridView.Columns.Add(title);

                gridView.RowDataBound += gridView_RowDataBound;

                _gridViews.Add(gridView);
                placeholder.Controls.Add(gridView);
            }
        }

        /// <summary>
        /// EnsureChildControls runs first so the hidden inputs exist before RestoreTreePath reads
        /// them. The stacks go back into ViewState after every load, so the next postback starts
        /// from the path just shown.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            EnsureChildControls();

            if (!IsPostBack)
            {
                InitializeTreePath();
            }
            else
            {
                RestoreTreePath();
            }

            LoadGridViews();

            ViewState["SelectedType"] = SelectedType;
            ViewState["SelectedUrl"] = SelectedUrl;
            ViewState["SelectedTitle"] = SelectedTitle;
        }

        /// <summary>
        /// Builds the path for the first request. Without a usable url query value, or when parsing
        /// it throws, the path ends at the context's web. Otherwise it ends at the web, list and
        /// containing folders the URL names.
        /// </summary>
        protected void InitializeTreePath()
        {
            Stack<SPWeb> reversedTreePattern = new Stack<SPWeb>();
            SelectedType = new Stack<string>();
            SelectedUrl = new Stack<string>();
            SelectedTitle = new Stack<string>();

            SPWeb currentWeb = Microsoft.SharePoint.SPContext.Current.Web;
            SPList currentList = null;
            string currentItemPath = null;
            SPUrl spUrl = null;

            string url = Request.QueryString["url"];

            // mailto: and file: links are not parsed and leave the path at the context web.
            if (!string.IsNullOrEmpty(url) &&
                !url.StartsWith("mailto:", StringComparison.InvariantCultureIgnoreCase) &&
                !url.StartsWith("file:", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    spUrl = new SPUrl(url);
                    currentWeb = spUrl.Web;
                    currentList = spUrl.List;
                    currentItemPath = spUrl.ItemPath;
                }
                catch (Exception ex)
                {
                    Log.Error("Error parsing url " + url, ex);
                    currentWeb = Microsoft.SharePoint.SPContext.Current.Web;
                    currentList = null;
                    currentItemPath = null;
                }
            }

            // The web application level is added only when the farm scan finds this site
            // collection; otherwise the path starts at the site collection.
            SPWebApplication webApplication = GetWebApplication(currentWeb.Site);
            if (webApplication != null)
            {
                SelectedType.Push("Web Application");
                SelectedUrl.Push("");
                SelectedTitle.Push(HttpUtility.HtmlEncode(webApplication.DisplayName));
            }
            SelectedType.Push("Site Collection");
            SelectedUrl.Push(currentWeb.Site.Url);
            SelectedTitle.Push(HttpUtility.HtmlEncode(currentWeb.Site.RootWeb.Title));

            // Walks up the parent webs, then pops them so sites are pushed from the root downward.
            // Example: for web B under A under the root, the pushes are B, A, root and the pops
            // are root, A, B. This leaves B on top of the stacks and in currentWeb.
            while (currentWeb != null)
            {
                reversedTreePattern.Push(currentWeb);
                currentWeb = currentWeb.ParentWeb;
            }

            for (int i = reversedTreePattern.Count, cnt = 0; cnt < i; cnt++)
            {
                currentWeb = reversedTreePattern.Pop();
                SelectedType.Push("Site");
                SelectedUrl.Push(currentWeb.Url);
                SelectedTitle.Push(HttpUtility.HtmlEncode(currentWeb.Title));
            }

            if (currentItemPath != null && currentWeb != null)
            {
                string listUrl = currentWeb.Url + "/" + currentList.RootFolder.Url;
                SelectedType.Push("List");
                SelectedUrl.Push(listUrl);
                SelectedTitle.Push(HttpUtility.HtmlEncode(currentList.Title));

                // The last segment names the item itself, so only its containing folders are
                // pushed. Example: "F1/Sub/doc.docx" pushes F1 and then Sub, with URLs listUrl/F1
                // and listUrl/F1/Sub, each built from the entry below it.
                string[] names = currentItemPath.Split('/');
                for (int i = 0; i < names.Length - 1; i++)
                {
                    // Folders inside a process map list are typed ProcessMap, which the default
                    // case of LoadGridViews lists like any other container.
                    if (SharePointUtil.IsProcessMapList(currentList))
                    {
                        SelectedType.Push("ProcessMap");
                    }
                    else
                    {
                        SelectedType.Push("Folder");
                    }
                    SelectedUrl.Push(SelectedUrl.Peek() + "/" + names[i]);
                    SelectedTitle.Push(HttpUtility.HtmlEncode(names[i]));
                }
            }

            if (spUrl != null) { spUrl.Dispose(); }
        }

        /// <summary>
        /// A non-empty stepsBackCount takes precedence: it pops that many levels and returns,
        /// ignoring the hidden fields. Otherwise, "Up" in the type field pops one level, and any
        /// other value pushes the client's selection as a new level. That title is HTML-encoded
        /// like the rest of the stack.
        /// </summary>
        protected void RestoreTreePath()
        {
            SelectedType = (Stack<string>)ViewState["SelectedType"];
            SelectedUrl = (Stack<string>)ViewState["SelectedUrl"];
            SelectedTitle = (Stack<string>)ViewState["SelectedTitle"];

            String stepsBackCount = Request["stepsBackCount"];

            if (!string.IsNullOrEmpty(stepsBackCount))
            {
                for (int i = 0; i < int.Parse(stepsBackCount); i++)
                {
                    SelectedType.Pop();
                    SelectedUrl.Pop();
                    SelectedTitle.Pop();
                }

                return;
            }

            if (selectedType.Value == "Up")
            {
                SelectedType.Pop();
                SelectedUrl.Pop();
                SelectedTitle.Pop();
            }
            else
            {
                SelectedType.Push(selectedType.Value);
                SelectedUrl.Push(selectedUrl.Value);
                SelectedTitle.Push(HttpUtility.HtmlEncode(selectedTitle.Value));
            }
        }

        /// <summary>
        /// Scans every web application of every web service in the local farm and returns the one
        /// holding a site collection with the same ID, or null if there is none. The using block
        /// disposes each enumerated SPSite, including the one matched on an early return.
        /// </summary>
        protected static SPWebApplication GetWebApplication(SPSite currentSiteCollection)
        {
            SPWebServiceCollection webServices = new SPWebServiceCollection(SPFarm.Local);

            foreach (SPWebService webService in webServices)
            {
                foreach (SPWebApplication webApplication in webService.WebApplications)
                {
                    foreach (SPSite site in webApplication.Sites)
                    {
                        using (site)
                        {
                            if (site.ID == currentSiteCollection.ID)
                            {
                                return webApplication;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Writes the breadcrumb and opens the site for the top path entry. It then hides and
        /// clears all ten pairs, fills sections according to the top entry's type, and finally
        /// shows and binds the first gridCount pairs.
        /// </summary>
        protected void LoadGridViews()
        {
            StringBuilder path = new StringBuilder("<b>");
            path.Append(HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserPath));
            path.Append(":</b> ");
            // ToArray lists the stack top first, so the loop runs from the outermost level and
            // leaves the current one as plain text. Example: titles pushed as App, Coll, Site give
            // p = [Site, Coll, App]. App links with 2 and Coll with 1, each the number of pops
            // RestoreTreePath needs to return there.
            string[] p = SelectedTitle.ToArray();
            int i;
            for (i = p.Length - 1; i > 0; i--)
            {
                path.Append("<a href=\"javascript:goBackInBreadcrumb(" + i + ")\">");
                path.Append(HttpUtility.HtmlEncode(p[i]));
                path.Append("</a>");
                path.Append(" > ");
            }
            path.Append(HttpUtility.HtmlEncode(p[0]));
            _headlines[0].Text = path.ToString();

            SPSite currentSiteCollection;
            SPWeb currentSite = null;
            // A web application entry has an empty URL, so the context's site collection is used
            // instead and currentSite stays null. Only an SPSite opened here is disposed at the
            // end.
            if (SelectedType.Peek() != "Web Application")
            {
                currentSiteCollection = new SPSite(SelectedUrl.Peek());
                currentSite = currentSiteCollection.OpenWeb();
            }
            else
            {
                currentSiteCollection = Microsoft.SharePoint.SPContext.Current.Site;
            }

            List<SharepointItem> upItem = new List<SharepointItem>();

            // First Reset all
            for (int cnt = 0; cnt < 10; cnt++)
            {
                _headlines[cnt].Visible = _gridViews[cnt].Visible = false;
                _gridViews[cnt].DataSource = null;
            }
            switch (SelectedType.Peek())
            {
                // Grid 0 gets no data here, so the top level shows no up row.
                case "Web Application":
                    _headlines[1].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserSiteCollections) + "</h3>";
                    _gridViews[1].DataSource = GetSiteCollections(GetWebApplication(currentSiteCollection));
                    gridCount = 2;
                    break;

                case "Site Collection":
                    // Below the top level, grid 0 holds the up row; see GetUpItem for its URL.
                    upItem.Add(GetUpItem());
                    _gridViews[0].DataSource = upItem;
                    _headlines[1].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserSites) + "</h3>";
                    _gridViews[1].DataSource = GetSites(currentSiteCollection.ID);
                    gridCount = 2;
                    break;

                case "Site":
                    upItem.Add(GetUpItem());
                    _gridViews[0].DataSource = upItem;
                    // The filtered view replaces the six type sections with two: process map lists
                    // and child sites.
                    if (ContentFilter == "ProcessMapLists")
                    {
                        _headlines[1].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapListsDisplayName) + "</h3>";
                        _headlines[2].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserSitesAndWorkspaces) + "</h3>";
                        _gridViews[1].DataSource = GetProcessMapLists(currentSite);
                        _gridViews[2].DataSource = GetSitesAndWorkspaces(currentSite);
                        gridCount = 3;
                        break;
                    }
                    _headlines[1].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserDocumentLibraries) + "</h3>";
                    _headlines[2].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserPictureLibraries) + "</h3>";
                    _headlines[3].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserLists) + "</h3>";
                    _headlines[4].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserDiscussionBoards) + "</h3>";
                    _headlines[5].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserSurveys) + "</h3>";
                    _headlines[6].Text = "<h3 class=\"ms-standardheader\">" + HttpUtility.HtmlEncode(Properties.ProcessMap.ProcessMapBrowserSitesAndWorkspaces) + "</h3>";
                    _gridViews[1].DataSource = GetListsOfTemplateType(SPListTemplateType.DocumentLibrary, currentSite);
                    _gridViews[2].DataSource = GetListsOfTemplateType(SPListTemplateType.PictureLibrary, currentSite);
                    _gridViews[3].DataSource = GetOtherLists(currentSite);
                    _gridViews[4].DataSource = GetListsOfTemplateType(SPListTemplateType.DiscussionBoard, currentSite);
                    _gridViews[5].DataSource = GetListsOfTemplateType(SPListTemplateType.Survey, currentSite);
                    _gridViews[6].DataSource = GetSitesAndWorkspaces(currentSite);
                    gridCount = 7;
                    break;

                // Lists, folders, process maps and any other pushed type show the contents of the
                // URL on top. The heading uses the stored title, which was HTML-encoded when it
                // was pushed.
                default:
                    _headlines[1].Text = "<h3 class=\"ms-standardheader\">" + SelectedTitle.Peek() + "</h3>";
                    _gridViews[1].DataSource = GetListContent(SelectedUrl.Peek());
                    gridCount = 2;
                    break;
            }

            // Now bind to visible items
            for (int cnt = 0; cnt < gridCount; cnt++)
            {
                _headlines[cnt].Visible = true;
                if (_gridViews[cnt].DataSource != null)
                {
                    _gridViews[cnt].Visible = true;
                    _gridViews[cnt].DataBind();
                }
            }

            if (SelectedType.Peek() != "Web Application")
            {
                currentSite.Dispose();
                currentSiteCollection.Dispose();
            }
        }

        /// <summary>
        /// Rows whose data item is not a SharepointItem are skipped and take no row id.
        /// </summary>
        protected void gridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SharepointItem spItem = e.Row.DataItem as SharepointItem;

            if (spItem == null)
            {
                return;
            }

            string rowId = "row_" + globalRowCount;
            globalRowCount++;

            // if we've been given an url on the query string then build the queryString
            // to match the url given
            if (!string.IsNullOrEmpty(Request.QueryString["url"]) && Request.QueryString["url"] == spItem.Url)
            {
                selectedTitle.Value = spItem.Title;
                selectedUrl.Value = spItem.Url;
                selectedType.Value = spItem.Type;
                // initialRowId lets the client mark the preselected row by the cell id set below.
                initialRowId.Value = rowId;
            }

            // Only containers get a double-click handler, which opens them as a new path level.
            // Every value is JavaScript-string encoded before it goes into the handler.
            if (spItem.IsContainer)
            {
                e.Row.Attributes.Add("ondblclick", "openItem("
                                                   + StringUtil.EncodeJavaScriptString(spItem.Title) + ","
                                                   + StringUtil.EncodeJavaScriptString(spItem.Url) + ","
                                                   + StringUtil.EncodeJavaScriptString(spItem.Type)
                                                   + ");");
            }
            e.Row.Cells[1].Attributes.Add("id", rowId);

            // Up and site collection rows can be opened but not selected, so they get no click
            // handler.
            if (spItem.Type == "Up" || spItem.Type == "Site Collection")   
            {
                return;
            }

            // Under the ProcessMapLists filter, lists and sites can still be opened, but only
            // ProcessMap rows can be selected.
            if (ContentFilter == "ProcessMapLists" && spItem.Type != "ProcessMap")
            {
                return;
            }

            e.Row.Attributes.Add("onclick", "selectItem("
                                            + StringUtil.EncodeJavaScriptString(spItem.Title) + ","
                                            + StringUtil.EncodeJavaScriptString(spItem.Url) + ","
                                            + StringUtil.EncodeJavaScriptString(spItem.Type) + ","
                                            + StringUtil.EncodeJavaScriptString(rowId)
                                            + ");");
        }
        /// <summary>
        /// Disposes each site collection right after reading it, so the items keep only the title
        /// and URL strings read beforehand.
        /// </summary>
        private static List<SharepointItem> GetSiteCollections(SPWebApplication webApplication)
        {
            List<SharepointItem> sharepointItems = new List<SharepointItem>();
            foreach (SPSite site in webApplication.Sites)
            {
                sharepointItems.Add(new SharepointItem(site));
                site.Dispose();
            }
            return sharepointItems;
        }

        /// <summary>
        /// Returns at most one item: the first web in AllWebs with no parent. The site collection
        /// is reopened by ID inside the RunWithElevatedPrivileges delegate, and the using block
        /// disposes each enumerated SPWeb, including the one found before break.
        /// </summary>
        private static List<SharepointItem> GetSites(Guid siteCollectionId)
        {
            List<SharepointItem> sharepointItems = new List<SharepointItem>();

            SPSecurity.RunWithElevatedPrivileges(() =>
            {
                using (SPSite siteCollection = new SPSite(siteCollectionId))
                {

                    foreach (SPWeb spWeb in siteCollection.AllWebs)
                    {
                        using (spWeb)
                        {
                            if (spWeb.ParentWeb == null)
                            {
                                sharepointItems.Add(new SharepointItem(spWeb));
                                break;
                            }
                        }
                    }
                }
            });

            return sharepointItems;
        }

        /// <summary>
        /// Lists only the direct child webs of the given site, disposing each one after reading it.
        /// </summary>
        private static List<SharepointItem> GetSitesAndWorkspaces(SPWeb site)
        {
            List<SharepointItem> sharepointItems = new List<SharepointItem>();
            foreach (SPWeb spWeb in site.Webs)
            {
                sharepointItems.Add(new SharepointItem(spWeb));
                spWeb.Dispose();
            }
            return sharepointItems;
        }

        /// <summary>
        /// Catch-all section covering visible lists whose template is not one of the four with
        /// their own section, so no visible list appears twice in the site view.
        /// </summary>
        private static List<SharepointItem> GetOtherLists(SPWeb site)
        {
            List<SharepointItem> sharepointItems = new List<SharepointItem>();
            foreach (SPList list in site.Lists)
            {
                if (list.BaseTemplate != SPListTemplateType.DocumentLibrary
                    && list.BaseTemplate != SPListTemplateType.PictureLibrary
                    && list.BaseTemplate != SPListTemplateType.DiscussionBoard
                    && list.BaseTemplate != SPListTemplateType.Survey
                    && !list.Hidden)
                {
                    sharepointItems.Add(new SharepointItem(list));
                }
            }
            return sharepointItems;
        }

        private static List<SharepointItem> GetListsOfTemplateType(SPListTemplateType type, SPWeb site)
        {
            List<SharepointItem> sharepointItems = new List<SharepointItem>();
            foreach (SPList list in site.Lists)
            {
                // Hidden lists are left out of every section.
                if (list.BaseTemplate == type && !list.Hidden)
                {
                    sharepointItems.Add(new SharepointItem(list));
                }
            }
            return sharepointItems;
        }

        private static List<SharepointItem> GetProcessMapLists(SPWeb site)
        {
            List<SharepointItem> sharepointItems = new List<SharepointItem>();
            foreach (SPList list in site.Lists)
            {
                if (SharePointUtil.IsProcessMapList(list) && !list.Hidden)
                {
                    sharepointItems.Add(new SharepointItem(list));
                }
            }
            return sharepointItems;
        }

        /// <summary>
        /// Throws when the URL does not resolve to a list. The up row comes first, followed by the
        /// items of the folder named by the URL's item path, with the query limited to that folder
        /// through SPQuery.Folder.
        /// </summary>
        private List<SharepointItem> GetListContent(string url)
        {
            List<SharepointItem> sharepointItems = new List<SharepointItem>();
            using (SPUrl spUrl = new SPUrl(url))
            {
                if (spUrl.List == null)
                {
                    throw new Exception("Could not find list at URL: " + url);
                }

                SharepointItem upItem = GetUpItem();
                sharepointItems.Add(upItem);

                SPFolder folder = SharePointUtil.GetFolder(spUrl.List, spUrl.ItemPath);
                SPQuery query = new SPQuery { Folder = folder };
                SPListItemCollection items = spUrl.List.GetItems(query);
                foreach (SPListItem item in items)
                {
                    sharepointItems.Add(new SharepointItem(item));
                }
                return sharepointItems;
            }
        }

        /// <summary>
        /// Points at the second URL from the top of SelectedUrl, which is the parent level, so the
        /// path must hold at least two entries. At the site collection level under a web
        /// application, this is the empty string pushed for the web application.
        /// </summary>
        private SharepointItem GetUpItem()
        {
            SharepointItem upSharepointItem = new SharepointItem
            {
                Title = ".." + Properties.ProcessMap.ProcessMapBrowserUp,
                IconUrl = "/_layouts/images/upfolder.gif",
                Type = "Up",
                IsContainer = true,
                Url = SelectedUrl.ToArray()[1]
            };
            return upSharepointItem;
        }
    }

    /// <summary>
    /// Row model bound to the grids. Type is sent back by the client handlers and becomes the type
    /// of the next path level, and Url is the grid's data key.
    /// </summary>
    public class SharepointItem
    {
        public string Type;

        public string Title { get; set; }
        public string IconUrl { get; set; }
        public bool IsContainer { get; set; }
        public string Url { get; set; }

        public SharepointItem()
        {
        }

        public SharepointItem(SPSite siteCollection)
        {
            Title = siteCollection.RootWeb.Title;
            IconUrl = "/_layouts/images/stsicon.gif";
            IsContainer = true;
            Type = "Site Collection";
            Url = siteCollection.Url;
        }

        public SharepointItem(SPWeb site)
        {
            Title = site.Title;
            IconUrl = "/_layouts/images/stsicon.gif";
            IsContainer = true;
            Type = "Site";
            Url = site.Url;
        }

        /// <summary>
        /// The list URL is the parent web URL joined with the root folder URL, the same form
        /// InitializeTreePath pushes for a list.
        /// </summary>
        public SharepointItem(SPList list)
        {
            Title = list.Title;
            IconUrl = list.ImageUrl;
            IsContainer = true;
            Type = "List";
            Url = list.ParentWeb.Url + "/" + list.RootFolder.Url;
        }

        /// <summary>
        /// The process map check comes first, so folders in such a list are also typed ProcessMap
        /// and get a short URL. Folders and documents elsewhere get web URL plus item URL. Any
        /// other item links to the list's DispForm.aspx with its ID.
        /// </summary>
        public SharepointItem(SPListItem item)
        {
            Title = item.DisplayName;
            IsContainer = item.FileSystemObjectType == SPFileSystemObjectType.Folder;
            bool isDocument = item.File != null;
            Url = item.Url;

            if (SharePointUtil.IsProcessMapList(item.ParentList))
            {
                Type = "ProcessMap";
                IconUrl = "/_layouts/images/icgen.gif";
                Url = SPUrl.CreateShortUrl(item);
            }
            else if (IsContainer)
            {
                Type = "Folder";
                IconUrl = "/_layouts/images/folder.gif";
                Url = item.Web.Url + "/" + item.Url;
            }
            else if (isDocument)
            {
                Type = "Document";
                IconUrl = "/_layouts/images/ictxt.gif";
                Url = item.Web.Url + "/" + item.Url;
            }
            else
            {
                Type = "Item";
                IconUrl = "/_layouts/images/icgen.gif";
                SPUrl shortUrl = new SPUrl(item.Web.Url + "/" + item.Url);
                Url = shortUrl.ListUrl + "/DispForm.aspx?ID=" + item.ID;
            }
        }
    }
}
