using System.Collections.Generic;
using System.Text.RegularExpressions;
using ProcessMap.Server.Common;

namespace ProcessMap.Server
{
    /// <summary>
    /// Used for managing a Dictionary of document type ImageData objects
    /// </summary>
    public static class DictionaryDocumentTypesImageDataExtensions
    {
        /// <summary>
        /// Adds the image of a document type.
        /// </summary>
        /// <param name="dict">The dictionary.</param>
        /// <param name="filename">The filename.</param>
        /// <param name="image">The image bytes.</param>
        /// <returns>true if the image was added; otherwise false.</returns>
        public static bool AddImage(this Dictionary<ProcessMapEditor.Data.DocumentTypes, ImageData> dict, string filename, byte[] image)
        {
            // Every reject path returns false instead of throwing, so callers can feed in any
            // resource name.
            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }
            if (image == null || image.Length == 0)
            {
                return false;
            }

            // The name must have exactly one dot, such as "Name.png"; a name with a second dot or
            // without an extension is rejected.
            var match = Regex.Match(filename, @"^(?<DocumentTypeName>[^\.]+)\.(?<Extension>[^\.]+)$");
            if (!match.Success)
            {
                return false;
            }


            string documentTypeName = match.Groups["DocumentTypeName"].Value;

            var documentTypeEnum = Beldavia.EnumUtil.ParseValidEnum(typeof(ProcessMapEditor.Data.DocumentTypes), documentTypeName) as ProcessMapEditor.Data.DocumentTypes?;
            if(!documentTypeEnum.HasValue)
            {
                return false;
            }

            var imageData = new ImageData();

            // The extension match ignores case, so "PNG" and "png" both give "image/png".
            string imageExtension = match.Groups["Extension"].Value.ToLower();
            switch (imageExtension)
            {
                case "png":
                    imageData.ContentType = "image/png";
                    break;
                case "jpg":
                    imageData.ContentType = "image/jpg";
                    break;
                case "gif":
                    imageData.ContentType = "image/gif";
                    break;
                default:
                    return false;
            }

            if(dict.ContainsKey(documentTypeEnum.Value))
            {
                var currentImage = dict[documentTypeEnum.Value];

                //Replace the image if the order is better, if not exit
                const int CommonOrder = -1;
                // Lower index means preferred: png 0, gif 1, jpg 2. With a png already stored, a
                // later gif gives 1 < 0 false and is dropped; with a jpg stored, a png gives 0 < 2
                // and replaces it.
                var newImageOrder = OrderOfDocumentContentTypes.IndexOf(imageData.ContentType);
                var oldImageOrder = OrderOfDocumentContentTypes.IndexOf(currentImage.ContentType);
                // An equal rank, a duplicate of the same type, keeps the first image added.
                if(newImageOrder > CommonOrder && newImageOrder < oldImageOrder)
                {
                    dict.Remove(documentTypeEnum.Value);
                }
                else
                {
                    return false;
                }
            }
            // The byte array is stored as is, not copied.
            imageData.Data = image;
            dict.Add(documentTypeEnum.Value, imageData);

            return true;
        }

        /// <summary>
        /// The order of preference of different image content types
        /// </summary>
        public static readonly List<string> OrderOfDocumentContentTypes = new List<string> { "image/png", "image/gif", "image/jpg" };

    }
}
