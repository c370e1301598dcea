using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NetworkLayout;
using DeviceLayerInterface;
using Utility;

using CommLayer;
using CommLayerInterface;

internal class SecondaryBankAccess : MemoryBankAccess
{
    public SecondaryBankAccess(ICommunicationManager commManager)
        : base(commManager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)BankConstants.Get(9) };
    }

    protected override void ReadMemoryConfiguration(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.Get(9), (byte)BankConstants.Get(6),
            (byte)BankConstants.Get(5), DataReceived, node);
    }

    protected override void WriteCommandValue(int value, NetworkNode node)
    {
        byte[] writingValue = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(writingValue);

        byte[] commandData = new byte[BankConstants.Get(10)];
        commandData[BankConstants.Get(0)] = writingValue[BankConstants.Get(0)];
        commandData[BankConstants.Get(2)] = writingValue[BankConstants.Get(2)];

        WriteCommandEntry((ushort)BankConstants.Get(11), (byte)BankConstants.Get(12),
            commandData, node, BankConstants.Get(2) != 0);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        var data = message.Data;

        Array.Reverse(data);
        ushort value = BitConverter.ToUInt16(data, BankConstants.Get(0));

        ReadingValueUpdated(value);
    }
}
