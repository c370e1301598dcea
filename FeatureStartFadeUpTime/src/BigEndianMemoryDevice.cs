using Utility;
using CommLayer;
using NetworkLayout;

internal class BigEndianMemoryDevice : SecondaryMemoryDevice
{
    internal BigEndianMemoryDevice(ICommunicationManager commManager) : base(commManager)
    {
    }
    protected override void WriteBankValue(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantPool.kz(9), node);
        WriteMemoryBank((ushort)ConstantPool.kz(9), (byte)ConstantPool.kz(6), Conversion.ToBigEndianByteArray((ushort)value), node);
        LockMemoryBank((ushort)ConstantPool.kz(9), node);
    }
}
