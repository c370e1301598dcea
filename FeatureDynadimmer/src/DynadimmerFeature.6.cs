/*
 * Reads and writes a dimming driver's schedule and settings in memory banks on a network node. A
 * scene list is checked, sorted by time and scaled from percent to 0-255, then queued as one write
 * per slot, with the slots past the list filled with the last scene. Reading reverses this: it
 * scales back and collapses adjacent repeats. The midnight line, time-based flag and override each
 * sit at a fixed bank address and are written between an unlock and a lock. Read results reach the
 * FeatureData tables through the Process and Parse callbacks, and _scenes and _numberOfScenesRead
 * carry state from ReadAllScenes into ParseSceneMessage.
 */
#pragma warning disable CS1591
#region DynadimmerFeature_AutoGen
using FeatureDynadimmer;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using System.Data;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

internal partial class DynadimmerFeature : FeatureBase
{
	private static ushort SceneMemoryBank { get { return (ushort)ConstantTable.vc(95); } }
	private static ushort MidnightLineMemoryBank { get { return (ushort)ConstantTable.vc(96); } }
	private static ushort SettingsMemoryBank { get { return (ushort)ConstantTable.vc(97); } }
	private static byte MidnightLineAddress { get { return (byte)ConstantTable.vc(26); } }
	private static byte LightingStrategyAddress { get { return (byte)ConstantTable.vc(48); } }
	private static byte OverrideAddress { get { return (byte)ConstantTable.vc(23); } }
	/// <summary>
	/// SceneLength sizes both the write buffer and the read length; only its first three bytes
	/// (hour, minute, level) are filled, and the rest are sent as zero.
	/// </summary>
	private static byte SceneLength { get { return (byte)ConstantTable.vc(6); } }
	private static int SceneCountCommand { get { return ConstantTable.vc(98); } }
	private static int LastSceneIndex { get { return ConstantTable.vc(3); } }
	private static int SceneCount { get { return ConstantTable.vc(4); } }

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { SceneMemoryBank, MidnightLineMemoryBank, SettingsMemoryBank };
	}

	public override void WriteScenes(List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		List<System.Action> actionsList = new List<System.Action>();
		int sceneIndex = 0;
		
		// Scenes are sorted by hour, then minute, so slot order follows time of day whatever order
		// the caller used.
		var scenesList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
		var scaledScenes = new List<FeatureDynadimmer.DynadimScriptScene>();
		
		foreach (var scene in scenesList)
		{
			if(scene.Hour < 0 || scene.Hour > 23)
			{
				throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Hour), 0, 23));
			}
			if(scene.Minute < 0 || scene.Minute > 59)
			{
				throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Minute), 0, 59));
			}
			if(scene.DimLevel < 0 || scene.DimLevel > 100)
			{
				throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.DimLevel), 0, 100));
			}
			// The queued action writes a scaled copy, so the caller's scene keeps its percentage.
			// For example, 50 becomes Math.Round(127.5), which is 128, and 100 becomes 255.
			var scaledScene = new DynadimScriptScene(0, (int)Math.Round(scene.DimLevel * 255.0 / 100.0), scene.Hour, scene.Minute);
			scaledScenes.Add(scaledScene);
			// The anonymous object copies the current sceneIndex into each closure; capturing
			// sceneIndex directly would give every queued write the index's final value.
			var writeContext = new
			{
			feature = this,
			sceneToWrite = scaledScene,
			sceneIndex,
			node,
			maxNumberOfScenes
			}
			;
			actionsList.Add(() => writeContext.feature.WriteScene(writeContext.sceneToWrite, writeContext.sceneIndex, writeContext.node, writeContext.maxNumberOfScenes));
			
			 sceneIndex++;
		}
		
		// If there are fewer scenes than SceneCount, the remaining slots repeat the last scaled
		// scene. An empty list makes scaledScenes.Last() throw here, before anything is queued. If
		// there are more scenes than SceneCount, the loop does not run, and WriteScene skips
		// indexes past LastSceneIndex.
		while(sceneIndex < SceneCount)
		{
			var lastSceneContext = new
			{
			feature = this,
			sceneToWrite = scaledScenes.Last(),
			sceneIdex = sceneIndex,
			node,
			maxNumberOfScenes
			}
			;
			actionsList.Add(() => lastSceneContext.feature.WriteScene(lastSceneContext.sceneToWrite, lastSceneContext.sceneIdex, lastSceneContext.node, lastSceneContext.maxNumberOfScenes));
			sceneIndex++;
		}
		
		QueueActions(actionsList, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
	}
	
	public override void WriteScene(FeatureDynadimmer.DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		// Convert script scene command to device command format
		byte[] sceneData = new byte[SceneLength];
		sceneData[0] = (byte)scene.Hour;
		sceneData[1] = (byte)scene.Minute;
		// The level is already on the 0-255 scale because WriteScenes scaled it, so the byte cast
		// does not truncate it.
		sceneData[2] = (byte)scene.DimLevel;
		
		// The bank is unlocked at slot 0 and locked at LastSceneIndex, so the bracket closes only
		// when slots 0 through LastSceneIndex are written in that order within one sequence.
		if (sceneNumber == 0)
		{
			UnlockMemoryBank(SceneMemoryBank, node);
		}
		
		if (sceneNumber <= LastSceneIndex)
		{
			// Write the scene to the device
			WriteMemoryBank(SceneMemoryBank, _sceneAddr[sceneNumber], sceneData, node);
			
			if (sceneNumber == LastSceneIndex)
			{
				LockMemoryBank(SceneMemoryBank, node);
			}
		}
	}

	internal void RefreshOverrideState(NetworkLayout.NetworkNode node)
	{
		// The table is cleared before the read is queued, so the row that AddOverrideRow adds
		// later is the only row in it.
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(() => ReadOverride(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Read, node);
	}

	internal void SetOverrideEnabled(bool enabled, NetworkLayout.NetworkNode node)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(() => WriteOverride(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
	}
	
	protected override void ReadSceneCount(NetworkLayout.NetworkNode node)
	{
		ReadCommand(SceneCountCommand, message => ProcessSceneCount(message, node), node);
	}
	
	protected override void ReadMidnightLine(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank(MidnightLineMemoryBank, MidnightLineAddress, (byte)2, new Action<CommunicationMessage>(ProcessMidnightLine), node);
	}
	
	protected override void ReadTimeBasedFlag(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank(SettingsMemoryBank, LightingStrategyAddress, (byte)1, new Action<CommunicationMessage>(ProcessTimeBasedFlag), node);
	}
	
	protected override void ReadAllScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
	{
		_numberOfScenesRead = 0;
		_scenes = new List<FeatureDynadimmer.DynadimScriptScene>();
		for(int i = 0; i < SceneCount; i++)
		{
			ReadMemoryBank(SceneMemoryBank, _sceneAddr[i], SceneLength, message => ParseSceneMessage(message, maxNumberOfScenes), node);
		}
	}
	
	protected override void WriteMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
	{
		// The value is stored high byte first. For example, 0x0123 becomes {0x01, 0x23}.
		byte upperByte = (byte)(midnightLine >> 8 & 0xFF);
		byte lowerByte = (byte)midnightLine;
		byte[] bytes = new byte[2] { upperByte, lowerByte };
		
		// Unlock memory bank before writing in it
		UnlockMemoryBank(MidnightLineMemoryBank, node);
		
		// Write midnight Line
		WriteMemoryBank(MidnightLineMemoryBank, MidnightLineAddress, bytes, node);
		
		// Lock memory bank before reading
		LockMemoryBank(MidnightLineMemoryBank, node);
	}
	
	protected override void WriteTimeBasedFlag(bool timeBased, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[] { (byte)(timeBased ? 1 : 0) };
		// Unlock memory bank before writing in it
		UnlockMemoryBank(SettingsMemoryBank, node);
		
		// Write values
		WriteMemoryBank(SettingsMemoryBank, LightingStrategyAddress, data, node);
		
		// Lock memory bank before reading
		LockMemoryBank(SettingsMemoryBank, node);
	}
	
	protected override void ProcessSceneCount(CommunicationMessage message, NetworkLayout.NetworkNode node)
	{
		SetSceneCount((int)message.Data[0]);
	}
	
	protected override void ProcessMidnightLine(CommunicationMessage message)
	{
		// Get bytes 0 and 1
		// convert to LittleEndian
		byte[] littleEndianBytes = new byte[2] { message.Data[1], message.Data[0] };
		// Split bytes and display
		int convertedResult = BitConverter.ToInt16(littleEndianBytes, 0);
		
		SplitBytesToInt(convertedResult);
	}
	
	protected override void ProcessTimeBasedFlag(CommunicationMessage message)
	{
		// Only a byte of exactly 1 counts as time-based; every other value reads as false.
		SetLightingStrategyToFeatureData(message.Data[0] == 1);
	}

	protected override void ParseSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
	{
		// This reverses the write-side scaling. For example, 128 gives Math.Round(50.196), which
		// is 50, and 255 gives 100.
		int dimLevel = (int)Math.Round(message.Data[2] / 255.0 * 100.0);
		int hour = message.Data[0];
		int minute = message.Data[1];
		
		if(_numberOfScenesRead == 0)
		{
			_scenes.Add(new DynadimScriptScene(0, dimLevel, hour, minute));
		}
		else
		{
			var newScene = new DynadimScriptScene(0, dimLevel, hour, minute);
			// Each reading is compared only with the last scene kept, so just adjacent repeats are
			// dropped, such as the trailing slots that WriteScenes pads. The list is therefore
			// only as long as the count of distinct consecutive scenes.
			if(!_scenes[_scenes.Count - 1].Equals(newScene))
			{
				_scenes.Add(newScene);
			}
		}
		_numberOfScenesRead++;
		
		// The script is published only when the response count reaches SceneCount, so a missing
		// response leaves FeatureData without a script.
		if(_numberOfScenesRead == SceneCount)
		{
			SetDynadimScriptToFeatureData(_scenes, true);
			return;
		}
	}

	private void ReadOverride(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank(SettingsMemoryBank, OverrideAddress, (byte)1, new Action<CommunicationMessage>(ProcessOverride), node);
	}

	private void WriteOverride(bool enabled, NetworkLayout.NetworkNode node)
	{
		// The override uses inverted encoding: enabled is stored as 0 and disabled as 1.
		// ProcessOverride reads a 0 as enabled to match.
		var writeData = new byte[] { (byte)(enabled ? 0 : 1) };
		
		// Unlock the memory bank so we can write to it
		UnlockMemoryBank(SettingsMemoryBank, node);
		
		WriteMemoryBank(SettingsMemoryBank, OverrideAddress, writeData, node);
		
		// Lock memory back
		LockMemoryBank(SettingsMemoryBank, node);
	}

	private void ProcessOverride(CommunicationMessage message)
	{
		// Any nonzero byte reads as disabled.
		AddOverrideRow(message.Data[0] == 0);
	}

	private void AddOverrideRow(bool enabled)
	{
		DataRowCollection rows = FeatureData[FeatureSet.DynadimLed.Override].Rows;
		rows.Add(new object[] { enabled });
	}
}
#endregion
#pragma warning restore CS1591
