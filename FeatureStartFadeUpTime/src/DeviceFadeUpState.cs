/*
 * Three handlers read and write a 16-bit word in a node's memory bank through the
 * MemoryBankHandler base, with the bank and offsets taken from Offsets.Get. Exec starts a bank
 * read whose reply comes back through CommandCallback, and ProcessReply reverses the reply bytes
 * before decoding the word. Writes reverse BitConverter's byte order, so replies are decoded with
 * the order they were written in. ReversedWordHandler and LockedWordWriter wrap each bank write in
 * unlock and lock calls, while CommandEntryHandler sends the word as a command entry.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class ReversedWordHandler : MemoryBankHandler
{
	// Methods
	public ReversedWordHandler(ICommunicationManager commManager)
			: base(commManager)
	{
	}

	// Overrides
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>(){(ushort)Offsets.Get(7)};
	}

	// Overrides
	protected override void Exec(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)Offsets.Get(7), (byte)Offsets.Get(8), (byte)Offsets.Get(3), new Action<CommunicationMessage>(CommandCallback), node);
	}

	// Overrides
	protected override void WriteWordToBank(Int32 value, NetworkNode node)
	{
		// Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, so only
		// words that fit in 16 bits are written.
		Byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
		Array.Reverse(bytes);
		// The write sits between unlock and lock, so the bank is locked again after each write.
		base.UnlockMemoryBank((ushort)Offsets.Get(7), node);
		base.WriteMemoryBank((ushort)Offsets.Get(7), (byte)Offsets.Get(8), bytes, node);
		base.LockMemoryBank((ushort)Offsets.Get(7), node);
	}

	// Overrides
	protected override void ProcessReply(CommunicationMessage message)
	{
		Byte[] data = message.Data;
		// Array.Reverse works in place, so message.Data is left reversed after this call.
		Array.Reverse(data);
		Int32 value = BitConverter.ToUInt16(data, Offsets.Get(0));
		CommandCallback(value);
	}
}

internal class CommandEntryHandler : MemoryBankHandler
{
	// Methods
	public CommandEntryHandler(ICommunicationManager commManager)
			: base(commManager)
	{
	}

	// Overrides
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>(){(ushort)Offsets.Get(9)};
	}

	// Overrides
	protected override void Exec(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)Offsets.Get(9), (byte)Offsets.Get(5), (byte)Offsets.Get(3), new Action<CommunicationMessage>(CommandCallback), node);
	}

	// Overrides
	protected override void WriteWordToBank(Int32 value, NetworkNode node)
	{
		Byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
		Array.Reverse(bytes);
		// Only the two word bytes are copied into the new entry, and its remaining bytes stay
		// zero.
		Byte[] entry = new Byte[Offsets.Get(10)];
		entry[Offsets.Get(0)] = bytes[Offsets.Get(0)];
		entry[Offsets.Get(6)] = bytes[Offsets.Get(6)];
		base.WriteCommandEntry((ushort)Offsets.Get(11), (byte)Offsets.Get(12), entry, node, Offsets.Get(6) != 0);
	}

	// Overrides
	protected override void ProcessReply(CommunicationMessage message)
	{
		Byte[] data = message.Data;
		Array.Reverse(data);
		Int32 value = BitConverter.ToUInt16(data, Offsets.Get(0));
		CommandCallback(value);
	}
}

/// <summary>
/// Reuses CommandEntryHandler's read and reply handling, but writes the word straight to the bank
/// instead of sending a command entry.
/// </summary>
internal class LockedWordWriter : CommandEntryHandler
{
	// Methods
	internal LockedWordWriter(ICommunicationManager commManager)
			: base(commManager)
	{
	}

	// Overrides
	protected override void WriteWordToBank(Int32 value, NetworkNode node)
	{
		base.UnlockMemoryBank((ushort)Offsets.Get(9), node);
		// The (ushort) cast takes the value directly, so no Convert.ToUInt16 range check happens
		// here.
		base.WriteMemoryBank((ushort)Offsets.Get(9), (byte)Offsets.Get(5),
			Utility.Conversion.ToBigEndianByteArray((ushort)value),
			node);
		base.LockMemoryBank((ushort)Offsets.Get(9), node);
	}
}
