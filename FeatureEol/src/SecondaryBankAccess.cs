using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

/// <summary>
///     Accesses a flag and a value that are read from memory banks and written through command entries.
/// </summary>
internal class SecondaryBankAccess : MemoryBankOperation
{
	/// <summary>
	///     Creates an instance of the class.
	/// </summary>
	/// <param name="commManager">The communication manager to pass around.</param>
	public SecondaryBankAccess(ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	///     Defines the memories banks to poll.
	/// </summary>
	/// <returns>The memory banks to poll.</returns>
	public override List<ushort> UsedMemoryBanks() =>
		new List<ushort> {(ushort)Lookup.lt(10)};

	/// <summary>
	///     Reads the flag from its memory bank.
	/// </summary>
	/// <param name="node">The node to read from.</param>
	protected override void ReadFlag(NetworkNode node) =>
		ReadMemoryBank((ushort)Lookup.lt(11), (byte)Lookup.lt(12), (byte)Lookup.lt(0), new Action<CommunicationMessage>(dd), node);

	/// <summary>
	///     Reads the value from its memory bank.
	/// </summary>
	/// <param name="node">The node to read from.</param>
	protected override void ReadValue(NetworkNode node) =>
		ReadMemoryBank((ushort)Lookup.lt(10), (byte)Lookup.lt(4), (byte)Lookup.lt(0), new Action<CommunicationMessage>(OnValueMessage), node);

	/// <summary>
	///     Writes the flag through a command entry.
	/// </summary>
	/// <param name="enabled">The flag to write.</param>
	/// <param name="node">The node to write to.</param>
	protected override void WriteFlag(bool enabled, NetworkNode node)
	{
		var state = (byte)(enabled ? Lookup.lt(0) : Lookup.lt(1));
		var data = new byte[Lookup.lt(2)];
		data[Lookup.lt(1)] = state;
		data[Lookup.lt(0)] = (byte)Lookup.lt(13);
		WriteCommandEntry((ushort)Lookup.lt(14), (byte)Lookup.lt(0), data, node, Lookup.lt(0) != 0);
	}

	/// <summary>
	///     Writes the value through a command entry.
	/// </summary>
	/// <param name="value">The value to write.</param>
	/// <param name="node">The node to write to.</param>
	protected override void WriteValue(int value, NetworkNode node)
	{
		var data = new byte[Lookup.lt(2)];
		data[Lookup.lt(1)] = (byte)(value / pb);
		WriteCommandEntry((ushort)Lookup.lt(14), (byte)Lookup.lt(15), data, node, Lookup.lt(0) != 0);
	}

	/// <summary>
	///     Decodes the flag from a received message.
	/// </summary>
	/// <param name="message">The message that was returned by the device.</param>
	protected override void OnFlagMessage(CommunicationMessage message)
	{
		var enabled = (message.Data[Lookup.lt(1)] & Lookup.lt(0)) == Lookup.lt(0);
		dd(enabled);
	}

	/// <summary>
	///     Decodes the value from a received message.
	/// </summary>
	/// <param name="message">The message that was returned by the device.</param>
	protected override void OnValueMessage(CommunicationMessage message)
	{
		var value = message.Data[Lookup.lt(1)] * pb;
		dd(value);
	}
}
