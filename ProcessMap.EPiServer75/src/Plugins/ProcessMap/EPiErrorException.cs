/*
 * An exception that keeps the path given to its constructors as its base message and returns it
 * passed through EPiUtil.Translate whenever Message is read.
 */
using ProcessMap.EPiServer7.Common.Plugins.ProcessMap;

namespace ProcessMap.EPiServer75.Plugins.ProcessMap
{
    public class EPiErrorException : System.Exception
    {
        public override string Message
        {
            get
            {
                // The untranslated path stays in base.Message, so the translation call runs again
                // on every read.
                return EPiUtil.Translate(base.Message);
            }
        }

        public EPiErrorException(string xmlErrorPath) : base(xmlErrorPath) { }

        public EPiErrorException(string xmlErrorPath, System.Exception innerException) : base(xmlErrorPath, innerException) { }
    }
}
