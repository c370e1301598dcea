class BlockWriteCommand : BlockInfoCommand
{
    internal BlockWriteCommand()
    {
        expectedReturn = ConstantPool.Get(22);
    }

    protected override void CreateContext()
    {
        parameter = new ExtendedSectorBuffer();
    }

    protected override DataReader CreateReader(DeviceAdapter adapter)
    {
        return new ExtendedSectorReader(adapter, (ExtendedSectorBuffer)this.parameter);
    }
}
