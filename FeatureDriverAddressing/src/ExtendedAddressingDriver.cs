/*
 * Subclass that keeps the same store callbacks and FeatureData tables but moves every access to
 * memory bank 0 and adds a personality byte. Group size and address sit at offsets 0x80 and 0x81,
 * the DMX address at 0xA0, and personality at 0xA1. Each write is wrapped in an unlock/lock of
 * bank 0.
 */
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

internal class ExtendedAddressingDriver : AddressingDriver
{
	internal ExtendedAddressingDriver(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	#region class implementation

	public override List<ushort> UsedMemoryBanks()
	{
		// Replaces the base list, so only bank 0 is reported.
		return new List<ushort>() { 0 };
	}

	#endregion

	#region message handling and response

	protected override void ReadDmxAddress(NetworkNode node)
	{
		// Decoded by the inherited StoreDmxAddress as a big-endian 16-bit value.
		ReadMemoryBank(0, 0xA0, 2, StoreDmxAddress, node);
	}

	protected override void ReadPersonality(NetworkNode node)
	{
		ReadMemoryBank(0, 0xA1, 1, StorePersonality, node);
	}

	protected override void ReadGroupAddressing(NetworkNode node)
	{
		// Size is requested before address, so StoreGroupAddress can pair the address with the
		// stored _groupSize.
		ReadMemoryBank(0, 0x80, 1, StoreGroupSize, node);
		ReadMemoryBank(0, 0x81, 1, StoreGroupAddress, node);
	}

	protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
	{
		byte[] newAddress = new byte[2];
		// Same high-byte-first layout as the base class, e.g. 513 gives { 0x02, 0x01 }.
		newAddress[0] = (byte)((dmxAddress >> 8) & 0xFF);
		newAddress[1] = (byte)(dmxAddress & 0xFF);

		UnlockMemoryBank(0, node);
		WriteMemoryBank(0, 0xA0, newAddress, node);
		LockMemoryBank(0, node);
	}

	protected override void WritePersonality(byte personality, NetworkNode node)
	{
		UnlockMemoryBank(0, node);
		WriteMemoryBank(0, 0xA1, new byte[] { personality }, node);
		LockMemoryBank(0, node);
	}

	protected override void WriteGroupAddressing(int groupSize, int groupAddress, NetworkNode node)
	{
		UnlockMemoryBank(0, node);
		// Address at 0x81 is written before size at 0x80, following the base class order.
		WriteMemoryBank(0, 0x81, new byte[] { (byte)groupAddress }, node);
		WriteMemoryBank(0, 0x80, new byte[] { (byte)groupSize }, node);
		LockMemoryBank(0, node);
	}

	protected void StorePersonality(CommunicationMessage message)
	{
		// Takes the single reply byte and hands it to the byte overload.
		StorePersonality(message.Data[0]);
	}

	/// <summary>
	/// Handle the personality result received from the device.
	/// </summary>
	protected void StorePersonality(byte personality)
	{
		// One row per reply.
		FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(new object[] { personality });
	}

	#endregion
}
