/*
 * Loads and saves a device's list of timed scenes (hour, minute, dim level, fade, cct) through one
 * memory bank and mirrors them as rows of the Scenes DataTable. Loading is queued:
 * RequestSceneLoad clears the table and queues InitializeScenes, which resets _scenes before
 * reading. ReadSceneSummary reads SceneCount consecutive fixed-size records, and ParseSceneReply
 * decodes them into _scenes and fills the table. Saving is also queued: WriteScenesToDevice
 * validates every scene, unlocks the bank, writes the count, pads, sorts by time, hands each scene
 * to id and locks the bank again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureDynadimmer;
using Utility;

internal class DynadimScenesFeature2 : DynadimFeature
{
	internal DynadimScenesFeature2(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		// Adds an int column named by a resource string to the shared Scenes table, then stores
		// the table back under the same key.
		DataTable dataTable = FeatureData[FeatureSet.Dynadim.Scenes];
		dataTable.Columns.Add(ResourceLookup.uz(4118), typeof(int));
		base.FeatureData[FeatureSet.Dynadim.Scenes] = dataTable;
	}

	public void RequestSceneLoad(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		NetworkLayout.NetworkNode networkNode = node;
		int maxScenes = maxNumberOfScenes;
		// Rows are cleared at once rather than inside the queued action, so stale scenes disappear
		// before the read completes.
		base.FeatureData[FeatureSet.Dynadim.Scenes].Clear();
		QueueAction(delegate
		{
			InitializeScenes(networkNode, maxScenes);
		}, FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(2), networkNode);
	}

	protected override void InitializeScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		_scenes = new List<DynadimScriptScene>();
		ReadSceneList(node, maxNumberOfScenes);
	}

	protected override void ReadSceneSummary(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		// The read starts at offset vc(18) and spans vc(15) bytes per scene times SceneCount, the
		// same record layout that BuildSceneCommand writes to.
		ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(18), (byte)(ConstantLookup.vc(15) * SceneCount), delegate(CommLayerInterface.CommunicationMessage message)
		{
			ParseSceneReply(message, maxNumberOfScenes);
		}, node);
	}

	public override void BuildSceneCommand(DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		byte[] array = new byte[ConstantLookup.vc(15)];
		// Record n starts at vc(18) + n * vc(15); the byte cast keeps only the low eight bits if
		// that sum passes 255.
		byte b = (byte)(ConstantLookup.vc(18) + sceneNumber * ConstantLookup.vc(15));
		// Fade and cct are split into a high part (shifted by vc(14)) and a low part, the inverse
		// of how ParseSceneReply rebuilds them.
		array[ConstantLookup.vc(6)] = (byte)(scene.Fade >> ConstantLookup.vc(14) & ConstantLookup.vc(90));
		array[ConstantLookup.vc(0)] = (byte)(scene.Minute & ConstantLookup.vc(90));
		array[ConstantLookup.vc(3)] = (byte)(scene.Fade & ConstantLookup.vc(90));
		array[ConstantLookup.vc(1)] = (byte)(scene.Hour & ConstantLookup.vc(90));
		array[ConstantLookup.vc(13)] = (byte)(scene.Cct & ConstantLookup.vc(90));
		array[ConstantLookup.vc(4)] = (byte)(scene.Cct >> ConstantLookup.vc(14) & ConstantLookup.vc(90));
		array[ConstantLookup.vc(2)] = (byte)(scene.DimLevel & ConstantLookup.vc(90));
		WriteMemoryBank((ushort)ConstantLookup.vc(99), b, array, node);
	}

	public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		NetworkLayout.NetworkNode networkNode = node;
		List<DynadimScriptScene> scenes2 = scenes;
		int maxScenes = maxNumberOfScenes;
		QueueAction(delegate
		{
			WriteScenesToDevice(scenes2, networkNode, maxScenes);
		}, FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(3), networkNode);
	}

	protected override void WriteScenesToDevice(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		foreach (DynadimScriptScene scene in scenes)
		{
			// Every scene is checked before the bank is unlocked, so an out-of-range value throws
			// before anything is written.
			ValidateScene2(scene);
		}
		UnlockMemoryBank((ushort)ConstantLookup.vc(99), node);
		int num = scenes.Count;
		// The count written is the caller's count, taken before padding, so filler scenes are not
		// counted.
		WriteSceneCount(num, node);
		// Pads the caller's list in place with filler scenes whose hour and minute are vc(105),
		// the value ParseSceneReply treats as an empty slot.
		while (num < ConstantLookup.vc(4))
		{
			scenes.Add(new DynadimScriptScene(ConstantLookup.vc(1), ConstantLookup.vc(86), ConstantLookup.vc(105), ConstantLookup.vc(105), ConstantLookup.vc(5), ConstantLookup.vc(1)));
			num += ConstantLookup.vc(0);
		}
		base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
		// Scenes are written in time order, sorted by hour and then minute, so the index each one
		// gets comes from its position after sorting.
		List<DynadimScriptScene> list = (from x in scenes
			orderby x.Hour
			select x).ThenBy((DynadimScriptScene x) => x.Minute).ToList();
		for (int i = ConstantLookup.vc(1); i < list.Count; i += ConstantLookup.vc(0))
		{
			int num2 = i;
			id(list[num2], num2, node, maxNumberOfScenes);
		}
		LockMemoryBank((ushort)ConstantLookup.vc(99), node);
	}

	private void WriteSceneCount(int scenesCount, NetworkLayout.NetworkNode node)
	{
		int memoryBankAddress = ConstantLookup.vc(99);
		int offset = ConstantLookup.vc(14);
		byte[] array = new byte[ConstantLookup.vc(0)];
		// The count is cast to byte, so values above 255 keep only the low eight bits.
		array[ConstantLookup.vc(1)] = (byte)scenesCount;
		WriteMemoryBank((ushort)memoryBankAddress, (byte)offset, array, node);
	}

	protected override void ParseSceneReply(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
	{
		// The flag comes from comparing the result of SceneCount > maxNumberOfScenes against
		// vc(1); when it is false, no records are decoded, but the table is still filled from
		// _scenes.
		bool configurationValid = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantLookup.vc(1);
		int num = ConstantLookup.vc(1);
		if (configurationValid)
		{
			for (int i = ConstantLookup.vc(1); i < SceneCount; i += ConstantLookup.vc(0))
			{
				int sceneNumber = i;
				int hour = message.Data[num];
				int minute = message.Data[ConstantLookup.vc(0) + num];
				int dimLevel = message.Data[ConstantLookup.vc(2) + num];
				// Two-byte fields are rebuilt as high byte shifted by vc(14) plus low byte.
				int fade = (message.Data[ConstantLookup.vc(6) + num] << ConstantLookup.vc(14)) + message.Data[ConstantLookup.vc(3) + num];
				int cct = (message.Data[ConstantLookup.vc(4) + num] << ConstantLookup.vc(14)) + message.Data[ConstantLookup.vc(13) + num];
				// A record is skipped if either its hour or its minute equals vc(105), which drops
				// padded slots.
				if (hour != ConstantLookup.vc(105) && minute != ConstantLookup.vc(105))
				{
					_scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, cct, sceneNumber));
				}
				// Advances to the next record by the fixed record size.
				num += ConstantLookup.vc(15);
			}
		}
		FillScenesTable(_scenes, configurationValid);
	}

	public void FillScenesTable(List<DynadimScriptScene> scenes, bool configurationValid)
	{
		// Appends one row per scene without clearing first; every row carries the same
		// configurationValid flag.
		foreach (DynadimScriptScene scene in scenes)
		{
			object[] values = new object[ConstantLookup.vc(13)];
			values[ConstantLookup.vc(1)] = scene.Fade;
			values[ConstantLookup.vc(0)] = scene.DimLevel;
			values[ConstantLookup.vc(2)] = scene.Hour;
			values[ConstantLookup.vc(6)] = scene.Minute;
			values[ConstantLookup.vc(3)] = configurationValid;
			values[ConstantLookup.vc(4)] = scene.Cct;
			base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(values);
		}
	}

	protected void ValidateScene2(DynadimScriptScene scene)
	{
		// Fade, dim level, hour and minute must each lie in a closed range set by vc constants;
		// cct is not checked.
		if (scene.Fade > ConstantLookup.vc(89) || scene.Fade < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4114), ResourceLookup.uz(4101)));
		}
		if (scene.DimLevel > ConstantLookup.vc(86) || scene.DimLevel < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4099), ResourceLookup.uz(5111)));
		}
		if (scene.Hour > ConstantLookup.vc(35) || scene.Hour < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(5117), ResourceLookup.uz(5088)));
		}
		if (scene.Minute > ConstantLookup.vc(78) || scene.Minute < ConstantLookup.vc(1))
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(5101), ResourceLookup.uz(5074)));
		}
	}
}
