/*
 * Keeps the feature state in a single memory bank instead of a command entry: it declares that
 * bank as used, reads it back, and changes it by unlocking, writing and relocking it.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

internal class LockableBankWriter : CommandBankReader
{

    public LockableBankWriter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)bf.kq(7) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((UInt16)bf.kq(7), (byte)bf.kq(8), (byte)bf.kq(0), new Action<CommunicationMessage>(ck), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte modeId = (byte)(enabled ? bf.kq(0) : bf.kq(1));

        // Unlock, write and lock must stay in this order so the write happens while the bank is
        // unlocked and the bank is locked again afterwards.
        UnlockMemoryBank((UInt16)bf.kq(7), node);

        byte[] stateData = new byte[bf.kq(0)];
        stateData[bf.kq(1)] = modeId;
        WriteMemoryBank((UInt16)bf.kq(7), (byte)bf.kq(8), stateData, node);

        LockMemoryBank((UInt16)bf.kq(7), node);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        // Unlike the base class, the state comes from an exact comparison of one byte, with no
        // masking.
        bool state = message.Data[bf.kq(1)] == bf.kq(0);
        ck(state);
    }
}
