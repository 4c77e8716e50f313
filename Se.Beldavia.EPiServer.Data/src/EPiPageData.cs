/*
 * Wraps an EPiServer PageData and exposes its IDs, name, link URL and version status as plain
 * properties. A wrapper is built either from an already loaded page or by fetching, through the
 * data factory, the page version named by a page ID and work ID.
 */
using System;
using EPiServer.Core;
using static EPiServer.Global;
using EPiServer;

namespace Se.Beldavia.EPiServer.Data
{
    public class EPiPageData
    {
        private PageData _pageData;

        public PageData PageData
        {
            get { return _pageData; }
        }

        public int WorkPageId
        {
            get { return PageData.PageLink.WorkID; }
        }

        public int PageId
        {
            get { return PageData.PageLink.ID; }
        }

        public string PageName
        {
            get { return PageData.PageName; }
        }

        public string PageLinkUrl
        {
            get { return PageData.LinkURL; }
        }

        public VersionStatus VersionStatus
        {
            get 
            {
                // Stays 0 when the page has no PageWorkStatus property or that property is not a
                // PropertyNumber, so the cast then yields the VersionStatus value 0.
                int versionStatus = 0;
                PropertyNumber num = PageData.Property["PageWorkStatus"] as PropertyNumber;
                if (num != null)
                {
                    versionStatus = num.Number;
                }
                return (VersionStatus)versionStatus; 
            }
        }

        public string VersionStatusTranslatedName
        {
            // The translation key is the status name in lower case; a member named CheckedOut
            // would give /versionstatus/checkedout.
            get { return EPLang.Translate("/versionstatus/" + VersionStatus.ToString().ToLower()); }
        }


        public EPiPageData(PageData pageData)
        {
            _pageData = pageData;
        }

        public EPiPageData(int pageId, int workPageId)
        {
            PageReference pageReference = new PageReference(pageId, workPageId);
            _pageData = EPDataFactory.GetPage(pageReference);
        }
    }
}
