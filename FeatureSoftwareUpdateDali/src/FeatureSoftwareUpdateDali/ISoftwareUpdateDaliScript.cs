using NetworkLayout;

namespace FeatureSoftwareUpdateDali
{
    /// <summary>
    /// Operations the DALI software update script runs against a single network node.
    /// </summary>
    public interface ISoftwareUpdateDaliScript
    {
        void ReadUpdateParams(NetworkNode node);
        void ReadStatusRegister(NetworkNode node);
        void ReadUpdateStatus(NetworkNode node, ushort numberOfPackets);
        void WriteSwImageVersion(NetworkNode node, byte[] uuType, byte[] hwVersion, byte[] swVersion);
        void WriteTransferFile(NetworkNode node, ushort numberOfPackets, byte[] fileId);
        void WriteTransferPacket(NetworkNode node, ushort packetId, byte[] data, ushort crc, byte[] fileId);
        void WriteSwitchToNewImage(NetworkNode node, byte[] fileId);
    }
}
