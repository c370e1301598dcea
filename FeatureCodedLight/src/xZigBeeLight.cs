/*
 * Two handlers derived from BankHandlerBase turn an enabled flag into device writes and turn
 * response messages into a bool that is handed to ck. CommandBankHandler reports no used memory
 * banks and writes its state through WriteCommandEntry. ExtendedBankHandler reports one bank,
 * reads it, and writes its state into that bank between unlock and lock calls. Every index, length
 * and bank number comes from ConstantProvider.kq.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface.AdaptorDevices;
using NetworkLayout;

class CommandBankHandler : BankHandlerBase
{
    public CommandBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// An empty list means this handler reports no memory banks as in use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.kq(4), (byte)ConstantProvider.kq(5), (byte)ConstantProvider.kq(0), new Action<CommunicationMessage>(ck), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte meterNum;

        byte[] statusData = null;

        // The enabled flag picks one of two constants, which goes at index kq(1); index kq(0) then
        // gets kq(2).
        meterNum = (byte)(enabled ? ConstantProvider.kq(0) : ConstantProvider.kq(1));

        statusData = new byte[ConstantProvider.kq(2)];
        statusData[ConstantProvider.kq(1)] = meterNum;
        statusData[ConstantProvider.kq(0)] = (byte)ConstantProvider.kq(2);

        WriteCommandEntry((ushort)ConstantProvider.kq(6), (byte)ConstantProvider.kq(0), statusData, node, ConstantProvider.kq(0) != 0);
    }

    protected override void HandleResponse(CommunicationMessage message)
    {
        // The byte at index kq(1) is masked with kq(3), and the result is compared with kq(1) to
        // get the state.
        bool isOn = (message.Data[ConstantProvider.kq(1)] & ConstantProvider.kq(3)) > ConstantProvider.kq(1);

        ck(isOn);
    }
}

/// <summary>
/// Overrides every member of CommandBankHandler, so none of the command-entry behaviour is
/// inherited.
/// </summary>
class ExtendedBankHandler : CommandBankHandler
{
    public ExtendedBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        // The same bank number is used by the read and write below.
        return new List<ushort>() { (ushort)ConstantProvider.kq(7) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.kq(7), (byte)ConstantProvider.kq(8), (byte)ConstantProvider.kq(0), new Action<CommunicationMessage>(ck), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        bool on = enabled;
        byte meterNum = (byte)(on ? ConstantProvider.kq(0) : ConstantProvider.kq(1));

        // The write is placed between an unlock and a lock of that same bank.
        UnlockMemoryBank((ushort)ConstantProvider.kq(7), node);

        byte[] statusData = new byte[ConstantProvider.kq(0)];
        statusData[ConstantProvider.kq(1)] = meterNum;
        WriteMemoryBank((ushort)ConstantProvider.kq(7), (byte)ConstantProvider.kq(8), statusData, node);

        LockMemoryBank((ushort)ConstantProvider.kq(7), node);
    }

    protected override void HandleResponse(CommunicationMessage message)
    {
        // The byte is compared for exact equality here, where the base handler masks it.
        bool _status = message.Data[ConstantProvider.kq(1)] == ConstantProvider.kq(0);
        ck(_status);
    }
}
