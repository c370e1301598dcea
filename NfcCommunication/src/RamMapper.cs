/// <summary>
/// Memory mapper holding a separate RAM byte array alongside the inherited Data buffer.
/// </summary>
internal class RamMapper : MemoryMapper
{
    private byte[] _ramData;
    internal byte[] RamData
    {
        get { return _ramData; }
        set { _ramData = value; }
    }
}
