/*
 * Reads a Wiegand status flag and value from one memory bank and writes configuration as a command
 * entry. Each read request names a callback (ReceiveStatusFlag, ReceiveValue) that passes the
 * reply on to the matching handler override, which extracts one byte and reports it through a
 * completion method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using DeviceLayerInterface;
using CommLayer;

class BankReader : GetRangeCommand
{
    public BankReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Returns the one bank that both read requests target.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (ushort)ConstantTable.Get(5) };
    }

    protected override void RequestStatusFlag(NetworkNode node)
    {
        //Specify where information is stored
        ReadMemoryBank((ushort)ConstantTable.Get(5), (byte)ConstantTable.Get(4), (byte)ConstantTable.Get(0), ReceiveStatusFlag, node);
    }

    protected override void HandleStatusFlag(CommunicationMessage message)
    {
        // The flag is a single byte at a table-given index of the reply data.
        byte currentFormat = message.Data[ConstantTable.Get(1)];
        // Completes with true only when that byte equals the table entry also passed as the read's
        // last argument.
        OnGetWiegandCompleted(currentFormat == ConstantTable.Get(0));
    }

    protected override void RequestValue(NetworkNode node)
    {
        //Specify where information is stored
        ReadMemoryBank((ushort)ConstantTable.Get(5), (byte)ConstantTable.Get(6), (byte)ConstantTable.Get(0), ReceiveValue, node);
    }

    protected override void OnReceiveWiegandPort1(CommunicationMessage message)
    {
        byte currentFormat = message.Data[ConstantTable.Get(1)];
        // Reports the raw byte, so the result is always between 0 and 255.
        OnGetWiegandPort1Completed((int)currentFormat);
    }

    protected override void WriteConfiguration(bool enabled, int value,
        NetworkNode node)
    {
        var data = new byte[ConstantTable.Get(2)];

        data[ConstantTable.Get(1)] = Convert.ToByte(enabled);
        // Values above 255 keep only their low byte.
        data[ConstantTable.Get(0)] = (byte)value;
        // Reverses the byte positions before sending; the derived writer leaves this step out.
        Array.Reverse(data);

        //Specify what information needs to be written
        WriteCommandEntry((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(8), data,
            node, ConstantTable.Get(0) != 0);
    }
}
