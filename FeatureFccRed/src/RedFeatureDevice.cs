/*
 * Reads and writes the single memory bank that UsedMemoryBanks reports, and turns incoming message
 * data into rows of feature tables. Applying a configuration starts a read of that bank, with
 * CompleteReadConfiguration passed as the handler together with the node.
 */
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using CommLayer;

internal class RedFeatureDevice : MemoryBankDevice
{
    public RedFeatureDevice(ICommunicationManager commManager) : base(commManager) {}
    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)BankCodes.md(13) }; }

	#region Feature Implementation

	protected override void ApplyConfigurationImplementation(NetworkNode node)
	{
		// Uses the same bank code as UsedMemoryBanks, so reads stay within the bank this device
		// declares.
		ReadMemoryBank((ushort)BankCodes.md(13), (byte)BankCodes.md(5), (byte)BankCodes.md(6), CompleteReadConfiguration, node);
	}

	protected override void WriteBankValues(byte[] values, NetworkNode node)
	{
		// Unlock comes first and lock last, so the bank ends up locked again after the values are
		// written.
		UnlockMemoryBank((ushort)BankCodes.md(13), node);
		WriteMemoryBank((ushort)BankCodes.md(13), (byte)BankCodes.md(5), values, node);
		LockMemoryBank((ushort)BankCodes.md(13), node);
	}

	#endregion
	#region Command Processing Implementation

	protected override void StoreMessageData(CommunicationMessage message)
	{
        // Each line adds one single-value row from one byte of the message data; index md(2) is
        // never read.
        FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add(new object[] { message.Data[BankCodes.md(0)] });
        FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add(new object[] { message.Data[BankCodes.md(1)] });
        FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add(new object[] { message.Data[BankCodes.md(3)] });
        FeatureData[FeatureSet.FccRed.Channel].Rows.Add(new object[] { message.Data[BankCodes.md(4)] });
        FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add(new object[] { message.Data[BankCodes.md(5)] });
    }

	#endregion
}
