/*
 * Grouping controller for Zigbee networks that turns copying off, so adding a device that is
 * already in a group moves it instead.
 */
using System.Windows.Forms;
using NetworkLayout;

namespace MultiOne.Forms.Network
{
    internal class ZigbeeGroupsController : GroupsController
    {
        internal ZigbeeGroupsController(GroupsViewModel viewModel, CommLayer.ICommunicationManager commManager, Control mainForm) : base(viewModel, commManager, mainForm)
        {
            viewModel.CopyToGroupAllowed = false;
        }

    }
}
