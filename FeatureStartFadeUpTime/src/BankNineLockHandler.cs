using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class BankNineLockHandler : BankNineCommandHandler
{
    internal BankNineLockHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.Get(9), node);
        base.WriteMemoryBank((ushort)ConstantTable.Get(9), (byte)ConstantTable.Get(6), Utility.Conversion.ToBigEndianByteArray((ushort)value), node);
        base.LockMemoryBank((ushort)ConstantTable.Get(9), node);
    }
}
