/*
 * Grouping controller for DALI networks. It differs from the base only in dragging: the device at
 * the broadcast address cannot be dragged.
 */
using System;
using System.Windows.Forms;
using NetworkLayout;

namespace MultiOne.Forms.Network
{
    internal class GroupsDaliController : GroupsController
    {
        internal GroupsDaliController(GroupsViewModel groupsModel, CommLayer.ICommunicationManager commManager, Control mainForm) : base(groupsModel, commManager, mainForm)
        {
        }

        internal override bool IsDraggable(TreeNode node)
        {
            // Nodes that are not devices are never draggable.
            if (!(node.Tag is DeviceNode deviceNode))
            {
                return false;
            }

            return !deviceNode.Address.Equals(DaliAddress.BroadCastAddress);
        }
    }
}
