using System;

using NetworkLayout;

using CapabilitiesModule;

class FixedVersionBankReader : MemoryBankReader
{
    internal FixedVersionBankReader(int mb, int subMb)
        : base( mb, subMb )
    {
    }

    /// <summary>
    /// This read will return the current content version of the bank together with
    /// a fixed version of 0 in one MemoryBankVersion structure.
    /// </summary>
    internal override MemoryBankVersion Version
    {
        get
        {
            // The content version goes in the slot the base reader fills with the last addressable
            // location; the second slot is always 0.
            return new MemoryBankVersion
            (
              ContentVersion,
              0
            );
        }
    }
}
