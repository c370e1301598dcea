namespace SoftwareUpdateInterface
{
    /// <summary>
    /// What the ArtNet update sends for one device: page data for the page path, packet data and
    /// the image version for the file path.
    /// </summary>
    public interface ISoftwareUpdateArtNetDevice : IUpdateDevice
    {
        byte[] PageData { get; set; }
        byte[] UniqueId { get; set; }
        byte ModeId { get; set; }
        ushort Crc { get; set; }
        int NumberOfPages { get; set; }
        ushort PageNumber { get; set; }
        byte[] UuType { get; set; }
        byte[] HwVersion { get; set; }
        byte[] SwVersion { get; set; }
        byte[] FileId { get; set; }
        ushort PacketId { get; set; }
        byte[] TransferDataBytes { get; set; }
    }
}
