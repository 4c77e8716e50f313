/*
 * Supplies a web part property label from the ProcessMap resources. The constructor stores the
 * given text as a resource key, and the first read of DisplayName swaps it for the string looked
 * up in the resource culture.
 */
using System.Web.UI.WebControls.WebParts;

namespace ProcessMap.SharePoint.Core.Attributes
{
    public class ProcessMapWebDisplayNameAttribute : WebDisplayNameAttribute
    {
        private bool _replaced;
        public ProcessMapWebDisplayNameAttribute(string displayName)
        {
            DisplayNameValue = displayName;
        }

        public override string DisplayName
        {
            get
            {
                // The lookup runs once per attribute instance. Later reads return the stored
                // result without consulting the resources again.
                if (!_replaced)
                {
                    DisplayNameValue = Properties.ProcessMap.ResourceManager.GetString(base.DisplayName, Properties.ProcessMap.Culture);
                    _replaced = true;
                }

                return base.DisplayName;
            }
        }
    }
}
