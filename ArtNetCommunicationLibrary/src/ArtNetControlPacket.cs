/// <summary>
/// Wraps a four-byte payload under the ArtPoll opcode. Byte0, Byte4, Byte5 and Byte3 read and write
/// payload indexes 0, 1, 2 and 3 in that order. The parameterless constructor allocates four zero
/// bytes.
/// </summary>
internal class ArtNetControlPacket : ArtNetPacket
{
    internal ArtNetControlPacket(byte[] data) : base(OpCode.ArtPoll, data)
    {
    }

    internal ArtNetControlPacket() : base(OpCode.ArtPoll, new byte[4])
    {
    }

    internal byte Byte0
    {
        get => Payload[0];
        set => Payload[0] = value;
    }

    internal byte Byte4
    {
        get => Payload[1];
        set => Payload[1] = value;
    }

    internal byte Byte5
    {
        get => Payload[2];
        set => Payload[2] = value;
    }

    internal byte Byte3
    {
        get => Payload[3];
        set => Payload[3] = value;
    }
}
