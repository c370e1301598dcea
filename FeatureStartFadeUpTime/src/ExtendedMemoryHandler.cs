using CommLayer;
using NetworkLayout;
using Utility;

internal class ExtendedMemoryHandler : SecondaryMemoryHandler
{
    internal ExtendedMemoryHandler(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteValue(int value, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.kz(9), node);
        base.WriteMemoryBank((ushort)ConstantTable.kz(9), (byte)ConstantTable.kz(6), Conversion.ToBigEndianByteArray((ushort)value), node);
        base.LockMemoryBank((ushort)ConstantTable.kz(9), node);
    }
}
