using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

/// <summary>
///     Accesses a flag and a value that are stored in two separate memory banks.
/// </summary>
internal class PrimaryBankAccess : MemoryBankOperation
{
	/// <summary>
	///     Creates an instance of the class.
	/// </summary>
	/// <param name="commManager">The communication manager to pass around.</param>
	public PrimaryBankAccess(ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	///     Defines the memories banks to poll.
	/// </summary>
	/// <returns>The memory banks to poll.</returns>
	public override List<ushort> UsedMemoryBanks() =>
		new List<ushort> {(ushort)Lookup.lt(6), (ushort)Lookup.lt(7)};

	/// <summary>
	///     Reads the flag from its memory bank.
	/// </summary>
	/// <param name="node">The node to read from.</param>
	protected override void ReadFlag(NetworkNode node) =>
		ReadMemoryBank((ushort)Lookup.lt(6), (byte)Lookup.lt(8), (byte)Lookup.lt(0), new Action<CommunicationMessage>(dd), node);

	/// <summary>
	///     Reads the value from its memory bank.
	/// </summary>
	/// <param name="node">The node to read from.</param>
	protected override void ReadValue(NetworkNode node) =>
		ReadMemoryBank((ushort)Lookup.lt(7), (byte)Lookup.lt(9), (byte)Lookup.lt(0), new Action<CommunicationMessage>(OnValueMessage), node);

	/// <summary>
	///     Writes the flag, unlocking the memory bank before and locking it after.
	/// </summary>
	/// <param name="enabled">The flag to write.</param>
	/// <param name="node">The node to write to.</param>
	protected override void WriteFlag(bool enabled, NetworkNode node)
	{
		var state = (byte)(enabled ? Lookup.lt(0) : Lookup.lt(1));
		var data = new byte[Lookup.lt(0)];
		data[Lookup.lt(1)] = state;
		UnlockMemoryBank((ushort)Lookup.lt(6), node);
		WriteMemoryBank((ushort)Lookup.lt(6), (byte)Lookup.lt(8), data, node);
		LockMemoryBank((ushort)Lookup.lt(6), node);
	}

	/// <summary>
	///     Writes the value, unlocking the memory bank before and locking it after.
	/// </summary>
	/// <param name="value">The value to write.</param>
	/// <param name="node">The node to write to.</param>
	protected override void WriteValue(int value, NetworkNode node)
	{
		var data = new byte[Lookup.lt(0)];
		data[Lookup.lt(1)] = (byte)(value / pb);
		UnlockMemoryBank((ushort)Lookup.lt(7), node);
		WriteMemoryBank((ushort)Lookup.lt(7), (byte)Lookup.lt(9), data, node);
		LockMemoryBank((ushort)Lookup.lt(7), node);
	}

	/// <summary>
	///     Decodes the flag from a received message.
	/// </summary>
	/// <param name="message">The message that was returned by the device.</param>
	protected override void OnFlagMessage(CommunicationMessage message)
	{
		var enabled = message.Data[Lookup.lt(1)] == Lookup.lt(0);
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
