/*
 * Reports its version as (content version, 0) instead of the base reader's (last addressable
 * location, content version), so read values 40 and 3 give (3, 0).
 */
using CommLayer;

namespace CapabilitiesModule
{
    internal class FixedContentVersionReader : MemoryBankReader
    {
        internal FixedContentVersionReader(int mb, int subMb) : base(mb, subMb)
        {

        }

        internal override MemoryBankVersion CurrentVersion
        {
            get
            {
                return new MemoryBankVersion(ContentVersionNumber, 0);
            }
        }
    }
}
