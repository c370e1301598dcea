/*
 * A reader whose version gives the read content version as its first value and zero as its second.
 */
using CapabilitiesModule;

internal class VersionedMemoryBankReader : CommMemoryBankReader
{
    internal VersionedMemoryBankReader(int mb, int subMb)
        : base(mb,subMb)
    {
    }

    internal override MemoryBankVersion MemoryBankVersion
    {
        get { return new MemoryBankVersion(LocalMemoryBankContentVersion, 0); }
    }
}
