/*
 * Lets the user move ListView items between a not-selected list and the list inside an embedded
 * SelectionControl, which also handles the default item and the up and down buttons. The select
 * and unselect buttons move the highlighted items across and focus the receiving list. Entering
 * either list clears the highlights in the other, so only one list holds a selection at a time.
 * Selection changes in both lists call UpdateButtonStatus, which enables each arrow button only
 * when its source list has highlighted items and then refreshes the embedded control's buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ProcessMap.Admin.Controls
{
    public partial class SelectUnselectControl : UserControl
    {
        #region Properties

        /// <summary>
        /// These text setters are write-only and pass the value to the embedded label or
        /// SelectionControl, so nothing is stored here.
        /// </summary>
        public String SelectedText
        {
            set
            {
                this.SelectedControl.SelectedText = value;
            }
        }

        public String NotSelectedText
        {
            set
            {
                this.NotSelectedLabel.Text = value;
            }
        }

        public String MoveUpButtonText
        {
            set
            {
                this.SelectedControl.MoveUpButtonText = value;
            }
        }

        public String MoveDownButtonText
        {
            set
            {
                this.SelectedControl.MoveDownButtonText = value;
            }
        }

        public String DefaultButtonText
        {
            set
            {
                this.SelectedControl.DefaultButtonText = value;
            }
        }

        #endregion

        public ListView SelectedListView
        {
            get
            {
                return this.SelectedControl.SelectedListView;
            }
        }

        public ListView NotSelectedListView
        {
            get
            {
                return this.PrivateNotSelectedListView;
            }
        }

        /// <summary>
        /// True if default item is enabled to be selected
        /// </summary>
        public bool DefaultEnabled
        {
            get { return this.SelectedControl.DefaultEnabled; }
            set { this.SelectedControl.DefaultEnabled = value; }
        }

        public ListViewItem DefaultItem
        {
            get { return this.SelectedControl.DefaultItem; }
        }
        public SelectUnselectControl()
        {
            InitializeComponent();
            // The selected list belongs to the embedded control, which exists only after
            // InitializeComponent, so its handlers are wired here and not in the designer file.
            this.SelectedListView.SelectedIndexChanged += new EventHandler(SelectedListView_SelectedIndexChanged);
            this.SelectedListView.Enter += new EventHandler(SelectedListView_Enter);
        }

        private void SelectButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in NotSelectedListView.SelectedItems)
            {
                NotSelectedListView.Items.Remove(item);
                // The same ListViewItem instance is moved rather than copied, and a ListViewItem
                // can belong to only one ListView, so it must leave one list before joining the
                // other.
                SelectedListView.Items.Add(item);
            }
            SelectedListView.Focus();
        }

        private void UnselectButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in SelectedListView.SelectedItems)
            {
                SelectedListView.Items.Remove(item);
                // The default item is matched by ImageKey, not by reference; if the removed item
                // has the same key, the default is cleared so it does not stay on an item that is
                // no longer selected.
                if (this.SelectedControl.DefaultItem != null
                    && SelectedControl.DefaultItem.ImageKey == item.ImageKey)
                {
                    this.SelectedControl.ClearDefaultItem();
                }
                NotSelectedListView.Items.Add(item);
                // Moved items stay highlighted in the not-selected list, so pressing select
                // straight away moves them back.
                item.Selected = true;
            }
            NotSelectedListView.Focus();
        }

        private void PrivateNotSelectedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonStatus();
        }

        private void SelectedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonStatus();
        }

        public void UpdateButtonStatus()
        {
            UnselectButton.Enabled = SelectedListView.SelectedItems.Count > 0;
            SelectButton.Enabled = NotSelectedListView.SelectedItems.Count > 0;
            SelectedControl.UpdateButtonStatus();
        }

        private void SelectedListView_Enter(object sender, EventArgs e)
        {
            // Clearing the highlights in the other list stops a leftover selection there from
            // keeping its arrow button enabled; each cleared item raises SelectedIndexChanged,
            // which runs UpdateButtonStatus again.
            foreach (ListViewItem item in NotSelectedListView.Items)
            {
                item.Selected = false;
            }
        }

        private void PrivateNotSelectedListView_Enter(object sender, EventArgs e)
        {
            foreach (ListViewItem item in SelectedListView.Items)
            {
                item.Selected = false;
            }
        }
    }
}
