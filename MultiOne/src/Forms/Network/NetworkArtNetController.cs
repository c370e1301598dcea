using CommLayer;
using System.Windows.Forms;

using DeviceLayerInterface;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// Art-Net controller: adds device reset and creates virtual devices in Art-Net communication
    /// mode.
    /// </summary>
    internal class NetworkArtNetController : NetworkController
    {
        /// <summary>
        /// Constructor for the ART NET network controller
        /// </summary>
        /// <param name="model"></param>
        /// <param name="commManager"></param>
        /// <param name="devLayer"></param>
        /// <param name="preferences"></param>
        /// <param name="mainForm"></param>
        public NetworkArtNetController(NetworkViewModel model, ICommunicationManager commManager, IDeviceLayer devLayer, Preferences preferences, Control mainForm)
            : base(model, commManager, devLayer, preferences, mainForm)
        {
        }

        /// <summary>
        /// ART NET implementation of the Reset device.
        /// </summary>
        internal void ResetDevice()
        {
            // Resets whichever node is selected in the network model.
            UserActions.UserActionsController.ResetDevice(this.ViewModel.Network.SelectedNode);
        }

        protected override void AddActualVirtualDevice()
        {
            // Virtual devices created here are tagged with the Art-Net communication mode.
            UserActions.UserActionsController.AddVirtualDevice(ViewModel, CommunicationMode.ArtNet);
        }
    }
}
