using System;

class PageRecord : ArtNetPacket
{
    /// <summary>
    /// Every offset, length and opcode here comes from ValueDecoder.zd, so each one changes if that
    /// mapping changes.
    /// </summary>
    internal PageRecord(byte[] data) : base((OpCode)ValueDecoder.zd(64), data) { }

    public byte[] SelectedBytes
    {
        get
        {
            // Only four positions are copied. Every other slot in the result stays zero, and each
            // copied byte keeps its payload index.
            byte[] returnBytes = new byte[ValueDecoder.zd(9)];
            returnBytes[ValueDecoder.zd(0)] = Payload[ValueDecoder.zd(0)];
            returnBytes[ValueDecoder.zd(4)] = Payload[ValueDecoder.zd(4)];
            returnBytes[ValueDecoder.zd(5)] = Payload[ValueDecoder.zd(5)];
            returnBytes[ValueDecoder.zd(3)] = Payload[ValueDecoder.zd(3)];
            return returnBytes;
        }
    }

    public byte[] TrailingPayload
    {
        get
        {
            // Array.Copy throws ArgumentException when the payload is too short to hold the full
            // fixed-length range after the start offset.
            byte[] data = new byte[ValueDecoder.zd(67)];
            Array.Copy(this.Payload, ValueDecoder.zd(71), data, ValueDecoder.zd(0), ValueDecoder.zd(67));
            return data;
        }
    }

    public byte RecordSize { get { return (byte)ValueDecoder.zd(9); } }

    public byte Flags { get { return Payload[ValueDecoder.zd(72)]; } }

    public byte[] HeaderBlock
    {
        get
        {
            byte[] returnBytes = new byte[ValueDecoder.zd(9)];

            // This getter writes into Payload whenever Flags matches the tested value, so reading
            // HeaderBlock changes the packet's stored bytes.
            if (Payload[ValueDecoder.zd(72)] == ValueDecoder.zd(4))
            {
                Payload[ValueDecoder.zd(73)] = (byte)ValueDecoder.zd(66);
                Payload[ValueDecoder.zd(74)] = (byte)ValueDecoder.zd(66);
                Payload[ValueDecoder.zd(75)] = (byte)ValueDecoder.zd(66);
            }

            // The copy runs after the overwrite, so the returned block already includes the
            // written bytes.
            Array.Copy(Payload, ValueDecoder.zd(76), returnBytes, ValueDecoder.zd(0), ValueDecoder.zd(9));
            return returnBytes;
        }
    }

    public byte StatusCode { get { return Payload[ValueDecoder.zd(44)]; } }

    public byte Channel { get { return Payload[ValueDecoder.zd(45)]; } }

    public byte Priority { get { return Payload[ValueDecoder.zd(22)]; } }

    public byte Checksum { get { return Payload[ValueDecoder.zd(55)]; } }
}
