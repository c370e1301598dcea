/*
 * Converts raw byte arrays to and from ArtNetPacket objects and builds preset packets. ParsePacket
 * checks the eight-byte header, reads a two-byte opcode low byte first, copies the remaining bytes
 * as payload and picks a subclass by opcode. Serialize writes the same layout in reverse, so a
 * serialized packet parses back to the same opcode and payload bytes. WrapRdmPacket places an RDM
 * message behind a fixed 14-byte prefix.
 */
using System;

/// <summary>
/// Class for converting ArtNet packets
/// </summary>
internal static class PacketCodec
{
    internal const int OPCODE_LENGTH = 2;

    internal static readonly byte[] ArtNetHeader =
        {(byte) 'A', (byte) 'r', (byte) 't', (byte) '-', (byte) 'N', (byte) 'e', (byte) 't', 0};

    /// <summary>
    /// Convert bytes to ArtNetPacket
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    internal static ArtNetPacket ParsePacket(byte[] data)
    {
        if (data == null)
            throw new ArgumentNullException(nameof(data));

        // The minimum accepted length is 10 bytes; a packet of exactly 10 bytes parses with an
        // empty payload.
        if (data.Length < ArtNetHeader.Length + OPCODE_LENGTH)
            throw new ArgumentException("Packet is too short to contain an ArtNet header and opcode.", nameof(data));

        for (var i = 0; i < ArtNetHeader.Length; i++)
        {
            if (data[i] != ArtNetHeader[i])
                throw new ArgumentException("Packet does not start with the ArtNet header.", nameof(data));
        }

        // The opcode is little-endian: data[8] = 0x00 and data[9] = 0x50 give 0x5000.
        var opCode = (OpCode) ((data[ArtNetHeader.Length + 1] << 8) + data[ArtNetHeader.Length]);

        // Everything after byte 10 becomes the payload, copied into a new array so the packet does
        // not share the caller's buffer.
        var dataLength = data.Length - ArtNetHeader.Length - OPCODE_LENGTH;
        var offset = ArtNetHeader.Length + OPCODE_LENGTH;
        var bytes = new byte[dataLength];
        Array.Copy(data, offset, bytes, 0, dataLength);

        // Any other opcode, including values with no named OpCode member, falls back to a plain
        // ArtNetPacket with the raw payload.
        switch (opCode)
        {
            case OpCode.ArtPollReply:
                return new BlockRecord(bytes);
            case OpCode.ArtDmx:
                return new PageRecord(bytes);
            case OpCode.ArtRdm:
                return new RdmDataPacket(bytes);
        }

        return new ArtNetPacket(opCode, bytes);
    }

    /// <summary>
    /// Convert ArtNetPacket to bytes
    /// </summary>
    /// <param name="packet"></param>
    /// <returns></returns>
    internal static byte[] Serialize(ArtNetPacket packet)
    {
        // A null packet throws here when GetData is called.
        var bytes = packet.GetData();
        var data = new byte[ArtNetHeader.Length + OPCODE_LENGTH + bytes.Length];

        Array.Copy(ArtNetHeader, 0, data, 0, ArtNetHeader.Length);
        // The high byte goes to index 9 and the low byte to index 8, which is the order
        // ParsePacket reads them back in.
        data[(ArtNetHeader.Length + 1)] = (byte) ((ushort) packet.OpCode >> 8);
        data[ArtNetHeader.Length] = (byte) (ushort) packet.OpCode;
        Array.Copy(bytes, 0, data, (ArtNetHeader.Length + OPCODE_LENGTH), bytes.Length);

        return data;
    }

    /// <summary>
    /// Return default control packet
    /// </summary>
    /// <returns></returns>
    internal static ArtNetControlPacket CreateDefaultPacket() =>
        new ArtNetControlPacket {Byte0 = 0, Byte4 = 14, Byte3 = 0, Byte5 = 0};

    /// <summary>
    /// Return address packet
    /// </summary>
    /// <param name="address"></param>
    /// <returns></returns>
    internal static ConfigRecord CreateAddressPacket(byte address) => new ConfigRecord
    {
        ModeFlag = 0,
        Gain = 14,
        Threshold = 0,
        Offset = 0,
        Limit = 0,
        Timeout = 0,
        RetryCount = 0,
        Interval = 0,
        BufferSize = 0,
        Delay = 0,
        Weight = 0,
        Revision = 0,
        Volume = 1,
        Mode = address
    };

    /// <summary>
    /// Return ArtRdm Packet
    /// </summary>
    /// <param name="rdmPacket"></param>
    /// <param name="universe"></param>
    /// <returns></returns>
    internal static RdmDataPacket WrapRdmPacket(RdmMessage rdmPacket, int universe)
    {
        var tmp = rdmPacket.GetData();
        // The array holds a 14-byte prefix, then the RDM message, then one trailing zero byte. A
        // 24-byte message gives 14 + 24 + 1 = 39 bytes.
        var bytes = new byte[14 + tmp.Length + 1];

        // Only indexes 1 (14), 2 (1) and 13 (universe) get non-zero values. The other prefix bytes
        // keep the zero that a new array holds.
        bytes[5] = 0;
        bytes[8] = 0;
        // Only the low 8 bits of the universe are kept: 300 becomes 44.
        bytes[13] = (byte)universe;
        bytes[3] = 0;
        bytes[4] = 0;
        bytes[6] = 0;
        bytes[10] = 0;
        bytes[1] = 14;
        bytes[7] = 0;
        bytes[11] = 0;
        bytes[2] = 1;
        bytes[9] = 0;
        bytes[12] = 0;
        bytes[0] = 0;

        // The message starts right after the prefix, at index 14.
        Buffer.BlockCopy(tmp, 0, bytes, 14, tmp.Length);

        return new RdmDataPacket(bytes);
    }
}
