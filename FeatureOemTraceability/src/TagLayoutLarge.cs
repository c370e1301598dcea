/*
 * Same flag handling as OemBankTag; only the returned bank index value differs.
 */
using CommLayer;


class TagLayoutLarge : OemBankTag
{
    const int ADD_INFO_LENGTH = 236;

    public TagLayoutLarge(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override byte BankIndex
    {
        get { return (byte)CodeSource.qj(42); }
    }

}
