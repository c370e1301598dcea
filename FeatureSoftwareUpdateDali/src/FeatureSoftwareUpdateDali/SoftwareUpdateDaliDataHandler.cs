/*
 * Maps the view model's current software update state to one script call on the device in
 * progress, reading or writing one remote update feature per call. ReadConfiguration and
 * WriteConfiguration each cast the base Script and the view model's DeviceInProgress to their
 * Dali-specific types, and do nothing when either cast fails. Each state they know wraps its
 * script call in ExecuteReadWriteFunction together with the matching RemoteSoftwareUpdate feature.
 * Any other state raises DaliStateException. The device object supplies the packet, file and
 * version data, so those values need setting before a state that uses them is run.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using SoftwareUpdateInterface;
using Utility;

namespace FeatureSoftwareUpdateDali
{
    /// <summary>
    /// Feature data handler for the dali remote software update application
    /// </summary>
    public class SoftwareUpdateDaliDataHandler : FeatureDataHandlerBase
    {
        public SoftwareUpdateDaliDataHandler(SoftwareUpdateViewModel viewModel)
            : base(viewModel, FeatureSet.RemoteSoftwareUpdate)
        {
        }

        /// <summary>
        /// The hard cast throws if Model is not a SoftwareUpdateViewModel.
        /// </summary>
        private SoftwareUpdateViewModel UpdateViewModel => (SoftwareUpdateViewModel) Model;

        /// <summary>
        /// Reads the configuration from a device.
        /// One method for every state.
        /// </summary>
        public override void ReadConfiguration()
        {
            var daliScript = Script as ISoftwareUpdateDaliScript;
            var daliDevice = UpdateViewModel.DeviceInProgress as SoftwareUpdateDaliDevice;

            // Returning instead of throwing makes a non-Dali script or device a silent no-op; the
            // state is not checked then, so even an unknown state passes without error.
            if (daliScript == null || daliDevice == null)
            {
                return;
            }

            // Only UpdateFlashMode, Transferring and Switching can be read; Loading or
            // LoadingSwitching, for example, reach the default and throw.
            switch (UpdateViewModel.SoftwareUpdateState)
            {
                case SoftwareUpdateState.UpdateFlashMode:
                    ExecuteReadWriteFunction(
                        () => daliScript.ReadStatusRegister(daliDevice.Device.Node),
                        FeatureSet.RemoteSoftwareUpdate.StatusRegister);
                    break;
                case SoftwareUpdateState.Transferring:
                    // The status read takes the packet count from UpdateParams, so it relies on
                    // CalculatedNumberOfPackets already being held there.
                    ExecuteReadWriteFunction(
                        () => daliScript.ReadUpdateStatus(daliDevice.Device.Node, daliDevice.UpdateParams.CalculatedNumberOfPackets),
                        FeatureSet.RemoteSoftwareUpdate.UpdateStatus);
                    break;
                case SoftwareUpdateState.Switching:
                    ExecuteReadWriteFunction(
                        () => daliScript.ReadUpdateParams(daliDevice.Device.Node),
                        FeatureSet.RemoteSoftwareUpdate.UpdateParameters);
                    break;
                default:
                    throw new DaliStateException(Strings.ExceptionInvalidStatus);
            }
        }

        /// <summary>
        /// Writes the configuration to the device.
        /// </summary>
        public override void WriteConfiguration()
        {
            var daliScript = Script as ISoftwareUpdateDaliScript;
            var daliDevice = UpdateViewModel.DeviceInProgress as SoftwareUpdateDaliDevice;

            if (daliScript == null || daliDevice == null)
            {
                return;
            }

            // Writing covers Loading, Transferring, LoadingSwitching and Switching;
            // UpdateFlashMode has a read step but no write step and throws here.
            switch (UpdateViewModel.SoftwareUpdateState)
            {
                case SoftwareUpdateState.Loading:
                    ExecuteReadWriteFunction(() =>
                        daliScript.WriteTransferFile(daliDevice.Device.Node, daliDevice.UpdateParams.CalculatedNumberOfPackets, daliDevice.FileId),
                        FeatureSet.RemoteSoftwareUpdate.TransferFile);
                    break;
                case SoftwareUpdateState.Transferring:
                    // The packet goes to the broadcast node, not the device's own node, so one
                    // write carries PacketId, TransferDataBytes and Crc to every listening device;
                    // the device object only supplies the packet contents.
                    ExecuteReadWriteFunction(() =>
                        daliScript.WriteTransferPacket(UpdateViewModel.BroadCastNode,
                        daliDevice.PacketId, daliDevice.TransferDataBytes, daliDevice.Crc, daliDevice.FileId),
                        FeatureSet.RemoteSoftwareUpdate.TransferPacket);
                    break;
                case SoftwareUpdateState.LoadingSwitching:
                    // Switching to the new image is also broadcast, tagged with the same FileId
                    // used for the transfer file and packets.
                    ExecuteReadWriteFunction(
                        () => daliScript.WriteSwitchToNewImage(UpdateViewModel.BroadCastNode, daliDevice.FileId),
                        FeatureSet.RemoteSoftwareUpdate.SwitchToNewImage);
                    break;
                case SoftwareUpdateState.Switching:
                    // In Switching the version triple is written to this one device's node, under
                    // the VerifySwImageCommand feature, after the read step for that state fetches
                    // update parameters.
                    ExecuteReadWriteFunction(
                        () => daliScript.WriteSwImageVersion(daliDevice.Device.Node, daliDevice.UuType, daliDevice.HwVersion, daliDevice.SwVersion),
                        FeatureSet.RemoteSoftwareUpdate.VerifySwImageCommand);
                    break;
                default:
                    throw new DaliStateException(Strings.ExceptionInvalidStatus);
            }
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
        }
    }
}
