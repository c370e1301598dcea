/*
 * Reads and writes a node's burn-in settings by filling in the MemoryBankNodeBase overrides. Each
 * read asks ReadMemoryBank for bytes from the same bank and hands the reply to a callback, which
 * decodes it and reports it through the base methods BurnInState, BurnInControl or BurnInLevel.
 * Each write builds a small byte array and sends it through WriteCommandEntry, using one address
 * pair for every write. The raw variants send nothing to the node and report a value computed from
 * the table at once.
 */
using Utility;
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;
using CommLayer;
using System.Linq;

internal class BurnInConfigurator : MemoryBankNodeBase
{
	public BurnInConfigurator(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	#region MemoryBankNodeBase Overrides

	public override List<UInt16> UsedMemoryBanks()
	{
		// The one bank listed here is the bank that all three reads use.
		return new List<UInt16> { (ushort)ParameterTable.mo(9) };
	}

	protected override void ReadFeatureState(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.mo(9), (byte)ParameterTable.mo(5), (byte)ParameterTable.mo(1), BurnInStateReceived, node);
	}

	protected override void ReadStatusByte(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.mo(9), (byte)ParameterTable.mo(2), (byte)ParameterTable.mo(1), BurnInControlReceived, node);
	}

	protected override void ReadBurnInLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.mo(9), (byte)ParameterTable.mo(10), (byte)ParameterTable.mo(3), BurnInLevelReceived, node);
	}

	protected override void ReadBurnInStateRaw(NetworkNode node)
	{
		BurnInStateReceived();
	}

	protected override void ApplyStatusValue(NetworkNode node)
	{
		BurnInControlReceived();
	}

	protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
	{
		byte[] data = new byte[ParameterTable.mo(3)];
		// Convert.ToByte throws OverflowException for a level outside 0 to 255, so the level must
		// fit in one byte.
		data[ParameterTable.mo(0)] = Convert.ToByte(burnInLevel);
		data[ParameterTable.mo(1)] = (byte)ParameterTable.mo(5);


		WriteCommandEntry((ushort)ParameterTable.mo(11), (byte)ParameterTable.mo(12), data, node, ParameterTable.mo(1) != 0);
	}

	protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
	{
		byte[] data = new byte[ParameterTable.mo(4)];
		// The time is split into a quotient and a remainder by ParameterTable.mo(13), quotient
		// first. This is the same scheme BurnInLevelReceived uses to decode its two bytes. Each
		// part must fit in a byte, or Convert.ToByte throws.
		data[ParameterTable.mo(0)] = Convert.ToByte(burnInTime / ParameterTable.mo(13));
		data[ParameterTable.mo(1)] = Convert.ToByte(burnInTime % ParameterTable.mo(13));
		data[ParameterTable.mo(3)] = (byte)ParameterTable.mo(0);

		WriteCommandEntry((ushort)ParameterTable.mo(11), (byte)ParameterTable.mo(12), data, node, ParameterTable.mo(1) != 0);
	}

	protected override void WriteFeatureEnabled(bool featureEnabled, NetworkNode node)
	{
		byte[] data = new byte[ParameterTable.mo(1)];
		// A single byte carries the choice: ParameterTable.mo(3) when enabled, mo(4) when
		// disabled.
		data[ParameterTable.mo(0)] = (byte)(featureEnabled ? ParameterTable.mo(3) : ParameterTable.mo(4));

		WriteCommandEntry((ushort)ParameterTable.mo(11), (byte)ParameterTable.mo(12), data, node, ParameterTable.mo(1) != 0);
	}

	protected override void WriteApplyPattern(bool value, NetworkNode node)
	{
		byte[] data = new byte[ParameterTable.mo(1)];
		// Sends the single byte ParameterTable.mo(1) to the same command entry as the other
		// writes.
		data[ParameterTable.mo(0)] = (byte)ParameterTable.mo(1);
		WriteCommandEntry((ushort)ParameterTable.mo(11), (byte)ParameterTable.mo(12), data, node, ParameterTable.mo(1) != 0);
	}

	protected override void WriteStatusFlag(bool value, NetworkNode node)
	{
		byte[] data = new byte[ParameterTable.mo(1)];
		data[ParameterTable.mo(0)] = (byte)ParameterTable.mo(2);
		WriteCommandEntry((ushort)ParameterTable.mo(11), (byte)ParameterTable.mo(12), data, node, ParameterTable.mo(1) != 0);
	}
	#endregion

	#region Private Methods

	/// <summary>
	/// Called after the state of Burn-In is read from the node.
	/// </summary>
	/// <param name="message"></param>
	void BurnInStateReceived(CommunicationMessage message)
	{
		// Only this one byte is read, and the state is true only when it equals
		// ParameterTable.mo(1).
		byte data = message.Data[ParameterTable.mo(0)];

		BurnInState(data == ParameterTable.mo(1));
	}

	void BurnInControlReceived(CommunicationMessage message)
	{
		byte data = message.Data[ParameterTable.mo(0)];

		// The byte is passed on without decoding.
		BurnInControl(data);
	}

	void BurnInLevelReceived(CommunicationMessage message)
	{
		// Rebuilds the level from two bytes: the byte at mo(0) times ParameterTable.mo(13), plus
		// the byte at mo(1).
		int burninLevel = ParameterTable.mo(13) * message.Data[ParameterTable.mo(0)] + message.Data[ParameterTable.mo(1)];

		BurnInLevel(burninLevel);
	}

	void BurnInStateReceived()
	{
		// Reports a value taken from the table alone, with no read from the node.
		BurnInStateRaw(ParameterTable.mo(0) != 0);
	}

	void BurnInControlReceived()
	{
		BurnInControlRaw(ParameterTable.mo(0) != 0);
	}

	#endregion
}
