using System.Windows.Forms;

namespace ProcessMap.Admin.Controls
{
    public partial class SelectUnselectControl
    {
        /// <summary>
        /// Marks a selected item as the default, as the Default button does; null clears it.
        /// </summary>
        public void SetDefaultItem(ListViewItem item)
        {
            this.SelectedControl.DefaultItem = item;
        }
    }
}
