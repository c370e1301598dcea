/*
 * Adds personality reading and writing to GroupAddressing and moves every DMX and group access to
 * a different memory bank at different offsets. The inherited callbacks still decode the replies:
 * ReceiveDmxAddress, StoreGroupSize and ReceiveGroupAddress. The new ReceivePersonality adds
 * Personality rows. Every write keeps the unlock, write, lock sequence on this one bank.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class PersonalityAddressing : GroupAddressing
{
	internal PersonalityAddressing(ICommunicationManager commManager) :
			base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		// This replaces the base list instead of adding to it, so only this bank is reported.
		return new List<ushort> { (ushort)AddressMap.me(6) };
	}

	protected override void ReadDmxAddressBank(NetworkNode node)
	{
		// Only the bank and offset change. The two-byte layout stays the same, so the inherited
		// ReceiveDmxAddress can decode the reply.
		ReadMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(4), (byte)AddressMap.me(0), ReceiveDmxAddress, node);
	}

	protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
	{
		// Uses the same high/low byte split as the base class, so reads and writes stay symmetric.
		byte[] addressData = new byte[AddressMap.me(0)];
		addressData[AddressMap.me(2)] = (byte)((dmxAddress >> AddressMap.me(5)) & AddressMap.me(10));
		addressData[AddressMap.me(1)] = (byte)(dmxAddress & AddressMap.me(10));
		UnlockMemoryBank((ushort)AddressMap.me(6), node);
		WriteMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(4), addressData, node);
		LockMemoryBank((ushort)AddressMap.me(6), node);
	}

	protected override void ReadPersonalityBank(NetworkNode node)
	{
		// Reads one byte. ReceivePersonality takes the byte at index me(2) of the reply and adds
		// it as a Personality row.
		ReadMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(7), (byte)AddressMap.me(1), ReceivePersonality, node);
	}

	protected override void ReadGroupSettings(NetworkNode node)
	{
		// The offsets differ from the base class, but size is still read before address. This lets
		// StoreGroupSize set _groupSize before ReceiveGroupAddress uses it.
		ReadMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(8), (byte)AddressMap.me(1), StoreGroupSize, node);
		ReadMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(9), (byte)AddressMap.me(1), ReceiveGroupAddress, node);
	}

	protected void ReceivePersonality(CommunicationMessage message)
	{
		AddPersonalityRow(message.Data[AddressMap.me(2)]);
	}

	protected void AddPersonalityRow(byte personality)
	{
		FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(new object[]
		{
			personality
		});
	}

	protected override void WritePersonality(byte personality, NetworkNode node)
	{
		UnlockMemoryBank((ushort)AddressMap.me(6), node);
		// Writes the single personality byte between unlock and lock of the same bank.
		WriteMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(7), new byte[] { personality }, node);
		LockMemoryBank((ushort)AddressMap.me(6), node);
	}

	protected override void WriteGroupAddressing(int groupSize, int groupAddress, NetworkNode node)
	{
		UnlockMemoryBank((ushort)AddressMap.me(6), node);
		// The casts to byte keep only the low 8 bits of the group address and size.
		WriteMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(9), new byte[] { (byte)groupAddress }, node);
		WriteMemoryBank((ushort)AddressMap.me(6), (byte)AddressMap.me(8), new byte[] { (byte)groupSize }, node);
		LockMemoryBank((ushort)AddressMap.me(6), node);
	}
}
