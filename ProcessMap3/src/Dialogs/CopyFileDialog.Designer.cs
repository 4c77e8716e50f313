namespace ProcessMap3.Dialogs
{
    partial class CopyFileDialog
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyFileDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.OkButton = new DevComponents.DotNetBar.ButtonX();
            this.CancelButton = new DevComponents.DotNetBar.ButtonX();
            this.languageLabel = new System.Windows.Forms.Label();
            this.languageDropDown = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.pageDataGridView = new DevComponents.DotNetBar.Controls.DataGridViewX();
            ((System.ComponentModel.ISupportInitialize)(this.pageDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.OkButton.Name = "OkButton";
            // 
            // CancelButton
            // 
            this.CancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.CancelButton.Name = "CancelButton";
            // 
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            // 
            // languageDropDown
            // 
            resources.ApplyResources(this.languageDropDown, "languageDropDown");
            this.languageDropDown.DisplayMember = "Text";
            this.languageDropDown.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.languageDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageDropDown.FormattingEnabled = true;
            this.languageDropDown.Name = "languageDropDown";
            // 
            // pageDataGridView
            // 
            this.pageDataGridView.AllowUserToAddRows = false;
            this.pageDataGridView.AllowUserToDeleteRows = false;
            this.pageDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.pageDataGridView, "pageDataGridView");
            this.pageDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.pageDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.pageDataGridView.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.pageDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.pageDataGridView.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.pageDataGridView.HighlightSelectedColumnHeaders = false;
            this.pageDataGridView.MultiSelect = false;
            this.pageDataGridView.Name = "pageDataGridView";
            this.pageDataGridView.ReadOnly = true;
            this.pageDataGridView.RowHeadersVisible = false;
            this.pageDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.pageDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // CopyFileDialog
            // 
            this.AcceptButton = this.OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.CancelButton;
            this.Controls.Add(this.pageDataGridView);
            this.Controls.Add(this.languageDropDown);
            this.Controls.Add(this.languageLabel);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyFileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CopyFileDialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pageDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.ButtonX OkButton;
        private new DevComponents.DotNetBar.ButtonX CancelButton;
        private System.Windows.Forms.Label languageLabel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx languageDropDown;
        private DevComponents.DotNetBar.Controls.DataGridViewX pageDataGridView;
    }
}
