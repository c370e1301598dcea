/*
 * Reads and writes a two-channel dimming schedule, an enabled flag, a midnight-line value and a
 * shared flag byte in a device memory bank, by queuing actions against a network node and turning
 * the replies into FeatureData rows or scene lists. Queue methods clear the matching table, then
 * enqueue closures that either read a bank, with a callback that parses message.Data, or run an
 * unlock, write, lock sequence. Scenes are read in two steps: a one-byte count read stores
 * SceneCount, and its handler queues a second read sized from that count, whose parser walks
 * fixed-size records. Time-based and override settings share one flag byte, so each update first
 * reads it into buffer fields and then writes it back with one bit changed. _scenes and SceneCount
 * are shared by both channels and reset by each reload.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerDualChannelFeature : FeatureBase
{
	/// <summary>
	/// Only the Enabled table (one bool column) and the MidnightLine table (one int column) are
	/// created here; the other FeatureData keys used below are only looked up.
	/// </summary>
	internal DynadimmerDualChannelFeature(ICommunicationManager commManager)
		: base(commManager)
	{
		DataTable enabledTable = new DataTable(Utility.FeatureSet.DynadimmerDualChannel.Enabled);
		enabledTable.Columns.Add(ResourceLookup.rk(24502), typeof(bool));
		FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);
		DataTable midnightLineTable = new DataTable(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine);
		midnightLineTable.Columns.Add(ResourceLookup.rk(24510), typeof(int));
		FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
	}

	/// <summary>
	/// Set from the count byte in a count reply; it sizes the following scene read and bounds the
	/// parse loop, so it must be set before either runs.
	/// </summary>
	protected int SceneCount
	{
		get { return gl; }
		set { gl = value; }
	}

	public override void QueueChannelOneScenesWrite(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		// The closure keeps a reference to the caller's list, which the write later pads in place
		// when it runs.
		QueueAction(() => WriteChannelOneScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Write, node);
	}

	public override void QueueChannelTwoScenesWrite(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		QueueAction(() => WriteChannelTwoScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// The write step reads _overrideModeBuffer when it runs, not when it is queued, so it can
	/// carry the override bit buffered by the read step before it.
	/// </summary>
	public override void QueueTimeBasedUpdate(bool timeBased, NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.TimeBased].Clear();
		List<Action> actions = new List<Action>
		{
			() => ReadTimeAndOverrideFlags(node),
			() => WriteTimeAndOverrideFlags(node, timeBased, _overrideModeBuffer)
		};
		QueueActions(actions, Utility.FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.Write, node);
	}

	public override void WriteChannelOneSceneEntry(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		// Each scene has a fixed-size record after a channel base offset, so scene n starts n
		// record lengths past the base; the byte cast wraps if that sum passes 255.
		byte offset = (byte)(RandomNumbers.rn(12) + sceneNumber * RandomNumbers.rn(6));
		byte[] data = new byte[RandomNumbers.rn(6)];
		data[0] = (byte)(scene.Hour & RandomNumbers.rn(85));
		data[1] = (byte)(scene.Minute & RandomNumbers.rn(85));
		data[2] = (byte)(scene.DimLevel & RandomNumbers.rn(85));
		// Fade takes two bytes, shifted high part first and masked low part second; the parse
		// methods rebuild it in the same order.
		data[RandomNumbers.rn(2)] = (byte)(scene.Fade >> RandomNumbers.rn(8) & RandomNumbers.rn(85));
		data[RandomNumbers.rn(4)] = (byte)(scene.Fade & RandomNumbers.rn(85));
		WriteMemoryBank((ushort)RandomNumbers.rn(86), offset, data, node);
	}

	public override void WriteChannelTwoSceneEntry(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		byte offset = (byte)(RandomNumbers.rn(47) + sceneNumber * RandomNumbers.rn(6));
		byte[] data = new byte[RandomNumbers.rn(6)];
		data[0] = (byte)(scene.Hour & RandomNumbers.rn(85));
		data[1] = (byte)(scene.Minute & RandomNumbers.rn(85));
		data[2] = (byte)(scene.DimLevel & RandomNumbers.rn(85));
		data[RandomNumbers.rn(2)] = (byte)(scene.Fade >> RandomNumbers.rn(8) & RandomNumbers.rn(85));
		data[RandomNumbers.rn(4)] = (byte)(scene.Fade & RandomNumbers.rn(85));
		WriteMemoryBank((ushort)RandomNumbers.rn(86), offset, data, node);
	}

	internal void QueueEnabledStateUpdate(bool enabled, NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();
		QueueAction(() => WriteEnabledMemoryBank(enabled, node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Write, node);
	}

	internal void QueueOverrideUpdate(NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();
		QueueAction(() => ReadOverrideModeBank(node), Utility.FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Mirrors QueueTimeBasedUpdate with the roles swapped: the override bit comes from the
	/// argument and the time-based bit from the buffer.
	/// </summary>
	internal void QueueOverrideStateUpdate(bool overrideEnabled, NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();
		List<Action> actions = new List<Action>
		{
			() => ReadTimeAndOverrideFlags(node),
			() => WriteTimeAndOverrideFlags(node, _timeBasedBuffer, overrideEnabled)
		};
		QueueActions(actions, Utility.FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// The single byte is written between unlock and lock of the same bank; the other write paths
	/// here keep the same order.
	/// </summary>
	protected void WriteEnabledMemoryBank(bool enabled, NetworkNode node)
	{
		UnlockMemoryBank((ushort)RandomNumbers.rn(86), node);
		WriteMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(4), new byte[] { Utility.Conversion.ToByte(enabled) }, node);
		LockMemoryBank((ushort)RandomNumbers.rn(86), node);
	}

	internal void QueueEnabledRead(NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Clear();
		QueueAction(() => ReadEnabledMemoryBank(node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Read, node);
	}

	protected void ReadEnabledMemoryBank(NetworkNode node)
	{
		// The one-byte reply goes to HandleEnabledReply, which adds one row to the Enabled table.
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(4), 1, HandleEnabledReply, node);
	}

	protected override void QueueStatusRead(NetworkNode node)
	{
		// Reads one byte from a different bank from the scene data; the reply and the node go to
		// HandleMinDimLevelResponse.
		ReadMemoryBank((ushort)RandomNumbers.rn(87), (byte)RandomNumbers.rn(4), 1, message => HandleMinDimLevelResponse(message, node), node);
	}

	protected override void ReloadChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// A new list and a zero count are set before the count read, so a parse only sees records
		// from this reload.
		_scenes = new List<DynadimmerDualChannelScriptScene>();
		SceneCount = 0;
		ReadSceneSettings(node, maxNumberOfScenes);
	}

	protected override void ReloadChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
	{
		_scenes = new List<DynadimmerDualChannelScriptScene>();
		SceneCount = 0;
		// Despite its name, this reads the channel-two count byte, at the offset
		// WriteChannelTwoSceneCount writes.
		ReadMidnightLineSettings(node, maxNumberOfScenes);
	}

	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		UnlockMemoryBank((ushort)RandomNumbers.rn(86), node);
		// GetBytes stores the value high byte first; the short cast truncates values outside the
		// short range.
		WriteMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(6), GetBytes((short)midnightLine), node);
		LockMemoryBank((ushort)RandomNumbers.rn(86), node);
	}

	protected override void SendTimeBasedCommand(bool timeBased, NetworkNode node)
	{
		byte[] data;
		// The payload is one byte, 1 for time-based and 0 otherwise.
		if (timeBased)
		{
			data = new byte[1];
			data[0] = 1;
		}
		else
			data = new byte[1];
		WriteCommandEntry((ushort)RandomNumbers.rn(88), (byte)RandomNumbers.rn(89), data, node, true);
	}

	protected override void HandleMinDimLevelResponse(CommunicationMessage message, NetworkNode node)
	{
		// Only a failed Dali reply is retried, once, by queuing ReadMinDimLevel into the current
		// sub-queue; any other reply, failed or not, goes on to read Data[0].
		if (message.Result != ReadWriteStatus.Success && message.Type == MessageType.Dali)
		{
			SetReadWriteStatus(true);
			QueueActionsToExistingSubQueue(new List<Action> { () => ReadMinDimLevel(node) }, Utility.FeatureSet.DynadimmerDualChannel.MinDimLevel, ReadWriteStatus.Read, node);
			return;
		}
		int level = message.Data[0];
		// For Dali the byte is an arc power value and is converted to a light level before it is
		// passed on.
		if (message.Type == MessageType.Dali)
			level = Utility.Dali.ArcPowerToLightLevel(level);
		fs(level);
	}

	protected virtual void ReadMinDimLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort)RandomNumbers.rn(87), (byte)RandomNumbers.rn(90), 1, message => HandleMinDimLevelRetryResponse(message, node), node);
	}

	private void HandleMinDimLevelRetryResponse(CommunicationMessage message, NetworkNode node)
	{
		// The retry is not repeated; a failed reply is dropped.
		if (message.Result != ReadWriteStatus.Success && message.Type == MessageType.Dali)
			return;
		// A successful retry reply goes through the normal handler, and that cannot queue another
		// retry, since the retry branch needs a failed Dali reply.
		HandleMinDimLevelResponse(message, node);
	}

	protected override void ApplyDimLevelReply(CommunicationMessage message)
	{
		// Reverses the two bytes so that, on a little-endian machine, BitConverter reads Data[0]
		// as the high byte: Data {0x01, 0x2C} becomes {0x2C, 0x01}, read as 300.
		byte[] bytes = { message.Data[1], message.Data[0] };
		ft((int)BitConverter.ToInt16(bytes, 0));
	}

	protected void ReadChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// The read length is the record size times SceneCount, cast to a byte, so this must follow
		// HandleChannelOneScenesReply.
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(12), (byte)(RandomNumbers.rn(6) * SceneCount), message => ParseChannelOneScenes(message, maxNumberOfScenes), node);
	}

	protected void ReadChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(47), (byte)(RandomNumbers.rn(6) * SceneCount), message => ParseChannelTwoScenes(message, maxNumberOfScenes), node);
	}

	protected void ReadOverrideModeBank(NetworkNode node)
	{
		// Same flag byte as ReadTimeBasedBank and ReadTimeAndOverrideFlags; only the callback
		// differs.
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(9), 1, HandleOverrideReply, node);
	}

	protected override void ReadTimeBasedBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(9), 1, ApplyTimeBasedReply, node);
	}

	protected void HandleEnabledReply(CommunicationMessage message)
	{
		AddEnabledRow(Convert.ToBoolean(message.Data[0]));
	}

	protected void AddEnabledRow(bool enabled)
	{
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(new object[] { enabled });
	}

	protected override void ReadDimLevelBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(6), 2, ApplyDimLevelReply, node);
	}

	protected void ReadSceneSettings(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(8), 1, message => HandleChannelOneScenesReply(message, maxNumberOfScenes), node);
	}

	protected void ReadMidnightLineSettings(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(46), 1, message => HandleChannelTwoScenesReply(message, maxNumberOfScenes), node);
	}

	protected override void ApplyTimeBasedReply(CommunicationMessage message)
	{
		// Bit 0 of the flag byte is the time-based setting.
		fs(Convert.ToBoolean(message.Data[0] & 1));
	}

	protected void HandleOverrideReply(CommunicationMessage message)
	{
		// The override bit is inverted: override counts as enabled when the bit worth 2 is clear,
		// so byte 3 means time-based with override off, and byte 1 means time-based with override
		// on.
		AddOverrideRow((message.Data[0] & 2) == 0);
	}

	protected void AddOverrideRow(bool overrideEnabled)
	{
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Rows.Add(new object[] { overrideEnabled });
	}

	protected void HandleChannelOneScenesReply(CommunicationMessage message, int maxNumberOfScenes)
	{
		// The count byte is stored before the data read is queued, because that read and its
		// parser both use SceneCount.
		SceneCount = message.Data[0];
		fu(SceneCount);
		// Queuing into the existing sub-queue keeps the data read in the same queued operation as
		// the count read.
		QueueActionsToExistingSubQueue(new List<Action> { () => ReadChannelOneScenes(message.Node, maxNumberOfScenes) }, Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Read, message.Node);
	}

	protected void HandleChannelTwoScenesReply(CommunicationMessage message, int maxNumberOfScenes)
	{
		SceneCount = message.Data[0];
		base.__n42dc869db5c3559c5d8cc69d(SceneCount);
		QueueActionsToExistingSubQueue(new List<Action> { () => ReadChannelTwoScenes(message.Node, maxNumberOfScenes) }, Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Read, message.Node);
	}

	protected override void ParseChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
	{
		// If the device reports more scenes than allowed, no record is parsed and the current list
		// is passed on with false.
		bool withinLimit = SceneCount <= maxNumberOfScenes;
		int offset = 0;
		if (withinLimit)
		{
			for (int index = 0; index < SceneCount; index++)
			{
				int hour = message.Data[offset];
				int minute = message.Data[1 + offset];
				int dimLevel = message.Data[2 + offset];
				int fade = (message.Data[RandomNumbers.rn(2) + offset] << RandomNumbers.rn(8)) + message.Data[RandomNumbers.rn(4) + offset];
				// A record is skipped when either hour or minute equals the filler marker; index
				// stays the slot number, so the kept scenes can have gaps in their numbers.
				if (hour != RandomNumbers.rn(91) && minute != RandomNumbers.rn(91))
					_scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, index));
				offset += RandomNumbers.rn(6);
			}
		}
		fs(_scenes, withinLimit);
	}

	protected override void ParseChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
	{
		// Same record layout and skip rule as channel one; only the destination differs.
		bool withinLimit = SceneCount <= maxNumberOfScenes;
		int offset = 0;
		if (withinLimit)
		{
			for (int index = 0; index < SceneCount; index++)
			{
				int hour = message.Data[offset];
				int minute = message.Data[1 + offset];
				int dimLevel = message.Data[2 + offset];
				int fade = (message.Data[RandomNumbers.rn(2) + offset] << RandomNumbers.rn(8)) + message.Data[RandomNumbers.rn(4) + offset];
				if (hour != RandomNumbers.rn(91) && minute != RandomNumbers.rn(91))
					_scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, index));
				offset += RandomNumbers.rn(6);
			}
		}
		ft(_scenes, withinLimit);
	}

	/// <summary>
	/// Writes big-endian, matching how ApplyDimLevelReply reads: 300 (0x012C) gives {0x01, 0x2C}.
	/// </summary>
	private static byte[] GetBytes(short value)
	{
		byte[] result = new byte[2];
		result[0] = (byte)((uint)value >> 8);
		result[1] = (byte)value;
		return result;
	}

	/// <summary>
	/// Bit 0 holds the time reference and bit 1 is set when override is disabled; timeReference
	/// true with override false gives 1 + 2 = 3.
	/// </summary>
	private void WriteTimeAndOverrideFlags(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
	{
		int flags = timeReference ? 1 : 0;
		flags += overrideEnabled ? 0 : 2;
		UnlockMemoryBank((ushort)RandomNumbers.rn(86), node);
		WriteMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(9), new byte[] { (byte)flags }, node);
		LockMemoryBank((ushort)RandomNumbers.rn(86), node);
	}

	private void ReadTimeAndOverrideFlags(NetworkNode node)
	{
		ReadMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(9), 1, BufferTimeAndOverrideFlags, node);
	}

	private void BufferTimeAndOverrideFlags(CommunicationMessage message)
	{
		// Only a reply from the flag-byte address updates the buffers; any other reply leaves the
		// previous buffered values in place.
		if (message.Addr == RandomNumbers.rn(9))
		{
			_timeBasedBuffer = (message.Data[0] & 1) == 1;
			_overrideModeBuffer = (message.Data[0] & 2) == 0;
		}
	}

	private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node)
	{
		WriteMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(8), new byte[] { (byte)scenesCount }, node);
	}

	private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node)
	{
		WriteMemoryBank((ushort)RandomNumbers.rn(86), (byte)RandomNumbers.rn(46), new byte[] { (byte)scenesCount }, node);
	}

	/// <summary>
	/// Every scene is checked before the bank is unlocked, so an out-of-range scene throws before
	/// anything is written.
	/// </summary>
	protected void WriteChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		foreach (DynadimmerDualChannelScriptScene scene in scenes)
			ValidateScene(scene);
		UnlockMemoryBank((ushort)RandomNumbers.rn(86), node);
		int count = scenes.Count;
		// The count written is the caller's original count, before padding, so a later read only
		// walks the real scenes.
		WriteChannelOneSceneCount(count, node);
		// This pads the caller's list in place with filler scenes in the slots that end before the
		// channel two count.
		// Their hour and minute use the same marker value that the parse methods skip when reading
		// back.
		for (; count < (RandomNumbers.rn(46) - RandomNumbers.rn(12)) / RandomNumbers.rn(6); count++)
			scenes.Add(new DynadimmerDualChannelScriptScene(0, RandomNumbers.rn(92), RandomNumbers.rn(91), RandomNumbers.rn(91)));
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();
		// Slots are filled in order of hour and then minute, so a scene's slot follows its time,
		// not its position in the caller's list.
		List<DynadimmerDualChannelScriptScene> sorted = scenes.OrderBy(item => item.Hour).ThenBy(item => item.Minute).ToList();
		for (int index = 0; index < sorted.Count; index++)
			fs(sorted[index], index, node, maxNumberOfScenes);
		LockMemoryBank((ushort)RandomNumbers.rn(86), node);
	}

	protected void WriteChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
	{
		foreach (DynadimmerDualChannelScriptScene scene in scenesTwo)
			ValidateScene(scene);
		UnlockMemoryBank((ushort)RandomNumbers.rn(86), node);
		int count = scenesTwo.Count;
		WriteChannelTwoSceneCount(count, node);
		// Pads channel two up to a fixed slot count with the same filler marker scenes.
		for (; count < RandomNumbers.rn(6); count++)
			scenesTwo.Add(new DynadimmerDualChannelScriptScene(0, RandomNumbers.rn(92), RandomNumbers.rn(91), RandomNumbers.rn(91)));
		FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();
		List<DynadimmerDualChannelScriptScene> sorted = scenesTwo.OrderBy(item => item.Hour).ThenBy(item => item.Minute).ToList();
		for (int index = 0; index < sorted.Count; index++)
			ft(sorted[index], index, node, maxNumberOfScenes);
		LockMemoryBank((ushort)RandomNumbers.rn(86), node);
	}

	protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
	{
		// The checks run fade, dim level, hour, minute, and the first value out of range decides
		// the exception message.
		if (scene.Fade > RandomNumbers.rn(85) || scene.Fade < 0)
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(24487), ResourceLookup.rk(24488)));
		if (scene.DimLevel > RandomNumbers.rn(92) || scene.DimLevel < 0)
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(24150), ResourceLookup.rk(24154)));
		if (scene.Hour > RandomNumbers.rn(32) || scene.Hour < 0)
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(24128), ResourceLookup.rk(24181)));
		if (scene.Minute > RandomNumbers.rn(75) || scene.Minute < 0)
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(24176), ResourceLookup.rk(24167)));
	}

	public override List<ushort> UsedMemoryBanks()
	{
		// Reports one bank, the one that every scene, flag, enabled and midnight-line access here
		// uses.
		return new List<ushort> { (ushort)RandomNumbers.rn(86) };
	}
}
