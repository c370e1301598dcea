/*
 * Holds one numbered piece of a multi-packet transfer: its id, whether it has arrived, and its
 * bytes. The byte list starts empty and is replaced whole by RdmDataRequest.SetPacketData.
 */
using System.Collections.Generic;

internal class BufferedPacket
{
    internal BufferedPacket(byte packetId)
    {
        PacketId = packetId;
        // A new piece stays Unknown, so RdmDataRequest.AllPacketsReceived counts it as outstanding
        // until MarkPacketReceived flags it.
        Status = PacketStatus.Unknown;
        Data = new List<byte>();
    }

    /// <summary>
    /// The current state of the packet
    /// </summary>
    internal enum PacketStatus
    {
        Unknown,
        Received
    }

    private byte _packetId;
    private PacketStatus _status;
    private List<byte> _data;

    internal byte PacketId
    {
        get => _packetId;
        set => _packetId = value;
    }

    internal PacketStatus Status
    {
        get => _status;
        set => _status = value;
    }

    internal List<byte> Data
    {
        get => _data;
        set => _data = value;
    }
}
