/*
 * Supplies the DALI Actions-menu operations. Commissioning and user-group creation go through the
 * form controller, and firmware update and diagnostics export go through the main controller.
 * Enable checks are read from the network view model's tree.
 */
using System.Linq;
using System.Windows.Forms;
using MultiOne.Forms;
using MultiOne.Forms.Network;
using NetworkLayout;
using Utility;

namespace MultiOne.MenuStrip
{
    internal class DaliActionMenuController : ActionMenuController
    {
        private readonly NetworkViewModel _network;

        internal DaliActionMenuController(FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
            _network = formControl.NetworkControl.NetworkViewModel;
        }

        /// <summary>
        /// True only when the root's first child has children. The diagnostics check below uses the
        /// same test.
        /// </summary>
        internal bool RemoteFirmwareUpdateEnabled()
        {
            return _network.Network.Root.HasNodes ? _network.Network.Root.Nodes.First().HasNodes : false;
        }

        internal bool ExportDiagnosticsEnabled()
        {
            return _network.Network.Root.HasNodes ? _network.Network.Root.Nodes.First().HasNodes : false;
        }

        internal void ExecuteRemoteFirmwareUpdate()
        {
            MainControl.ShowSoftwareUpdateForm();
        }

        internal void Commission()
        {
            FormControl.NetworkControl.Commission();
        }

        internal void AddUserGroup()
        {
            FormControl.AdduserGroup();
        }

        internal void DiagnosticsExport()
        {
            MainControl.ShowDiagnosticsExportForm();
        }

        /// <summary>
        /// True only while the form controller reports the network tab as active.
        /// </summary>
        internal bool NetworksTabMenuEnabled()
        {
            return FormControl.IsNetworkTabActive();
        }
    }
}
