/*
 * Switches a feature on a network node by writing a command entry, and reads its state back from a
 * memory bank; both the read reply and status messages end in a call to ck.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

internal class CommandBankReader : NetworkCommandBase
{
    public CommandBankReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        // Declares no memory banks, since state changes go through WriteCommandEntry rather than
        // through bank writes.
        return new List<UInt16>();
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((UInt16)bf.kq(4), (byte)bf.kq(5), (byte)bf.kq(0), new Action<CommunicationMessage>(ck), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte modeId = (byte)(enabled ? bf.kq(0) : bf.kq(1));
        byte[] writeData = null;

        writeData = new byte[bf.kq(2)];
        writeData[bf.kq(1)] = modeId;
        writeData[bf.kq(0)] = (byte)bf.kq(2);

        WriteCommandEntry((UInt16)bf.kq(6), (byte)bf.kq(0), writeData, node, bf.kq(0) != 0);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        // Masks one byte of the status data and passes to ck whether the masked value is greater
        // than the comparison value.
        ck((message.Data[bf.kq(1)] & bf.kq(3)) > bf.kq(1));
    }
}
