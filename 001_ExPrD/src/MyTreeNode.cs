/*
 * Windows Forms tree node that also carries a page number and a TreePrefix string.
 */
using System.Windows.Forms;

namespace ExPrD
{
    public class MyTreeNode : TreeNode
    {
        public int PageNumber { get; set; }
        public string TreePrefix { get; set; }
    }
}
