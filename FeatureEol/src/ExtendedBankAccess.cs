using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;

/// <summary>
///     Accesses a flag and a value that are both stored in one memory bank.
/// </summary>
internal class ExtendedBankAccess : SecondaryBankAccess
{
	/// <summary>
	///     Creates an instance of the class.
	/// </summary>
	/// <param name="commManager">The communication manager to pass around.</param>
	public ExtendedBankAccess(ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	///     Reads the flag from its memory bank.
	/// </summary>
	/// <param name="node">The node to read from.</param>
	protected override void ReadFlag(NetworkNode node) =>
		ReadMemoryBank((ushort)Lookup.lt(10), (byte)Lookup.lt(16), (byte)Lookup.lt(0), new Action<CommunicationMessage>(dd), node);

	/// <summary>
	///     Writes the flag, unlocking the memory bank before and locking it after.
	/// </summary>
	/// <param name="enabled">The flag to write.</param>
	/// <param name="node">The node to write to.</param>
	protected override void WriteFlag(bool enabled, NetworkNode node)
	{
		var data = new byte[Lookup.lt(0)];
		data[Lookup.lt(1)] = (byte)(enabled ? Lookup.lt(0) : Lookup.lt(1));
		UnlockMemoryBank((ushort)Lookup.lt(10), node);
		WriteMemoryBank((ushort)Lookup.lt(10), (byte)Lookup.lt(16), data, node);
		LockMemoryBank((ushort)Lookup.lt(10), node);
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
		UnlockMemoryBank((ushort)Lookup.lt(10), node);
		WriteMemoryBank((ushort)Lookup.lt(10), (byte)Lookup.lt(4), data, node);
		LockMemoryBank((ushort)Lookup.lt(10), node);
	}
}
