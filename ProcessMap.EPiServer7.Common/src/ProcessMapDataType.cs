/*
 * Holds the value of a process map property: one file name, serialized as JSON with only that
 * name, plus read-only and modified flags that follow the IReadOnly pattern. Parse turns stored
 * text or a JObject back into an instance, and ToString produces the stored form. ToHtml and the
 * static GetHtml render the map as header links for the script and stylesheet, then an image with
 * a client-side image map looked up through DataService, or an edit placeholder in edit mode.
 * Equality and hashing depend on the file name alone.
 */
using System;
using System.Globalization;
using System.Web;
using EPiServer.Core;
using EPiServer.Data.Entity;
using EPiServer.Editor;
using EPiServer.ServiceLocation;
using EPiServer.Util;
using EPiServer.Web.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProcessMap.EPiServer7.Common.Core;
using ProcessMap.EPiServer7.Common.Plugins.ProcessMap;
using ProcessMap.EPiServerX.Common.Extensions.ProcessMapExtension;
using ProcessMap.Server;
using ProcessMap.Server.Common;

namespace ProcessMap.EPiServer7.Common
{
    /// <summary>
    /// Once MakeReadOnly is called, every setter throws NotSupportedException; CreateWritableClone
    /// is the way back to an editable copy.
    /// </summary>
    [Serializable]
    public class ProcessMapDataType : IReadOnly<ProcessMapDataType>
    {
        private string _filename;
        private bool _isReadOnly;
        private bool _isModified;

        /// <summary>
        /// Filename, has to be unique across the entire installation
        /// </summary>
        [JsonProperty(PropertyName = "Filename")]
        public string Filename
        {
            get { return _filename; }
            set
            {
                // The read-only check comes before the comparison, so even assigning the current
                // name throws on a frozen instance.
                ThrowIfReadOnly();
                if (value != _filename)
                {
                    // Only a real change marks the value modified; assigning the same name leaves
                    // the flag as it was.
                    IsModified = true;
                    _filename = value;
                }
            }
        }


        [JsonIgnore]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        [JsonIgnore]
        public bool IsModified
        {
            get
            {
                return _isModified;
            }
            set
            {
                // Setting or clearing the flag is also blocked on a read-only instance.
                ThrowIfReadOnly();
                _isModified = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ProcessMapDataType"/> instance is null.
        /// </summary>
        /// <value><c>true</c> if this instance is null; otherwise, <c>false</c>.</value>
        [JsonIgnore]
        public bool IsNull
        {
            // A null or empty name counts as no value; PropertyProcessMapBase treats such an
            // instance as cleared and stores it through Clear.
            get { return String.IsNullOrEmpty(Filename); }
        }

        public ProcessMapDataType() { }

        public ProcessMapDataType(string filename)
        {
            // Goes through the setter, so any non-null name, even an empty one, starts with
            // IsModified true.
            Filename = filename;
        }

        public override string ToString()
        {
            // Only Filename is written because the other properties are JsonIgnore, giving for
            // example {"Filename":"map1.xml"}; this is the text Parse reads back.
            return JsonConvert.SerializeObject(this);
        }

        public string ToHtml()
        {
            // The layer id is the file name up to its first dot, so map1.xml gives map1; a name
            // without a dot gives an empty string.
            string identifier = String.IsNullOrEmpty(Filename) || !Filename.Contains(".") ? String.Empty : Filename.Substring(0, Filename.IndexOf(".", StringComparison.Ordinal));

            PageRouteHelper helper = ServiceLocator.Current.GetInstance<PageRouteHelper>();
            // Needs the current request to be routed to a page, whose version status decides
            // between the published and pending image.
            PageData page = helper.Page;

            string headerData = GetHeaderLinks();
            // The full file name is passed as GetHtml's identifier and the dot-trimmed name as its
            // uniqueId.
            headerData += GetHtml(Filename, page.Status, identifier);

            
                return headerData;
        }

        /// <summary>
        /// Builds the image and map markup for one stored map; in edit mode a missing name or
        /// missing image yields a clickable placeholder, outside edit mode an empty string.
        /// </summary>
        public static string GetHtml(string identifier, VersionStatus status, string uniqueId)
        {
            if (String.IsNullOrEmpty(identifier))
            {
                // Close the call if no identifier was set, and not in edit-mode
                if (!PageEditing.PageIsInEditMode)
                {
                    return String.Empty;
                }
                return "<div class=\"ivEmptyActions\" style=\"text-align: center; padding-top: 170px; width: 100%; display: inline-block; background-position: 50% 30px; background-repeat: no-repeat; background-image: url(data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAMYAAABQCAYAAABCpAoDAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAA4RJREFUeNrsnd1qGkEYhkd34w+Uqie1UL2EeAWlhUB6L7mG5rDmFnKSOwkNFHoD2vOcpEWbpv6UYtT1pzNb01CYjY5rNDvzPLDoSSLfO/OwszLzmep0OkLx9erqrXw5ktdreb0SyeabvD7L63S/VvskAAxJKTGkFB88z3tfKBZFNpsV8n2ii5pOp2I0Gol+r6fe16Ucxww1GInRbDQOfN//+KJcFul02qriZrOZ+HF9LYIgeCflOGe4YVWUCUeFQsE6KcLiZE3PZW2LJSKAkRiH2VzO2gJzf2s7ZKjBVIyCjXeLf2vFVEq9PGOowVQMAEAMAMQAQAwAxABADADEAEAMAMQASJAYfbXZzlbm87l6+c1Qg6kYF2qLtq0Mh0P1ws5aMBbj9Fe/L2y8a6iaVG2qRoYaTPjvoFKxWBQZSw4qjeVdsMdBJYgjhkLKcSDuj7a+THhdbXF/tPWCYQZjMZqNxi4+dyyvzCb+kZz4jCI8yjMGACAGwApLqcX3/FvlS7MZLqVYBgF3DADEAEAMAPueMfi6NvbzUqInAM953DEAEAMg1lKKbudLl0pW5lKpVsNcSqUSFkSJQbfzSCmszkXKcYwY0Q/fdDvXS0Eujj9j0O1cD7k4LgbdzvWQi+Ni0O1cD7k4LgYAIAYAYgCshe9KoYszIDr2mAbgrBjCfNPinOnBUgoAXLxjmG6vTvp2cuCOAYAYANsSg27nesjFcTHodq6HXBwXg27nesjFZTEq1ep5EAT17+22uB0MwsMsSUfVoGpRNana1jlzoP7G9lzU2KOAHrqdL0EdWLIxFylFmAsn+JaIsU2khGM5MBtpn7Prge12u4meAIihx5eTdCcfvKnP3fXA7io/xHj8h28AeCJisKMVnvYzBj8DAMBSCgAxANZeStHtPPayMNETIG5+ttbPHQMAMQBWXErR7XzpUoFu5w7lcjdf6Hb+8ODT7dzBXNR8odt59OCTi8O50O08GnJxOBe6nUdDLg7nQrfzaMjF4Vz4uhZAt6wiAgDEAEAMgHXhZwAcPzT1QC6I4QL7tVrGcMLMycXdXFhKASAGAGIAxBKDrt56yMXhXOh2Hg25OJwL3c6jIReHc/HqJyeXvW53bzAYvPE9L9x6m/RNYuHBE2n+z5sbMZlM1MGTM9P/US6XL1utltW5VKrVs3w+Ty6a+UK38yXQ7dytXO7myx8BBgBjWK9S8x29jgAAAABJRU5ErkJggg==);\"><p style=\"font-weight: bold;\">Click to edit the processmap</p></div>";
            }

            // Anything from the first pipe onward is dropped before the lookup.
            if (identifier.Contains("|"))
            {
                identifier = identifier.Substring(0, identifier.IndexOf("|", StringComparison.Ordinal));
            }

            // Example: map1.xml|x on a published page becomes the key published__map1.xml; every
            // other status uses the pending__ prefix.
            if (status == VersionStatus.Published)
            {
                identifier = "published__" + identifier;
            }
            else
            {
                identifier = "pending__" + identifier;
            }

            ProcessMapImageData imageData = DataService.Instance.GetProcessMapImageData(identifier);
            if (imageData == null)
            {
                // Close the call if no image data was found, and not in edit-mode
                if (!PageEditing.PageIsInEditMode)
                {
                    return String.Empty;
                }
                return "<div class=\"ivEmptyActions\" style=\"text-align: center; padding-top: 170px; width: 100%; display: inline-block; background-position: 50% 30px; background-repeat: no-repeat; background-image: url(data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAMYAAABQCAYAAABCpAoDAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAA4RJREFUeNrsnd1qGkEYhkd34w+Uqie1UL2EeAWlhUB6L7mG5rDmFnKSOwkNFHoD2vOcpEWbpv6UYtT1pzNb01CYjY5rNDvzPLDoSSLfO/OwszLzmep0OkLx9erqrXw5ktdreb0SyeabvD7L63S/VvskAAxJKTGkFB88z3tfKBZFNpsV8n2ii5pOp2I0Gol+r6fe16Ucxww1GInRbDQOfN//+KJcFul02qriZrOZ+HF9LYIgeCflOGe4YVWUCUeFQsE6KcLiZE3PZW2LJSKAkRiH2VzO2gJzf2s7ZKjBVIyCjXeLf2vFVEq9PGOowVQMAEAMAMQAQAwAxABADADEAEAMAMQASJAYfbXZzlbm87l6+c1Qg6kYF2qLtq0Mh0P1ws5aMBbj9Fe/L2y8a6iaVG2qRoYaTPjvoFKxWBQZSw4qjeVdsMdBJYgjhkLKcSDuj7a+THhdbXF/tPWCYQZjMZqNxi4+dyyvzCb+kZz4jCI8yjMGACAGwApLqcX3/FvlS7MZLqVYBgF3DADEAEAMAPueMfi6NvbzUqInAM953DEAEAMg1lKKbudLl0pW5lKpVsNcSqUSFkSJQbfzSCmszkXKcYwY0Q/fdDvXS0Eujj9j0O1cD7k4LgbdzvWQi+Ni0O1cD7k4LgYAIAYAYgCshe9KoYszIDr2mAbgrBjCfNPinOnBUgoAXLxjmG6vTvp2cuCOAYAYANsSg27nesjFcTHodq6HXBwXg27nesjFZTEq1ep5EAT17+22uB0MwsMsSUfVoGpRNana1jlzoP7G9lzU2KOAHrqdL0EdWLIxFylFmAsn+JaIsU2khGM5MBtpn7Prge12u4meAIihx5eTdCcfvKnP3fXA7io/xHj8h28AeCJisKMVnvYzBj8DAMBSCgAxANZeStHtPPayMNETIG5+ttbPHQMAMQBWXErR7XzpUoFu5w7lcjdf6Hb+8ODT7dzBXNR8odt59OCTi8O50O08GnJxOBe6nUdDLg7nQrfzaMjF4Vz4uhZAt6wiAgDEAEAMgHXhZwAcPzT1QC6I4QL7tVrGcMLMycXdXFhKASAGAGIAxBKDrt56yMXhXOh2Hg25OJwL3c6jIReHc/HqJyeXvW53bzAYvPE9L9x6m/RNYuHBE2n+z5sbMZlM1MGTM9P/US6XL1utltW5VKrVs3w+Ty6a+UK38yXQ7dytXO7myx8BBgBjWK9S8x29jgAAAABJRU5ErkJggg==);\"><p style=\"font-weight: bold;\">Click to edit the processmap</p></div>";
            }

            // The map name ties the img usemap attribute to the map markup that Drawer.FixHtml
            // produces.
            var htmlHelper = new HtmlMapHelper
                                 {
                                     MapName = uniqueId + "_Map",
                                     OpenProcessMapName = uniqueId + "_LoadProcessMap",
                                     UniqueLayerId = uniqueId
                                 };

            string queryString = "?lastEdit={0}";
            // The last-modified ticks, formatted in invariant culture, change the image URL
            // whenever the stored map changes, so a cached image is not reused.
            string lastEditQueryStringParameter = String.Format(queryString, imageData.LastModified.Ticks.ToString(CultureInfo.InvariantCulture));

            var imageUrl = imageData.ImageUrl + lastEditQueryStringParameter;
            // Alt text falls back to the configured text and then to an empty string; it is
            // HTML-encoded when placed in the tag.
            var altText = !String.IsNullOrEmpty(imageData.AltText) ? imageData.AltText : BaseEPiUtil.Configuration.AltText??"";

            var imageTag = "<img src=\"" + imageUrl + "\" alt=\"" + HttpUtility.HtmlEncode(altText) + "\" usemap=\"#" + htmlHelper.MapName + "\">";

            var mapHtml = Drawer.FixHtml(imageData.Html, htmlHelper);

            return imageTag + mapHtml;
        }

        /// <summary>
        /// Emits the stylesheet link before the script tag; a configured CSS path replaces the
        /// bundled pm-style.css, while the script always comes from the extension's virtual
        /// directory.
        /// </summary>
        public static string GetHeaderLinks()
        {
            // retrieves the config, if set
            string stylePath = BaseEPiUtil.Configuration.CssPath;
            
            string virtualDir = EPiUtil.ProcessMapExtensionVirtualDir;

            string jsPath = virtualDir + "script/pm-property.js";

            string scriptTag = string.Format("<script src=\"{0}\" type=\"text/javascript\"></script>", jsPath);
            string cssTag;
            if (!String.IsNullOrEmpty(stylePath))
            {
                cssTag = "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + stylePath + "\" />";
            }
            else
            {
                cssTag = "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + virtualDir + "style/pm-style.css\" />";
            }
            return cssTag + scriptTag;
        }

       
        public static ProcessMapDataType Parse(JObject jObject)
        {
            // TypeNameHandling.None keeps $type hints in the JSON from choosing the created type.
            JsonSerializer jsonSerializer = new JsonSerializer {TypeNameHandling = TypeNameHandling.None};
            ProcessMapDataType result = null;

            if (jObject != null)
            {
                result = jObject.ToObject<ProcessMapDataType>(jsonSerializer);
            }
         
            // A null JObject or a null conversion result gives an empty instance rather than null.
            return result ?? new ProcessMapDataType();
        }
        
        /// <summary>
        /// Empty input gives an empty instance; a value ending in .xml, in any case, is taken as a
        /// bare file name instead of JSON.
        /// </summary>
        public static ProcessMapDataType Parse(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return new ProcessMapDataType();
            }

            // hack to support legacy property values
            if (value.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                return new ProcessMapDataType(value);
            }
            
            return JsonConvert.DeserializeObject<ProcessMapDataType>(value);
        }

        public void MakeReadOnly()
        {
            _isReadOnly = true;
        }

        /// <summary>
        /// The new instance is writable while Filename is assigned, so a non-null name leaves the
        /// clone with IsModified true.
        /// </summary>
        public ProcessMapDataType CreateWritableClone()
        {
            return new ProcessMapDataType
                       {
                           Filename = Filename,
                           _isReadOnly = false
                       };
        }

        object IReadOnly.CreateWritableClone()
        {
            return CreateWritableClone();
        }

        private void ThrowIfReadOnly()
        {
            if (IsReadOnly)
                throw new NotSupportedException("The ProcessMapDataType instance is read-only.");
        }

        public ProcessMapDataType Copy()
        {
            // MemberwiseClone copies all three fields, so unlike CreateWritableClone the copy
            // keeps the read-only and modified flags.
            ProcessMapDataType clone = (ProcessMapDataType)MemberwiseClone();
            return clone;
        }

        #region Equality

        /// <summary>
        /// Ordinal comparison of the names; two null names are equal.
        /// </summary>
        protected bool Equals(ProcessMapDataType other)
        {
            return string.Equals(_filename, other._filename);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((ProcessMapDataType)obj);
        }

        public override int GetHashCode()
        {
            // Matches Equals by hashing only the name, with a null name hashing to 0.
            return (_filename != null ? _filename.GetHashCode() : 0);
        }

        #endregion Equality
    }
}
