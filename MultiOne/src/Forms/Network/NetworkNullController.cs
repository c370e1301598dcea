using CommLayer;
using DeviceLayerInterface;

using NetworkLayout;

using System.Windows.Forms;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// Controller for the "no connection" mode, where nothing can be created.
    /// </summary>
    internal class NetworkNullController : NetworkController
    {
        /// <summary>
        /// Constructor for the Null network controller
        /// </summary>
        /// <param name="model"></param>
        /// <param name="commManager"></param>
        /// <param name="devLayer"></param>
        /// <param name="preferences"></param>
        /// <param name="mainForm"></param>
        public NetworkNullController(NetworkViewModel model, ICommunicationManager commManager, IDeviceLayer devLayer, Preferences preferences, Control mainForm)
            : base(model, commManager, devLayer, preferences, mainForm)
        {
        }

        /// <summary>
        /// Empty on purpose: this mode creates no virtual devices.
        /// </summary>
        protected override void AddActualVirtualDevice()
        {
        }
    }
}
