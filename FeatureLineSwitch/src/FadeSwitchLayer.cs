/*
 * Keeps a line switch's fade-on time, switch-off delay and fade-off time in a DataTable held in
 * FeatureData. SetFadeValues checks the values and queues a write through QueueAction, which later
 * runs WriteFadeEntry. SyncFadeValues clears the table and queues ReadFadeValues, which sends
 * three memory reads whose replies arrive in ReadFadeValuesCallback. The first two replies are
 * kept in fields, and the third triggers WriteReadData, which adds one row joining all three
 * values.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;

internal partial class FadeSwitchLayer : LineSwitchControl
{
	/// <summary>
	/// Initializes a new instance of the FadeSwitchLayer class.
	/// </summary>
	public FadeSwitchLayer(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
		// The table is stored under the FadeValues key, the same key SyncFadeValues and
		// WriteReadData use to find it again.
		DataTable dataTable = new DataTable(Utility.FeatureSet.LineSwitch.FadeValues);

		dataTable.Columns.Add(StringLookup.of(12980), typeof(int));
		dataTable.Columns.Add(StringLookup.of(12937), typeof(int));
		dataTable.Columns.Add(StringLookup.of(12950), typeof(int));
		FeatureData.Add(Utility.FeatureSet.LineSwitch.FadeValues, dataTable);

	}

	/// <summary>
	/// The memory banks for this feature.
	/// </summary>
	public override List<UInt16> UsedMemoryBanks() => new List<UInt16>() { (UInt16)IntConstants.oi(9) };

	/// <summary>
	/// Clears the fade values and queues reading them from the device.
	/// </summary>
	/// <param name="node">The node to read from.</param>
	internal void SyncFadeValues(NetworkNode node)
	{
		// Clearing first means rows from earlier syncs don't build up before the new reply row is
		// added.
		FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Clear();
		QueueAction(() => ReadFadeValues(node), Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Method/Property to send data to the transceiver.
	/// </summary>
	/// <param name="fadeOnTime">Feature data field value.</param>
	/// <param name="switchOffDelayTime">Feature data field value.</param>
	/// <param name="fadeOffTime">Feature data field value.</param>
	/// <param name="node">The node to send the message to.</param>
	internal void SetFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		// The range checks run before anything is queued, so an out-of-range value throws
		// ArgumentException and nothing is sent; fade-on and fade-off share the same bounds, while
		// the delay has its own upper bound.
		if (fadeOnTime < IntConstants.oi(2)) throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(12906), StringLookup.of(12925)));
		if (fadeOnTime > IntConstants.oi(19)) throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(12906), StringLookup.of(12925)));
		if (switchOffDelayTime < IntConstants.oi(2)) throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(12918), StringLookup.of(12864)));
		if (switchOffDelayTime > IntConstants.oi(20)) throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(12918), StringLookup.of(12864)));
		if (fadeOffTime < IntConstants.oi(2)) throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(12887), StringLookup.of(12925)));
		if (fadeOffTime > IntConstants.oi(19)) throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.of(12887), StringLookup.of(12925)));

		QueueAction(() => WriteFadeEntry(fadeOnTime, switchOffDelayTime, fadeOffTime, node),
			Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Default write path: packs all three values into one buffer and sends it as a single command
	/// entry instead of separate memory-bank writes.
	/// </summary>
	protected virtual void WriteFadeEntry(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
	{
		byte[] writeData = new byte[IntConstants.oi(12)];

		writeData[IntConstants.oi(2)] = (byte)fadeOffTime;
		// The delay is split into two bytes by shifting and masking, so it fills two slots while
		// each fade time takes one byte.
		writeData[IntConstants.oi(0)] = (byte)(switchOffDelayTime >> IntConstants.oi(7) & IntConstants.oi(13));
		writeData[IntConstants.oi(3)] = (byte)(switchOffDelayTime & IntConstants.oi(13));
		writeData[IntConstants.oi(4)] = (byte)fadeOnTime;
		writeData[IntConstants.oi(1)] = (byte)IntConstants.oi(0);

		WriteCommandEntry((UInt16)IntConstants.oi(14), (byte)IntConstants.oi(21), writeData, node, IntConstants.oi(0) != 0);
	}

	private void ReadFadeValues(NetworkNode node)
	{
		// The three requests target the three fade addresses; the middle one asks for a different
		// length because the delay spans two bytes.
		ReadMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(22), (byte)IntConstants.oi(0), ReadFadeValuesCallback, node);
		ReadMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(23), (byte)IntConstants.oi(3), ReadFadeValuesCallback, node);
		ReadMemoryBank((UInt16)IntConstants.oi(9), (byte)IntConstants.oi(24), (byte)IntConstants.oi(0), ReadFadeValuesCallback, node);
	}

	/// <summary>
	/// Handle data read from device.
	/// </summary>
	/// <param name="message">Data and address message response from device.</param>
	private void ReadFadeValuesCallback(CommunicationMessage message)
	{
		// Replies are told apart by their address, and a reply with any other address is ignored.
		if (message.Addr == IntConstants.oi(22))
		{
			_fadeOnTime = message.Data[IntConstants.oi(2)];
		}
		else if (message.Addr == IntConstants.oi(23))
		{
			_switchOffDelayTime = (message.Data[IntConstants.oi(2)] << IntConstants.oi(7)) + message.Data[IntConstants.oi(0)];
		}
		else if (message.Addr == IntConstants.oi(24))
		{
			_fadeOffTime = message.Data[IntConstants.oi(2)];
			// Only the fade-off reply adds a row, using whatever the other two fields hold at that
			// moment, so it relies on the fade-on and delay replies having arrived first.
			WriteReadData(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
		}
	}

	private void WriteReadData(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
	{
		var data = FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Rows;
		object[] values = new object[IntConstants.oi(4)];
		values[IntConstants.oi(2)] = fadeOnTime;
		values[IntConstants.oi(0)] = switchOffDelayTime;
		values[IntConstants.oi(3)] = fadeOffTime;
		// Rows.Add fills the table's columns by position from the object array, so each value's
		// index decides which column it lands in.
		data.Add(values);
	}
}
