/*
 * Behaves like its base reader but reports the version with the content version as the first
 * constructor argument and zero as the second.
 */
using CapabilitiesModule;

class ContentVersionReader : SingleBankReader
{
    internal ContentVersionReader(int mb, int subMb)
        : base(mb, subMb)
    {
    }

    internal override MemoryBankVersion MemoryBankVersion 
	{ 
		get
		{
			return new MemoryBankVersion(ContentVersion, 0);
		}
	}

}
