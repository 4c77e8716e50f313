using System.Drawing;
using System.Windows.Forms;

namespace ProcessMap3.Controls
{
    partial class ContentTreeControl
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
            TreeContent = new TreeView();
            lblInfoMessage = new Label();
            SuspendLayout();
            //
            // TreeContent
            //
            TreeContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TreeContent.Location = new Point(0, 0);
            TreeContent.Name = "TreeContent";
            TreeContent.Size = new Size(437, 468);
            TreeContent.TabIndex = 0;
            //
            // lblInfoMessage
            //
            lblInfoMessage.Dock = DockStyle.Fill;
            lblInfoMessage.Font = new Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
            lblInfoMessage.Location = new Point(0, 0);
            lblInfoMessage.Name = "lblInfoMessage";
            lblInfoMessage.Size = new Size(437, 468);
            lblInfoMessage.TabIndex = 1;
            lblInfoMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblInfoMessage.Visible = false;
            //
            // ContentTreeControl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblInfoMessage);
            Controls.Add(TreeContent);
            Name = "ContentTreeControl";
            Size = new Size(437, 468);
            ResumeLayout(false);
        }

        #endregion

        private TreeView TreeContent;
        private Label lblInfoMessage;
    }
}
