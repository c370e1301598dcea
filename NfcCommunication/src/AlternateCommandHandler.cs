/// <summary>
/// Bank handler of version 3 headers; marks dirty banks as the version 2 handler does.
/// </summary>
internal class AlternateCommandHandler : DirtyByteWriterV2
{
    internal AlternateCommandHandler(CommAdapter adapter, SimpleMapper nfcDataStructureV3) : base(adapter, nfcDataStructureV3)
    {
    }
}
