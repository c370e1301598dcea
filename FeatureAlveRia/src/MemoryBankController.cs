/*
 * Reads and writes a two-byte unsigned value held in one memory bank of network nodes. A node
 * action requests a read, and the reply is handled in ProcessMessage, which decodes the value and
 * adds it as a row. A value action encodes an integer big-endian and writes it between unlock and
 * lock calls on the same bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using System.Linq;

class MemoryBankController : CalvetoScriptBase
{
    public MemoryBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() {(ushort)ConstantValues.le(4)};
    }

    protected override void ExecuteNodeAction(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantValues.le(4), (byte)ConstantValues.le(3), (byte)ConstantValues.le(2),
            ProcessMessage, node);
    }
    protected override void ExecuteValueAction(int value, NetworkNode node)
    {
        // get the two byte for the new value
        byte[] newValue = BitConverter.GetBytes(Convert.ToUInt16(value));

        if(BitConverter.IsLittleEndian)
            Array.Reverse(newValue);

        UnlockMemoryBank((ushort)ConstantValues.le(4), node);
        WriteMemoryBank((ushort)ConstantValues.le(4), (byte)ConstantValues.le(3), newValue, node);
        LockMemoryBank((ushort)ConstantValues.le(4), node);
    }
    protected override void ProcessMessage(CommunicationMessage message)
    {      
        byte[] data = message.Data;

        // This reverses the message's own data array in place, so the offset below counts from the
        // reversed order.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        var value = BitConverter.ToUInt16(data, ConstantValues.le(1));

        AddValueRow(value);
    }
}
