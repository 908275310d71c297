using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// A tree whose check state is its StateImageIndex: 0 unchecked, 1 checked, 2 partly checked
    /// (some children checked). Checked is true for state 1 only. A click on a node's box (or Space)
    /// sets Checked from code; the whole subtree follows and every ancestor is recomputed, so
    /// AfterCheck arrives with TreeViewAction.Unknown for each node that changed, the clicked one
    /// last. Nodes must be given StateImageIndex 0 or 1 when they are made, as the program does.
    /// </summary>
    public class TriStateTreeView : TreeView
    {
        public enum TriStateStyles
        {
            Standard = 0,
            Installer
        }

        public TriStateStyles TriStateStyleProperty { get; set; }

        private bool m_bPropagating;

        public TriStateTreeView()
        {
            CheckBoxes = false;
            StateImageList = new ImageList();
            for (int i = 0; i < 3; i++)
            {
                StateImageList.Images.Add(funToDrawBox(i));
            }
        }

        private static Bitmap funToDrawBox(int state)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(Brushes.White, 2, 2, 11, 11);
                g.DrawRectangle(Pens.DimGray, 2, 2, 11, 11);
                if (state == 1)
                {
                    using (Pen pen = new Pen(Color.Black, 2))
                    {
                        g.DrawLines(pen, new[] { new Point(4, 7), new Point(7, 10), new Point(11, 4) });
                    }
                }
                else if (state == 2)
                {
                    g.FillRectangle(Brushes.DimGray, 5, 5, 6, 6);
                }
            }
            return bmp;
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button == MouseButtons.Left && HitTest(e.Location).Location == TreeViewHitTestLocations.StateImage)
            {
                e.Node.Checked = e.Node.StateImageIndex != 1;
            }
        }

        // Mono can leave stale rows drawn when a node expands under a modal wait window.
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            Invalidate();
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space && SelectedNode != null)
            {
                SelectedNode.Checked = SelectedNode.StateImageIndex != 1;
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            // State 2 with Checked false is already in step; anything else follows Checked.
            if (e.Node.Checked != (e.Node.StateImageIndex == 1))
            {
                e.Node.StateImageIndex = e.Node.Checked ? 1 : 0;
            }
            if (!m_bPropagating)
            {
                m_bPropagating = true;
                try
                {
                    funToSetSubtree(e.Node.Nodes, e.Node.Checked);
                    for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                    {
                        funToSetFromChildren(parent);
                    }
                }
                finally
                {
                    m_bPropagating = false;
                }
            }
            base.OnAfterCheck(e);
        }

        private static void funToSetSubtree(TreeNodeCollection nodes, bool bChecked)
        {
            foreach (TreeNode node in nodes)
            {
                node.StateImageIndex = bChecked ? 1 : 0;
                node.Checked = bChecked;
                funToSetSubtree(node.Nodes, bChecked);
            }
        }

        private static void funToSetFromChildren(TreeNode node)
        {
            int nChecked = 0, nEmpty = 0;
            foreach (TreeNode child in node.Nodes)
            {
                if (child.StateImageIndex == 1)
                {
                    nChecked++;
                }
                else if (child.StateImageIndex != 2)
                {
                    nEmpty++;
                }
            }
            int state = nChecked == node.Nodes.Count ? 1 : (nEmpty == node.Nodes.Count ? 0 : 2);
            node.StateImageIndex = state;
            node.Checked = state == 1;
        }
    }
}
