using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessMap.Admin.Controls
{
    /// <summary>
    /// The selected half of a <see cref="SelectUnselectControl"/>: the chosen items in their order,
    /// with buttons that move the selected item up or down and mark it as the default (shown in bold).
    /// </summary>
    public class SelectionControl : UserControl
    {
        private readonly Label SelectedLabel = new Label() { Location = new Point(-3, 0), AutoSize = true, Text = "Selected" };
        private readonly ListView PrivateSelectedListView = new ListView() { Location = new Point(0, 16), Size = new Size(226, 128), View = View.List, HideSelection = false, UseCompatibleStateImageBehavior = false };
        private readonly Button MoveUpButton = new Button() { Location = new Point(232, 16), Size = new Size(104, 23), Text = "Up" };
        private readonly Button MoveDownButton = new Button() { Location = new Point(232, 45), Size = new Size(104, 23), Text = "Down" };
        private readonly Button DefaultButton = new Button() { Location = new Point(232, 74), Size = new Size(104, 23), Text = "Default" };
        private ListViewItem _defaultItem;

        #region Properties

        public String SelectedText
        {
            set { this.SelectedLabel.Text = value; }
        }

        public String MoveUpButtonText
        {
            set { this.MoveUpButton.Text = value; }
        }

        public String MoveDownButtonText
        {
            set { this.MoveDownButton.Text = value; }
        }

        public String DefaultButtonText
        {
            set { this.DefaultButton.Text = value; }
        }

        /// <summary>
        /// True if the items can be reordered with the Up and Down buttons.
        /// </summary>
        public bool MoveEnabled
        {
            set
            {
                this.MoveUpButton.Visible = value;
                this.MoveDownButton.Visible = value;
            }
        }

        /// <summary>
        /// True if default item is enabled to be selected
        /// </summary>
        public bool DefaultEnabled
        {
            get { return this.DefaultButton.Visible; }
            set { this.DefaultButton.Visible = value; }
        }

        #endregion

        public ListView SelectedListView
        {
            get { return this.PrivateSelectedListView; }
        }

        /// <summary>
        /// The item marked as the default, or null.
        /// </summary>
        public ListViewItem DefaultItem
        {
            get { return _defaultItem; }
            set
            {
                ClearDefaultItem();
                _defaultItem = value;
                if (value != null)
                {
                    value.Font = new Font(this.PrivateSelectedListView.Font, FontStyle.Bold);
                }
            }
        }

        public SelectionControl()
        {
            this.Size = new Size(336, 145);
            this.Controls.AddRange(new Control[] { SelectedLabel, PrivateSelectedListView, MoveUpButton, MoveDownButton, DefaultButton });
            this.PrivateSelectedListView.SelectedIndexChanged += delegate { UpdateButtonStatus(); };
            this.MoveUpButton.Click += delegate { MoveSelected(-1); };
            this.MoveDownButton.Click += delegate { MoveSelected(1); };
            this.DefaultButton.Click += delegate { DefaultItem = this.PrivateSelectedListView.SelectedItems[0]; };
            UpdateButtonStatus();
        }

        public void ClearDefaultItem()
        {
            if (_defaultItem != null)
            {
                _defaultItem.Font = this.PrivateSelectedListView.Font;
            }
            _defaultItem = null;
        }

        /// <summary>
        /// The buttons work on a single selected item; Up and Down only where it can move.
        /// </summary>
        public void UpdateButtonStatus()
        {
            ListView.SelectedListViewItemCollection selected = this.PrivateSelectedListView.SelectedItems;
            int index = selected.Count == 1 ? selected[0].Index : -1;
            this.MoveUpButton.Enabled = index > 0;
            this.MoveDownButton.Enabled = index >= 0 && index < this.PrivateSelectedListView.Items.Count - 1;
            this.DefaultButton.Enabled = index >= 0;
        }

        private void MoveSelected(int offset)
        {
            ListViewItem item = this.PrivateSelectedListView.SelectedItems[0];
            int index = item.Index + offset;
            this.PrivateSelectedListView.Items.Remove(item);
            this.PrivateSelectedListView.Items.Insert(index, item);
            item.Selected = true;
            this.PrivateSelectedListView.Focus();
            UpdateButtonStatus();
        }
    }
}
