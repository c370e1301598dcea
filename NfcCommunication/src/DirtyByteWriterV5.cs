/// <summary>
/// Reuses the V4 dirty-bit logic unchanged, taking a BasicRamMapper as its data structure.
/// </summary>
internal class DirtyByteWriterV5 : DirtyByteWriterV4
{
    public DirtyByteWriterV5(CommAdapter adapter, BasicRamMapper nfcDataStructureV5) : base(adapter, nfcDataStructureV5)
    {
    }
}
