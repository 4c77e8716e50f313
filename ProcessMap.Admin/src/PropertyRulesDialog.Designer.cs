namespace ProcessMap.Admin
{
    partial class PropertyRulesDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.ConditionLabel = new System.Windows.Forms.Label();
            this.ConditionTextBox = new System.Windows.Forms.TextBox();
            this.EffectsLabel = new System.Windows.Forms.Label();
            this.BackgroundColorCheckBox = new System.Windows.Forms.CheckBox();
            this.BorderColorCheckBox = new System.Windows.Forms.CheckBox();
            this.ShadowCheckBox = new System.Windows.Forms.CheckBox();
            this.HideLinkCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BackgroundColorListView = new System.Windows.Forms.ListView();
            this.BorderColorListView = new System.Windows.Forms.ListView();
            this.BackgroundColorButton = new System.Windows.Forms.Button();
            this.BorderColorButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // NameTextBox
            // 
            this.NameTextBox.Location = new System.Drawing.Point(12, 25);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(180, 20);
            this.NameTextBox.TabIndex = 0;
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new System.Drawing.Point(9, 9);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(35, 13);
            this.NameLabel.TabIndex = 1;
            this.NameLabel.Text = "Name";
            // 
            // ConditionLabel
            // 
            this.ConditionLabel.AutoSize = true;
            this.ConditionLabel.Location = new System.Drawing.Point(9, 52);
            this.ConditionLabel.Name = "ConditionLabel";
            this.ConditionLabel.Size = new System.Drawing.Size(51, 13);
            this.ConditionLabel.TabIndex = 2;
            this.ConditionLabel.Text = "Condition";
            // 
            // ConditionTextBox
            // 
            this.ConditionTextBox.Location = new System.Drawing.Point(12, 68);
            this.ConditionTextBox.Name = "ConditionTextBox";
            this.ConditionTextBox.Size = new System.Drawing.Size(360, 20);
            this.ConditionTextBox.TabIndex = 3;
            // 
            // EffectsLabel
            // 
            this.EffectsLabel.AutoSize = true;
            this.EffectsLabel.Location = new System.Drawing.Point(9, 101);
            this.EffectsLabel.Name = "EffectsLabel";
            this.EffectsLabel.Size = new System.Drawing.Size(40, 13);
            this.EffectsLabel.TabIndex = 4;
            this.EffectsLabel.Text = "Effects";
            // 
            // BackgroundColorCheckBox
            // 
            this.BackgroundColorCheckBox.AutoSize = true;
            this.BackgroundColorCheckBox.Location = new System.Drawing.Point(3, 3);
            this.BackgroundColorCheckBox.Name = "BackgroundColorCheckBox";
            this.BackgroundColorCheckBox.Size = new System.Drawing.Size(111, 17);
            this.BackgroundColorCheckBox.TabIndex = 5;
            this.BackgroundColorCheckBox.Text = "Background Color";
            this.BackgroundColorCheckBox.UseVisualStyleBackColor = true;
            // 
            // BorderColorCheckBox
            // 
            this.BorderColorCheckBox.AutoSize = true;
            this.BorderColorCheckBox.Location = new System.Drawing.Point(3, 32);
            this.BorderColorCheckBox.Name = "BorderColorCheckBox";
            this.BorderColorCheckBox.Size = new System.Drawing.Size(84, 17);
            this.BorderColorCheckBox.TabIndex = 6;
            this.BorderColorCheckBox.Text = "Border Color";
            this.BorderColorCheckBox.UseVisualStyleBackColor = true;
            // 
            // ShadowCheckBox
            // 
            this.ShadowCheckBox.AutoSize = true;
            this.ShadowCheckBox.Location = new System.Drawing.Point(3, 61);
            this.ShadowCheckBox.Name = "ShadowCheckBox";
            this.ShadowCheckBox.Size = new System.Drawing.Size(65, 17);
            this.ShadowCheckBox.TabIndex = 7;
            this.ShadowCheckBox.Text = "Shadow";
            this.ShadowCheckBox.UseVisualStyleBackColor = true;
            // 
            // HideLinkCheckBox
            // 
            this.HideLinkCheckBox.AutoSize = true;
            this.HideLinkCheckBox.Location = new System.Drawing.Point(3, 90);
            this.HideLinkCheckBox.Name = "HideLinkCheckBox";
            this.HideLinkCheckBox.Size = new System.Drawing.Size(67, 17);
            this.HideLinkCheckBox.TabIndex = 8;
            this.HideLinkCheckBox.Text = "Hide link";
            this.HideLinkCheckBox.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
            this.tableLayoutPanel1.Controls.Add(this.HideLinkCheckBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.BorderColorCheckBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ShadowCheckBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.BackgroundColorListView, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.BorderColorListView, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.BackgroundColorButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.BorderColorButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.BackgroundColorCheckBox, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 117);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(360, 118);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // BackgroundColorListView
            // 
            this.BackgroundColorListView.Location = new System.Drawing.Point(135, 3);
            this.BackgroundColorListView.Name = "BackgroundColorListView";
            this.BackgroundColorListView.Scrollable = false;
            this.BackgroundColorListView.Size = new System.Drawing.Size(119, 20);
            this.BackgroundColorListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.BackgroundColorListView.TabIndex = 9;
            this.BackgroundColorListView.UseCompatibleStateImageBehavior = false;
            this.BackgroundColorListView.View = System.Windows.Forms.View.SmallIcon;
            // 
            // BorderColorListView
            // 
            this.BorderColorListView.Location = new System.Drawing.Point(135, 32);
            this.BorderColorListView.Name = "BorderColorListView";
            this.BorderColorListView.Scrollable = false;
            this.BorderColorListView.Size = new System.Drawing.Size(119, 20);
            this.BorderColorListView.TabIndex = 10;
            this.BorderColorListView.UseCompatibleStateImageBehavior = false;
            this.BorderColorListView.View = System.Windows.Forms.View.SmallIcon;
            // 
            // BackgroundColorButton
            // 
            this.BackgroundColorButton.Location = new System.Drawing.Point(260, 3);
            this.BackgroundColorButton.Name = "BackgroundColorButton";
            this.BackgroundColorButton.Size = new System.Drawing.Size(75, 23);
            this.BackgroundColorButton.TabIndex = 11;
            this.BackgroundColorButton.Text = "Pick color";
            this.BackgroundColorButton.UseVisualStyleBackColor = true;
            this.BackgroundColorButton.Click += new System.EventHandler(this.BackgroundColorButton_Click);
            // 
            // BorderColorButton
            // 
            this.BorderColorButton.Location = new System.Drawing.Point(260, 32);
            this.BorderColorButton.Name = "BorderColorButton";
            this.BorderColorButton.Size = new System.Drawing.Size(75, 23);
            this.BorderColorButton.TabIndex = 12;
            this.BorderColorButton.Text = "Pick color";
            this.BorderColorButton.UseVisualStyleBackColor = true;
            this.BorderColorButton.Click += new System.EventHandler(this.BorderColorButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(216, 243);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 10;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(297, 243);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 11;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // PropertyRulesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 277);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.EffectsLabel);
            this.Controls.Add(this.ConditionTextBox);
            this.Controls.Add(this.ConditionLabel);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.NameTextBox);
            this.Name = "PropertyRulesDialog";
            this.Text = "Property Editor";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.Label ConditionLabel;
        private System.Windows.Forms.TextBox ConditionTextBox;
        private System.Windows.Forms.Label EffectsLabel;
        private System.Windows.Forms.CheckBox BackgroundColorCheckBox;
        private System.Windows.Forms.CheckBox BorderColorCheckBox;
        private System.Windows.Forms.CheckBox ShadowCheckBox;
        private System.Windows.Forms.CheckBox HideLinkCheckBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ListView BackgroundColorListView;
        private System.Windows.Forms.ListView BorderColorListView;
        private System.Windows.Forms.Button BackgroundColorButton;
        private System.Windows.Forms.Button BorderColorButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
    }
}
