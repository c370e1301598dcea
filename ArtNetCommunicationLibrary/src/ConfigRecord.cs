class ConfigRecord : ArtNetPacket
{
    /// <summary>
    /// Wraps the given buffer as this record's payload, so the setters below write into it.
    /// </summary>
    internal ConfigRecord(byte[] data) : base((OpCode)ValueDecoder.zd(29), data) { }

    /// <summary>
    /// Starts from a zero-filled buffer of fixed length. Every setter below writes into it, so each
    /// index must fall inside that length.
    /// </summary>
    internal ConfigRecord() : base((OpCode)ValueDecoder.zd(29), new byte[ValueDecoder.zd(44)]) {}

    /// <summary>
    /// Each property maps one payload index to a getter and setter. Two properties sharing an index
    /// would overwrite each other.
    /// </summary>
    internal byte ModeFlag
    {
        get { return Payload[ValueDecoder.zd(0)]; }
        set { Payload[ValueDecoder.zd(0)] = value; }
    }

    internal byte Gain
    {
        get { return Payload[ValueDecoder.zd(4)]; }
        set { Payload[ValueDecoder.zd(4)] = value; }
    }

    internal byte Threshold
    {
        get { return Payload[ValueDecoder.zd(5)]; }
        set { Payload[ValueDecoder.zd(5)] = value; }
    }

    internal byte Offset
    {
        get { return Payload[ValueDecoder.zd(3)]; }
        set { Payload[ValueDecoder.zd(3)] = value; }
    }

    internal byte Limit
    {
        get { return Payload[ValueDecoder.zd(9)]; }
        set { Payload[ValueDecoder.zd(9)] = value; }
    }

    internal byte Timeout
    {
        get { return Payload[ValueDecoder.zd(70)]; }
        set { Payload[ValueDecoder.zd(70)] = value; }
    }

    internal byte RetryCount
    {
        get { return Payload[ValueDecoder.zd(6)]; }
        set { Payload[ValueDecoder.zd(6)] = value; }
    }

    internal byte Interval
    {
        get { return Payload[ValueDecoder.zd(17)]; }
        set { Payload[ValueDecoder.zd(17)] = value; }
    }

    internal byte BufferSize
    {
        get { return Payload[ValueDecoder.zd(18)]; }
        set { Payload[ValueDecoder.zd(18)] = value; }
    }

    internal byte Delay
    {
        get { return Payload[ValueDecoder.zd(19)]; }
        set { Payload[ValueDecoder.zd(19)] = value; }
    }

    internal byte Weight
    {
        get { return Payload[ValueDecoder.zd(22)]; }
        set { Payload[ValueDecoder.zd(22)] = value; }
    }

    internal byte Revision
    {
        get { return Payload[ValueDecoder.zd(55)]; }
        set { Payload[ValueDecoder.zd(55)] = value; }
    }

    internal byte Volume
    {
        get { return Payload[ValueDecoder.zd(56)]; }
        set { Payload[ValueDecoder.zd(56)] = value; }
    }

    internal byte Mode
    {
        get { return Payload[ValueDecoder.zd(57)]; }
        set { Payload[ValueDecoder.zd(57)] = value; }
    }
}
