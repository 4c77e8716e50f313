/*
 * Edits a shape's link list in a dialog whose list box mirrors the list item for item, so an index
 * in one is the same index in the other. Add, Edit and double-click open a second dialog on a
 * clone of the link, built from freshly made tabs. The tab left selected on OK supplies the URL
 * and extra fields. Changes go into a copy that Editable makes on the first change, so the list
 * given to Links is never altered and the getter returns it until something is added, replaced or
 * removed.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ProcessMap.Client;
using ProcessMap3.Controls;
using ProcessMap3.Resources;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Label = System.Windows.Forms.Label;

namespace ProcessMap3.Dialogs
{
    /// <summary>
    /// Lists the links of a shape and adds, edits and removes them. A link is edited in the tab
    /// that handles its kind (<see cref="ILinkEditorTab"/>). The editor works on a copy:
    /// <see cref="Links"/> is a new list only when something was changed and confirmed.
    /// </summary>
    public class ProcessMapLinkEditor : Form
    {
        private readonly ListBox _list = new ListBox { Location = new Point(12, 12), Size = new Size(360, 160), SelectionMode = SelectionMode.MultiExtended };
        /// <summary>
        /// The list set through Links; it is never changed here.
        /// </summary>
        private ProcessItemLinkList _links;
        /// <summary>
        /// Null until the first change, then the working copy that Links returns.
        /// </summary>
        private ProcessItemLinkList _edited;

        public ProcessMapLinkEditor(ProcessMapEditorController controller)
        {
            Text = Translations.LinkEditor_Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(470, 220);
            var add = new Button { Text = Translations.LinkEditor_Add, Location = new Point(383, 12) };
            var edit = new Button { Text = Translations.LinkEditor_Edit, Location = new Point(383, 42) };
            var delete = new Button { Text = Translations.LinkEditor_Delete, Location = new Point(383, 72) };
            var ok = new Button { Text = Translations.LinkEditor_OK, Location = new Point(302, 185), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Translations.LinkEditor_Cancel, Location = new Point(383, 185), DialogResult = DialogResult.Cancel };
            add.Click += (s, e) => EditLink(null);
            // With nothing selected this passes null, so Edit then adds a new link instead.
            edit.Click += (s, e) => EditLink(_list.SelectedItem as ProcessItemLink);
            _list.DoubleClick += (s, e) => EditLink(_list.SelectedItem as ProcessItemLink);
            delete.Click += (s, e) => DeleteLink();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { _list, add, edit, delete, ok, cancel });
        }

        /// <summary>
        /// The shape's links; after OK the changed list, or the same list when nothing changed.
        /// </summary>
        public ProcessItemLinkList Links
        {
            // Before any change this returns the very object that was set.
            get { return _edited ?? _links; }
            set
            {
                _links = value;
                // Setting a list drops any earlier copy, so changes to a previous list do not
                // carry over.
                _edited = null;
                _list.Items.Clear();
                if (value != null)
                {
                    _list.Items.AddRange(value.Cast<object>().ToArray());
                }
            }
        }

        /// <summary>
        /// The tabs a link can be edited in; the CMS's pages and documents only when the editor was
        /// started from a CMS page.
        /// </summary>
        private static LinkEditorTabBase[] CreateTabs()
        {
            // With PageId 0 only the URL and e-mail tabs are made; any other value adds the page
            // and asset tabs between them.
            return ClientApplication.PageId == 0
                ? new LinkEditorTabBase[] { new UrlTabPageControl(), new EmailTabPageControl() }
                : new LinkEditorTabBase[] { new UrlTabPageControl(), new EpiTabPageControl(ContentLinkType.Page), new EpiTabPageControl(ContentLinkType.Assets), new EmailTabPageControl() };
        }

        /// <summary>
        /// The short name a tab is shown under.
        /// </summary>
        private static string Caption(ILinkEditorTab tab)
        {
            switch (tab.TabDescriptor)
            {
                // Each caption is the field label with a trailing colon removed; an unknown
                // descriptor gets the e-mail caption.
                case "UrlTabPage": return Translations.LinkEditor_Url.TrimEnd(':');
                case "EpiPageTabPage": return Translations.LinkEditor_Page.TrimEnd(':');
                case "EpiDocumentTabPage": return Translations.LinkEditor_Document.TrimEnd(':');
                default: return Translations.LinkEditor_EmailAddress.TrimEnd(':');
            }
        }

        /// <summary>
        /// Edits a copy of the link (a new one when null) and puts it in the list on OK.
        /// </summary>
        private void EditLink(ProcessItemLink link)
        {
            ProcessItemLink edited = link == null ? new ProcessItemLink() : link.Clone();
            // Tabs are created anew on each call, so nothing from an earlier edit is carried over.
            LinkEditorTabBase[] tabs = CreateTabs();
            using (var form = new Form { Text = Translations.LinkEditor_Title, ClientSize = new Size(500, 200), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var header = new Label { Location = new Point(12, 40), Size = new Size(476, 18) };
                var tabControl = new TabControl { Location = new Point(12, 60), Size = new Size(476, 95) };
                tabControl.SelectedIndexChanged += (s, e) => header.Text = tabs[tabControl.SelectedIndex].Title;
                var text = new TextBox { Location = new Point(130, 10), Width = 358, Text = edited.Text };
                foreach (LinkEditorTabBase tab in tabs)
                {
                    var page = new TabPage(Caption(tab));
                    tab.Dock = DockStyle.Fill;
                    page.Controls.Add(tab);
                    tabControl.TabPages.Add(page);
                    // Each tab decides whether it handles the link. If several do, the last one in
                    // the loop stays selected; if none does, the first tab stays selected.
                    if (tab.HandleLink(edited))
                    {
                        tabControl.SelectedTab = page;
                    }
                }
                var ok = new Button { Text = Translations.LinkEditor_OK, Location = new Point(332, 165) };
                var cancel = new Button { Text = Translations.LinkEditor_Cancel, Location = new Point(413, 165), DialogResult = DialogResult.Cancel };
                // OK has no DialogResult of its own, so the dialog closes only when this handler
                // sets one.
                ok.Click += (s, e) =>
                {
                    // The tab validates its input and shows what is wrong; the form stays open.
                    LinkEditorTabBase tab = tabs[tabControl.SelectedIndex];
                    if (!tab.ValidationFailure)
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                };
                form.CancelButton = cancel;
                // Sets the header for the tab selected when the dialog opens; the handler above
                // keeps it current after that.
                header.Text = tabs[tabControl.SelectedIndex].Title;
                form.Controls.AddRange(new Control[] { header, new Label { Text = Translations.LinkEditor_LinkText, Location = new Point(12, 13), Width = 115 }, text, tabControl, ok, cancel });
                // Cancel returns before any change, so the clone is dropped and no copy of the
                // list is made.
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                LinkEditorTabBase chosen = tabs[tabControl.SelectedIndex];
                edited.Url = chosen.Url;
                // Fields that only one kind of tab fills are cleared when another tab is chosen,
                // e.g. a URL target is dropped when the link becomes an e-mail link.
                edited.Target = chosen is UrlTabPageControl ? ((UrlTabPageControl)chosen).Target : null;
                edited.Argument = chosen is EpiTabPageControl ? ((EpiTabPageControl)chosen).Argument : null;
                // Text of only spaces, e.g. "  ", is replaced by the tab's default text; any other
                // text is kept untrimmed.
                edited.Text = text.Text.Trim().Length > 0 ? text.Text : chosen.DefaultText;
            }
            ProcessItemLinkList list = Editable();
            // The copy holds the items of the original list, so an edited link is found at its old
            // index and replaced there in both list and list box. A new link gives -1 and is
            // appended.
            int index = link == null ? -1 : list.IndexOf(link);
            if (index < 0)
            {
                list.Add(edited);
                _list.Items.Add(edited);
            }
            else
            {
                list[index] = edited;
                _list.Items[index] = edited;
            }
        }

        private void DeleteLink()
        {
            // The selected items are copied to an array first, because removing them changes
            // SelectedItems during the loop.
            ProcessItemLink[] links = _list.SelectedItems.Cast<ProcessItemLink>().ToArray();
            // With nothing selected or a No answer, no copy is made and Links still returns the
            // original list.
            if (links.Length == 0 || MessageBox.Show(this, Translations.RemoveSelectedLinks, Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            foreach (ProcessItemLink link in links)
            {
                // After its first call Editable returns the same copy, so all removals go into one
                // list.
                Editable().Remove(link);
                _list.Items.Remove(link);
            }
        }

        /// <summary>
        /// The copy that changes are made in, taken at the first change.
        /// </summary>
        private ProcessItemLinkList Editable()
        {
            if (_edited == null)
            {
                _edited = new ProcessItemLinkList();
                // A null original list gives an empty copy, so links can be added before any list
                // was set.
                _edited.AddRange(_links ?? new ProcessItemLinkList());
            }
            return _edited;
        }
    }
}
