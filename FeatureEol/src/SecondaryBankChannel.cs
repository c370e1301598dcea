/*
 * Handles a summer-time flag and value for a node, reading each as a single byte but writing both
 * through command entries at a shared command address rather than through direct bank writes. The
 * status comes from a separate status bank and counts as enabled when its lowest bit is set. The
 * value is scaled by ResolutionModifier in both directions.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class SecondaryBankChannel : MemoryBankChannelBase
{
    public SecondaryBankChannel(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {

    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(){
            MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime
        };
    }

    protected override void ReadStatusFlag(NetworkNode node)
    {
        base.ReadMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_SummerTimeStatus, MemoryAddresses_2mmPoMotorola.SummerTimeStatus_Word8_LeastSignificantBit_Address, 1, StatusReplyReceived, node);
    }

    protected override void ReadAnalogValue(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_0_SummerTime, MemoryAddresses_2mmPoMotorola.SummerTime_Mem2_Word8_LeastSignificantBit_Address, 1, ParseAnalogValue, node);
    }

    protected override void ActionSetStatus(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte valueToSet = (byte)(enabled ? 0x01 : 0x00);

        // The second byte puts the Mem1 address into the upper nibble; the byte cast keeps only
        // that address's low four bits.
        base.WriteCommandEntry(MemoryAddresses_2mmPoMotorola.SummerTimeCommandAddress, 1,
            new byte[] { valueToSet, (byte)(MemoryAddresses_2mmPoMotorola.SummerTime_Mem1_Word8_LeastSignificantBit_Address << 4) },
            node, true);
    }

    protected override void WriteAnalogValue(int value, NetworkLayout.NetworkNode node)
    {
        // Sends the scaled value plus a trailing zero, under the summer-time entry id instead of
        // the fixed id 1 used for the status.
        byte[] byval = new byte[] { (byte)(value / ResolutionModifier), 0x00 };

        base.WriteCommandEntry(MemoryAddresses_2mmPoMotorola.SummerTimeCommandAddress, MemoryAddresses_2mmPoMotorola.SummerTimeCommandEntryId,
            byval,
            node, true);
    }

    protected override void ParseStatusFlag(CommLayerInterface.CommunicationMessage message)
    {
        // Masks to bit 0, so 0x03 counts as enabled while 0x02 does not.
        bool enabled = (message.Data[0] & 0x01) == 0x01;
        InvokeStatusCallback(enabled);
    }

    protected override void ParseAnalogValue(CommLayerInterface.CommunicationMessage message)
    {
        int val = message.Data[0] * ResolutionModifier;
        InvokeValueCallback(val);
    }
}
