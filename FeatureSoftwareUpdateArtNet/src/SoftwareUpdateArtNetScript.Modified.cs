/*
 * Declares the calls a software-update script makes on a network node: reading device state,
 * versions, parameters and update status; writing flash pages, transfer packets and image
 * versions; restarting a part for update; and switching to a new image.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureSoftwareUpdateArtNet
{
    public interface ISoftwareUpdateArtNetScript 
    {
        void RestartForUpdatePart(NetworkNode node, byte partId, byte[] uniqueId, ushort crc);
        void ReadPagesStatus(NetworkNode node, int numberOfPages);
        void ReadDeviceState(NetworkNode node);
        void ReadUniqueFirmwareUpdateId(NetworkNode node);
        void ReadDeviceVersion(NetworkNode node);
        void WritePage(NetworkNode node, byte[] flashData, ushort pageNumber, ushort crc);        
        void ReadDeviceInformation(NetworkNode node);
        void ReadUpdateParams(NetworkNode node);
        void ReadStatusRegister(NetworkNode node);
        void ReadUpdateStatus(NetworkNode node, ushort numberOfPackets);
        void WriteSwImageVersion(NetworkNode node, byte[] uuType, byte[] hwVersion, byte[] swVersion);
        void WriteTransferFile(NetworkNode node, ushort numberOfPackets, byte[] fileId);
        void WriteTransferPacket(NetworkNode node, ushort packetId, byte[] data, ushort crc, byte[] fileId);
        void WriteSwitchToNewImage(NetworkNode node, byte[] fileId);

        /// <summary>
        /// This is the only member with a return value, a DataTable for the given feature name,
        /// because every other call returns void and hands nothing back directly.
        /// </summary>
        DataTable GetData(string featureName);
    }
}
