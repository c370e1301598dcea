/*
 * Reads and writes a node's enabled and reset settings through memory-bank calls inherited from
 * the base script, with every bank, address, index and length taken from ConstantTable. Reading
 * the enabled flag hands the returned message to SendMessage, which turns one masked data byte
 * into an enabled row. The two write methods build small byte arrays and send them as command
 * entries to the same bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// The CLO HID script: reads the enabled flag and writes the enabled and reset commands through
/// the feature's memory bank.
/// </summary>
internal class CloHidScript : FeatureClo.CloHidFeatureScript
{
    public CloHidScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }
    protected override void ReadResetEnabled(NetworkNode node)
    {
        // SendMessage is passed as the callback, so the bytes read here arrive there as the
        // message data.
        ReadMemoryBank(memoryBank: (ushort)ConstantTable.Get(4),
                       address: (byte)ConstantTable.Get(5),
                       numberOfBytes: (byte)ConstantTable.Get(0),
                       function: SendMessage,
                       node: node);
    }
    protected override void SendMessage(CommunicationMessage message)
    {
        var configMask = message.Data[ConstantTable.Get(1)];
        // Only the bits in the mask are kept, and the flag counts as enabled only when every one
        // of them is set, so a partial match reads as disabled.
        configMask = (byte)(configMask & ConstantTable.Get(2));
        AddEnabledRow(configMask == ConstantTable.Get(2));
    }
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte[] voltageData = new byte[ConstantTable.Get(2)];
        voltageData[ConstantTable.Get(1)] = (byte)ConstantTable.Get(0);
        voltageData[ConstantTable.Get(0)] = Convert.ToByte(enabled);
        // The whole buffer is reversed after it is filled, so each value ends up at the mirror of
        // the index it was written to above.
        Array.Reverse(voltageData);
        WriteCommandEntry(memoryBank: (ushort)ConstantTable.Get(6),
                          command: (byte)ConstantTable.Get(0),
                          data: voltageData,
                          node: node,
                          lockMembank: ConstantTable.Get(0) != 0);
    }
    protected override void WriteResetEnabled(bool reset, NetworkNode node)
    {
        var commandData = new byte[ConstantTable.Get(0)];
        // Convert.ToByte stores the flag as 1 for true and 0 for false.
        commandData[ConstantTable.Get(1)] = Convert.ToByte(reset);

        WriteCommandEntry(memoryBank: (ushort)ConstantTable.Get(6),
                          command: (byte)ConstantTable.Get(7),
                          data: commandData,
                          node: node,
                          lockMembank: ConstantTable.Get(0) != 0);
    }
}
