/*
 * Shows content links from the data service as a lazily filled tree: ResetTree loads the top
 * level, BeforeExpand fetches a node's children the first time it opens, and SelectNode walks down
 * from the root to the item whose ID is in SelectedId. GetContentLinks returns an empty list when
 * nothing comes back and null when the service throws, and a failure at the top level replaces the
 * tree with a centred message label. ContentLinkType, OwnerContentLink and PageLanguage feed every
 * service call, so they need to be set before ResetTree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using ProcessMap.Client;
using ProcessMapEditor.Data;

namespace ProcessMap3.Controls
{
    /// <summary>
    /// This control is just cheap and cheerful method of displaying available 
    /// page assets from an epi server in the parameter link editor.
    /// </summary>
    public partial class ContentTreeControl : UserControl
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (ContentTreeControl));
        /// <summary>
        /// ID of the item to reveal; ResetTree selects it and user clicks overwrite it.
        /// </summary>
        public string SelectedId { get; set; }
        public ContentLinkType ContentLinkType { get; set; }
        public string PageLanguage { get; private set; }

        public bool TreeHasContent
        {
            get { return TreeContent != null && TreeContent.Nodes.Count > 0; }
        }

        public ContentLink OwnerContentLink { get; set; }

        public EpiContentNode SelectedNode
        {
            get
            {
                // Null when nothing is selected or the selected node is not an EpiContentNode.
                return TreeContent.SelectedNode as EpiContentNode;
            }
        }

        public ContentTreeControl()
        {
            InitializeComponent();

            TreeContent.BeforeExpand += TreeContentOnBeforeExpand;
            // Owner-drawn text is needed for DrawNode to fire; the handler still lets the default
            // renderer draw each title.
            TreeContent.DrawMode = TreeViewDrawMode.OwnerDrawText;
            TreeContent.DrawNode += TreeContentOnDrawNode;
            TreeContent.BeforeSelect += TreeContentOnBeforeSelect;
        }

        /// <summary>
        /// A null result means the fetch failed and GetContentLinks has already logged it, so the
        /// existing tree is left untouched.
        /// </summary>
        public void ResetTree(string pageLanguage)
        {
            PageLanguage = pageLanguage;
            lblInfoMessage.Visible = false;
            var results = GetContentLinks(null);
            if (results != null)
            {
                var nodeList = results.ToList();
                if (!nodeList.Any())
                {
                    Log.Debug(string.Format("No nodes of type {0} found", ContentLinkType));
                    TreeContent.Nodes.Clear();
                    // Only Assets and Pages get a message; for any other type the tree is just
                    // cleared.
                    switch (ContentLinkType)
                    {
                        case ContentLinkType.Assets:
                            ShowInformationMessage("No documents found");
                            break;

                        case ContentLinkType.Pages:
                            ShowInformationMessage("No pages found");
                            break;
                    }
                }
                else
                {
                    TreeContent.BeginUpdate();
                    // Reverses a hide left by an earlier ShowInformationMessage.
                    TreeContent.Visible = true;
                    TreeContent.Nodes.Clear();
                    foreach (var item in nodeList)
                    {
                        TreeContent.Nodes.Add(new EpiContentNode(item));
                    }

                    // Runs inside BeginUpdate so the expansions it causes repaint only once.
                    SelectNode(new ContentLink {Id = SelectedId});

                    TreeContent.EndUpdate();
                }
            }
        }

        private void TreeContentOnDrawNode(object sender, DrawTreeNodeEventArgs drawTreeNodeEventArgs)
        {
            drawTreeNodeEventArgs.DrawDefault = true;
            var node = drawTreeNodeEventArgs.Node as EpiContentNode;
            if (node != null && !string.IsNullOrEmpty(PageLanguage))
            {
                // Case-insensitive, so "EN" and "en" count as the same language and get no marker.
                if (string.Compare(node.ContentLink.Language, PageLanguage, StringComparison.InvariantCultureIgnoreCase) !=
                    0)
                {
                    // For a PageLanguage of "en" and a node language of "de", the title becomes
                    // italic and "[de]" is drawn 2 pixels to the right of the node's bounds.
                    drawTreeNodeEventArgs.Node.NodeFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
                    drawTreeNodeEventArgs.Graphics.DrawString(string.Format("[{0}]", node.ContentLink.Language),
                                                              drawTreeNodeEventArgs.Node.NodeFont, Brushes.Black,
                                                              drawTreeNodeEventArgs.Bounds.Right + 2,
                                                              drawTreeNodeEventArgs.Bounds.Top);
                }
            }
        }

        private void TreeContentOnBeforeExpand(object sender, TreeViewCancelEventArgs treeViewCancelEventArgs)
        {
            var node = treeViewCancelEventArgs.Node as EpiContentNode;
            // The flag stops a second fetch, because RemoveFakeNode sets it once the placeholder
            // is gone.
            if (node != null && !node.ChildrenArePopulated)
            {
                TreeContent.BeginUpdate();
                // The placeholder must go before real children are added so it never shows among
                // them.
                node.RemoveFakeNode();
                IEnumerable<ContentLink> results = GetContentLinks(node.ContentLink);
                if (results != null)
                {
                    AddNodes(results, node);
                }
                else
                {
                    Log.Debug(string.Format("Node '{0}' was marked as having child nodes but GetContentLinks returned null", node.Name));
                }

                TreeContent.EndUpdate();
            }
        }

        private static void AddNodes(IEnumerable<ContentLink> contentLinks, EpiContentNode nodeToExpand)
        {
            // Materialised once so Any and the loop do not enumerate the source twice.
            var results = contentLinks.ToList();
            if (!results.Any())
            {
                Log.Debug(string.Format("Node '{0}' was marked as having child nodes but none found when expanded", nodeToExpand.Name));
            }
            else
            {
                foreach (var contentLink in results)
                {
                    nodeToExpand.Nodes.Add(new EpiContentNode(contentLink));
                }
            }
        }

        private void AddFirstLevelNodes()
        {
        }

        /// <summary>
        /// Walks from the root down to the given item, expanding each ancestor and selecting the
        /// item itself; returns true only when the item ends up selected.
        /// </summary>
        internal bool ExpandNodeWithSelectedId(ContentLinkReference asset)
        {
            //get the path to the item by going back up the ancestors
            var segments = new Stack<ContentLinkReference>();
            // For an item C under B under A, the stack pops A, then B, then C, so the search runs
            // from the top level down.
            while (asset != null)
            {
                segments.Push(asset);
                asset = asset.Parent;
            }

            EpiContentNode lastFoundNode = null;
            TreeNodeCollection currentCollection = TreeContent.Nodes;
            //using the top entry, look into the first level and take first match (should only be one)
            while (segments.Count > 0)
            {
                asset = segments.Pop();
                // Find matches on Name, which EpiContentNode sets to the ID; false limits the
                // search to this one level.
                var results = currentCollection.Find(asset.Id, false);//IE: in the current list, get any nodes with the key that equals the id of the current asset

                //if we found nothing, use the parent node to get a list of children and add them to it and try find results again
                if (!results.Any())
                {
                    // A miss at the top level has no parent node to load into, so the search ends.
                    if (lastFoundNode == null)
                    {
                        //a loop broke and we have no nodes in the tree to expand (probably means wrong, but not damaging)
                        return false;
                    }

                    // Loads the missing item's siblings under the last matched node; AddChildNode
                    // drops the placeholder first, which also marks that node as populated so a
                    // later expand does not add them again.
                    var assets = GetContentLinks(new ContentLink{Id = asset.Parent.Id});
                    // GetContentLinks can return null on failure, in which case nothing is
                    // added.
                    if (assets != null)
                    {
                        foreach (var c in assets)
                        {
                            AddChildNode(lastFoundNode, new EpiContentNode(c));
                        }
                    }

                    results = currentCollection.Find(asset.Id, false);
                }

                //found result, expand into it and repeat
                if (results.Any())
                {
                    lastFoundNode = (EpiContentNode)results[0];
                    if (segments.Count > 0)
                    {
                        if (!lastFoundNode.IsExpanded)
                        {
                            // Expanding fires BeforeExpand, which normally loads this level before
                            // it is searched.
                            lastFoundNode.Expand();
                        }

                        currentCollection = lastFoundNode.Nodes;
                    }
                    else
                    {
                        // Setting SelectedNode in code raises BeforeSelect with an Unknown action,
                        // so SelectedId is not rewritten.
                        TreeContent.SelectedNode = lastFoundNode;
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        private void AddChildNode(EpiContentNode node, EpiContentNode childNode)
        {
            node.RemoveFakeNode();
            node.Nodes.Add(childNode);
        }

        /// <summary>
        /// Fetches the children of parent, or the top level when parent is null, filtered by link
        /// type, owner, page language and the client's language.
        /// </summary>
        private IEnumerable<ContentLink> GetContentLinks(ContentLink parent)
        {
            try
            {
                var results = DataFactory.Instance.DataService.GetContentLinks(parent, ContentLinkType,
                    OwnerContentLink, PageLanguage, ClientApplication.Language);
                // Folds a null or empty service result into an empty list, leaving null to mean
                // failure.
                return (results != null && results.Any()) ? results : new List<ContentLink>();
            }
            catch (Exception e)
            {
                // Only a top-level failure replaces the tree with a message; a failed child fetch
                // is just logged.
                if (parent == null)
                {
                    Log.Error(string.Format("Unable to get content links of type '{0}'", ContentLinkType), e);
                    ShowInformationMessage("Unable to load EPiServer content");
                }
                else
                {
                    Log.Error(
                        string.Format("Unable to get content links of type '{0}' on parent '{1}'", ContentLinkType, parent.Title),
                        e);
                }

                return null;
            }
        }

        private void ShowInformationMessage(string message)
        {
            TreeContent.Visible = false;
            lblInfoMessage.Text = message;
            lblInfoMessage.Visible = true;
        }

        public void SelectNode(ContentLink contentLink)
        {
            // The lookup is keyed on SelectedId, and the returned reference, with its chain of
            // parents, drives the walk down the tree.
            var reference = DataFactory.Instance.DataService.SearchForContent(SelectedId, ContentLinkType,
                OwnerContentLink, PageLanguage);
            ExpandNodeWithSelectedId(reference);
        }

        public event TreeViewEventHandler AfterSelect
        {
            // Forwards subscriptions to the inner tree so callers receive its selection events
            // directly.
            add { this.TreeContent.AfterSelect += value; }
            remove { this.TreeContent.AfterSelect -= value; }
        }

        private void TreeContentOnBeforeSelect(object sender, TreeViewCancelEventArgs treeViewCancelEventArgs)
        {
            var node = treeViewCancelEventArgs.Node as EpiContentNode;
            // Only user actions update SelectedId; programmatic selections arrive with
            // TreeViewAction.Unknown.
            if (node != null && treeViewCancelEventArgs.Action != TreeViewAction.Unknown)
            {
                SelectedId = node.ContentLink.Id;
            }
        }
    }
}
