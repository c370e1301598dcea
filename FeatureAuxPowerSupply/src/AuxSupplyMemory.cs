/*
 * Reads and writes a single memory bank of a network node through the base class, and adds
 * received message data as rows of the auxiliary supply voltage table; writes are wrapped in an
 * unlock and a lock of that bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class AuxSupplyMemory : MemoryBankDevice
{
	public AuxSupplyMemory(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}
	
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)bg.kv(4) };
	}
	
	protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
	{
		base.ReadMemoryBank((ushort)bg.kv(4), (byte)bg.kv(3), (byte)bg.kv(1), new System.Action<CommunicationMessage>(cn), node);
	}
	
	protected override void WriteAuxBank(byte[] values, NetworkLayout.NetworkNode node)
	{
		// The bank is unlocked first and locked again after the write, so it is left locked.
		base.UnlockMemoryBank((ushort)bg.kv(4), node);
		base.WriteMemoryBank((ushort)bg.kv(4), (byte)bg.kv(3), values, node);
		base.LockMemoryBank((ushort)bg.kv(4), node);
	}
	
	protected override void AppendAuxVoltageRow(CommLayerInterface.CommunicationMessage message)
	{
		object[] row = new object[bg.kv(1)];
		// Only one column is filled, with the data byte at that same index; other columns stay
		// null.
		row[bg.kv(0)] = message.Data[bg.kv(0)];
		base.FeatureData[Utility.FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(row);
	}
}
