/*
 * Reads a one-byte type value from a node, sets the light state from bit 1 of a received message's
 * first byte, and writes enable and reset commands to the node as byte entries.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

class MemoryBankHandler : CommandBase
{
    public MemoryBankHandler(ICommunicationManager commManager) :
        base(commManager)
    {

    }

    /// <summary>
    /// Returns a new empty list on each call, so no memory banks are reported as used.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void ReadCloType(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.dg(4), (byte)ConstantPool.dg(5), sizeof(byte), ReadCloTypeResponseReceived, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        byte type = message.Data[0x00];
        // Keeps only bit 1: 0x03 becomes 0x02 and turns the light on, while 0x01 becomes 0x00 and
        // turns it off.
        type = (byte)(type & 0x02);
        SetILight(type == 0x02);
    }

    protected override void WriteEnableCommand(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0x00] = 0x01;
        data[0x01] = Convert.ToByte(enabled);
        // Puts the enabled flag first, so true sends {0x01, 0x01} and false sends {0x00, 0x01}.
        System.Array.Reverse(data);

        WriteCommandEntry((ushort)ConstantPool.dg(6), 0x01, data, node, true);
    }

    protected override void WriteResetCommand(bool reset, NetworkNode node)
    {
        byte[] data = new byte[sizeof(byte)];
        data[0x00] = Convert.ToByte(reset);

        WriteCommandEntry((ushort)ConstantPool.dg(6), (byte)ConstantPool.dg(7), data, node, true);
    }
}
