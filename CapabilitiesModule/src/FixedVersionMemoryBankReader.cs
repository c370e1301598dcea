/*
 * Reports the content version as the version's first part with zero as the second, dropping the
 * last addressable location.
 */
using System;
using CapabilitiesModule;

class FixedVersionMemoryBankReader : MemoryBankReader
{
    internal FixedVersionMemoryBankReader(int mb, int subMb) : base(mb, subMb)
    {
        // Empty.
    }

    internal override MemoryBankVersion Version
    {
        get
        {
            return new MemoryBankVersion(ContentVersion, 0);
        }
    }
}
