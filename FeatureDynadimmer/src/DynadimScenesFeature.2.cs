/*
 * Reads and writes a node's dimming schedule, which is a list of timed scenes, along with an
 * enabled flag, a midnight-line value and a time-based flag, by queueing delegate actions on the
 * node. On the write path, all scenes are cleared first. The given scenes are then validated,
 * sorted by time and numbered, and filler scenes pad the list before everything is queued as one
 * batch. On the read path, InitializeScenes resets the shared counters and reads the scene count.
 * One summary read is queued per scene, and ParseSceneReply collects the replies until the
 * retrieved count reaches that total. Reads are queued with status vc(2) and writes with vc(3),
 * and single values come back through Apply*Reply callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Every memory-bank read of scene, count, midnight-line and time-based data uses bank vc(99), the
/// bank that UsedMemoryBanks reports. The enabled flag and the minimum dim level come from other
/// banks.
/// </summary>
internal class DynadimScenesFeature : FeatureBase
{
	public DynadimScenesFeature(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		// Each table gets a single column, so AddEnabledRow must supply a row array that matches
		// it.
		DataTable dataTable = new DataTable(Utility.FeatureSet.Dynadim.Enabled);
		DataTable dataTable2 = new DataTable(Utility.FeatureSet.Dynadim.MidnightLine);
		dataTable.Columns.Add(ResourceLookup.uz(4218), typeof(bool));
		dataTable2.Columns.Add(ResourceLookup.uz(4194), typeof(int));
		base.FeatureData.Add(Utility.FeatureSet.Dynadim.MidnightLine, dataTable2);
		base.FeatureData.Add(Utility.FeatureSet.Dynadim.Enabled, dataTable);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantLookup.vc(99) };
	}

	public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		// The list runs in order: the clear action comes first, so no scene from an earlier
		// schedule survives alongside the new ones.
		List<Action> list = new List<Action>();
		list.Add(delegate
		{
			ClearScenes(node);
		});
		base.FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
		// Scenes are sorted by Hour and then Minute before numbering, so scene numbers follow time
		// of day whatever order the caller passed.
		List<DynadimScriptScene> source = scenes.OrderBy((DynadimScriptScene x) => x.Hour).ThenBy((DynadimScriptScene x) => x.Minute)
			.ToList();
		int num = ConstantLookup.vc(1);
		foreach (DynadimScriptScene item in source)
		{
			// Validation runs while the list is being built, before anything is queued, so one bad
			// scene throws and none of the batch is sent.
			ValidateScene(item);
			// This copies the counter for each iteration; without the copy, every delegate would
			// read the final value of num when the queue runs.
			int sceneNumber = num;
			list.Add(delegate
			{
				BuildSceneCommand(item, sceneNumber, node, maxNumberOfScenes);
			});
			num += ConstantLookup.vc(0);
		}
		// This continues from where the real scenes stopped, padding every remaining slot below
		// vc(4) with a filler scene so that no older entry keeps its number.
		for (; num < ConstantLookup.vc(4); num += ConstantLookup.vc(0))
		{
			int sceneNumber = num;
			list.Add(delegate
			{
				// Two filler arguments are vc(105), the same value at which ParseSceneReply drops
				// an entry's hour or minute.
				BuildSceneCommand(new DynadimScriptScene(ConstantLookup.vc(1), ConstantLookup.vc(86), ConstantLookup.vc(105), ConstantLookup.vc(105)), sceneNumber, node, maxNumberOfScenes);
			});
		}
		QueueActions(list, Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(3), node);
	}

	public override void BuildSceneCommand(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		// DimLevel is scaled by vc(86) and, like Fade, split into a shifted high byte and a masked
		// low byte. Hour, minute and scene number each take one masked byte.
		byte[] array = new byte[ConstantLookup.vc(15)];
		array[ConstantLookup.vc(4)] = (byte)(scene.Hour & ConstantLookup.vc(90));
		array[ConstantLookup.vc(2)] = (byte)((scene.DimLevel * ConstantLookup.vc(86)) >> ConstantLookup.vc(14) & ConstantLookup.vc(90));
		array[ConstantLookup.vc(1)] = (byte)(scene.Fade >> ConstantLookup.vc(14) & ConstantLookup.vc(90));
		array[ConstantLookup.vc(0)] = (byte)(scene.Fade & ConstantLookup.vc(90));
		array[ConstantLookup.vc(3)] = (byte)(scene.Minute & ConstantLookup.vc(90));
		array[ConstantLookup.vc(6)] = (byte)(scene.DimLevel * ConstantLookup.vc(86) & ConstantLookup.vc(90));
		array[ConstantLookup.vc(13)] = (byte)(sceneNumber & ConstantLookup.vc(90));
		base.WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(101), array, node, ConstantLookup.vc(0) != 0);
	}

	internal void RefreshEnabledState(NetworkNode node)
	{
		// Stale rows are removed before the read, so after ReadEnabledFlag replies the table holds
		// only the fresh value.
		base.FeatureData[Utility.FeatureSet.Dynadim.Enabled].Clear();
		QueueAction(delegate
		{
			ReadEnabledFlag(node);
		}, Utility.FeatureSet.Dynadim.Enabled, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(2), node);
	}

	internal void QueueEnabledWrite(bool enabled, NetworkNode node)
	{
		base.FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Clear();
		QueueAction(delegate
		{
			WriteEnabledCommand(enabled, node);
		}, Utility.FeatureSet.Dynadim.Enabled, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(3), node);
	}

	protected void ValidateScene(DynadimScriptScene scene)
	{
		// The four range checks run in order and throw on the first field that is out of range, so
		// a scene with several bad fields reports only one.
		if (scene.Fade > ConstantLookup.vc(90) || scene.Fade < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4201), ResourceLookup.uz(4188)));
		}
		if (scene.DimLevel > ConstantLookup.vc(86) || scene.DimLevel < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4186), ResourceLookup.uz(4174)));
		}
		if (scene.Hour > ConstantLookup.vc(35) || scene.Hour < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4148), ResourceLookup.uz(4159)));
		}
		if (scene.Minute > ConstantLookup.vc(78) || scene.Minute < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4132), ResourceLookup.uz(4137)));
		}
	}

	protected void AddEnabledRow(bool enabled)
	{
		object[] values = new object[ConstantLookup.vc(0)];
		values[ConstantLookup.vc(1)] = enabled;
		base.FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Add(values);
	}

	protected virtual void ReadEnabledFlag(NetworkNode node)
	{
		// The reply is handled asynchronously by ApplyEnabledReply, which adds the row that
		// RefreshEnabledState cleared.
		ReadMemoryBank((ushort)ConstantLookup.vc(102), (byte)ConstantLookup.vc(4), (byte)ConstantLookup.vc(0), ApplyEnabledReply, node);
	}

	protected override void ReadSceneCommands(NetworkNode node)
	{
		ReadCommand(ConstantLookup.vc(98), delegate(CommLayerInterface.CommunicationMessage message)
		{
			ApplyStatusReply(message, node);
		}, node);
	}

	protected override void ReadMidnightLine(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(3), (byte)ConstantLookup.vc(2), ApplyMidnightLineReply, node);
	}

	protected override void ReadTimeBasedFlag(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(26), (byte)ConstantLookup.vc(0), __nbc07fdc0d074166add6118ab, node);
	}

	/// <summary>
	/// Both counters start equal and the list starts empty; ParseSceneReply compares the counters,
	/// so this reset must happen before ReadSceneList.
	/// </summary>
	protected override void InitializeScenes(NetworkNode node, int maxNumberOfScenes)
	{
		_scenes = new List<DynadimScriptScene>();
		_numberOfScenesRetrieved = ConstantLookup.vc(1);
		_numberOfScenes = ConstantLookup.vc(1);
		ReadSceneList(node, maxNumberOfScenes);
	}

	protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		byte[] array = new byte[ConstantLookup.vc(2)];
		array[ConstantLookup.vc(0)] = (byte)ConstantLookup.vc(6);
		// The command byte at index vc(1) takes one of two constants depending on the requested
		// state.
		array[ConstantLookup.vc(1)] = (byte)(enabled ? ConstantLookup.vc(0) : ConstantLookup.vc(1));
		byte[] commandData = array;
		WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(0), commandData, node, ConstantLookup.vc(0) != 0);
	}

	protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node)
	{
		// The high byte comes from shifting right and masking, while the low byte comes from the
		// cast truncating to eight bits.
		byte b = (byte)(midnightLine >> ConstantLookup.vc(14) & ConstantLookup.vc(90));
		byte b2 = (byte)midnightLine;
		byte[] array = new byte[ConstantLookup.vc(2)];
		array[ConstantLookup.vc(1)] = b;
		array[ConstantLookup.vc(0)] = b2;
		byte[] commandData = array;
		WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(103), commandData, node, ConstantLookup.vc(0) != 0);
	}

	protected override void __n54f6c2c8befae0d0c8ac7725(bool timeBased, NetworkNode node)
	{
		byte[] commandData = new byte[ConstantLookup.vc(0)];
		if (timeBased)
		{
			// When timeBased is false, the buffer is sent with its default zero bytes.
			commandData[ConstantLookup.vc(1)] = (byte)ConstantLookup.vc(0);
		}
		WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(104), commandData, node, ConstantLookup.vc(0) != 0);
	}

	protected virtual void ApplyEnabledReply(CommLayerInterface.CommunicationMessage message)
	{
		// Only the masked bit of the reply byte decides the flag, so the other bits of that byte
		// are ignored.
		AddEnabledRow((message.Data[ConstantLookup.vc(1)] & ConstantLookup.vc(14)) > ConstantLookup.vc(1));
	}

	protected override void ApplyMidnightLineReply(CommLayerInterface.CommunicationMessage message)
	{
		byte[] array = new byte[ConstantLookup.vc(2)];
		// BitConverter reads in the machine's byte order, so the two reply bytes are placed
		// swapped in the buffer. ToInt16 is signed, so a value with its top bit set comes out
		// negative.
		array[ConstantLookup.vc(1)] = message.Data[ConstantLookup.vc(0)];
		array[ConstantLookup.vc(0)] = message.Data[ConstantLookup.vc(1)];
		ic(BitConverter.ToInt16(array, ConstantLookup.vc(1)));
	}

	protected override void __nbc07fdc0d074166add6118ab(CommLayerInterface.CommunicationMessage message)
	{
		// Convert.ToBoolean on a byte yields true for any non-zero value.
		ib(Convert.ToBoolean(message.Data[ConstantLookup.vc(1)]));
	}

	protected override void ParseSceneReply(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
	{
		// Each reply counts toward the total even when its entry is dropped below, so skipped
		// entries still complete the read.
		_numberOfScenesRetrieved += ConstantLookup.vc(0);
		int fade = message.Data[ConstantLookup.vc(1)];
		int hour = message.Data[ConstantLookup.vc(0)];
		int minute = message.Data[ConstantLookup.vc(2)];
		int sceneIndex = (message.Data[ConstantLookup.vc(4)] << ConstantLookup.vc(14)) + message.Data[ConstantLookup.vc(13)];
		// This undoes the vc(86) scaling that BuildSceneCommand applies, using integer division,
		// which discards any remainder.
		int dimLevel = ((message.Data[ConstantLookup.vc(6)] << ConstantLookup.vc(14)) + message.Data[ConstantLookup.vc(3)]) / ConstantLookup.vc(86);
		if (hour != ConstantLookup.vc(105) && minute != ConstantLookup.vc(105))
		{
			_scenes.Add(new DynadimScriptScene(sceneIndex, dimLevel, hour, minute, fade));
		}
		if (_numberOfScenesRetrieved != _numberOfScenes)
		{
			return;
		}
		// Once the last reply arrives, scenes are re-sorted by time, because replies may not
		// arrive in scene order.
		_scenes = _scenes.OrderBy((DynadimScriptScene x) => x.Hour).ThenBy((DynadimScriptScene x) => x.Minute)
			.ToList();
		// This walks the sorted scenes, expecting SceneIndex to rise from vc(1) in steps of vc(0).
		// The first mismatch switches the flag and stops the walk.
		int expectedIndex = ConstantLookup.vc(1);
		bool consecutive = ConstantLookup.vc(0) != 0;
		foreach (DynadimScriptScene scene in _scenes)
		{
			if (scene.SceneIndex != expectedIndex)
			{
				consecutive = ConstantLookup.vc(1) != 0;
				break;
			}
			expectedIndex += ConstantLookup.vc(0);
		}
		ib(_scenes, consecutive);
	}

	protected virtual void ReadSceneEntries(CommLayerInterface.CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
	{
		// The count from the reply replaces the starting value set by InitializeScenes. If that
		// count equals vc(1), no summary reads are queued and ParseSceneReply never finishes the
		// list.
		_numberOfScenes = message.Data[ConstantLookup.vc(1)];
		id(_numberOfScenes);
		List<Action> list = new List<Action>();
		for (int num = ConstantLookup.vc(1); num < _numberOfScenes; num += ConstantLookup.vc(0))
		{
			list.Add(delegate
			{
				ReadSceneSummary(node, ConstantLookup.vc(4));
			});
		}
		// These reads are appended to the queue that is already running rather than starting a new
		// one, so they follow this count read.
		QueueActionsToExistingSubQueue(list, Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(2), node);
	}

	protected override void ApplyStatusReply(CommLayerInterface.CommunicationMessage message, NetworkNode node)
	{
		// A failed Rice reply is not treated as a level. Instead, it sets the read/write status
		// and queues a minimum-dim-level read, whose reply comes back into this same method.
		if ((int)message.Result != ConstantLookup.vc(0) && message.Type == CommLayerInterface.MessageType.Rice)
		{
			SetReadWriteStatus(ConstantLookup.vc(0) != 0);
			QueueActionsToExistingSubQueue(new List<Action>
			{
				delegate
				{
					ReadMinDimLevel(node);
				}
			}, Utility.FeatureSet.Dynadim.MinDimLevel, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(2), node);
			return;
		}
		int level = message.Data[ConstantLookup.vc(1)];
		if (message.Type == CommLayerInterface.MessageType.Rice)
		{
			// Only Rice replies carry arc power and need conversion to a light level; other
			// replies are passed on as they are.
			level = Utility.Dali.ArcPowerToLightLevel(level);
		}
		ib(level);
	}

	protected virtual void ReadMinDimLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.vc(106), (byte)ConstantLookup.vc(107), (byte)ConstantLookup.vc(0), delegate(CommLayerInterface.CommunicationMessage message)
		{
			ApplyStatusReply(message, node);
		}, node);
	}

	protected virtual void ReadSceneList(NetworkNode node, int maxNumberOfScenes)
	{
		// The count reply is handled by ReadSceneEntries, which queues the per-scene reads.
		ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(15), (byte)ConstantLookup.vc(0), delegate(CommLayerInterface.CommunicationMessage message)
		{
			ReadSceneEntries(message, node, maxNumberOfScenes);
		}, node);
	}

	protected virtual void ReadSceneSummary(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(14), (byte)ConstantLookup.vc(15), delegate(CommLayerInterface.CommunicationMessage message)
		{
			ParseSceneReply(message, maxNumberOfScenes);
		}, node);
	}

	protected void ClearScenes(NetworkNode node)
	{
		// The clear command carries an empty data buffer of length vc(0).
		WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(108), new byte[ConstantLookup.vc(0)], node, ConstantLookup.vc(0) != 0);
	}
}
