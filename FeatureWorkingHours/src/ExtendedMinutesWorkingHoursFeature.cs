/*
 * Writes working hours for the minutes feature straight into a memory bank rather than through a
 * command entry. ToBankBytes packs the value into bytes, and WriteHoursBank then unlocks the bank,
 * writes at a pool offset and locks it again. Range checking and reading stay in the base class,
 * which reads the same bank and offset.
 */
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ExtendedMinutesWorkingHoursFeature : WorkingHoursInMinutesFeature
{
    public ExtendedMinutesWorkingHoursFeature(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteHoursBank(int workingHours, NetworkNode node)
    {
        var valueArray = ToBankBytes(workingHours);
        // The bank is written only between an unlock and a lock of that same bank, so these three
        // calls must keep this order.
        UnlockMemoryBank((ushort)ConstantPool.lb(9), node);
        WriteMemoryBank((ushort)ConstantPool.lb(9), (byte)ConstantPool.lb(10), valueArray, node);
        LockMemoryBank((ushort)ConstantPool.lb(9), node);
    }

    private byte[] ToBankBytes(int value)
    {
        // Mirrors the base OnHoursRead decode, using the same indices and shift entries, so the
        // bytes written here read back as the same value.
        byte[] result = new byte[ConstantPool.lb(6)];
        result[ConstantPool.lb(2)] = (byte)(value >> ConstantPool.lb(13));
        result[ConstantPool.lb(1)] = (byte)(value >> ConstantPool.lb(14));
        result[ConstantPool.lb(0)] = (byte)value;
        return result;
    }
}
