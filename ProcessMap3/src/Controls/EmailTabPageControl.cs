/*
 * Edits email links for a link editor tab, showing the address without its mailto prefix and
 * saving it back as a mailto URL. HandleLink accepts only mailto links and loads them through the
 * Url setter, which also refreshes the text box. ValidateTab strips the prefix from the box,
 * reports an empty or invalid address through the error provider, and rewrites Url only on
 * success. The constructor builds the controls before it loads translated strings and binds the
 * error provider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ProcessMap3.AppTheme;
using ProcessMapEditor.Data.Util;
using ProcessMapEditor.Data.V3;
using ProcessMap3.Resources;

namespace ProcessMap3.Controls
{
    /// <summary>
    ///   Provide inputs for emailto puts input into it a url control
    /// </summary>
    public sealed class EmailTabPageControl : LinkEditorTabBase
    {
        #region Constants

        /// <summary>
        /// The prefix is matched case-insensitively under the current culture, stripped for display
        /// and put back when saving.
        /// </summary>
        private const string MailtoProtocol = "mailto:";

        #endregion

        #region Attributes
        private string _url;
        private string _title;

        private TextBox tbMailAddress;
        private Label lblEmailAddress;
        private ErrorProvider _errorProvider;
        private IContainer components = null;

        #endregion

        #region Properties

        public override string Title { get => _title; protected set => _title = value; }

        public override string Url
        {
            get { return _url; }
            // The setter also writes the address part into the text box, so it needs
            // InitializeComponent to have run first.
            set { _url = value; tbMailAddress.Text = DefaultText; }
        }

        public override string DefaultText
        {
            get { return FilterMailtoProtocol(Url); }
        }

        public override string TabDescriptor
        {
            get { return "EmailTabPage"; }
        }

        #endregion
        #region Constructors

        public EmailTabPageControl()
        {
            InitializeComponent();

            LoadLanguageStrings();

            // Bind error provider
            _errorProvider.BindToDataAndErrors(tbMailAddress, "Text");
        }
        #endregion

        #region Methods

        public static string FilterMailtoProtocol(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return text.StartsWith(MailtoProtocol, StringComparison.CurrentCultureIgnoreCase)
                 ? text.Substring(MailtoProtocol.Length) : text;
        }

        private void LoadLanguageStrings()
        {
            Title = Translations.LinkEditor_EmailAddressTitle;

            lblEmailAddress.Text = Translations.LinkEditor_EmailAddress;

        }
        protected override bool ValidateTab()
        {
            // clear errors
            _errorProvider.Clear();
            _errorProvider.SetError(tbMailAddress, string.Empty);

            // filter forms of mailto we don't want them
            string trimmedText = FilterMailtoProtocol(tbMailAddress.Text);

            // Text that is only the prefix, such as "mailto:", filters to empty and is rejected
            // here.
            if (String.IsNullOrEmpty(trimmedText))
            {
                // Set Error
                _errorProvider.SetError(tbMailAddress, Translations.EmailTabPageControl_ValidateTab_You_must_enter_a_valid_emailaddress);

                return false;
            }

            if (!EmailValidator.Instance.IsValid(trimmedText))
            {
                _errorProvider.SetError(tbMailAddress, Translations.EmailTabPageControl_ValidateTab_The_entered_text_is_not_a_valid_email_address_);

                return false;
            }

            // The address was filtered above, so the saved Url has one prefix even if the user
            // typed "mailto:" too.
            Url = MailtoProtocol + trimmedText;

            return true;
        }

        /// <summary>
        /// Extracts the data from the specified link to allow
        /// to handle the editor values.
        /// <param name="link">Link to retrieve the data from.</param>
        /// <returns>boolean to indification handled or not.</returns>
        /// </summary>
        public override bool HandleLink(ProcessItemLink link)
        {
            if (link == null || String.IsNullOrEmpty(link.Url)) return false;

            // A link without the prefix leaves Url untouched and is reported as not handled.
            if (!link.Url.StartsWith(MailtoProtocol, StringComparison.CurrentCultureIgnoreCase))
                return false;

            Url = link.Url;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the error provider, so disposing it releases that provider too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            tbMailAddress = new TextBox();
            lblEmailAddress = new Label();
            _errorProvider = new ErrorProvider(components);
            ((ISupportInitialize)_errorProvider).BeginInit();
            SuspendLayout();
            // 
            // tbMailAddress
            // 
            tbMailAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbMailAddress.Location = new Point(78, 3);
            tbMailAddress.Name = "tbMailAddress";
            tbMailAddress.Size = new Size(391, 20);
            tbMailAddress.TabIndex = 8;
            // 
            // lblEmailAddress
            // 
            lblEmailAddress.AutoSize = true;
            lblEmailAddress.Location = new Point(3, 6);
            lblEmailAddress.Name = "label2";
            lblEmailAddress.Size = new Size(72, 13);
            lblEmailAddress.TabIndex = 9;
            lblEmailAddress.Text = "Email address";
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // EmailTabPageControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tbMailAddress);
            Controls.Add(lblEmailAddress);
            Name = "EmailTabPageControl";
            Size = new Size(484, 395);
            ((ISupportInitialize)_errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
