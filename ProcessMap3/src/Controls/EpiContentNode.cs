/*
 * Tree node for one content link whose Name is its ID, so TreeNodeCollection.Find can locate it by
 * ID. Links with children get a placeholder child so the expand arrow shows before their real
 * children are loaded.
 */
using System.Windows.Forms;
using ProcessMapEditor.Data;

namespace ProcessMap3.Controls
{
    public class EpiContentNode : TreeNode
    {
        private readonly TreeNode _fakeNode;

        public ContentLink ContentLink { get; set; }
        public bool ChildrenArePopulated { get; set; }

        public EpiContentNode(ContentLink contentLink)
        {
            ContentLink = contentLink;
            ChildrenArePopulated = false;

            Text = contentLink.Title;
            Name = contentLink.Id;
            if (contentLink.HasChildren)
            {
                _fakeNode = Nodes.Add("fakenode");
            }
        }

        public void RemoveFakeNode()
        {
            if (_fakeNode != null)
            {
                _fakeNode.Remove();
                ChildrenArePopulated = true;
            }
        }
    }
}
