/*
 * Maps a node's status flag and analog value onto two separate memory banks, each held as one
 * byte: the flag at the warranty-mode address in bank 1 and the value at the expiration-time
 * address in bank 2. Reads go through the base class with a reply handler. Each write is wrapped
 * in an unlock and a lock of the bank it touches.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class PrimaryBankChannel : MemoryBankChannelBase
{
    public PrimaryBankChannel(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {

    }

    /// <summary>
    /// Lists the two banks that the reads and writes below address: bank 1 for the flag and bank 2
    /// for the value.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
        MemoryAddresses_2mmPoMotorola.MemBank_1_WarrantyMode,
        MemoryAddresses_2mmPoMotorola.MemBank_2_ExpirationTime
        };
    }

    protected override void ReadStatusFlag(NetworkNode node)
    {
        base.ReadMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_1_WarrantyMode, MemoryAddresses_2mmPoMotorola.WarrantyMode_Mem2_Word8_LeastSignificantBit_Address, 1, StatusReplyReceived, node);
    }

    protected override void ReadAnalogValue(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_2_ExpirationTime, MemoryAddresses_2mmPoMotorola.ExpirationTime_Mem3_Word8_LeastSignificantBit_Address, 1, ParseAnalogValue, node);
    }

    protected override void ActionSetStatus(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte valueToSet = (byte)(enabled ? 0x01 : 0x00);

        // Unlock, write and lock all target the same bank, so the one-byte write of 0x01 or 0x00
        // sits between them.
        base.UnlockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_1_WarrantyMode, node);
        base.WriteMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_1_WarrantyMode, MemoryAddresses_2mmPoMotorola.WarrantyMode_Mem2_Word8_LeastSignificantBit_Address, new byte[] { valueToSet }, node);
        base.LockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_1_WarrantyMode, node);
    }

    protected override void WriteAnalogValue(int value, NetworkLayout.NetworkNode node)
    {
        // Integer division truncates, and the byte cast wraps anything above 255; with a modifier
        // of 10, a value of 125 is stored as 12.
        byte[] byval = new byte[] { (byte)(value / ResolutionModifier) };

        base.UnlockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_2_ExpirationTime, node);
        base.WriteMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_2_ExpirationTime, MemoryAddresses_2mmPoMotorola.ExpirationTime_Mem3_Word8_LeastSignificantBit_Address, byval, node);
        base.LockMemoryBank(MemoryAddresses_2mmPoMotorola.MemBank_2_ExpirationTime, node);
    }

    protected override void ParseStatusFlag(CommLayerInterface.CommunicationMessage message)
    {
        // Only an exact 0x01 counts as enabled, so 0x03 reads as disabled.
        bool enabled = message.Data[0] == 0x01;
        InvokeStatusCallback(enabled);
    }

    protected override void ParseAnalogValue(CommLayerInterface.CommunicationMessage message)
    {
        // Scales back up without the lost remainder: a stored 12 with a modifier of 10 reports
        // 120.
        int val = message.Data[0] * ResolutionModifier;
        InvokeValueCallback(val);
    }
}
