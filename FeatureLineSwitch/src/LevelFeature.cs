using System;

using CommLayer;
using CommLayerInterface;
using LayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// It is a line switch feature implementation.
/// 
/// <para>
/// It configures/monitors 
/// <list type="bullet">
/// <item>Periodic fade values and </item>
/// <item>Power line enable</item>
/// </list>
/// </para>
/// </summary>
internal class LevelFeature : FadeFeature
{
	/// <summary>
	/// Initializes a new instance of the <see cref="LevelFeature"/> class from Layer 2.
	/// </summary>
	/// <param name="commManager">Communication manager.</param>
	internal LevelFeature(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// Sets the request to node for the switch active, inactive levels and polarity.
	/// </summary>
	/// <param name="activeLevel">Switch active level.</param>
	/// <param name="inactiveLevel">Switch inactive level.</param>
	/// <param name="polarity">Switch Polarity.</param>
	/// <param name="node">The node.</param>
	protected override void ApplyLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
	{
		// Every parameter bank 0 write in this class is wrapped in unlock and lock, and the three
		// writes must stay between them.
		UnlockMemoryBank(Banks.ParameterBank0, node);

		// Levels are stored as two big-endian bytes; the cast keeps only the low 16 bits of the
		// value.
		WriteMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.ActiveLevelControlByte,
			Conversion.ToBigEndianByteArray((ushort)activeLevel),
			node);

		WriteMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.InactiveLevelControlByte,
			Conversion.ToBigEndianByteArray((ushort)inactiveLevel),
			node);

		// Polarity takes one byte, so only its low 8 bits are written.
		WriteMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.PolarityControlByte,
			new byte[] { (byte)polarity },
			node);

		LockMemoryBank(Banks.ParameterBank0, node);
	}

	/// <summary>
	/// Sets the Fade values.
	/// </summary>
	/// <param name="fadeOnTime">Fade On Time</param>
	/// <param name="switchOffDelayTime">The Switch OFF Delay Time</param>
	/// <param name="fadeOffTime">Fade Off Time</param>
	/// <param name="node">The node.</param>
	protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		UnlockMemoryBank(Banks.ParameterBank0, node);

		WriteMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.FadeOnTimeControlByte,
			new byte[] { (byte)fadeOnTime },
			node);

		// Here the delay is written as a plain big-endian 16-bit value, not in the 7-bit split
		// used by the base class command.
		WriteMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.SwitchTimeControlByte,
			Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime),
			node);

		WriteMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.FadeOffTimeControlByte,
			new byte[] { (byte)fadeOffTime },
			node);

		LockMemoryBank(Banks.ParameterBank0, node);
	}

	/// <summary>
	/// Sets the request to node for line switch.
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> line switch is enabled.</param>
	/// <param name="node">The node.</param>
	protected override void WriteEnableCommand(bool enabled, NetworkNode node)
	{
		UnlockMemoryBank(Banks.ParameterBank0, node);

		WriteMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.SwitchEnableControlByte,
			new byte[] { Conversion.ToByte(enabled) },
			node);

		LockMemoryBank(Banks.ParameterBank0, node);
	}

	/// <summary>
	/// Reads the line switch enable status.
	/// </summary>
	/// <param name="message">The message.</param>
	protected override void OnStatusReceived(CommunicationMessage message)
	{
		// Any nonzero first byte reads as enabled.
		AddFeatureRow(Convert.ToBoolean(message.Data[0]));
	}

	/// <summary>
	/// Reads the switch enable status.
	/// </summary>
	/// <param name="node">The node.</param>
	protected override void ReadEnableStatus(NetworkNode node)
	{
		ReadMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.SwitchEnableControlByte,
			LineSwitchConstants.SwitchEnableStartByte,
			OnStatusReceived,
			node);
	}

	/// <summary>
	/// Gets the request to node for switch active level.
	/// </summary>
	/// <param name="node">The node.</param>
	protected override void ReadLevels(NetworkNode node)
	{
		// Levels are read from parameter bank 1 although ApplyLevels writes them to parameter bank
		// 0.
		ReadMemoryBank(
			Banks.ParameterBank1,
			LineSwitchConstants.ActiveLevelControlByte,
			LineSwitchConstants.ActiveLevelStartByte,
			HandleLevelMessage,
			node);
	}

	/// <summary>
	/// Reads the switch active level.
	/// </summary>
	/// <param name="message">The message.</param>
	protected void HandleLevelMessage(CommunicationMessage message)
	{
		// Only the first data byte is shown, while the level is written as two big-endian bytes.
		ShowSwitchActiveLevel(message.Data[0]);
	}
}
