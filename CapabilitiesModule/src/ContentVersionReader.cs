/*
 * Reports a bank's version as the content version read by the base class, paired with zero.
 */
#region Using Directives

using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.Types;

#endregion

internal class ContentVersionReader : SingleBankReader
{
    internal ContentVersionReader(int mb, int subMb) : base(mb, subMb)
    {
    }

    internal override MemoryBankVersion Version
    {
        get { return new MemoryBankVersion(ContentVersion, 0); }
    }
}
