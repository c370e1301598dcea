/*
 * Reads a bank like MemoryBankReader but reports VersionInfo as the content version followed by
 * zero, instead of the last addressable location followed by the content version.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace CapabilitiesModule
{
    internal class FixedVersionReader : MemoryBankReader
    {
        internal FixedVersionReader(int mb, int subMb)
            : base(mb, subMb)
        {
        }
        internal override CapabilitiesModule.MemoryBankVersion VersionInfo
        {
            get
            {
                return new CapabilitiesModule.MemoryBankVersion(ContentVersion, byte.MinValue);
            }
        }
    }
}
