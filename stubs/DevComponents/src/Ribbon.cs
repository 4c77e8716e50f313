// Stand-in for the DevComponents DotNetBar ribbon, bars, panels and manager, written from the editor's calls.
// The ribbon shows a quick-access row, a row of tab buttons and the panel of the selected tab; bars and panels
// lay their items out as Windows Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// An empty subclass of Form, so the window keeps the standard Windows frame and caption;
    /// DotNetBar's Office2007RibbonForm draws its own Office-style frame to match the ribbon.
    /// </summary>
    public class Office2007RibbonForm : Form
    {
    }

    /// <summary>A flow panel showing a list of items as controls.</summary>
    public class ItemHostPanel : FlowLayoutPanel
    {
        private readonly List<Control> shown = new List<Control>();
        private readonly SubItemsCollection items;
        private eOrientation layoutOrientation = eOrientation.Horizontal;

        public ItemHostPanel()
        {
            items = new SubItemsCollection(null, () => items.Show(this, shown));
            WrapContents = false;
        }

        public SubItemsCollection Items { get { return items; } }
        public string LicenseKey { get; set; }

        public eOrientation LayoutOrientation
        {
            get { return layoutOrientation; }
            set
            {
                layoutOrientation = value;
                FlowDirection = value == eOrientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            }
        }
    }

    /// <summary>A titled group of items on a ribbon panel; the title is drawn below the items.</summary>
    public class RibbonBar : ItemHostPanel
    {
        public RibbonBar()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(2, 2, 2, 18);
            Margin = new Padding(2);
            ResizeRedraw = true;
        }

        /// <summary>
        /// Stored and otherwise ignored, so the bar never folds its items into an overflow button
        /// when space runs short, as the DotNetBar ribbon bar does when this is on.
        /// </summary>
        public bool AutoOverflowEnabled { get; set; }
        public int ItemSpacing { get; set; }
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }
        public eDotNetBarStyle Style { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, Height - 17, Width, 16);
            TextRenderer.DrawText(e.Graphics, Text, Font, caption, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>The page of one ribbon tab: its bars side by side, the last added leftmost.</summary>
    public class RibbonPanel : FlowLayoutPanel
    {
        public RibbonPanel()
        {
            WrapContents = false;
            AutoScroll = true;
        }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Controls.SetChildIndex(e.Control, 0);
        }
    }

    public class RibbonTabItemGroup
    {
        private readonly ElementStyle style = new ElementStyle();
        public string Name { get; set; }
        public ElementStyle Style { get { return style; } }
    }

    /// <summary>Captions of the ribbon's own menus and dialogs.</summary>
    public class RibbonSystemText
    {
        public string MaximizeRibbonText { get; set; }
        public string MinimizeRibbonText { get; set; }
        public string QatAddItemText { get; set; }
        public string QatCustomizeMenuLabel { get; set; }
        public string QatCustomizeText { get; set; }
        public string QatDialogAddButton { get; set; }
        public string QatDialogCancelButton { get; set; }
        public string QatDialogCaption { get; set; }
        public string QatDialogCategoriesLabel { get; set; }
        public string QatDialogOkButton { get; set; }
        public string QatDialogPlacementCheckbox { get; set; }
        public string QatDialogRemoveButton { get; set; }
        public string QatPlaceAboveRibbonText { get; set; }
        public string QatPlaceBelowRibbonText { get; set; }
        public string QatRemoveItemText { get; set; }
    }

    /// <summary>Quick-access row on top, tab buttons below it, and the selected tab's panel under them.</summary>
    public class RibbonControl : Control
    {
        private const int QatHeight = 28, TabsHeight = 26;
        private readonly FlowLayoutPanel qat = new FlowLayoutPanel { WrapContents = false };
        private readonly FlowLayoutPanel tabs = new FlowLayoutPanel { WrapContents = false };
        private readonly Label title = new Label { AutoSize = true, Padding = new Padding(20, 6, 0, 0) };
        private readonly List<Control> shownQat = new List<Control>(), shownTabs = new List<Control>();
        private readonly SubItemsCollection items, quickToolbarItems;
        private readonly List<RibbonTabItemGroup> tabGroups = new List<RibbonTabItemGroup>();
        private readonly RibbonSystemText systemText = new RibbonSystemText();
        private RibbonTabItem selected;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            items = new SubItemsCollection(null, OnItemsChanged);
            quickToolbarItems = new SubItemsCollection(null, () => { quickToolbarItems.Show(qat, shownQat); qat.Controls.SetChildIndex(title, qat.Controls.Count - 1); });
            qat.Controls.Add(title);
            Controls.Add(qat);
            Controls.Add(tabs);
        }

        protected override Size DefaultSize { get { return new Size(800, 160); } }

        public SubItemsCollection Items { get { return items; } }
        public SubItemsCollection QuickToolbarItems { get { return quickToolbarItems; } }
        public List<RibbonTabItemGroup> TabGroups { get { return tabGroups; } }
        public RibbonSystemText SystemText { get { return systemText; } }
        /// <summary>
        /// Ignored here: the title label always shows in the quick-access row, and the form caption
        /// is never drawn into the ribbon as the DotNetBar ribbon does.
        /// </summary>
        public bool CaptionVisible { get; set; }
        public bool TabGroupsVisible { get; set; }
        /// <summary>
        /// Stored only; this stub shows no key tips at all, while DotNetBar shows key tips in this
        /// font.
        /// </summary>
        public Font KeyTipsFont { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public int TabGroupHeight { get; set; }
        public string TitleText { get { return title.Text; } set { title.Text = value; } }

        public event EventHandler SelectedRibbonTabChanged;

        public RibbonTabItem SelectedRibbonTabItem
        {
            get { return selected; }
            set
            {
                if (selected == value)
                    return;
                selected = value;
                foreach (BaseItem item in items)
                {
                    RibbonTabItem tab = item as RibbonTabItem;
                    if (tab != null && tab.Checked != (tab == value))
                        tab.Checked = tab == value;
                }
                ShowSelectedPanel();
                if (SelectedRibbonTabChanged != null)
                    SelectedRibbonTabChanged(this, EventArgs.Empty);
            }
        }

        public void SelectFirstVisibleRibbonTab()
        {
            foreach (BaseItem item in items)
                if (item is RibbonTabItem && item.Visible)
                {
                    SelectedRibbonTabItem = (RibbonTabItem)item;
                    return;
                }
        }

        public void RecalcLayout()
        {
            ShowSelectedPanel();
            PerformLayout();
        }

        private void OnItemsChanged()
        {
            items.Show(tabs, shownTabs);
            foreach (BaseItem item in items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab == null)
                    continue;
                tab.Ribbon = this;
                if (tab.Checked && selected == null)
                    SelectedRibbonTabItem = tab;
            }
        }

        private void ShowSelectedPanel()
        {
            RibbonPanel panel = selected != null ? selected.Panel : null;
            foreach (Control control in Controls)
                if (control is RibbonPanel)
                    control.Visible = control == panel;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RibbonPanel)
                e.Control.Visible = selected != null && selected.Panel == e.Control;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // The ribbon is as high as the selected panel's bars need.
            int height = QatHeight + TabsHeight + Math.Max(100, selected != null && selected.Panel != null ? selected.Panel.GetPreferredSize(new Size(Width, 0)).Height + 4 : 0);
            if (Dock == DockStyle.Top && Height != height)
                Height = height;
            qat.Bounds = new Rectangle(0, 0, Width, QatHeight);
            tabs.Bounds = new Rectangle(0, QatHeight, Width, TabsHeight);
            foreach (Control control in Controls)
                if (control is RibbonPanel)
                    control.Bounds = new Rectangle(0, QatHeight + TabsHeight, Width, Math.Max(0, Height - QatHeight - TabsHeight));
        }
    }

    /// <summary>A toolbar or status bar of items.</summary>
    public class Bar : ItemHostPanel, ISupportInitialize
    {
        private eBarType barType;

        public Bar()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        /// <summary>
        /// Stored and otherwise ignored, so the bar never slides out of view as an auto-hiding
        /// docked DotNetBar bar does.
        /// </summary>
        public bool AutoHide { get; set; }
        public bool RoundCorners { get; set; }
        public bool Stretch { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public eBarType BarType
        {
            get { return barType; }
            set
            {
                barType = value;
                if (value == eBarType.StatusBar)
                {
                    AutoSize = false;
                    Dock = DockStyle.Bottom;
                    Height = 26;
                }
            }
        }

        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(true); }
    }

    public class ItemPanel : ItemHostPanel
    {
        private readonly ElementStyle backgroundStyle = new ElementStyle();
        public ElementStyle BackgroundStyle { get { return backgroundStyle; } }
    }

    /// <summary>
    /// An empty control that hosts nothing by itself, whereas the DotNetBar dock site arranges and
    /// docks the bars placed in it.
    /// </summary>
    public class DockSite : Control
    {
    }

    /// <summary>
    /// An empty component that never shows a balloon, unlike DotNetBar's BalloonTip.
    /// </summary>
    public class BalloonTip : Component
    {
    }

    /// <summary>Holds the bar settings of a form; the listed shortcuts reach the focused control as ordinary keys.</summary>
    public class DotNetBarManager : Component
    {
        /// <summary>
        /// The list is only kept: this stub handles no shortcuts itself, so keys reach the focused
        /// control whether or not they are listed, whereas DotNetBar lets the manager take the
        /// shortcuts that are not listed.
        /// </summary>
        private readonly List<eShortcut> autoDispatchShortcuts = new List<eShortcut>();

        public DotNetBarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<eShortcut> AutoDispatchShortcuts { get { return autoDispatchShortcuts; } }
        public DockSite TopDockSite { get; set; }
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public string DefinitionName { get; set; }
        public bool EnableFullSizeDock { get; set; }
        public string LicenseKey { get; set; }
        public Form ParentForm { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }
}
