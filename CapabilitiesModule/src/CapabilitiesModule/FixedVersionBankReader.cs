/*
 * A memory bank reader whose version puts the content version first, where the base reader puts
 * the last addressable location, and 0 second.
 */
namespace CapabilitiesModule
{
    class FixedVersionBankReader : MemoryBankReader
    {
        internal FixedVersionBankReader(int mb, int subMb)
            : base(mb, subMb)
        {
        }

        internal override MemoryBankVersion BankVersion
        {
            get
            {
                return new MemoryBankVersion(ContentVersion, 0);
            }
        }
    }
}
