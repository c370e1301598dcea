/*
 * Reads and writes a node's DMX address and group settings in one memory bank, and turns the
 * replies into rows of the FeatureData tables. Reads are asynchronous: each ReadMemoryBank call
 * names a callback that decodes the reply. The group-size reply only stores a value in _groupSize.
 * The later group-address reply pairs its address with that stored size to form one Grouping row.
 * Every write unlocks the bank, writes, then locks it again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class GroupAddressing : DriverBase
{
	internal GroupAddressing(ICommunicationManager commManager) :
			base(commManager)
	{
	}

	/// <summary>
	/// Reports only the one bank that every read and write in this class targets.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)AddressMap.me(11) };
	}

	protected override void ReadDmxAddressBank(NetworkNode node)
	{
		// ReceiveDmxAddress gets the reply and rebuilds the address from two bytes of the returned
		// data.
		ReadMemoryBank((ushort)AddressMap.me(11), (byte)AddressMap.me(12), (byte)AddressMap.me(0), ReceiveDmxAddress, node);
	}

	protected override void ReadGroupSettings(NetworkNode node)
	{
		// The size must be read before the address, because ReceiveGroupAddress pairs its address
		// with whatever _groupSize holds when it runs.
		ReadMemoryBank((ushort)AddressMap.me(11), (byte)AddressMap.me(9), (byte)AddressMap.me(1), StoreGroupSize, node);
		ReadMemoryBank((ushort)AddressMap.me(11), (byte)AddressMap.me(7), (byte)AddressMap.me(1), ReceiveGroupAddress, node);
	}

	protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
	{
		// Splits the address into a high part (shifted right, then masked) and a low part (masked)
		// at the two indexes ReceiveDmxAddress reads back.
		byte[] addressData = new byte[AddressMap.me(0)];
		addressData[AddressMap.me(2)] = (byte)((dmxAddress >> AddressMap.me(5)) & AddressMap.me(10));
		addressData[AddressMap.me(1)] = (byte)(dmxAddress & AddressMap.me(10));
		// Unlock and lock wrap the write of the same bank, as in every write method here.
		UnlockMemoryBank((ushort)AddressMap.me(11), node);
		WriteMemoryBank((ushort)AddressMap.me(11), (byte)AddressMap.me(12), addressData, node);
		LockMemoryBank((ushort)AddressMap.me(11), node);
	}

	protected override void WriteGroupAddressing(int groupSize, int groupAddress, NetworkNode node)
	{
		UnlockMemoryBank((ushort)AddressMap.me(11), node);
		// The casts keep only the low 8 bits, so values above 255 wrap around.
		WriteMemoryBank((ushort)AddressMap.me(11), (byte)AddressMap.me(7), new byte[] { (byte)groupAddress }, node);
		WriteMemoryBank((ushort)AddressMap.me(11), (byte)AddressMap.me(9), new byte[] { (byte)groupSize }, node);
		LockMemoryBank((ushort)AddressMap.me(11), node);
	}

	protected void ReceiveDmxAddress(CommunicationMessage message)
	{
		// Reverses WriteDmxAddress by shifting the high byte back left and ORing in the low byte.
		AddDmxAddressRow(message.Data[AddressMap.me(2)] << AddressMap.me(5) | message.Data[AddressMap.me(1)]);
	}

	protected void StoreGroupSize(CommunicationMessage message)
	{
		// Holds the size until the group-address reply arrives; each later size reply overwrites
		// it.
		_groupSize = message.Data[AddressMap.me(2)];
	}

	protected void ReceiveGroupAddress(CommunicationMessage message)
	{
		AddGroupingRow(_groupSize, (int)message.Data[AddressMap.me(2)]);
	}

	protected void AddGroupingRow(int groupSize, int groupAddress)
	{
		FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(new object[]
			{
				groupSize,
				groupAddress
			});
	}

	/// <summary>
	/// The parameter receives the combined DMX address from ReceiveDmxAddress.
	/// </summary>
	protected void AddDmxAddressRow(int groupAddress)
	{
		FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new object[]
		{
			groupAddress
		});
	}
}
