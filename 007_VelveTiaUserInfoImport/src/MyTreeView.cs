using System.Windows.Forms;

namespace VelveTia.UserInfoImport
{
    /// <summary>
    /// The wizard's check-box tree. Its owners set DrawMode = OwnerDrawText without a DrawNode
    /// handler, so the tree draws its node texts itself.
    /// </summary>
    public class MyTreeView : TreeView
    {
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawNode(e);
        }
    }
}
