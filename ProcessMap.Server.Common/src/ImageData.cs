namespace ProcessMap.Server.Common
{
    /// <summary>
    /// Carries one image: its raw bytes with their content type, or an address to fetch it from,
    /// plus alternative text. Every property starts null.
    /// </summary>
    public class ImageData
    {

        public string ContentType
        {
            get;
            set;
        }

        public byte[] Data
        {
            get;
            set;
        }

        /// <summary>
        /// Alternative text for the image.
        /// </summary>
        public string AltText
        {
            get;
            set;
        }

        /// <summary>
        /// URL to the image.
        /// </summary>
        public string ImageUrl
        {
            get;
            set;
        }


    }
}
