/*
 * Lets the user browse the map's pages by language and load each page's diagram for a preview. On
 * OK the change is turned into one undoable command; on Cancel the map is put back as it was. The
 * constructor saves the whole map as XML and fills the language list. Choosing a language rebuilds
 * the page grid, and choosing a row loads that page. When the form closes, Dispose either executes
 * the command or reloads the saved XML.
 */
using DevComponents.DotNetBar;
using MindFusion.Diagramming.Commands;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ProcessMap.Client;
using ProcessMap3.Commands;
using ProcessMap3.Extensions;
using ProcessMapEditor.Data;

namespace ProcessMap3.Dialogs
{
    public partial class CopyFileDialog : Form
    {
        public readonly ProcessMapEditorController Controller;
        /// <summary>
        /// Holds the map's XML from when the dialog opened. Dispose reloads it when no command was
        /// created, and OK clears it.
        /// </summary>
        public string OriginalXml;

        /// <summary>
        /// Stays null until OK is pressed. Dispose checks it to decide between committing the
        /// change and reverting it.
        /// </summary>
        private Command _newCommand;

        public CopyFileDialog(ProcessMapEditorController controller)
        {
            Controller = controller;
            InitializeComponent();
            OriginalXml = Controller.Model.ProcessMapDataInstance.SaveMap();
            _newCommand = null;

            // Each language appears only once, keyed by its culture display name. Two pages that
            // share a language therefore give a single entry.
            foreach (var page in Controller.Model.ProcessMapDataInstance.PageCollection)
            {
                var cultureInfo = new CultureInfo(page.Language);
                if (languageDropDown.Items.Contains(cultureInfo.DisplayName))
                    continue;
                languageDropDown.Items.Add(cultureInfo.DisplayName);
                if (cultureInfo.DisplayName == Thread.CurrentThread.CurrentUICulture.DisplayName)
                {
                    languageDropDown.SelectedIndex = languageDropDown.Items.Count - 1;
                    // The handler is called directly because event subscriptions are only added
                    // further down, so setting SelectedIndex here does not raise it.
                    SelectedLanguageIndexChanged(null, null);
                }
            }
            // If no page matches the current UI culture, the first language is used, so the grid
            // is filled whenever there is at least one page.
            if (languageDropDown.Items.Count > 0 && languageDropDown.SelectedIndex < 0)
            {
                languageDropDown.SelectedIndex = 0;
                SelectedLanguageIndexChanged(null, null);
            }

            // Handlers are attached only after the initial selection, so the grid is not filled
            // twice while the dialog is being built.
            languageDropDown.SelectedIndexChanged += SelectedLanguageIndexChanged;
            CancelButton.Click += CancelButton_Click;
            OkButton.Click += OkButton_Click;
            pageDataGridView.SelectionChanged += SelectedIndexChanged;

            HelpButtonClicked += CopyFileDialog_HelpButtonClicked;
        }

        void CopyFileDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            this.ShowUserGuideHelp("copyMapDialog.html");
            e.Cancel = true;
        }

        void SelectedLanguageIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(languageDropDown.SelectedItem.ToString()))
                return;
            // Rows and columns are both recreated on every language change, leaving the grid with
            // just the two columns.
            pageDataGridView.Rows.Clear();
            pageDataGridView.Columns.Clear();
            pageDataGridView.Columns.Add("PageName", "Page name");
            pageDataGridView.Columns.Add("BreadCrumb", "Path");
            pageDataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            pageDataGridView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            foreach (var page in Controller.Model.ProcessMapDataInstance.PageCollection)
            {
                var cultureInfo = new CultureInfo(page.Language);
                if (cultureInfo.DisplayName != languageDropDown.SelectedItem.ToString())
                    continue;
                var row = new DataGridViewRow();
                row.CreateCells(pageDataGridView, page.PageName, page.BreadCrumb);
                // The Tag carries the page's file name, which SelectedIndexChanged passes to
                // LoadDiagram.
                row.Tag = page.FileName;
                pageDataGridView.Rows.Add(row);
            }
        }

        void SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pageDataGridView.SelectedRows.Count > 0)
            {
                // Loading a page replaces the diagram that is shown. The dialog keeps OriginalXml
                // so this can be undone on Cancel.
                Controller.LoadDiagram(pageDataGridView.SelectedRows[0].Tag.ToString());
            }
        }

        void OkButton_Click(object sender, EventArgs e)
        {
            // Saves the map's current state as the new XML next to the opening snapshot. The
            // delegate lets the command reload either state through LoadMap.
            _newCommand = new CopyMapCommand
            {
                OriginalXml = OriginalXml,
                NewXml = Controller.Model.ProcessMapDataInstance.SaveMap(),
                LoadXmlProc = xml => Controller.Model.ProcessMapDataInstance.LoadMap(xml)
            };

            // Cleared so that Dispose never reloads the opening snapshot after OK.
            OriginalXml = "";
            Close();
        }

        void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        void CopyFileDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_newCommand != null) // command was applied
                {
                    // The map already holds the new state. The command goes to the diagram's
                    // ExecuteCommand, carrying both XML snapshots.
                    Controller.Model.Diagram.ExecuteCommand(_newCommand);
                    // Set to null so that calling Dispose again cannot execute the command a
                    // second time.
                    _newCommand = null;
                }
                else if (!string.IsNullOrEmpty(OriginalXml))
                {
                    // Reached on Cancel or when the window is closed, and it reverts any pages
                    // loaded for preview.
                    Controller.Model.ProcessMapDataInstance.LoadMap(OriginalXml);
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
