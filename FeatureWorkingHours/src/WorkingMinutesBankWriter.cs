/*
 * Stores the minute count directly in the Reserved bank as three low-byte-first bytes, instead of
 * sending the base class's command entry. Range checking and reading are inherited.
 */
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

using FeatureGenerics;

class WorkingMinutesBankWriter : WorkingMinutesWriter
{        
    public WorkingMinutesBankWriter(ICommunicationManager commManager)
        : base(commManager) { }

    /// <summary>
    /// The three-byte layout matches how the inherited HandleMessage rebuilds the value from
    /// data[0..2].
    /// </summary>
    protected override void WriteNodeValue(int workingHours, NetworkNode node)
    {
        byte[] data = ToThreeBytes(workingHours);

        UnlockMemoryBank(Reserved, node);
        WriteMemoryBank(Reserved, MemoryWorkingHoursStart, data, node);
        LockMemoryBank(Reserved, node);
    }

    private byte[] ToThreeBytes(int value)
    {
        byte[] data = new byte[3];
        data[0] = (byte)(value);
        data[1] = (byte)(value >> 8);
        // For example, 180 gives {B4,00,00}; anything above the low 24 bits is dropped.
        data[2] = (byte)(value >> 16);

        return data;
    }
}
