/*
 * Reads energy counters from a network node's memory banks and turns them into 64-bit numbers. The
 * read and write overrides pass fixed address, length and callback values to base-class helpers.
 * The message handlers copy the received payload, rebuild a big-endian number from selected bytes
 * and hand it on. Every constant comes from a cn.pp lookup.
 */
using CommLayer;
using CommLayerInterface;
using FeatureEnergyMeter.Client;
using FeatureGenerics.Client;
using NetworkLayout;
using System.Collections.Generic;
using System;

class EnergyCounterBankReader : MemoryBankReaderBase
{
	public EnergyCounterBankReader(ICommunicationManager commManager) : base(commManager) { }

	/// <summary>
	/// Returns a new empty list on each call, so this reader reports no memory banks.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>();
	}

	protected override void ReadPrimaryCounters(NetworkNode node)
	{
		base.ReadMemoryBank((ushort) cn.pp(6), (byte) cn.pp(7), (byte) cn.pp(8), fk, node);
	}

	protected override void ReadSecondaryCounters(NetworkNode node)
	{
		base.ReadMemoryBank((ushort) cn.pp(6), (byte) cn.pp(3), (byte) cn.pp(8), fl, node);
	}

	protected override void WriteCounterCommand(NetworkNode node)
	{
		// The new array starts zeroed, and only one byte is set before the command is written.
		byte[] command = new byte[cn.pp(9)];
		command[cn.pp(10)] = (byte) cn.pp(0);
		base.WriteCommandEntry((ushort) cn.pp(11), (byte) cn.pp(3), command, node, cn.pp(1) != 0);
	}

	protected override void ProcessPrimaryMessage(CommunicationMessage message)
	{
		fj(ConvertToEnergyCounter(ExtractMessageData(message)));
	}

	protected override void ProcessSecondaryMessage(CommunicationMessage message)
	{
		fk(ConvertToEnergyCounter(ExtractMessageData(message)));
	}

	/// <summary>
	/// Copies six payload bytes into a zeroed buffer, so any position not assigned stays zero.
	/// Indexing throws if the payload is too short, and ToUInt64 throws if fewer than eight bytes
	/// remain from the start offset.
	/// </summary>
	protected ulong ConvertToEnergyCounter(byte[] energyCounters)
	{
		byte[] message = new byte[cn.pp(9)];
		
		message[cn.pp(5)] = energyCounters[cn.pp(0)];
		message[cn.pp(12)] = energyCounters[cn.pp(1)];
		message[cn.pp(3)] = energyCounters[cn.pp(5)];
		message[cn.pp(13)] = energyCounters[cn.pp(12)];
		message[cn.pp(8)] = energyCounters[cn.pp(3)];
		message[cn.pp(10)] = energyCounters[cn.pp(13)];
		
		// BitConverter reads in machine byte order, so on little-endian hosts the buffer is reversed
		// to give the same number as on big-endian ones.
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(message);
		}
		
		return BitConverter.ToUInt64(message, cn.pp(0));
	}

	/// <summary>
	/// Returns a new array of the same length as message.Data, so later changes to it leave the
	/// message's buffer unchanged.
	/// </summary>
	protected byte[] ExtractMessageData(CommunicationMessage message)
	{
		var result = new byte[message.Data.Length];
		
		for (var i = cn.pp(0); i < message.Data.Length; i += cn.pp(1))
		{
			result[i] = message.Data[i];
		}
		
		return result;
	}
}
