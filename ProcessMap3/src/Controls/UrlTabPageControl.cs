/*
 * Edits a link to an absolute web address and the HTML frame it opens in. HandleLink loads an
 * existing link into the text box and the frame list; ValidateTab checks the typed text and stores
 * its trimmed form in Url; Target gives the chosen frame as its HTML name from Targets. The frame
 * list's items are added in the order of Targets, so one index serves both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ProcessMap3.Dialogs;
using ProcessMap3.Resources;
using ProcessMapEditor.Data.V3;

namespace ProcessMap3.Controls
{
    /// <summary>
    ///   Provide inputs for a web address and the frame it opens in
    /// </summary>
    public sealed class UrlTabPageControl : LinkEditorTabBase
    {
        #region Constants

        /// <summary>
        /// The HTML target of each frame, in the order of <see cref="TargetFrameEnum"/>.
        /// </summary>
        private static readonly string[] Targets = { "_self", "_blank", "_top" };

        #endregion

        #region Attributes
        private string _url;
        private string _title;

        private TextBox tbUrl;
        private Label lblUrl;
        private Label lblTargetFrame;
        private ComboBox cbTargetFrame;
        private ErrorProvider _errorProvider;
        private IContainer components = null;

        #endregion

        #region Properties

        public override string Title { get => _title; protected set => _title = value; }

        public override string Url
        {
            get { return _url; }
            // Keeps the text box in step with the stored address.
            set { _url = value; tbUrl.Text = value; }
        }

        public override string DefaultText
        {
            get { return Url; }
        }

        public override string TabDescriptor
        {
            get { return "UrlTabPage"; }
        }

        /// <summary>
        /// The HTML target of the chosen frame.
        /// </summary>
        public string Target
        {
            // Works because the list's items and Targets share one order; the list is a drop-down
            // list, so the user cannot enter any other frame.
            get { return Targets[cbTargetFrame.SelectedIndex]; }
        }

        #endregion
        #region Constructors

        public UrlTabPageControl()
        {
            InitializeComponent();

            LoadLanguageStrings();

            _errorProvider.BindToDataAndErrors(tbUrl, "Text");
        }
        #endregion

        #region Methods

        private void LoadLanguageStrings()
        {
            Title = Translations.LinkEditor_HeaderTitle;

            lblUrl.Text = Translations.LinkEditor_ExternalUrl;
            lblTargetFrame.Text = Translations.LinkEditor_TargetFrame;
            // The same frame is the page's default and has no name of its own.
            cbTargetFrame.Items.AddRange(new object[] { "", Translations.LinkEditor_frame_NewWindow, Translations.LinkEditor_frame_TopFrame });
            // Starts on the same frame, the first entry.
            cbTargetFrame.SelectedIndex = (int)TargetFrameEnum.SameFrame;
        }

        protected override bool ValidateTab()
        {
            _errorProvider.Clear();
            _errorProvider.SetError(tbUrl, string.Empty);

            // Leading and trailing spaces are ignored and dropped from the stored address.
            string text = tbUrl.Text.Trim();
            if (String.IsNullOrEmpty(text))
            {
                _errorProvider.SetError(tbUrl, Translations.UrlTabPageControl_ValidateTab_You_must_enter_a_valid_url_);
                return false;
            }

            Uri uri;
            // Only absolute addresses pass; text without a scheme, such as a bare relative path,
            // is refused.
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
            {
                _errorProvider.SetError(tbUrl, Translations.UrlTabPageControl_ValidateTab_The_entered_url_is_not_valid_);
                return false;
            }

            // Writes the trimmed text back, so the text box shows it too.
            Url = text;
            return true;
        }

        /// <summary>
        /// Takes links to an address with a scheme (http://, ftp://, ...) and their target frame.
        /// </summary>
        public override bool HandleLink(ProcessItemLink link)
        {
            // Only addresses containing "://" are taken; others are left to other tabs.
            if (link == null || String.IsNullOrEmpty(link.Url) || link.Url.IndexOf("://", StringComparison.Ordinal) < 0)
                return false;

            Url = link.Url;
            // An unknown or missing target gives -1 and falls back to the same frame: "_blank"
            // gives 1, the new window, while "_parent" gives the default.
            int frame = Array.IndexOf(Targets, link.Target);
            cbTargetFrame.SelectedIndex = frame < 0 ? (int)TargetFrameEnum.SameFrame : frame;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            tbUrl = new TextBox();
            lblUrl = new Label();
            lblTargetFrame = new Label();
            cbTargetFrame = new ComboBox();
            _errorProvider = new ErrorProvider(components);
            ((ISupportInitialize)_errorProvider).BeginInit();
            SuspendLayout();
            // 
            // tbUrl
            // 
            tbUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbUrl.Location = new Point(90, 3);
            tbUrl.Name = "tbUrl";
            tbUrl.Size = new Size(360, 20);
            tbUrl.TabIndex = 1;
            // 
            // lblUrl
            // 
            lblUrl.AutoSize = true;
            lblUrl.Location = new Point(3, 6);
            lblUrl.Name = "lblUrl";
            lblUrl.TabIndex = 0;
            // 
            // lblTargetFrame
            // 
            lblTargetFrame.AutoSize = true;
            lblTargetFrame.Location = new Point(3, 33);
            lblTargetFrame.Name = "lblTargetFrame";
            lblTargetFrame.TabIndex = 2;
            // 
            // cbTargetFrame
            // 
            cbTargetFrame.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTargetFrame.Location = new Point(90, 30);
            cbTargetFrame.Name = "cbTargetFrame";
            cbTargetFrame.Size = new Size(150, 21);
            cbTargetFrame.TabIndex = 3;
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // UrlTabPageControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tbUrl);
            Controls.Add(lblUrl);
            Controls.Add(lblTargetFrame);
            Controls.Add(cbTargetFrame);
            Name = "UrlTabPageControl";
            Size = new Size(484, 80);
            ((ISupportInitialize)_errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
