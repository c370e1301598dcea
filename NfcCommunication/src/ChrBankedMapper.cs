/// <summary>
/// Extends BankedMapper with a byte-array payload held in a plain backing field.
/// </summary>
internal class ChrBankedMapper : BankedMapper
{
    private byte[] _payload;
    internal byte[] Payload
    {
        get { return _payload; }
        set { _payload = value; }
    }
}
