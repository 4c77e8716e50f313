/*
 * Lets the link editor point a link at a CMS page or document of one content type, fixed at
 * construction. The content's id, language and title come either from the content tree dialog or
 * from an existing link passed to HandleLink, and in both paths they are stored before Url is set,
 * because the Url setter refreshes the read-only text box from DefaultText. ValidateTab only
 * checks that something was picked; Argument and TabDescriptor then tell the caller which content
 * item and type the link names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ProcessMap3.Dialogs;
using ProcessMap3.Resources;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;

namespace ProcessMap3.Controls
{
    /// <summary>
    ///   Provide a CMS page or document, picked in the content tree, as the link
    /// </summary>
    public sealed class EpiTabPageControl : LinkEditorTabBase
    {
        #region Attributes
        /// <summary>
        /// Address of the picked content, as the tree dialog or the loaded link gave it.
        /// </summary>
        private string _url;
        private string _title;
        /// <summary>
        /// Title of the picked content; when set, the text box shows it instead of the address.
        /// </summary>
        private string _contentTitle;
        /// <summary>
        /// Content type, id and page language; the type never changes after construction, the id
        /// and language change with each pick.
        /// </summary>
        private readonly EpiContentArguments _content;

        private TextBox tbContent;
        private Label lblContent;
        private Button btnBrowse;
        private ToolTip _toolTip;
        private ErrorProvider _errorProvider;
        private IContainer components = null;

        #endregion

        #region Properties

        public override string Title { get => _title; protected set => _title = value; }

        public override string Url
        {
            get { return _url; }
            // The text box is refreshed from DefaultText, so _contentTitle must already hold the
            // new title when this runs.
            set { _url = value; tbContent.Text = DefaultText; }
        }

        public override string DefaultText
        {
            // Falls back to the address when no title is known, e.g. a link loaded with empty
            // text.
            get { return String.IsNullOrEmpty(_contentTitle) ? Url : _contentTitle; }
        }

        public override string TabDescriptor
        {
            get { return _content.Type == ContentLinkType.Page ? "EpiPageTabPage" : "EpiDocumentTabPage"; }
        }

        /// <summary>
        /// The link's argument naming the picked content: "type:id:page language".
        /// </summary>
        public string Argument
        {
            // For instance, a content type whose value is 1, id 42 and language sv give "1:42:sv",
            // the form HandleLink parses back.
            get { return String.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", (int)_content.Type, _content.Id, _content.PageLanguage); }
        }

        #endregion
        #region Constructors

        public EpiTabPageControl(ContentLinkType contentLinkType)
        {
            // The content arguments must exist before LoadLanguageStrings, which reads the type to
            // choose page or document texts.
            _content = new EpiContentArguments { Type = contentLinkType };
            // Creates the controls; every later step in the constructor uses them.
            InitializeComponent();

            LoadLanguageStrings();

            _errorProvider.BindToDataAndErrors(tbContent, "Text");
        }
        #endregion

        #region Methods

        private void LoadLanguageStrings()
        {
            Title = Translations.LinkEditor_HeaderTitle;
            bool page = _content.Type == ContentLinkType.Page;
            lblContent.Text = page ? Translations.LinkEditor_Page : Translations.LinkEditor_Document;
            btnBrowse.Text = page ? Translations.LinkEditor_BrowseEPiPages : Translations.LinkEditor_BrowseEPiDocuments;
            _toolTip.SetToolTip(btnBrowse, page ? Translations.LinkEditor_TooltipBrowsePages : Translations.LinkEditor_TooltipBrowseDocuments);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current id and language, so a second browse starts at the
            // last pick.
            using (var form = new ContentTreeForm(_content.Type, _content.Id, _content.PageLanguage))
            {
                // Cancelling leaves the previous pick untouched.
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                ContentLink contentLink = form.SelectedContentLink;
                _content.Id = contentLink.Id;
                _content.PageLanguage = contentLink.Language;
                _contentTitle = contentLink.Title;
                // Set last so the text box shows the title just stored.
                Url = contentLink.Url;
            }
        }

        protected override bool ValidateTab()
        {
            // Removes any earlier error mark before checking again.
            _errorProvider.Clear();
            _errorProvider.SetError(tbContent, string.Empty);

            // The text box is read-only, so an empty Url means nothing was picked yet.
            if (String.IsNullOrEmpty(Url))
            {
                _errorProvider.SetError(tbContent, _content.Type == ContentLinkType.Page
                    ? Translations.EpiTabPageControl_ValidateTab_You_must_select_an_EPiServer_page_
                    : Translations.EpiTabPageControl_ValidateTab_You_must_select_an_EPiServer_document_);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the links made by a tab of the same content type (see <see cref="Argument"/>).
        /// </summary>
        public override bool HandleLink(ProcessItemLink link)
        {
            // A link without an address or without an argument cannot be one of these content
            // links.
            if (link == null || String.IsNullOrEmpty(link.Url) || String.IsNullOrEmpty(link.Argument))
                return false;

            string[] parts = link.Argument.Split(':');
            int type;
            // Exactly three parts whose first is this tab's type are needed: "1:42" has too few
            // parts and is refused, as is an id containing a colon, which yields more than three;
            // a document argument is refused by a page tab.
            if (parts.Length != 3 || !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out type) || type != (int)_content.Type)
                return false;

            _content.Id = parts[1];
            _content.PageLanguage = parts[2];
            // The link's text becomes the shown title; it must be stored before Url, which
            // refreshes the text box.
            _contentTitle = link.Text;
            Url = link.Url;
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
            tbContent = new TextBox();
            lblContent = new Label();
            btnBrowse = new Button();
            _toolTip = new ToolTip(components);
            _errorProvider = new ErrorProvider(components);
            ((ISupportInitialize)_errorProvider).BeginInit();
            SuspendLayout();
            // 
            // tbContent
            // 
            tbContent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbContent.Location = new Point(100, 3);
            tbContent.Name = "tbContent";
            tbContent.ReadOnly = true;
            tbContent.Size = new Size(290, 20);
            tbContent.TabIndex = 1;
            // 
            // lblContent
            // 
            lblContent.AutoSize = true;
            lblContent.Location = new Point(3, 6);
            lblContent.Name = "lblContent";
            lblContent.TabIndex = 0;
            // 
            // btnBrowse
            // 
            btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowse.Location = new Point(416, 2);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(34, 22);
            btnBrowse.TabIndex = 2;
            btnBrowse.Click += btnBrowse_Click;
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // EpiTabPageControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tbContent);
            Controls.Add(lblContent);
            Controls.Add(btnBrowse);
            Name = "EpiTabPageControl";
            Size = new Size(484, 80);
            ((ISupportInitialize)_errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
