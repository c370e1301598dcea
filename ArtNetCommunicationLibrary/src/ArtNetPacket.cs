/// <summary>
/// Base packet holding an opcode and the raw bytes that follow it on the wire.
/// </summary>
internal class ArtNetPacket
{
    internal ArtNetPacket(OpCode opCode, byte[] data)
    {
        OpCode = opCode;
        Payload = data;
    }

    /// <summary>
    /// ArtNet OpCode (ArtPoll, ArtDmx etc.)
    /// </summary>
    internal OpCode OpCode
    {
        get => _opCode;
        private set => _opCode = value;
    }

    /// <summary>
    /// Data
    /// </summary>
    protected byte[] Payload
    {
        get => _payload;
        private set => _payload = value;
    }

    private OpCode _opCode;
    private byte[] _payload;

    /// <summary>
    /// Return data
    /// </summary>
    /// <returns></returns>
    internal virtual byte[] GetData() => Payload;
}
