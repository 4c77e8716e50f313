namespace ProcessMap3.Dialogs
{
    partial class DebugDialog
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebugDialog));
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.clearButton = new System.Windows.Forms.ToolStripButton();
            this.toggleDebugTracing = new System.Windows.Forms.ToolStripButton();
            this.disconnectFromServerButton = new System.Windows.Forms.ToolStripButton();
            this.clearWSButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 25);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(859, 418);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearButton,
            this.toggleDebugTracing,
            this.disconnectFromServerButton,
            this.clearWSButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(859, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // clearButton
            // 
            this.clearButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.clearButton.Image = ((System.Drawing.Image)(resources.GetObject("clearButton.Image")));
            this.clearButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(38, 22);
            this.clearButton.Text = "Clear";
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // toggleDebugTracing
            // 
            this.toggleDebugTracing.Checked = true;
            this.toggleDebugTracing.CheckOnClick = true;
            this.toggleDebugTracing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toggleDebugTracing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toggleDebugTracing.Image = ((System.Drawing.Image)(resources.GetObject("toggleDebugTracing.Image")));
            this.toggleDebugTracing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toggleDebugTracing.Name = "toggleDebugTracing";
            this.toggleDebugTracing.Size = new System.Drawing.Size(90, 22);
            this.toggleDebugTracing.Text = "Capture debug";
            this.toggleDebugTracing.CheckedChanged += new System.EventHandler(this.toggleDebugTracing_CheckedChanged);
            // 
            // disconnectFromServerButton
            // 
            this.disconnectFromServerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.disconnectFromServerButton.Image = ((System.Drawing.Image)(resources.GetObject("disconnectFromServerButton.Image")));
            this.disconnectFromServerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.disconnectFromServerButton.Name = "disconnectFromServerButton";
            this.disconnectFromServerButton.Size = new System.Drawing.Size(70, 22);
            this.disconnectFromServerButton.Text = "Disconnect";
            this.disconnectFromServerButton.Click += new System.EventHandler(this.disconnectFromServerButton_Click);
            // 
            // clearWSButton
            // 
            this.clearWSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.clearWSButton.Image = ((System.Drawing.Image)(resources.GetObject("clearWSButton.Image")));
            this.clearWSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clearWSButton.Name = "clearWSButton";
            this.clearWSButton.Size = new System.Drawing.Size(58, 22);
            this.clearWSButton.Text = "Clear WS";
            this.clearWSButton.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // DebugDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 443);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DebugDialog";
            this.Text = "DebugDialog";
            this.VisibleChanged += new System.EventHandler(this.DebugDialog_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DebugDialog_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton clearButton;
        private System.Windows.Forms.ToolStripButton toggleDebugTracing;
        private System.Windows.Forms.ToolStripButton disconnectFromServerButton;
        private System.Windows.Forms.ToolStripButton clearWSButton;
    }
}
