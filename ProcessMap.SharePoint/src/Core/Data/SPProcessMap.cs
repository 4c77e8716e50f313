using System;
using Microsoft.SharePoint;
using ProcessMap.Server;
using ProcessMap.Server.Configuration;
using ProcessMapEditor.Data.V3;
using ProcessMap.Server.Common;

namespace ProcessMap.SharePoint.Core.Data
{
    /// <summary>
    /// Provides access to the xml and html of an existing ProcessMap stored in a SPListItem
    /// </summary>
    public class SPProcessMap : IDisposable
    {
        #region Fields
        private const String XmlDefinitionName = "XmlDefinition";
        private const String HtmlDefinitionName = "HtmlDefinition";
        private const String DescriptionName = "Description";
        private const String ProcessOwnerName = "ProcessOwner";
        private Uri _imageUrl;
        private SPListItem _item;
        private ProcessMapImageData _processMapImageData;
        private static String _imageName;
        private ProcessMapProperties _processMapProperties;
        private String _altText;
        private SPUrl _spurl;
        #endregion
        
        #region Properties

        /// <summary>
        /// The ProcessMap meta information XML that drives the ProcessMapEditor
        /// The XmlDefinition is used to generate an image that is served through httphandlers.  
        /// </summary>
        public String XmlDefinition
        {
            get { return _item[XmlDefinitionName] as String; }
            set { _item[XmlDefinitionName] = value; }
        }
        
        public DateTime Modified
        {
            // The cast throws if the Modified field holds no value.
            get { return (DateTime)Item["Modified"]; }
            set { Item["Modified"] = value; }
        }

        /// <summary>
        /// This date/time contains the cached image's last modified date
        /// This can be used when interrogating whether the cache needs to be updated.    
        /// </summary>
        public DateTime? CachedDataModified
        {
            get
            {
                SPFile f = GetProcessMapImageFile();
                if(f == null)
                    return null;
                return f.TimeLastModified;
            }
        }

        /// <summary>
        /// The HTML of the ProcessMap image
        /// This is used to generate a client-side image map of a region of an image
        /// </summary>
        public String HtmlDefinition
        {
            get { return _item[HtmlDefinitionName] as String; }
            set { _item[HtmlDefinitionName] = value; }
        }

        /// <summary>
        /// Description column of the SPList
        /// </summary>
        public String Description
        {
            get { return _item[DescriptionName] as String; }
            set { _item[DescriptionName] = value; }
        }

        /// <summary>
        /// Process owner column of the SPList
        /// </summary>
        public String ProcessOwner
        {
            get { return _item[ProcessOwnerName] as String; }
            set { _item[ProcessOwnerName] = value; }
        }

        /// <summary>
        /// URI to ProcessMapImage.axd handler
        /// </summary>
        public Uri ImageUrl
        {
            get
            {
                // Only a non-null URL stays cached. When XmlDefinition is empty the lookup runs
                // again on every read.
                if (_imageUrl == null)
                {
                    _imageUrl = GetProcessMapImageUrl(_item);
                }
                return _imageUrl;
            }
        }

        /// <summary>
        /// Title of the SPList
        /// </summary>
        public String Title
        {
            get { return _item.Title; }
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public SPListItem Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets or sets the PRocess Map image data.
        /// </summary>
        /// <value>The PRocess Map image data.</value>
        internal ProcessMapImageData ProcessMapImageData
        {
            get
            {
                if (_processMapImageData == null)
                {
                    _processMapImageData = GetProcessMapImageData();
                }
                return _processMapImageData;
            }

            // The value is cached before it is saved, so a later get returns it without rereading
            // the attachment. It is only stored when Update is called.
            set
            {
                _processMapImageData = value;
                SaveProcessMapImageData(value);
            }
        }

        //cannot be changed at runtime
        private static String ImageName
        {
            // The name is built once per process from Drawer.ImageExtension. For example, an
            // extension of ".png" gives "ProcessMapImage.png".
            get { return _imageName ?? (_imageName = "ProcessMapImage" + Drawer.ImageExtension); }
        }

        /// <summary>
        /// Gets the ProcessMap properties (Title, mapName, etc)
        /// </summary>
        public ProcessMapProperties ProcessMapProperties
        {
            // This is parsed once from XmlDefinition. A later change to XmlDefinition does not
            // refresh it.
            get { return _processMapProperties ?? (_processMapProperties = ProcessMapProperties.LoadProcessMapProperties(XmlDefinition)); }
        }

        /// <summary>
        /// Gets the alt text for the html definition
        /// </summary>
        private String AltText
        {
            get
            {
                // Like the properties, this is derived once from XmlDefinition and kept for the
                // life of the instance.
                if (_altText == null)
                {
                    _altText = ProcessMapUtil.GetAltText(XmlDefinition);
                }
                return _altText;
            }
        }
        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="identifier"></param>
        public SPProcessMap(String identifier)
        {
            // The identifier must resolve to a list, then to a folder, then to that folder's item.
            // Each missing step throws an ArgumentException.
            _spurl = new SPUrl(identifier);
            if (_spurl.List == null)
                throw new ArgumentException(String.Format("Cannot find a list named {0} on the web {1}", _spurl.ListPath, _spurl.Web.Url));

            SPFolder folder = SharePointUtil.GetFolder(_spurl.List, _spurl.ItemPath);
            if (folder == null)
                throw new ArgumentException(String.Format("Cannot find folder {0} in list {1}", _spurl.ItemPath, _spurl.List.RootFolder.Url));

            _item = folder.Item;
            if (_item == null)
                throw new ArgumentException(String.Format("The identifier {0} doesn't refer to a ProcessMapItem.", identifier));
        }

        #region Methods

        /// <summary>
        /// Indexes the of attachment.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private Int32 IndexOfAttachment(String name)
        {
            Int32 index = -1;
            // The comparison is exact and case-sensitive. The first match wins, and -1 is returned
            // when no attachment has this name.
            for (Int32 i = 0; i < _item.Attachments.Count; i++)
            {
                if (_item.Attachments[i] == name)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Gets the process map image data.
        /// </summary>
        /// <returns></returns>
        private ProcessMapImageData GetProcessMapImageData()
        {
            SPFile file = GetProcessMapImageFile();
            if (file == null) { return null; }

            var result = new ProcessMapImageData
            {
                ContentType = ProcessMapConfigurationSection.Instance.ProcessMapImageContentType,
                Data = file.OpenBinary(),
                Html = HtmlDefinition,
                AltText = AltText
            };

            return result;
        }

        /// <summary>
        /// Gets the process map image file.
        /// </summary>
        /// <returns></returns>
        private SPFile GetProcessMapImageFile()
        {
            Int32 imageIndex = IndexOfAttachment(ImageName);
            if (imageIndex == -1) { return null; }
            // The attachment list is checked first, so a null result always means no image is
            // attached.
            return _item.ParentList.ParentWeb.GetFile(_item.Attachments.UrlPrefix + ImageName);
        }

        /// <summary>
        /// Saves the process map image data.
        /// </summary>
        /// <param name="processMapImageData">The process map image data.</param>
        private void SaveProcessMapImageData(ProcessMapImageData processMapImageData)
        {
            if (processMapImageData == null)
            {
                throw new ArgumentNullException("processMapImageData");
            }

            try
            {
                Byte[] imageData = processMapImageData.Data;

                // An empty array is rejected the same way as null, so an image attachment is never
                // written without content.
                if (imageData == null || imageData.Length == 0)
                    throw new ApplicationException("The supplied ImageData in the processMapImageData is null");	

                // Any existing image attachment is deleted first, so the item keeps a single image
                // under ImageName.
                if (IndexOfAttachment(ImageName) >= 0)
                {
                    _item.Attachments.Delete(ImageName);
                }

                _item.Attachments.Add(ImageName, imageData);
                HtmlDefinition = processMapImageData.Html; // sets this._item["HtmlDefinition"]. 
            }
            catch (Exception ex)
            {
                // Every failure, including the empty-data check above, reaches callers as an
                // ApplicationException with the original as the inner exception.
                throw new ApplicationException("Error saving processmap data to SharePoint." + ex.Message, ex);
            }
        }

        /// <summary>
        /// Dispose of this's member resources.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // Only the SPUrl is released here. Clearing the item makes later use of this instance
            // fail instead of touching the list.
            if (_spurl != null)
            {
                _spurl.Dispose();
                _spurl = null;
            }

            _item = null;
        }

        /// <summary>
        /// Gets the process map image URL.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public static Uri GetProcessMapImageUrl(SPListItem item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // The item is reopened through its full web-relative URL. No URL is returned while the
            // map has no XmlDefinition.
            using (SPProcessMap processMap = new SPProcessMap(String.Format("{0}/{1}", item.Web.Url, item.Url)))
            {
                if (String.IsNullOrEmpty(processMap.XmlDefinition)) return null;
            }

            // The result has the form {web}/{item url}/ProcessMapImage.axd, so the handler is
            // addressed relative to the item.
            Uri url = new Uri(String.Format("{0}/{1}/{2}", item.Web.Url, item.Url, "ProcessMapImage.axd"));
            return url;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Persists the ProcessMap to SharePoint.
        /// </summary>
        public void Update()
        {
            // The site's current setting is read first so it can be put back afterwards. Unsafe
            // updates are switched on, and the web updated, only when they were off, so a site
            // that already allowed them is never changed.
            Boolean allowUnsafeUpdates = _item.Web.AllowUnsafeUpdates;
            if (!allowUnsafeUpdates)
            {
                // set the connection so you can perform updates.
                _item.Web.AllowUnsafeUpdates = true;
                _item.Web.Update();		
            }

            // This writes every pending column change and attachment change made through the
            // setters and through ProcessMapImageData. Until this call nothing set on the item is
            // stored in the list.
            _item.Update();

            if (!allowUnsafeUpdates)
            {
                // reset the connection to its default
                _item.Web.AllowUnsafeUpdates = false;
                _item.Web.Update();	
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
