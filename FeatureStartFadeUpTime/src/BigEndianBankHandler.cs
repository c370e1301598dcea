using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Galnozo.CommandReadWrite;
using Galnozo.UserPin;
using Galnozo.Communication.CommInterfaces;

/// <summary>
/// Keeps the read path of SecondaryBankHandler but writes straight to the memory bank instead of
/// using the command entry.
/// </summary>
internal class BigEndianBankHandler : SecondaryBankHandler
{
    internal BigEndianBankHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Internal method to implement writing to the node. This method is
    /// called by the base class to perform the actual write.
    /// </summary>
    /// <param name="value">Value to be written to the node</param>
    /// <param name="node">Node which is to be communicated</param>
    /// <remarks>
    /// The memory bank is unlocked, the value is written as a big endian
    /// byte array and the memory bank is locked again
    /// </remarks>
    protected override void WriteBankValue(int value, NetworkNode node)
    {
        // The bank is unlocked first so the write can land, then locked again; this order is the
        // reverse of PrimaryBankHandler.
        UnlockMemoryBank(Convert.ToUInt16(MemoryBank.FadeUpTimeData), node); // [TICS: -5 #148 #VioD.SummaryConstructsShouldUseCorrectTabCharacter]
        // The cast to ushort does not range check, so values outside 0..65535 keep only their low
        // 16 bits, e.g. 65636 becomes 100.
        WriteMemoryBank(Convert.ToUInt16(MemoryBank.FadeUpTimeData),
                        Convert.ToByte(MemorybankAddressOffset.UserPin),
                        Conversion.ToBigEndianByteArray((ushort)value), node);
        LockMemoryBank(Convert.ToUInt16(MemoryBank.FadeUpTimeData), node);
    }
}
