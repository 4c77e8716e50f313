namespace ProcessMap.Admin.Controls
{
    partial class SelectUnselectControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PrivateNotSelectedListView = new System.Windows.Forms.ListView();
            this.NotSelectedLabel = new System.Windows.Forms.Label();
            this.UnselectButton = new System.Windows.Forms.Button();
            this.SelectButton = new System.Windows.Forms.Button();
            this.SelectedControl = new SelectionControl();
            this.SuspendLayout();
            // 
            // PrivateNotSelectedListView
            // 
            this.PrivateNotSelectedListView.Location = new System.Drawing.Point(0, 16);
            this.PrivateNotSelectedListView.Name = "PrivateNotSelectedListView";
            this.PrivateNotSelectedListView.Size = new System.Drawing.Size(121, 128);
            this.PrivateNotSelectedListView.TabIndex = 13;
            this.PrivateNotSelectedListView.UseCompatibleStateImageBehavior = false;
            this.PrivateNotSelectedListView.View = System.Windows.Forms.View.SmallIcon;
            this.PrivateNotSelectedListView.SelectedIndexChanged += new System.EventHandler(this.PrivateNotSelectedListView_SelectedIndexChanged);
            this.PrivateNotSelectedListView.Enter += new System.EventHandler(this.PrivateNotSelectedListView_Enter);
            // 
            // NotSelectedLabel
            // 
            this.NotSelectedLabel.AutoSize = true;
            this.NotSelectedLabel.Location = new System.Drawing.Point(-3, 0);
            this.NotSelectedLabel.Name = "NotSelectedLabel";
            this.NotSelectedLabel.Size = new System.Drawing.Size(67, 13);
            this.NotSelectedLabel.TabIndex = 12;
            this.NotSelectedLabel.Text = "Not selected";
            // 
            // UnselectButton
            // 
            this.UnselectButton.Location = new System.Drawing.Point(128, 45);
            this.UnselectButton.Name = "UnselectButton";
            this.UnselectButton.Size = new System.Drawing.Size(75, 23);
            this.UnselectButton.TabIndex = 11;
            this.UnselectButton.Text = "<<";
            this.UnselectButton.UseVisualStyleBackColor = true;
            this.UnselectButton.Click += new System.EventHandler(this.UnselectButton_Click);
            // 
            // SelectButton
            // 
            this.SelectButton.Location = new System.Drawing.Point(128, 16);
            this.SelectButton.Name = "SelectButton";
            this.SelectButton.Size = new System.Drawing.Size(75, 23);
            this.SelectButton.TabIndex = 10;
            this.SelectButton.Text = ">>";
            this.SelectButton.UseVisualStyleBackColor = true;
            this.SelectButton.Click += new System.EventHandler(this.SelectButton_Click);
            // 
            // SelectedControl
            // 
            this.SelectedControl.DefaultEnabled = true;
            this.SelectedControl.Location = new System.Drawing.Point(211, 0);
            this.SelectedControl.MoveDownButtonText = "Down";
            this.SelectedControl.MoveEnabled = true;
            this.SelectedControl.MoveUpButtonText = "Up";
            this.SelectedControl.Name = "SelectedControl";
            this.SelectedControl.Size = new System.Drawing.Size(336, 145);
            this.SelectedControl.TabIndex = 14;
            // 
            // SelectUnselectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SelectedControl);
            this.Controls.Add(this.PrivateNotSelectedListView);
            this.Controls.Add(this.NotSelectedLabel);
            this.Controls.Add(this.UnselectButton);
            this.Controls.Add(this.SelectButton);
            this.Name = "SelectUnselectControl";
            this.Size = new System.Drawing.Size(543, 151);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView PrivateNotSelectedListView;
        private System.Windows.Forms.Label NotSelectedLabel;
        private System.Windows.Forms.Button UnselectButton;
        private System.Windows.Forms.Button SelectButton;
        private SelectionControl SelectedControl;
    }
}
