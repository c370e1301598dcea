/*
 * Reads and writes a node's DMX address and group settings in memory bank 17, and records each
 * decoded reply as a row in a FeatureData table. Reads pass ReadMemoryBank a callback that decodes
 * the reply. Writes unlock the bank, write, then lock it again. The group-size reply is kept in
 * _groupSize so that the group-address reply can be paired with it, which relies on the size reply
 * being handled first.
 */
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

internal partial class AddressingDriver : MemoryBankDriver
{
	internal AddressingDriver(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	protected void StoreDmxAddress(CommunicationMessage message)
	{
		// Big-endian decode of the two bytes, e.g. 0x01, 0x2C gives 300.
		AddDmxAddress((message.Data[0] << 8) | message.Data[1]);
	}

	protected void StoreGroupSize(CommunicationMessage message)
	{
		// Held until StoreGroupAddress runs.
		_groupSize = (int)message.Data[0];
	}


	protected void StoreGroupAddress(CommunicationMessage message)
	{
		AddGrouping(_groupSize, (int)message.Data[0]);
	}



	protected void AddGrouping(int groupSize, int groupAddress)
	{
		FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(new object[] { groupSize, groupAddress });
	}


	protected void AddDmxAddress(int groupAddress)
	{
		FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new object[] { groupAddress });
	}

	#region class implementation

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { 17 };
	}

	#endregion

	#region message handling and response


	protected override void ReadDmxAddress(NetworkNode node)
	{
		// Two bytes from offset 0 hold the DMX address.
		ReadMemoryBank(17, 0, 2, StoreDmxAddress, node);
	}

	protected override void ReadGroupAddressing(NetworkNode node)
	{
		ReadMemoryBank(17, 4, 1, StoreGroupSize, node);
		ReadMemoryBank(17, 5, 1, StoreGroupAddress, node);
	}

	protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
	{
		// High byte first, e.g. 300 becomes { 0x01, 0x2C }, matching StoreDmxAddress; bits above
		// 16 are dropped.
		byte[] newAddress = new byte[] { (byte)((dmxAddress >> 8) & 0xFF), (byte)(dmxAddress & 0xFF) };
		UnlockMemoryBank(17, node);
		WriteMemoryBank(17, 0, newAddress, node);
		LockMemoryBank(17, node);
	}

	protected override void WriteGroupAddressing(int groupSize, int groupAddress, NetworkNode node)
	{
		UnlockMemoryBank(17, node);
		// The address at offset 5 is written before the size at offset 4, both inside one
		// unlock/lock pair.
		WriteMemoryBank(17, 5, new byte[] { (byte)groupAddress }, node);
		WriteMemoryBank(17, 4, new byte[] { (byte)groupSize }, node);
		LockMemoryBank(17, node);
	}

	#endregion
}
