/*
 * Maps the view model's current software update state onto Art-Net script calls for the device in
 * progress. ReadConfiguration issues the query for that state, and WriteConfiguration issues the
 * command for it. Both first require an ISoftwareUpdateArtNetScript and a
 * SoftwareUpdateArtNetDevice, and otherwise do nothing. A flag chooses between a file-transfer
 * sequence and a page sequence, and any state outside the chosen sequence throws
 * ArtNetStateException. Arguments come from device properties captured in lambdas, so they are
 * read when the lambda is invoked. Packet, page and image-switch writes go to the view model's
 * broadcast node, and every other call goes to the device's own node.
 */
using System;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using SoftwareUpdateInterface;
using Utility;

namespace FeatureSoftwareUpdateArtNet
{
    public class SoftwareUpdateArtNetDataHandler : FeatureDataHandlerBase
    {
        /// <summary>
        /// Selects the file-transfer sequence when true and the page sequence when false, in both
        /// ReadConfiguration and WriteConfiguration. The same state can therefore lead to different
        /// calls: UpdatePages reads ReadUpdateStatus in one sequence and ReadPagesStatus in the
        /// other.
        /// </summary>
        private readonly Boolean _isUUFileUpdate;

        /// <summary>
        /// Registers under FeatureSet.RemoteSoftwareUpdate, and the view model given to the base
        /// becomes Model, which the ViewModel property casts back.
        /// </summary>
        public SoftwareUpdateArtNetDataHandler(SoftwareUpdateViewModel viewModel) :
            base(viewModel, FeatureSet.RemoteSoftwareUpdate)
        {
        }

        /// <summary>
        /// Casts Model on each access; this succeeds while Model is the SoftwareUpdateViewModel
        /// passed to the constructor.
        /// </summary>
        private SoftwareUpdateViewModel ViewModel
        {
            get { return (SoftwareUpdateViewModel)this.Model; }
        }

        #region FeatureData Members

        public override void ReadConfiguration()
        {
            // The pattern matches bind script and artNetDevice for the lambdas below; a mismatch
            // on either returns without reading and without throwing.
            if (!(this.Script is ISoftwareUpdateArtNetScript script)) return;
            if (!(this.ViewModel.DeviceInProgress is SoftwareUpdateArtNetDevice artNetDevice)) return;

            if (_isUUFileUpdate)
            {
                switch (this.ViewModel.SoftwareUpdateState)
                {
                    case SoftwareUpdateState.PreUpdate:
                        ExecuteReadWriteFunction(() => script.ReadStatusRegister(artNetDevice.Device.Node), FeatureSet.RemoteSoftwareUpdate.StatusRegister);
                        break;
                    case SoftwareUpdateState.UpdatePages:
                        // Passes CalculatedNumberOfPackets from the update parameters, so the
                        // status query covers the expected packet count.
                        ExecuteReadWriteFunction(() => script.ReadUpdateStatus(artNetDevice.Device.Node, artNetDevice.UpdateParams.CalculatedNumberOfPackets), FeatureSet.RemoteSoftwareUpdate.UpdateStatus);
                        break;
                    case SoftwareUpdateState.WaitForFinalCheck:
                        ExecuteReadWriteFunction(() => script.ReadUpdateParams(artNetDevice.Device.Node), FeatureSet.RemoteSoftwareUpdate.UpdateParameters);
                        break;
                    default:
                        // States outside this sequence throw; for example, FinalizeUpdateProcess
                        // has a write step in the file sequence but no read step.
                        throw new ArtNetStateException(Strings.ExceptionInvalidStatus);
                }
                return;
            }

            // In the page sequence, every query goes to the device's own node.
            switch (this.ViewModel.SoftwareUpdateState)
            {
                case SoftwareUpdateState.UpdatePages:
                    // NumberOfPages is read from the device when the lambda runs, so it must
                    // already hold the page count.
                    ExecuteReadWriteFunction(() => script.ReadPagesStatus(artNetDevice.Device.Node, artNetDevice.NumberOfPages), FeatureSet.SoftwareUpdate.PagesState);
                    break;
                case SoftwareUpdateState.FinalizeUpdateProcess:
                    ExecuteReadWriteFunction(() => script.ReadDeviceVersion(artNetDevice.Device.Node), FeatureSet.SoftwareUpdate.PagesState);
                    break;
                case SoftwareUpdateState.InitializeUpdateProcess:
                    ExecuteReadWriteFunction(() => script.ReadDeviceInformation(artNetDevice.Device.Node), FeatureSet.SoftwareUpdate.DeviceInformation);
                    break;
                case SoftwareUpdateState.WaitForRestart:
                    ExecuteReadWriteFunction(() => script.ReadDeviceState(artNetDevice.Device.Node), FeatureSet.SoftwareUpdate.DeviceUpdateState);
                    break;
                case SoftwareUpdateState.CheckForNextDevice:
                    ExecuteReadWriteFunction(() => script.ReadUniqueFirmwareUpdateId(artNetDevice.Device.Node), FeatureSet.SoftwareUpdate.DeviceFirmwareUpdateId);
                    break;
                default:
                    throw new ArtNetStateException(Strings.ExceptionInvalidStatus);
            }
        }

        /// <summary>
        /// Uses the same guards and flag as ReadConfiguration, but sends commands for the current
        /// state instead of queries.
        /// </summary>
        public override void WriteConfiguration()
        {
            if (!(this.Script is ISoftwareUpdateArtNetScript script)) return;
            if (!(this.ViewModel.DeviceInProgress is SoftwareUpdateArtNetDevice artNetDevice)) return;

            if (_isUUFileUpdate)
            {
                switch (this.ViewModel.SoftwareUpdateState)
                {
                    case SoftwareUpdateState.PreUpdate:
                        /* Start file update */
                        ExecuteReadWriteFunction(() => script.WriteTransferFile(artNetDevice.Device.Node, artNetDevice.UpdateParams.CalculatedNumberOfPackets, artNetDevice.FileId), FeatureSet.RemoteSoftwareUpdate.TransferFile);
                        break;
                    case SoftwareUpdateState.UpdatePages:
                        // Packets are broadcast, not sent to the device node, and PacketId,
                        // TransferDataBytes, Crc and FileId are read when the lambda runs, so they
                        // must describe the current packet.
                        ExecuteReadWriteFunction(() => script.WriteTransferPacket(this.ViewModel.BroadCastNode, artNetDevice.PacketId, artNetDevice.TransferDataBytes, artNetDevice.Crc, artNetDevice.FileId), FeatureSet.RemoteSoftwareUpdate.TransferPacket);
                        break;
                    case SoftwareUpdateState.WaitForFinalCheck:
                        /* Write switch to new image */
                        ExecuteReadWriteFunction(() => script.WriteSwitchToNewImage(this.ViewModel.BroadCastNode, artNetDevice.FileId), FeatureSet.RemoteSoftwareUpdate.SwitchToNewImage);
                        break;
                    case SoftwareUpdateState.FinalizeUpdateProcess:
                        // Sends UuType, HwVersion and SwVersion to the device's own node, reported
                        // under VerifySwImageCommand.
                        ExecuteReadWriteFunction(() => script.WriteSwImageVersion(artNetDevice.Device.Node, artNetDevice.UuType, artNetDevice.HwVersion, artNetDevice.SwVersion),
                            FeatureSet.RemoteSoftwareUpdate.VerifySwImageCommand);
                        break;
                    default:
                        throw new ArtNetStateException(Strings.ExceptionInvalidStatus);
                }
                return;
            }

            switch (this.ViewModel.SoftwareUpdateState)
            {
                case SoftwareUpdateState.UpdateCurrentPart:
                    /* Send page data */
                    ExecuteReadWriteFunction(() => script.WritePage(this.ViewModel.BroadCastNode, artNetDevice.PageData, artNetDevice.PageNumber, artNetDevice.Crc), FeatureSet.SoftwareUpdate.Page);
                    break;
                case SoftwareUpdateState.FinalizeUpdateProcess:
                    /* Finalize and download part that device asks */
                    ExecuteReadWriteFunction(() => script.RestartForUpdatePart(artNetDevice.Device.Node, artNetDevice.ModeId, artNetDevice.UniqueId, artNetDevice.Crc), FeatureSet.SoftwareUpdate.EnableUpdate);
                    break;
                default:
                    // Only UpdateCurrentPart and FinalizeUpdateProcess have a write in the page
                    // sequence, so query-only states such as UpdatePages throw here.
                    throw new ArtNetStateException(Strings.ExceptionInvalidStatus);
            }
        }

        /// <summary>
        /// Received feature data triggers no action in this handler.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
        }

        #endregion
    }
}
