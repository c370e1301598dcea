using System.Windows.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using LordeMex;

namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Brings the firmware of the selected interface up to date. Only the ZigBee dongle has a
    /// strategy; other link types need no update.
    /// </summary>
    internal class FirmwareUpdateController
    {
        private Control _owner;

        internal void UpdateFirmware(ICommunicationManager commManager, CommType commType, Control owner)
        {
            if (commType != CommType.Zigbee)
            {
                return;
            }

            _owner = owner;
            IFirmwareUpdateStrategy strategy = new ZigBeeDongleFirmwareUpdateStrategy(
                new FirmwareUpdateProxy(commManager, commType), new ZigBeeDongleFirmwareResource(), commType, commManager);

            bool updateRequired;
            strategy.PrepareFirmwareUpdate(out updateRequired);
            if (updateRequired)
            {
                strategy.FirmwareUpdateFinished += StrategyOnFirmwareUpdateFinished;
                strategy.UpdateFirmware();
            }
        }

        private void StrategyOnFirmwareUpdateFinished(object sender, FirmwareUpdateEventArgs e)
        {
            ((IFirmwareUpdateStrategy)sender).FirmwareUpdateFinished -= StrategyOnFirmwareUpdateFinished;
            if (!e.Success)
            {
                Utility.Threading.ExecuteAction(() => ZentevikMessageBox.Show(_owner, e.Message, Application.ProductName), _owner);
            }
        }
    }
}
