using MultiOne.Forms.Network;
using NetworkLayout;

namespace MultiOne.Forms.Device_Settings;

/// <summary>
///     DALI variant of the group configuration dialog: the broadcast address is no device that can join a group, so it
///     is not listed (as GroupsDaliController does not let it be dragged into one).
/// </summary>
internal class GroupConfigurationDaliForm : GroupConfigurationForm
{
    internal GroupConfigurationDaliForm(NetworkNode group, GroupsViewModel model)
        : base(group, model)
    {
    }

    protected override bool CanBeGrouped(NetworkNode node)
    {
        return base.CanBeGrouped(node) && !node.Address.Equals(DaliAddress.BroadCastAddress);
    }
}
