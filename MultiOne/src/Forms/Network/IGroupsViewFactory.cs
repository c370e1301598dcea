using System.Windows.Forms;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// Builds the protocol-specific parts of the groups view: its group tree and buttons.
    /// </summary>
    internal interface IGroupsViewFactory
    {
        TreeNode BuildTreeGroups();
        Panel BuildButtonPanel();
        string GetGroupPluralString();
    }
}
