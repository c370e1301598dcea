/// <summary>
/// Plain data holder for one bank: address, mode, flags and size, plus a tag and a group that may
/// stay unset as null.
/// </summary>
internal class MemoryBank
{
    private int _address;
    private byte _mode;
    private byte _flags;
    private int _size;
    private byte? _tag;
    private int? _group;

    internal int Address
    {
        get { return _address; }
        set { _address = value; }
    }
    internal byte Mode
    {
        get { return _mode; }
        set { _mode = value; }
    }
    internal byte Flags
    {
        get { return _flags; }
        set { _flags = value; }
    }
    internal int Size
    {
        get { return _size; }
        set { _size = value; }
    }
    internal byte? Tag
    {
        get { return _tag; }
        set { _tag = value; }
    }
    /// <summary>
    /// MemoryMapper.FindBankId matches on this value, so a bank whose Group is null is never found
    /// by that lookup.
    /// </summary>
    internal int? Group
    {
        get { return _group; }
        set { _group = value; }
    }
}
