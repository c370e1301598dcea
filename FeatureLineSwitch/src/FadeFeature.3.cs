using System;
using System.Collections.Generic;
using System.Data;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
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
internal class FadeFeature : LineSwitchFeature
{
	private int _fadeOnTime;

	private int _switchOffDelayTime;

	private int _fadeOffTime;

	#region Construction
	/// <summary>
	/// Initializes a new instance of the <see cref="FadeFeature"/> class from Layer 1.
	/// </summary>
	/// <param name="commManager">Communication manager.</param>
	public FadeFeature(ICommunicationManager commManager)
		: base(commManager)
	{
		var fadeTable = new DataTable(FeatureSet.LineSwitch.FadeValues);
		fadeTable.Columns.Add(FaderParam.FadeOnTime, typeof(int));
		fadeTable.Columns.Add(FaderParam.SwitchOffDelayTime, typeof(int));
		fadeTable.Columns.Add(FaderParam.FadeOffTime, typeof(int));
		FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadeTable);
	}
	#endregion Construction

	#region Public Methods

	/// <summary>
	/// Gets the memory banks used by this feature.
	/// </summary>
	/// <returns>
	/// The memory banks list.
	/// </returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			Banks.ParameterBank0
		};
	}

	/// <summary>
	/// Requests node for fade on time, switch off delay time and fade off time.
	/// </summary>
	/// <param name="node">The node.</param>
	internal void ScheduleFadeRead(NetworkNode node)
	{
		// Old rows are cleared first so the table only holds the result of this read.
		FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();

		QueueAction(
			() => ReadFadeValues(node),
			FeatureSet.LineSwitch.FadeValues,
			ReadWriteStatus.Read,
			node);
	}

	/// <summary>
	/// Sets fade on time, switch off delay time and fade off time to the specified node.
	/// </summary>
	/// <param name="fadeOnTime">Fade On Time.</param>
	/// <param name="switchOffDelayTime">Switch Off Delay Time.</param>
	/// <param name="fadeOffTime">Fade Off Time.</param>
	/// <param name="node">The node.</param>
	/// <exception cref="System.ArgumentException">
	/// Thrown if any value is out of bounds.
	/// </exception>
	internal void ScheduleFadeWrite(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		// Both fade times must fit one unsigned byte each, so 255 is refused along with negatives.
		if (fadeOnTime < 0 || fadeOnTime > 254)
		{
			throw new ArgumentException(
					string.Format(
						FeatureGenericStrings.Script_FeatureValueNotWithinRange,"Fade_On_Time","0 - 254"));
		}

		// The delay is sent as two 7-bit halves, so 8191 (13 bits) is the largest value the
		// encoding carries without loss.
		if (switchOffDelayTime < 0 || switchOffDelayTime > 8191)
		{
			throw new ArgumentException(
					string.Format(
						FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
						"Switch_Off_Delay_Time", "0 - 8191"));
		}

		if (fadeOffTime < 0 || fadeOffTime > 254)
		{
			throw new ArgumentException(
					string.Format(
						FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade_Off_Time", "0 - 254"));
		}

		QueueAction(
			() => WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node),
			FeatureSet.LineSwitch.FadeValues,
			ReadWriteStatus.Write,
			node);
	}

	/// <summary>
	/// Sets the fade on time, switch off delay time and fade off time to the specified node.
	/// </summary>
	/// <param name="fadeOnTime">Fade On Time.</param>
	/// <param name="switchOffDelayTime">Switch Off Delay Time.</param>
	/// <param name="fadeOffTime">Fade Off Time.</param>
	/// <param name="node">The node.</param>
	protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		var command = new byte[12];

		// High part of the delay: bits 7 and up, masked to 7 bits; for 1000 this gives 7, and the
		// low part below gives 104 (7*128+104=1000).
		command[1] = (byte)((switchOffDelayTime >> 7) & 0x7F);
		// Byte 4 is always set to 1 and bytes 5 to 11 stay zero for every write from this class.
		command[4] = 1;
		command[0] = (byte)fadeOffTime;
		command[2] = (byte)(switchOffDelayTime & 0x7F);
		command[3] = (byte)fadeOnTime;

		// This class sends all three values in one custom data command, while the Layer 2 override
		// writes them to parameter bank 0 instead.
		WriteCommandEntry(World.ALL, Commands.CustomData3, command, node, true);
	}

	/// <summary>
	/// Reads the Fade values.
	/// </summary>
	/// <param name="node">The node.</param>
	private void ReadFadeValues(NetworkNode node)
	{
	    // Three separate reads share one parser, which tells the replies apart by their control
	    // byte address.
	    ReadMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.FadeOnTimeControlByte,
			LineSwitchConstants.FadeOnTimeStartByte,
			ParseFadeOnTime,
			node);

	    ReadMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.SwitchTimeControlByte,
			LineSwitchConstants.SwitchTimeStartByte,
			ParseFadeOnTime,
			node);

	    // The fade off reply is the one that triggers the table row, so the other two values must
	    // have been parsed before it.
	    ReadMemoryBank(
			Banks.ParameterBank0,
			LineSwitchConstants.FadeOffTimeControlByte,
			1,
			ParseFadeOnTime,
			node);
	}

	/// <summary>
	/// Parses the fade on time, switch off delay time and fade off time.
	/// </summary>
	/// <param name="message">The message.</param>
	private void ParseFadeOnTime(CommLayerInterface.CommunicationMessage message)
	{
	    // A reply with any other address is ignored and leaves the stored values unchanged.
	    if (message.Addr == LineSwitchConstants.FadeOnTimeControlByte)
		{
			_fadeOnTime = message.Data[0];
		}
		else if (message.Addr == LineSwitchConstants.SwitchTimeControlByte)
		{
			// Rebuilds the delay from two 7-bit bytes, the reverse of the command layout; bytes 12
			// and 34 give 12*128+34=1570.
			_switchOffDelayTime = (message.Data[0] << 7) + message.Data[1];
		}
		else if (message.Addr == LineSwitchConstants.FadeOffTimeControlByte)
		{
			_fadeOffTime = message.Data[0];

			// Values from an earlier read are reused here if the fade on or delay reply for this
			// read did not arrive first.
			ShowFadeValues(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
		}
	}

	/// <summary>
	/// Displays the fade on time, switch off delay time and fade off time.
	/// </summary>
	/// <param name="fadeOnTime">Fade On Time.</param>
	/// <param name="switchOffDelayTime">Switch Off Delay Time.</param>
	/// <param name="fadeOffTime">Fade Off Time.</param>
	private void ShowFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
	{
		FeatureData[FeatureSet.LineSwitch.FadeValues].Rows.Add(fadeOnTime, switchOffDelayTime, fadeOffTime);
	}
	#endregion Private Methods
}
