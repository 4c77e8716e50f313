/*
 * Gives layouts pages lazy, cached access to the list and item named by the ListId and ItemId
 * request parameters, and to URLs derived from them. Each property resolves once and throws an
 * ApplicationException with a descriptive message when a needed parameter is missing or names
 * nothing. ListItem depends on List, and List depends on ListId. ParentWebUrl uses the list's web
 * when ListId is given, and otherwise the part of the request URL before /_layouts/.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using ProcessMap.SharePoint.Properties;
using ProcessMapEditor.Data;


namespace ProcessMap.SharePoint.Core.WebPages
{
    /// <summary>
    /// Base class for pages that launch a ListItem-based application.
    /// </summary>
    public class ListItemBasePage : LayoutsPageBase
    {
		#region Private data fields

        private SPListItem _item;
        private SPList _list;
        private Guid? _listId;
        private string _siteCollectionUrl;
        private string _parentWebUrl;

	    #endregion Private data fields

        #region Protected properties

        protected SPListItem ListItem {
            get {
                if (_item == null)
                {
                    string itemid = Request["ItemId"];
					if (string.IsNullOrEmpty(itemid))
					{
						throw new ApplicationException("Missing parameter ItemId");
					}
					// A non-numeric ItemId throws a FormatException here, not an
					// ApplicationException.
					int id = Convert.ToInt32(itemid);

					try
					{
						// An id unknown to GetItemById is turned into an ApplicationException that
						// names the list's root folder.
						_item = List.GetItemById(id);
					}
					catch (ArgumentOutOfRangeException ex)
					{
						throw new ApplicationException(string.Format("Cannot find item {0} on list {1}", id, List.RootFolder.Url), ex);
					}

					if (_item == null)
					{
						throw new ApplicationException(string.Format("Cannot find item {0} on list {1}", id, List.RootFolder.Url));
					}	
                }
                return _item;
            }
        }

		protected SPList List
		{
			get
			{
				if (_list == null)
				{
					if (ListId == Guid.Empty)
					{
						throw new ApplicationException("Missing parameter ListId");
					}

					try
					{
						_list = Web.Lists[ListId];
					}
					catch (ArgumentOutOfRangeException ex)
					{
						throw new ApplicationException(string.Format("Cannot find list {0} on site {1}", ListId, Web.Url), ex);
					}

					if (_list == null)
					{
						throw new ApplicationException(string.Format("Cannot find list {0} on site {1}", ListId, Web.Url));
					}
				}
				return _list;
			}
		}

		protected Guid ListId
		{
			get
			{
                if (!_listId.HasValue)
			    {
                    var s = Request["ListId"];
			        // A missing or empty ListId becomes Guid.Empty, which callers treat as no
			        // list; a malformed value throws from the Guid constructor. The nullable field
			        // caches the result, Guid.Empty included, so the parameter is parsed only
			        // once.
			        _listId =string.IsNullOrEmpty(s) ? Guid.Empty : new Guid(s); ;
			    }
                return _listId.Value;
            }
		}

        protected string SiteCollectionUrl
        {
            get
            {
                if (_siteCollectionUrl == null)
                {
                    string url = Request.Url.ToString();
                    Match m=Regex.Match(url,"^(.+)/_layouts/",RegexOptions.IgnoreCase);

                    if(m.Success)
                    {
                      url=m.Groups[1].Value;
                    }
                    else
                    {
                        throw new ApplicationException("Cannot find /_layouts/ in url " + url );
                    }
                    _siteCollectionUrl = url;
                }
                return _siteCollectionUrl;
            }
        }
		protected string ParentWebUrl
		{
			get
			{
			    if (_parentWebUrl == null)
			    {
                    // Because List is read here, an invalid ListId throws instead of falling back
                    // to the site collection URL.
                    _parentWebUrl = ListId != Guid.Empty ? List.ParentWeb.Url : SiteCollectionUrl;
			    }

			    if (_parentWebUrl == null)
                {
                    throw new ApplicationException(
                        "Cannot calculate ParentWebUrl, missing both listId and siteCollectionUrl, you need to supply atleast one of them.");
                }

                return _parentWebUrl;
			}
		}

        #endregion Protected properties
    }
}
