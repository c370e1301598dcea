/*
 * Decides which Art-Net Actions-menu items are enabled by reading the network tree in the form
 * controller's network view model. It starts firmware update, diagnostics export, features export
 * and device reset through the main controller.
 */
using System.Linq;
using System.Windows.Forms;
using MultiOne.Forms;
using MultiOne.Forms.Network;
using NetworkLayout;
using Utility;

namespace MultiOne.MenuStrip
{
    internal class ArtNetActionMenuController : ActionMenuController
    {
        private readonly NetworkViewModel _network;

        public ArtNetActionMenuController(FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
            _network = formControl.NetworkControl.NetworkViewModel;
        }

        /// <summary>
        /// True only when the root has children and its first child has children too. Checking
        /// HasNodes first keeps First() off an empty collection, where it would throw. The
        /// diagnostics and features checks below repeat this test.
        /// </summary>
        internal bool RemoteFirmwareUpdateEnabled()
        {
            return _network.Network.Root.HasNodes ? _network.Network.Root.Nodes.First().HasNodes : false;
        }

        internal bool ExportDiagnosticsEnabled()
        {
            return _network.Network.Root.HasNodes ? _network.Network.Root.Nodes.First().HasNodes : false;
        }

        internal bool ExportFeaturesEnabled()
        {
            return _network.Network.Root.HasNodes ? _network.Network.Root.Nodes.First().HasNodes : false;
        }

        internal void ExecuteRemoteFirmwareUpdate()
        {
            MainControl.ShowSoftwareUpdateForm();
        }

        internal void ExecuteDiagnosticsExport()
        {
            MainControl.ShowDiagnosticsExportForm();
        }

        internal void ExecuteFeaturesExport()
        {
            MainControl.ShowExportFeaturesForm();
        }

        internal bool ResetDeviceEnabled()
        {
            // Adds a selection rule to the same tree test: the selected node must be the root's
            // first child or one of its direct children. A deeper node, or one under another root
            // child, gives false.
            return   (_network.Network.Root.HasNodes 
                  && _network.Network.Root.Nodes.First().HasNodes 
                  && (_network.Network.Root.Nodes.First().Nodes.Contains(_network.Network.SelectedNode)||
                     _network.Network.SelectedNode == _network.Network.Root.Nodes.First()));
        }

        internal void ResetDevice()
        {
            MainControl.ResetDevice();
        }
    }
}
