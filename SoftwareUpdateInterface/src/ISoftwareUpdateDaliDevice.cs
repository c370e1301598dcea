namespace SoftwareUpdateInterface
{
    /// <summary>
    /// What the DALI update sends for one device: the image version, the file id and the packet
    /// currently being transferred.
    /// </summary>
    public interface ISoftwareUpdateDaliDevice
    {
        byte[] UuType { get; set; }
        byte[] HwVersion { get; set; }
        byte[] SwVersion { get; set; }
        byte[] FileId { get; set; }
        ushort PacketId { get; set; }
        ushort Crc { get; set; }
        byte[] TransferDataBytes { get; set; }
    }
}
