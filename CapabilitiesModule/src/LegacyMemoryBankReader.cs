/*
 * Memory bank reader that reports its version as the content version paired with zero.
 */
using CapabilitiesModule;

internal class LegacyMemoryBankReader : MemoryBankReader
{
    internal LegacyMemoryBankReader(int mb, int subMb)
        : base(mb, subMb)
    {
    }

    internal override MemoryBankVersion Version => new MemoryBankVersion(base.ContentVersion, 0);
}
