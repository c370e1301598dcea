using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NetworkLayout;
using DeviceLayerInterface;
using Utility;

using CommLayer;
using CommLayerInterface;


internal class PrimaryBankAccess : MemoryBankAccess
{
    public PrimaryBankAccess(ICommunicationManager commManager)
        : base(commManager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)BankConstants.Get(7) };
    }

    protected override void ReadMemoryConfiguration(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.Get(7), (byte)BankConstants.Get(8),
            (byte)BankConstants.Get(5), DataReceived, node);
    }

    protected override void WritePrimaryValue(int value, NetworkNode node)
    {
        byte[] writingValue = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(writingValue);

        UnlockMemoryBank((ushort)BankConstants.Get(7), node);
        WriteMemoryBank((ushort)BankConstants.Get(7), (byte)BankConstants.Get(8),
            writingValue, node);
        LockMemoryBank((ushort)BankConstants.Get(7), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        var data = message.Data;

        Array.Reverse(data);
        ushort value = BitConverter.ToUInt16(data, BankConstants.Get(0));

        ReadingValueUpdated(value);
    }
}
