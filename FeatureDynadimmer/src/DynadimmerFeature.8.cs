/*
 * Drives a dimming-schedule feature on one network node by queueing memory-bank reads and writes
 * and turning their replies into feature rows. Writes wrap the memory bank in unlock and lock
 * calls. Changing the time-based or override flag first reads the shared settings byte into two
 * buffer fields, then writes both flags back, so the flag left alone keeps its value. Reading
 * scenes is a chain: the count is read, HandleSceneRead stores it and queues a data read sized by
 * it, and ParseSceneMessage decodes fixed-size records into _scenes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;
using FeatureSet = Utility.FeatureSet;

internal class DynadimmerFeature : OverrideController
{
	internal DynadimmerFeature(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
	}
	/// <summary>
	/// Scene count from the last count read; it sets the length of the scene data read.
	/// </summary>
	protected int SceneCount
	{
		get
		{
			return ks;
		}
		set
		{
			ks = value;
		}
	}
	public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		QueueAction(() => WriteScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
	}
	/// <summary>
	/// Clears the stored rows, then queues a settings read before the write. The delegate reads
	/// _overrideModeBuffer when it runs, not when it is queued, so it sees the value the read just
	/// filled in.
	/// </summary>
	public override void SetTimeBased(bool timeBased, NetworkNode node)
	{
		FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
		List<Action> actions = new List<Action>();
		actions.Add(() => ReadSettings(node));
		actions.Add(delegate
		{
			WriteSettings(node, timeBased, _overrideModeBuffer);
		});
		QueueActions(actions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Write, node);
	}
	public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		// Each scene takes a fixed-size record at a stride from the start of the table, so the
		// address is the table start plus sceneNumber times the record size, cast to a byte.
		byte baseAddress = (byte)(ConstantTable.ug(17) + sceneNumber * ConstantTable.ug(11));
		byte[] buffer = new byte[ConstantTable.ug(11)];
		buffer[ConstantTable.ug(1)] = (byte)(scene.Hour & ConstantTable.ug(87));
		buffer[ConstantTable.ug(0)] = (byte)(scene.Minute & ConstantTable.ug(87));
		buffer[ConstantTable.ug(2)] = (byte)(scene.DimLevel & ConstantTable.ug(87));
		// Fade does not fit in one byte, so it is split: the shifted high part goes in one slot
		// and the masked low part in the next.
		buffer[ConstantTable.ug(4)] = (byte)((scene.Fade >> ConstantTable.ug(13)) & ConstantTable.ug(87));
		buffer[ConstantTable.ug(3)] = (byte)(scene.Fade & ConstantTable.ug(87));
		WriteMemoryBank((ushort)ConstantTable.ug(96), baseAddress, buffer, node);
	}
	/// <summary>
	/// Same read-then-write pattern as SetTimeBased, keeping the current time-based flag from
	/// _timeBasedBuffer.
	/// </summary>
	internal override void WriteOverride(bool overrideEnabled, NetworkNode node)
	{
		FeatureData[FeatureSet.Dynadim.Override].Clear();
		List<Action> actions = new List<Action>();
		actions.Add(() => ReadSettings(node));
		actions.Add(delegate
		{
			WriteSettings(node, _timeBasedBuffer, overrideEnabled);
		});
		QueueActions(actions, FeatureSet.Dynadim.Override, ReadWriteStatus.Write, node);
	}
	protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.ug(96), node);
		byte[] buffer = new byte[ConstantTable.ug(0)];
		buffer[ConstantTable.ug(1)] = Conversion.ToByte(enabled);
		WriteMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(3), buffer, node);
		LockMemoryBank((ushort)ConstantTable.ug(96), node);
	}
	protected override void ReadEnabledBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(3), (byte)ConstantTable.ug(0), OnEnabledBankRead, node);
	}
	/// <summary>
	/// Reads from a different bank than the other reads here, and its reply is routed to
	/// HandleMinDimLevelResponse.
	/// </summary>
	protected override void ReadSceneCount(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.ug(107), (byte)ConstantTable.ug(3), (byte)ConstantTable.ug(0), delegate(CommunicationMessage message)
		{
			HandleMinDimLevelResponse(message, node);
		}, node);
	}
	/// <summary>
	/// Resets the list and count before the count read, so the parse that follows appends to an
	/// empty list.
	/// </summary>
	protected override void RetrieveScenes(NetworkNode node, int maxNumberOfScenes)
	{
		_scenes = new List<DynadimScriptScene>();
		SceneCount = ConstantTable.ug(1);
		ReadSceneBank(node, maxNumberOfScenes);
	}
	/// <summary>
	/// Writes the value at the same address and length that ReadMidnightLineBank reads.
	/// </summary>
	protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.ug(96), node);
		WriteMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(11), ToBytes((short)midnightLine), node);
		LockMemoryBank((ushort)ConstantTable.ug(96), node);
	}
	protected override void ReadSceneDataBank(NetworkNode node, int maxNumberOfScenes)
	{
		// The read length is the record size times SceneCount, so HandleSceneRead must set
		// SceneCount before this runs.
		ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(17), (byte)(ConstantTable.ug(11) * SceneCount), delegate(CommunicationMessage message)
		{
			ParseSceneMessage(message, maxNumberOfScenes);
		}, node);
	}
	/// <summary>
	/// Override and time-based share one settings byte, so this read and ReadTimeBasedBank use the
	/// same address and length as ReadSettings.
	/// </summary>
	protected override void ReadOverrideBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(14), (byte)ConstantTable.ug(0), OnOverrideRead, node);
	}
	protected override void ReadTimeBasedBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(14), (byte)ConstantTable.ug(0), __nbc07fdc0d074166add6118ab, node);
	}
	protected override void OnEnabledBankRead(CommunicationMessage message)
	{
		AddEnabledRow(Convert.ToBoolean(message.Data[ConstantTable.ug(1)]));
	}
	protected override void ReadMidnightLineBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(11), (byte)ConstantTable.ug(2), OnMidnightLineRead, node);
	}
	protected override void ReadSceneBank(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(13), (byte)ConstantTable.ug(0), delegate(CommunicationMessage message)
		{
			HandleSceneRead(message, maxNumberOfScenes);
		}, node);
	}
	protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
	{
		hs(Convert.ToBoolean(message.Data[ConstantTable.ug(1)] & ConstantTable.ug(0)));
	}
	protected override void OnOverrideRead(CommunicationMessage message)
	{
		AddOverrideRow(Convert.ToBoolean((message.Data[ConstantTable.ug(1)] & ConstantTable.ug(2)) == ConstantTable.ug(1)));
	}
	/// <summary>
	/// Queues the data read into the existing Scenes sub-queue, so it runs as part of the same read
	/// operation and not as a new one.
	/// </summary>
	protected void HandleSceneRead(CommunicationMessage message, int maxNumberOfScenes)
	{
		SceneCount = message.Data[ConstantTable.ug(1)];
		hu(SceneCount);
		List<Action> actions = new List<Action>();
		actions.Add(() => ReadSceneDataBank(message.Node, maxNumberOfScenes));
		QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, message.Node);
	}
	protected override void ParseSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
	{
		// The flag comes from comparing SceneCount with maxNumberOfScenes and is passed on to hs
		// along with the list.
		bool parseScenes = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantTable.ug(1);
		int offset = ConstantTable.ug(1);
		if (parseScenes)
		{
			for (int index = ConstantTable.ug(1); index < SceneCount; index += ConstantTable.ug(0))
			{
				int hour = message.Data[offset];
				int minute = message.Data[ConstantTable.ug(0) + offset];
				int dimLevel = message.Data[ConstantTable.ug(2) + offset];
				// Rebuilds fade from its two bytes as in WriteSceneEntry: the high byte is shifted
				// and the low byte added.
				int fade = (message.Data[ConstantTable.ug(4) + offset] << ConstantTable.ug(13)) + message.Data[ConstantTable.ug(3) + offset];
				// Skips a record if its hour or its minute equals the marker that WriteScenes uses
				// for padding records. The index still advances, so kept scenes keep their slot
				// numbers.
				if (hour != ConstantTable.ug(102) && minute != ConstantTable.ug(102))
				{
					_scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, index));
				}
				offset += ConstantTable.ug(11);
			}
		}
		hs(_scenes, parseScenes);
	}
	private static byte[] ToBytes(short value)
	{
		byte[] buffer = new byte[ConstantTable.ug(2)];
		// The right shift puts the high byte in one slot; the cast keeps only the low byte for the
		// other.
		buffer[ConstantTable.ug(1)] = (byte)(value >> ConstantTable.ug(13));
		buffer[ConstantTable.ug(0)] = (byte)value;
		return buffer;
	}
	private void WriteSettings(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
	{
		// Each flag adds one of two values, so one byte holds both bits. Both parameters default
		// to false.
		int settings = timeReference ? ConstantTable.ug(0) : ConstantTable.ug(1);
		settings += overrideEnabled ? ConstantTable.ug(1) : ConstantTable.ug(2);
		UnlockMemoryBank((ushort)ConstantTable.ug(96), node);
		byte[] buffer = new byte[ConstantTable.ug(0)];
		buffer[ConstantTable.ug(1)] = (byte)settings;
		WriteMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(14), buffer, node);
		LockMemoryBank((ushort)ConstantTable.ug(96), node);
	}
	private void ReadSettings(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(14), (byte)ConstantTable.ug(0), OnSettingsRead, node);
	}
	private void OnSettingsRead(CommunicationMessage message)
	{
		// Only a reply from the settings address updates the buffers; other replies leave them as
		// they were.
		if (message.Addr == ConstantTable.ug(14))
		{
			_timeBasedBuffer = (message.Data[ConstantTable.ug(1)] & ConstantTable.ug(0)) == ConstantTable.ug(0);
			_overrideModeBuffer = (message.Data[ConstantTable.ug(1)] & ConstantTable.ug(2)) == ConstantTable.ug(1);
		}
	}
	private void WriteSceneCount(int scenesCount, NetworkNode node)
	{
		byte[] buffer = new byte[ConstantTable.ug(0)];
		buffer[ConstantTable.ug(1)] = (byte)scenesCount;
		WriteMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(13), buffer, node);
	}
	private void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		// Every scene is validated before the bank is unlocked or anything is written.
		foreach (DynadimScriptScene scene in scenes)
		{
			ValidateScene(scene);
		}
		UnlockMemoryBank((ushort)ConstantTable.ug(96), node);
		int count = scenes.Count;
		// The count written is the caller's real scene count, taken before padding.
		WriteSceneCount(count, node);
		// Copies the list, so the padding below does not change the caller's list.
		scenes = new List<DynadimScriptScene>(scenes);
		for (; count < ConstantTable.ug(11); count += ConstantTable.ug(0))
		{
			// Pads with placeholder scenes whose hour and minute are the marker that
			// ParseSceneMessage skips, so every record slot is overwritten.
			scenes.Add(new DynadimScriptScene(ConstantTable.ug(1), ConstantTable.ug(1), ConstantTable.ug(102), ConstantTable.ug(102)));
		}
		FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
		// Sorts by hour, then minute, so slot numbers follow time of day and the padding records
		// group together.
		List<DynadimScriptScene> list = (from x in scenes
			orderby x.Hour
			select x).ThenBy((DynadimScriptScene x) => x.Minute).ToList();
		for (int i = ConstantTable.ug(1); i < list.Count; i += ConstantTable.ug(0))
		{
			hu(list[i], i, node, maxNumberOfScenes);
		}
		LockMemoryBank((ushort)ConstantTable.ug(96), node);
	}
}
