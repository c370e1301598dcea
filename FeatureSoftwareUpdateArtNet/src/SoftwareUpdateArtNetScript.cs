using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureSoftwareUpdateArtNet
{
    /// <summary>
    /// Script class for the ArtNet software update feature.
    /// The ArtNet firmware update commands of this device (restart for update, page writes, page
    /// status, device state and version reads, and the transfer file commands) are in no file of
    /// this source tree, so no protocol is written here: every operation refuses with
    /// NotSupportedException, and GetData gives for each feature the data handler uses an empty table.
    /// </summary>
    public class SoftwareUpdateArtNetScript : FeatureScript, ISoftwareUpdateArtNetScript
    {
        private const string COMMANDS_MISSING = "The ArtNet firmware update commands of this device are in no file.";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="commManager">Communication manager.</param>
        public SoftwareUpdateArtNetScript(ICommunicationManager commManager) : base(commManager)
        {
            string[] featureNames =
            {
                FeatureSet.SoftwareUpdate.PagesState, FeatureSet.SoftwareUpdate.DeviceInformation,
                FeatureSet.SoftwareUpdate.DeviceUpdateState, FeatureSet.SoftwareUpdate.DeviceFirmwareUpdateId,
                FeatureSet.SoftwareUpdate.Page, FeatureSet.SoftwareUpdate.EnableUpdate,
                FeatureSet.RemoteSoftwareUpdate.StatusRegister, FeatureSet.RemoteSoftwareUpdate.UpdateStatus,
                FeatureSet.RemoteSoftwareUpdate.UpdateParameters, FeatureSet.RemoteSoftwareUpdate.TransferFile,
                FeatureSet.RemoteSoftwareUpdate.TransferPacket, FeatureSet.RemoteSoftwareUpdate.SwitchToNewImage
            };
            foreach (string featureName in featureNames)
            {
                if (!FeatureData.ContainsKey(featureName))
                {
                    FeatureData.Add(featureName, new DataTable(featureName));
                }
            }
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>();
        }

        public void RestartForUpdatePart(NetworkNode node, byte partId, byte[] uniqueId, ushort crc) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadPagesStatus(NetworkNode node, int numberOfPages) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadDeviceState(NetworkNode node) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadUniqueFirmwareUpdateId(NetworkNode node) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadDeviceVersion(NetworkNode node) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void WritePage(NetworkNode node, byte[] flashData, ushort pageNumber, ushort crc) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadDeviceInformation(NetworkNode node) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadUpdateParams(NetworkNode node) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadStatusRegister(NetworkNode node) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void ReadUpdateStatus(NetworkNode node, ushort numberOfPackets) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void WriteSwImageVersion(NetworkNode node, byte[] uuType, byte[] hwVersion, byte[] swVersion) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void WriteTransferFile(NetworkNode node, ushort numberOfPackets, byte[] fileId) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void WriteTransferPacket(NetworkNode node, ushort packetId, byte[] data, ushort crc, byte[] fileId) { throw new NotSupportedException(COMMANDS_MISSING); }

        public void WriteSwitchToNewImage(NetworkNode node, byte[] fileId) { throw new NotSupportedException(COMMANDS_MISSING); }
    }
}
