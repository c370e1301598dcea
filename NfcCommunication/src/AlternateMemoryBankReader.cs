internal class AlternateMemoryBankReader : MemoryBankVersionReader
{
    internal AlternateMemoryBankReader()
    {
        this.HeaderLength = ProtocolConstants.Value(22);
    }

    protected override void CreateStorage()
    {
        this.Storage = new SimpleMapper();
    }

    protected override CommandHandler CreateCommandHandler(CommAdapter adapter)
    {
        return new AlternateCommandHandler(adapter, (SimpleMapper)this.Storage);
    }
}
