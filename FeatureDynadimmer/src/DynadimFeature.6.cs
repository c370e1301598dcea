/*
 * Reads and writes a node's dynadim settings through memory-bank reads and writes: the scene
 * table, the enabled flag, the time-based and override mode bits, and the midnight line. The scene
 * read is a chain. ReadSceneList fetches the scene count, and HandleSceneMessage stores it in
 * SceneCount and queues ReadSceneSummary. ParseSceneReply then decodes the returned records into
 * _scenes. Each mode-flag change queues a read of the mode byte before the write, because
 * WriteModeFlags rewrites the flag that isn't being changed from _timeBasedBuffer or
 * _overrideModeBuffer, which ApplyModeFlagsReply fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;

internal class DynadimFeature : DynadimOverrideFeature
{
	/// <summary>
	/// Reset by InitializeScenes and then set from the device reply in HandleSceneMessage;
	/// ReadSceneSummary sizes its read from it and ParseSceneReply bounds its loop with it.
	/// </summary>
	protected int SceneCount
	{
		get
		{
			return _sceneCount;
		}
		set
		{
			_sceneCount = value;
		}
	}

	internal DynadimFeature(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// The scenes list is captured by reference, so the padding that WriteScenesToDevice adds to it
	/// also shows up in the caller's list.
	/// </summary>
	public override void QueueScenesWrite(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		QueueAction((Action)delegate
		{
			WriteScenesToDevice(scenes, node, maxNumberOfScenes);
		}, Utility.FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConstantLookup.Get(3), node);
	}

	public override void QueueTimeBasedState(bool timeBased, NetworkLayout.NetworkNode node)
	{
		// Clears the earlier time-based rows so only the result of this operation remains.
		FeatureData[Utility.FeatureSet.Dynadim.TimeBased].Clear();
		List<Action> value = new List<Action>
		{
			delegate
			{
				ReadModeFlags(node);
			},
			delegate
			{
				// The read comes first so its reply can refresh _overrideModeBuffer, which this
				// write reuses so the override bit keeps its current value.
				WriteModeFlags(node, timeBased, _overrideModeBuffer);
			}
		};
		QueueActions(value, Utility.FeatureSet.Dynadim.TimeBased, (ReadWriteStatus)ConstantLookup.Get(3), node);
	}

	public override void BuildSceneCommand(DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		byte[] array = new byte[ConstantLookup.Get(4)];
		// Each scene takes a fixed-size record, so its start is the table base plus sceneNumber
		// record lengths; scene 2, for example, starts two record lengths past scene 0.
		byte b = (byte)(ConstantLookup.Get(18) + sceneNumber * ConstantLookup.Get(4));
		array[ConstantLookup.Get(0)] = (byte)(scene.Minute & ConstantLookup.Get(90));
		array[ConstantLookup.Get(2)] = (byte)(scene.DimLevel & ConstantLookup.Get(90));
		// Fade spans two bytes: the shifted value gives its upper byte and the masked value its
		// lower byte.
		array[ConstantLookup.Get(6)] = (byte)((scene.Fade >> ConstantLookup.Get(14)) & ConstantLookup.Get(90));
		array[ConstantLookup.Get(3)] = (byte)(scene.Fade & ConstantLookup.Get(90));
		array[ConstantLookup.Get(1)] = (byte)(scene.Hour & ConstantLookup.Get(90));
		WriteMemoryBank((ushort)ConstantLookup.Get(99), b, array, node);
	}

	internal override void ApplyOverrideEnabled(bool overrideEnabled, NetworkLayout.NetworkNode node)
	{
		// Clears the earlier override rows; the read and write below mirror QueueTimeBasedState,
		// with _timeBasedBuffer kept and only the override bit replaced.
		FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
		List<Action> value = new List<Action>
		{
			delegate
			{
				ReadModeFlags(node);
			},
			delegate
			{
				WriteModeFlags(node, _timeBasedBuffer, overrideEnabled);
			}
		};
		QueueActions(value, Utility.FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantLookup.Get(3), node);
	}

	protected override void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
	{
		// The bank is unlocked before the write and locked again afterwards, the same pattern as
		// the other settings writes.
		UnlockMemoryBank((ushort)ConstantLookup.Get(99), node);
		byte[] data = new byte[ConstantLookup.Get(0)];
		data[ConstantLookup.Get(1)] = Utility.Conversion.ToByte(enabled);
		WriteMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(3), data, node);
		LockMemoryBank((ushort)ConstantLookup.Get(99), node);
	}

	protected override void ReadEnabledFlag(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(3), (byte)ConstantLookup.Get(0), new Action<CommLayerInterface.CommunicationMessage>(ApplyEnabledReply), node);
	}

	protected override void ReadSceneCommands(NetworkLayout.NetworkNode node)
	{
		// Reads from a different bank than the other reads here, and passes the node on to
		// ApplyStatusReply together with the reply.
		ReadMemoryBank((ushort)ConstantLookup.Get(110), (byte)ConstantLookup.Get(3), (byte)ConstantLookup.Get(0), new Action<CommLayerInterface.CommunicationMessage>(message => ApplyStatusReply(message, node)), node);
	}

	protected override void InitializeScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		// Starts from an empty list and a reset count so ParseSceneReply doesn't append to scenes
		// from an earlier read.
		_scenes = new List<DynadimScriptScene>();
		SceneCount = ConstantLookup.Get(1);
		ReadSceneList(node, maxNumberOfScenes);
	}

	protected override void WriteMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantLookup.Get(99), node);
		// midnightLine is cast to short before being split into two bytes, so only its lower 16
		// bits reach the device.
		WriteMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(4), ToBigEndianBytes((short)midnightLine), node);
		LockMemoryBank((ushort)ConstantLookup.Get(99), node);
	}

	protected override void ReadSceneSummary(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		// The read length is SceneCount record lengths; three stored scenes, for example, give
		// three records.
		ReadMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(18), (byte)(SceneCount * ConstantLookup.Get(4)), new Action<CommLayerInterface.CommunicationMessage>(message => ParseSceneReply(message, maxNumberOfScenes)), node);
	}

	protected override void ReadOverrideBank(NetworkLayout.NetworkNode node)
	{
		// Reads the same mode byte as ReadTimeBasedFlag; only the decoding in OnOverrideRead
		// differs.
		ReadMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(15), (byte)ConstantLookup.Get(0), new Action<CommLayerInterface.CommunicationMessage>(OnOverrideRead), node);
	}

	protected override void ReadTimeBasedFlag(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(15), (byte)ConstantLookup.Get(0), new Action<CommLayerInterface.CommunicationMessage>(ApplyTimeBasedReply), node);
	}

	protected override void ApplyEnabledReply(CommLayerInterface.CommunicationMessage message)
	{
		// Any nonzero byte counts as enabled.
		AddEnabledRow(Convert.ToBoolean(message.Data[ConstantLookup.Get(1)]));
	}

	protected override void ReadMidnightLine(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(4), (byte)ConstantLookup.Get(2), new Action<CommLayerInterface.CommunicationMessage>(ApplyMidnightLineReply), node);
	}

	protected override void ReadSceneList(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(14), (byte)ConstantLookup.Get(0), new Action<CommLayerInterface.CommunicationMessage>(message => HandleSceneMessage(message, maxNumberOfScenes)), node);
	}

	protected override void ApplyTimeBasedReply(CommLayerInterface.CommunicationMessage message)
	{
		// Only the time-based bit of the mode byte is kept; the override bit is ignored here.
		AddTimeBasedRow(Convert.ToBoolean(message.Data[ConstantLookup.Get(1)] & ConstantLookup.Get(0)));
	}

	protected override void OnOverrideRead(CommLayerInterface.CommunicationMessage message)
	{
		AddOverrideRow(Convert.ToBoolean((message.Data[ConstantLookup.Get(1)] & ConstantLookup.Get(2)) == ConstantLookup.Get(1)));
	}

	protected void HandleSceneMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
	{
		// The count byte from the reply replaces SceneCount before the summary read, which depends
		// on it for its length.
		SceneCount = message.Data[ConstantLookup.Get(1)];
		AddSceneCountRow(SceneCount);
		List<Action> value = new List<Action>
		{
			delegate
			{
				ReadSceneSummary(message.Node, maxNumberOfScenes);
			}
		};
		// Adds the summary read to the Scenes sub-queue that is already running instead of opening
		// a new queue entry.
		QueueActionsToExistingSubQueue(value, Utility.FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConstantLookup.Get(2), message.Node);
	}

	protected override void ParseSceneReply(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
	{
		// Records are decoded only when this comparison holds; the flag is passed to AddSceneRows
		// either way.
		bool flag = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantLookup.Get(1);
		int offset = ConstantLookup.Get(1);
		if (flag)
		{
			for (int i = ConstantLookup.Get(1); i < SceneCount; i += ConstantLookup.Get(0))
			{
				// Record layout: hour, minute, dim level, fade upper byte, fade lower byte, with
				// offset moving forward one record each pass.
				int hour = message.Data[offset];
				int minute = message.Data[ConstantLookup.Get(0) + offset];
				int dimLevel = message.Data[ConstantLookup.Get(2) + offset];
				int fade = (message.Data[ConstantLookup.Get(6) + offset] << ConstantLookup.Get(14)) + message.Data[ConstantLookup.Get(3) + offset];
				// Padding scenes written by WriteScenesToDevice use this same hour and minute
				// value, so they are skipped rather than listed.
				if (hour != ConstantLookup.Get(105) && minute != ConstantLookup.Get(105))
				{
					_scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, i));
				}
				offset += ConstantLookup.Get(4);
			}
		}
		AddSceneRows(_scenes, flag);
	}

	private static byte[] ToBigEndianBytes(short value)
	{
		byte[] array = new byte[ConstantLookup.Get(2)];
		// The shifted value puts the upper byte in one slot and the lower byte in the other.
		array[ConstantLookup.Get(1)] = (byte)((int)value >> ConstantLookup.Get(14));
		array[ConstantLookup.Get(0)] = (byte)value;
		return array;
	}

	private void WriteModeFlags(NetworkLayout.NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
	{
		// The mode byte is the sum of one of two constants for the time reference plus one of two
		// for override; both default to false.
		int flags = timeReference ? ConstantLookup.Get(0) : ConstantLookup.Get(1);
		flags += overrideEnabled ? ConstantLookup.Get(1) : ConstantLookup.Get(2);
		UnlockMemoryBank((ushort)ConstantLookup.Get(99), node);
		byte[] data = new byte[ConstantLookup.Get(0)];
		data[ConstantLookup.Get(1)] = (byte)flags;
		WriteMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(15), data, node);
		LockMemoryBank((ushort)ConstantLookup.Get(99), node);
	}

	private void ReadModeFlags(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(15), (byte)ConstantLookup.Get(0), new Action<CommLayerInterface.CommunicationMessage>(ApplyModeFlagsReply), node);
	}

	private void ApplyModeFlagsReply(CommLayerInterface.CommunicationMessage message)
	{
		byte addr = message.Addr;
		int num = ConstantLookup.Get(15);
		// Buffers change only for replies from the mode-byte address, so replies for other
		// addresses leave them untouched.
		if (addr == num)
		{
			_timeBasedBuffer = (message.Data[ConstantLookup.Get(1)] & ConstantLookup.Get(0)) == ConstantLookup.Get(0);
			_overrideModeBuffer = (message.Data[ConstantLookup.Get(1)] & ConstantLookup.Get(2)) == ConstantLookup.Get(1);
		}
	}

	/// <summary>
	/// Doesn't unlock the bank itself; WriteScenesToDevice calls it inside its own unlock and lock.
	/// </summary>
	private void WriteSceneCount(int scenesCount, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[ConstantLookup.Get(0)];
		data[ConstantLookup.Get(1)] = (byte)scenesCount;
		WriteMemoryBank((ushort)ConstantLookup.Get(99), (byte)ConstantLookup.Get(14), data, node);
	}

	protected virtual void WriteScenesToDevice(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		foreach (DynadimScriptScene item in scenes)
		{
			// Every scene is validated before the bank is unlocked or anything is written.
			ValidateScene(item);
		}
		UnlockMemoryBank((ushort)ConstantLookup.Get(99), node);
		int val = scenes.Count;
		// The stored count is the caller's scene count before padding, so filler records aren't
		// counted.
		WriteSceneCount(val, node);
		for (; val < ConstantLookup.Get(4); val += ConstantLookup.Get(0))
		{
			// Pads the list with filler scenes that ParseSceneReply later skips by their hour and
			// minute.
			scenes.Add(new DynadimScriptScene(ConstantLookup.Get(1), ConstantLookup.Get(86), ConstantLookup.Get(105), ConstantLookup.Get(105)));
		}
		FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
		// Scenes are written in order of time: by hour, then by minute, each at its position in
		// the sorted list.
		List<DynadimScriptScene> list = scenes.OrderBy((DynadimScriptScene x) => x.Hour).ThenBy((DynadimScriptScene x) => x.Minute).ToList();
		for (int num = ConstantLookup.Get(1); num < list.Count; num += ConstantLookup.Get(0))
		{
			int num3 = num;
			WriteScene(list[num3], num3, node, maxNumberOfScenes);
		}
		LockMemoryBank((ushort)ConstantLookup.Get(99), node);
	}

	/// <summary>
	/// Adds the same filler scenes as WriteScenesToDevice, in place, and returns the count after
	/// padding.
	/// </summary>
	protected virtual int FillScenes(int scenesCount, List<DynadimScriptScene> scenes)
	{
		while (scenesCount < ConstantLookup.Get(4))
		{
			scenes.Add(new DynadimScriptScene(ConstantLookup.Get(1), ConstantLookup.Get(86), ConstantLookup.Get(105), ConstantLookup.Get(105)));
			scenesCount += ConstantLookup.Get(0);
		}
		return scenesCount;
	}
}
