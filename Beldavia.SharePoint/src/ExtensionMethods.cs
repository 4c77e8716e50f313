/*
 * Extension methods that find a list item by name, comparing case-insensitively with the invariant
 * culture and acting only on the first match. One of them deletes that item, and the other returns
 * it, or null when no item matches.
 */
namespace Beldavia.SharePoint
{
    using Microsoft.SharePoint;
    using System;

    public static class ExtensionMethods
    {
        [CLSCompliant(false)]
        public static void Remove(this SPList list, string name)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (string.Equals(list.Items[i].Name, name, StringComparison.InvariantCultureIgnoreCase))
                {
                    list.Items[i].Delete();
                    break;
                }
            }
        }

        [CLSCompliant(false)]
        public static SPListItem GetItemByName(this SPList list, string name)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (string.Equals(list.Items[i].Name, name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return list.Items[i];
                }
            }

            return null;
        }
    }
}
