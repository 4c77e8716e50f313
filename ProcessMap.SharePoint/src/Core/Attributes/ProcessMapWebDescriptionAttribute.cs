/*
 * Web part description attribute whose constructor argument serves as a resource key, swapped for
 * the localized text from the resource manager on first read.
 */
using System.Web.UI.WebControls.WebParts;
using Resources = ProcessMap.SharePoint.Properties.ProcessMap;

namespace ProcessMap.SharePoint.Core.Attributes
{
    public class ProcessMapWebDescriptionAttribute : WebDescriptionAttribute
    {
        private bool _replaced;

        public override string Description
        {
            get
            {
                // The flag limits the lookup to the first read; afterwards base.Description
                // returns the localized text, not the key.
                if (!_replaced)
                {
                    DescriptionValue = Resources.ResourceManager.GetString(base.Description, Resources.Culture);
                    _replaced = true;
                }

                return base.Description;
            }
        }

        public ProcessMapWebDescriptionAttribute(string description)
        {
            DescriptionValue = description;
        }
    }
}
