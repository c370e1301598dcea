/*
 * TagLayoutDefault with another bank index; all field reads and writes are inherited.
 */
using CommLayer;


class TagLayoutSmall : TagLayoutDefault
{
    const int ADD_INFO_LENGTH = 81;

    public TagLayoutSmall(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override byte BankIndex
    {
        get { return (byte)CodeSource.qj(26); }
    }
}
