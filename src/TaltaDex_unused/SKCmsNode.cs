/*
 * Builds a tree of titled, numbered nodes, where each node keeps a list of its children and a link
 * back to its parent, and addSubNode sets that parent link when it attaches a child.
 */
using System.Collections.Generic;
namespace TaltaDex_unused
{
    public class SKCmsNode
    {
        public string title { set; get; } = "";
        public int id { set; get; } = -1;
        public List<SKCmsNode> nodesArray { set; get; } = new List<SKCmsNode>();
        public SKCmsNode ancestor { set; get; }

        public SKCmsNode() { }
        public SKCmsNode(int id, string title, SKCmsNode ancestor = null)
        {
            this.id = id; this.title = title;
            this.ancestor = ancestor;
        }

        public void addSubNode(SKCmsNode subNode)
        {
            // A null child is skipped. A child that already has another parent takes this node as
            // its ancestor but stays in the old parent's list.
            if (subNode != null)
            {
                subNode.ancestor = this;
                nodesArray.Add(subNode);
            }
        }
    }
}
