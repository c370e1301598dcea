/*
 * Reads six bytes from memory bank 13 of a network node and appends five of them as rows to FccRed
 * feature tables, and writes values back into that bank between an unlock and a lock. The base
 * script decides when ReadNodeValues and OnValuesWritten run, and the read passes HandleMessage as
 * its callback.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class FeatureBankReader : FccRedFeatureScript
{
	private const ushort MemoryBank = 13;
	private const byte ValuesOffset = 5;
	private const byte ValuesLength = 6;

	public FeatureBankReader(ICommunicationManager commManager) : base(commManager)
	{
	}

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            MemoryBank
        };
    }

    protected override void ReadNodeValues(NetworkNode node)
	{
        ReadMemoryBank(MemoryBank, ValuesOffset, ValuesLength, HandleMessage, node);
	}

	protected override void OnValuesWritten(byte[] values, NetworkNode node)
	{
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, ValuesOffset, values, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void HandleMessage(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add(message.Data[1]);
        // Byte 2 of the message data is skipped, so indexes 3 to 5 fill the remaining three
        // features.
        FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add(message.Data[3]);
        FeatureData[FeatureSet.FccRed.Channel].Rows.Add(message.Data[4]);
        FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add(message.Data[5]);
    }
}
