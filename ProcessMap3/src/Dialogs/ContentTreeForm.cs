/*
 * Shows a modal picker over a content tree of one link type, and returns the chosen node's link
 * stamped with the chosen language. The constructor builds the controls, fills the language list
 * (page links only) and then configures and resets the tree, so the tree depends on the language
 * already picked. Selecting a node fills the key/value info list and enables OK only for nodes
 * with a URL. Changing the language rebuilds the tree. Pressing Return in the search box searches,
 * retrying with a trailing wildcard, and expands the tree to the hit.
 */
using log4net;
using ProcessMap.Client;
using ProcessMap3.Controls;
using ProcessMap3.Resources;
using ProcessMapEditor.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Windows.Forms;


namespace ProcessMap3.Dialogs
{
	// Providing a generic window for viewing and selection of epi objects
	//
	public class ContentTreeForm : Form
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof (ContentTreeForm));

		/// <summary>
		/// Built from the client's page id; handed to the tree and to every search as the owner of
		/// the links.
		/// </summary>
		private readonly ContentLink _ownerContentLink;
		private readonly ContentLinkType _contentLinkType;
		/// <summary>
		/// Holds the form's accept button while the search box has focus, so it can be put back on
		/// Leave.
		/// </summary>
		private IButtonControl _oldAcceptButton;
		private Button btnCancel;
		private Button btnOk;
		private ListView listviewInformation;
		private Panel pnlTreeView;
		private Panel pnlButtons;
		private Label lblSelectLanguage;
		private ComboBox cbLanguageSelection;
		private Panel panel1;
		private TextBox tb_search;
		private Label lb_search;
		private ContentTreeControl contentTreeControl1;

		public string SelectedLanguage
		{
			get
			{
				return cbLanguageSelection.Text;
			}
		}

		public ContentLink SelectedContentLink { get; private set; }

		public ContentTreeForm(ContentLinkType contentLinkType, string id, string pageLanguage)
		{
			_contentLinkType = contentLinkType;
			// Make root as outdated for all trees as we cant determine the real page language
			_ownerContentLink = new ContentLink {Id = ClientApplication.PageId.ToString(CultureInfo.InvariantCulture)};
			InitializeComponent();
			// Stays disabled until TreeContentOnAfterSelect sees a node whose link has a URL.
			btnOk.Enabled = false;

			// Set language
			LoadLanguageStrings();

			// Items must be filled before SetActivePageLanguage, which matches against them.
			if (contentLinkType == ContentLinkType.Page)
			{
				// Populate language selection with all languages
				cbLanguageSelection.Items.AddRange(DataFactory.Instance.DataService.GetAllLanguages());

				SetActivePageLanguage(pageLanguage);

				cbLanguageSelection.Visible = true;
				lblSelectLanguage.Visible = true;
			}
			else
			{
				// No language selection for block object
				cbLanguageSelection.SelectedIndex = -1;
			}

			contentTreeControl1.ContentLinkType = contentLinkType;
			contentTreeControl1.SelectedId = id;
			contentTreeControl1.OwnerContentLink = _ownerContentLink;
			// Selecting a language above already raised SelectedIndexChanged and reset the tree.
			// This reset is the first to run with the link type, id and owner set.
			contentTreeControl1.ResetTree(cbLanguageSelection.Text);

			ActiveControl = contentTreeControl1;
			contentTreeControl1.Focus();

			// With an empty tree, searching or switching language has nothing to act on, so those
			// controls are hidden.
			if (!contentTreeControl1.TreeHasContent)
			{
				tb_search.Visible = false;
				lb_search.Visible = false;

				lblSelectLanguage.Visible = false;
				cbLanguageSelection.Visible = false;
			}

			// A width of -2 sizes the column to its header; UpdateInfoView later resizes the
			// columns to their content.
			listviewInformation.Columns.Add("Heading", -2, HorizontalAlignment.Left);
			listviewInformation.Columns.Add("Value", -2, HorizontalAlignment.Left);
		}

		/// <summary>
		/// Picks the first item that is a prefix of the given language. For example, "en-GB"
		/// matches the item "en". Without a language, it picks the first item that the client
		/// language starts with. If nothing matches, it falls back to the first item.
		/// </summary>
		private void SetActivePageLanguage(string lang)
		{
			List<string> comboBoxItems;
			if (!String.IsNullOrEmpty(lang))
			{
				comboBoxItems = cbLanguageSelection.Items.Cast<string>().Where(lang.StartsWith).ToList();
				if (comboBoxItems.Any())
				{
					cbLanguageSelection.SelectedItem = comboBoxItems.FirstOrDefault();
					return;
				}
			}
			else
			{
				// use browsers language to select value
				comboBoxItems = cbLanguageSelection.Items.Cast<string>().Where(s => ClientApplication.Language.StartsWith(s)).ToList();
				if (comboBoxItems.Any())
				{
					cbLanguageSelection.SelectedItem = comboBoxItems.FirstOrDefault();
					return;
				}
			}

			cbLanguageSelection.SelectedIndex = 0;
		}

		private void LoadLanguageStrings()
		{
			lblSelectLanguage.Text = Translations.LinkEditor_LanguageBranch;
			lb_search.Text = Translations.LinkEditor_Search;
			btnCancel.Text = Translations.LinkEditor_Cancel;
			btnOk.Text = Translations.LinkEditor_OK;
		}

		private void TreeContentOnAfterSelect(object sender, TreeViewEventArgs treeViewEventArgs)
		{
			var o = treeViewEventArgs.Node as EpiContentNode;
			if (o != null)
			{
				UpdateInfoView(o.ContentLink.Information);
			}

			// A node that is not an EpiContentNode, or has a null link or empty URL, leaves OK
			// disabled.
			btnOk.Enabled = o != null && o.ContentLink != null && !String.IsNullOrEmpty(o.ContentLink.Url);
		}

		private void UpdateInfoView(Dictionary<string, string> informationDictionary)
		{
			listviewInformation.BeginUpdate();
			listviewInformation.Items.Clear();

			if (informationDictionary != null)
			{
				foreach (var kvp in informationDictionary)
				{
					// Key and value become two columns. The key gets a colon, so "Name" shows as
					// "Name:".
					var item = new ListViewItem(new[] {kvp.Key, kvp.Value}) {UseItemStyleForSubItems = false};
					ListViewItem.ListViewSubItem subitem = item.SubItems[0];
					subitem.Text += ':';
					listviewInformation.Items.Add(item);
				}
			}

			listviewInformation.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

			listviewInformation.EndUpdate();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			EpiContentNode o = contentTreeControl1.SelectedNode;
			if (o != null)
			{
				// Writes the language onto the node's own link object before exposing it through
				// SelectedContentLink.
				o.ContentLink.Language = SelectedLanguage;
				SelectedContentLink = o.ContentLink;
				DialogResult = DialogResult.OK;
			}
			else
			{
				DialogResult = DialogResult.Cancel;
				Log.Debug(String.Format("No content received from OK click in ContentTree of type {0}", contentTreeControl1.ContentLinkType));
			}
			Close();
		}

		private void cbLanguageSelection_SelectedIndexChanged(object sender, EventArgs e)
		{
			contentTreeControl1.ResetTree(SelectedLanguage);
			ActiveControl = contentTreeControl1;
			contentTreeControl1.Focus();
		}

		/// <summary>
		/// Wired to KeyDown. An empty search beeps. Otherwise it tries the exact text and then, if
		/// nothing is found, the text plus "*" (for example "About" becomes "About*"). An asterisk
		/// sound means no hit, or the tree could not expand to it.
		/// </summary>
		private void tb_search_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// The box accepts Return, so the key is suppressed here to keep it from entering
				// the text.
				e.Handled = true;
				e.SuppressKeyPress = true;
				String searchKey = tb_search.Text;
				if (String.IsNullOrEmpty(searchKey))
				{
					SystemSounds.Beep.Play();
				}
				else
				{
					ContentLinkReference node = ((IContentLinkProvider)DataFactory.Instance.DataService).SearchForContent(searchKey, _contentLinkType, _ownerContentLink, SelectedLanguage);
					// Text that already ends with "*" is not retried.
					if (node == null && !searchKey.EndsWith("*"))
					{
						node = ((IContentLinkProvider)DataFactory.Instance.DataService).SearchForContent(searchKey + "*", _contentLinkType, _ownerContentLink, SelectedLanguage);
					}
					if (node != null)
					{
						if (contentTreeControl1.ExpandNodeWithSelectedId(node))
						{
							contentTreeControl1.Focus();
						}
						else
						{
							SystemSounds.Asterisk.Play();
						}
					}
					else
					{
						SystemSounds.Asterisk.Play();
					}
				}
			}
		}

		private void tb_search_Leave(object sender, EventArgs e)
		{
			AcceptButton = _oldAcceptButton;
		}

		/// <summary>
		/// Clearing AcceptButton stops Return in the search box from pressing OK and closing the
		/// dialog.
		/// </summary>
		private void tb_search_Enter(object sender, EventArgs e)
		{
			_oldAcceptButton = AcceptButton;
			AcceptButton = null;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is only non-null if the designer created container-owned components.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			listviewInformation = new ListView();
			btnOk = new Button();
			btnCancel = new Button();
			pnlTreeView = new Panel();
			pnlButtons = new Panel();
			panel1 = new Panel();
			lblSelectLanguage = new Label();
			cbLanguageSelection = new ComboBox();
			tb_search = new TextBox();
			lb_search = new Label();
			contentTreeControl1 = new ContentTreeControl();
			pnlTreeView.SuspendLayout();
			pnlButtons.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// listviewInformation
			// 
			listviewInformation.BackColor = SystemColors.Control;
			listviewInformation.BorderStyle = BorderStyle.None;
			listviewInformation.Dock = DockStyle.Fill;
			listviewInformation.HeaderStyle = ColumnHeaderStyle.None;
			listviewInformation.Location = new Point(0, 0);
			listviewInformation.MultiSelect = false;
			listviewInformation.Name = "listviewInformation";
			listviewInformation.Size = new Size(259, 62);
			listviewInformation.TabIndex = 0;
			listviewInformation.UseCompatibleStateImageBehavior = false;
			listviewInformation.View = View.Details;
			// 
			// btnOk
			// 
			btnOk.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			btnOk.Location = new Point(12, 39);
			btnOk.Name = "btnOk";
			btnOk.Size = new Size(75, 23);
			btnOk.TabIndex = 0;
			btnOk.Text = "Ok";
			btnOk.UseVisualStyleBackColor = true;
			btnOk.Click += new EventHandler(btnOk_Click);
			// 
			// btnCancel
			// 
			btnCancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(93, 39);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 1;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// pnlTreeView
			// 
			pnlTreeView.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			pnlTreeView.Controls.Add(contentTreeControl1);
			pnlTreeView.Location = new Point(12, 37);
			pnlTreeView.Name = "pnlTreeView";
			pnlTreeView.Size = new Size(430, 440);
			pnlTreeView.TabIndex = 2;
			// 
			// pnlButtons
			// 
			pnlButtons.Anchor = ((AnchorStyles) (((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			pnlButtons.Controls.Add(listviewInformation);
			pnlButtons.Controls.Add(panel1);
			pnlButtons.Location = new Point(12, 483);
			pnlButtons.Name = "pnlButtons";
			pnlButtons.Size = new Size(430, 62);
			pnlButtons.TabIndex = 3;
			// 
			// panel1
			// 
			panel1.Controls.Add(btnOk);
			panel1.Controls.Add(btnCancel);
			panel1.Dock = DockStyle.Right;
			panel1.Location = new Point(259, 0);
			panel1.Name = "panel1";
			panel1.Size = new Size(171, 62);
			panel1.TabIndex = 1;
			// 
			// lblSelectLanguage
			// 
			lblSelectLanguage.Location = new Point(14, 9);
			lblSelectLanguage.Name = "lblSelectLanguage";
			lblSelectLanguage.Size = new Size(58, 13);
			lblSelectLanguage.TabIndex = 0;
			lblSelectLanguage.Text = "Language";
			lblSelectLanguage.TextAlign = ContentAlignment.TopRight;
			lblSelectLanguage.Visible = false;
			// 
			// cbLanguageSelection
			// 
			cbLanguageSelection.DropDownStyle = ComboBoxStyle.DropDownList;
			cbLanguageSelection.FormattingEnabled = true;
			cbLanguageSelection.Location = new Point(78, 6);
			cbLanguageSelection.Name = "cbLanguageSelection";
			cbLanguageSelection.Size = new Size(90, 21);
			cbLanguageSelection.TabIndex = 0;
			cbLanguageSelection.Visible = false;
			cbLanguageSelection.SelectedIndexChanged += new EventHandler(cbLanguageSelection_SelectedIndexChanged);
			// 
			// tb_search
			// 
			tb_search.AcceptsReturn = true;
			tb_search.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			tb_search.Location = new Point(224, 6);
			tb_search.Name = "tb_search";
			tb_search.Size = new Size(213, 20);
			tb_search.TabIndex = 1;
			tb_search.Enter += new EventHandler(tb_search_Enter);
			tb_search.KeyDown += new KeyEventHandler(tb_search_KeyUp);
			tb_search.Leave += new EventHandler(tb_search_Leave);
			// 
			// lb_search
			// 
			lb_search.Location = new Point(174, 9);
			lb_search.Name = "lb_search";
			lb_search.Size = new Size(44, 13);
			lb_search.TabIndex = 1;
			lb_search.Text = "Search";
			lb_search.TextAlign = ContentAlignment.TopRight;
			// 
			// contentTreeControl1
			// 
			contentTreeControl1.ContentLinkType = ContentLinkType.Page;
			contentTreeControl1.Dock = DockStyle.Fill;
			contentTreeControl1.Location = new Point(0, 0);
			contentTreeControl1.Margin = new Padding(0);
			contentTreeControl1.Name = "contentTreeControl1";
			contentTreeControl1.OwnerContentLink = null;
			contentTreeControl1.Padding = new Padding(5, 0, 5, 7);
			contentTreeControl1.SelectedId = null;
			contentTreeControl1.Size = new Size(430, 440);
			contentTreeControl1.TabIndex = 0;
			contentTreeControl1.AfterSelect += new TreeViewEventHandler(TreeContentOnAfterSelect);
			// 
			// ContentTreeForm
			// 
			AcceptButton = btnOk;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(454, 557);
			Controls.Add(lb_search);
			Controls.Add(tb_search);
			Controls.Add(cbLanguageSelection);
			Controls.Add(lblSelectLanguage);
			Controls.Add(pnlButtons);
			Controls.Add(pnlTreeView);
			Name = "ContentTreeForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			pnlTreeView.ResumeLayout(false);
			pnlButtons.ResumeLayout(false);
			panel1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
