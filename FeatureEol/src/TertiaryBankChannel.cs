/*
 * Keeps the summer-time bank list, the value read and the reply parsing inherited from
 * SecondaryBankChannel. It replaces the command-entry writes with unlock, write and lock on bank
 * 0. It reads the status from the Mem1 address in that bank rather than from the separate status
 * bank.
 */
using CommLayerInterface;
using NetworkLayout;

internal class TertiaryBankChannel : SecondaryBankChannel
{
    public TertiaryBankChannel(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void ReadStatusFlag(NetworkNode node)
    {
        base.ReadMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, MemoryAddresses_2mmPoMotorola.SummerTime_Mem1_Word8_LeastSignificantBit_Address, 1, StatusReplyReceived, node);
    }

    protected override void ActionSetStatus(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The nested conditionals reduce to 1 when enabled and 0 otherwise.
        byte[] byval = new byte[] { (byte)((enabled ? 0x01 : 0x00) != 0 ? 1 : 0) };

        base.UnlockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, node);
        base.WriteMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, MemoryAddresses_2mmPoMotorola.SummerTime_Mem1_Word8_LeastSignificantBit_Address, byval, node);
        base.LockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, node);
    }

    protected override void WriteAnalogValue(int value, NetworkLayout.NetworkNode node)
    {
        // Unlike the two-byte command write it overrides, this writes only the scaled byte, at the
        // Mem2 address.
        byte[] byval = new byte[] { (byte)(value / ResolutionModifier) };

        base.UnlockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, node);
        base.WriteMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, MemoryAddresses_2mmPoMotorola.SummerTime_Mem2_Word8_LeastSignificantBit_Address, byval, node);
        base.LockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, node);
    }
}
