/*
 * Network controller whose only change from NetworkController is adding virtual devices in NFC
 * communication mode through UserActionsController; every other behaviour is inherited unchanged.
 */
using MultiOne.UserActions;
using System.Windows.Forms;

namespace MultiOne.Forms.Network;

internal class NetworkNfcController : NetworkController
{
    /// <summary>
    /// Adds no state of its own and passes every dependency straight to the base constructor.
    /// </summary>
    public NetworkNfcController(NetworkViewModel model, CommLayer.ICommunicationManager commManager, DeviceLayerInterface.IDeviceLayer devLayer, Preferences preferences, Control mainForm)
        : base(model, commManager, devLayer, preferences, mainForm)
    {
    }

    protected override void AddActualVirtualDevice()
    {
        // Add a new virtual device using the NFC specific function.
        UserActionsController.AddVirtualDevice(ViewModel, CommunicationMode.NFC);
    }
}
