/*
 * Converts a lighting schedule, midnight line, time-based flag and override setting to and from
 * raw memory-bank bytes on a network node. Writes are wrapped in unlock, write and lock calls on
 * the bank involved. Reads are sent as memory-bank or command requests, and their replies are
 * decoded in handler methods that pass the results on to the base class. The schedule always fills
 * four fixed slots. When reading, slots that repeat the previous scene are dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimScheduleFeature : FeatureBase
{
	private static readonly ushort ScheduleMemoryBank = (ushort)ConstantPool.vc(95);

	private static readonly ushort MidnightLineMemoryBank = (ushort)ConstantPool.vc(96);

	private static readonly ushort SettingsMemoryBank = (ushort)ConstantPool.vc(97);

	private static readonly int StatusCommand = ConstantPool.vc(98);

	private static readonly byte MidnightLineOffset = (byte)ConstantPool.vc(26);

	private static readonly byte TimeBasedOffset = (byte)ConstantPool.vc(48);

	private static readonly byte OverrideOffset = (byte)ConstantPool.vc(23);

	private static readonly int SceneSize = ConstantPool.vc(6);

	private static readonly double DimLevelScale = ConstantPool.abu(1);

	/// <summary>
	/// The three banks this feature reads and writes: schedule, midnight line and settings.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			ScheduleMemoryBank,
			MidnightLineMemoryBank,
			SettingsMemoryBank
		};
	}

	public override void WriteTimeSchedule(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		List<Action> list = new List<Action>();
		// Scenes are sorted by time of day before slots are assigned, so slot 0 holds the earliest
		// scene.
		scenes = scenes.OrderBy((DynadimScriptScene x) => x.Hour).ThenBy((DynadimScriptScene x) => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
		int num = 0;
		foreach (DynadimScriptScene scene in scenes)
		{
			if (scene.Hour < 0 || scene.Hour > 23)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour in Time Schedule", "23"));
			}
			if (scene.Minute < 0 || scene.Minute > 59)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute in Time Schedule", "59"));
			}
			if (scene.DimLevel < 0 || scene.DimLevel > 100)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dim level in Time Schedule", "100"));
			}
			DynadimScriptScene sceneToWrite = scene;
			// Levels are checked on the 0–100 scale and only then scaled to the device value;
			// HandleSceneMessage divides by the same factor when reading.
			sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * DimLevelScale);
			// The index is copied into a local so that each queued delegate keeps its own slot
			// number rather than the final counter value.
			int sceneIndex = num;
			list.Add(delegate
			{
				WriteScene(sceneToWrite, sceneIndex, node, maxNumberOfScenes);
			});
			num++;
		}
		// Any slots left over are filled with copies of the latest scene, so all four slots are
		// always written. On an empty list, Last throws InvalidOperationException.
		// HandleSceneMessage later drops these repeats.
		while (num < 4)
		{
			DynadimScriptScene sceneToWrite2 = scenes.Last();
			int sceneIdex = num;
			list.Add(delegate
			{
				WriteScene(sceneToWrite2, sceneIdex, node, maxNumberOfScenes);
			});
			num++;
		}
		QueueActions(list, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
	}

	public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		byte[] data = new byte[SceneSize];
		data[0] = (byte)scene.Hour;
		data[1] = (byte)scene.Minute;
		data[2] = (byte)scene.DimLevel;
		// The bank is unlocked on slot 0 and locked again after slot 3, so slots must be written
		// in order 0 to 3 for the bank to end up locked.
		if (sceneNumber == 0)
		{
			UnlockMemoryBank(ScheduleMemoryBank, node);
		}
		// Slot numbers above 3 have no address and are ignored.
		if (sceneNumber > 3)
		{
			return;
		}
		WriteMemoryBank(ScheduleMemoryBank, _sceneAddr[sceneNumber], data, node);
		if (sceneNumber == 3)
		{
			LockMemoryBank(ScheduleMemoryBank, node);
		}
	}

	internal void ResetOverride(NetworkNode node)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(delegate
		{
			ReadOverride(node);
		}, FeatureSet.DynadimLed.Override, ReadWriteStatus.Read, node);
	}

	internal void SetOverride(bool enabled, NetworkNode node)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(delegate
		{
			WriteOverride(enabled, node);
		}, FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
	}

	protected override void RequestStatus(NetworkNode node)
	{
		ReadCommand(StatusCommand, delegate(CommunicationMessage message)
		{
			HandleCommandResponse(message, node);
		}, node);
	}

	protected override void ReadMidnightLine(NetworkNode node)
	{
		ReadMemoryBank(MidnightLineMemoryBank, MidnightLineOffset, 2, HandleMidnightLineMessage, node);
	}

	protected override void ReadTimeBasedFlag(NetworkNode node)
	{
		ReadMemoryBank(SettingsMemoryBank, TimeBasedOffset, 1, HandleTimeBasedFlagMessage, node);
	}

	protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// Resets the shared counter and list that HandleSceneMessage fills as the four replies
		// arrive.
		_numberOfScenesRead = 0;
		_scenes = new List<DynadimScriptScene>();
		Action<CommunicationMessage> onSceneRead = delegate(CommunicationMessage message)
		{
			HandleSceneMessage(message, maxNumberOfScenes);
		};
		for (int num = 0; num < 4; num++)
		{
			ReadMemoryBank(ScheduleMemoryBank, _sceneAddr[num], (byte)SceneSize, onSceneRead, node);
		}
	}

	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		// The value is stored high byte first. For example, 0x0123 is written as bytes 0x01, 0x23.
		byte averageLine = (byte)((midnightLine >> 8) & 0xFF);
		byte lineLowByte = (byte)midnightLine;
		byte[] writeBytes = new byte[2]
		{
			averageLine,
			lineLowByte
		};
		UnlockMemoryBank(MidnightLineMemoryBank, node);
		WriteMemoryBank(MidnightLineMemoryBank, MidnightLineOffset, writeBytes, node);
		LockMemoryBank(MidnightLineMemoryBank, node);
	}

	protected override void WriteTimeBasedFlag(bool timeBased, NetworkNode node)
	{
		byte[] writeBytes = new byte[1]
		{
			(byte)(timeBased ? 1 : 0)
		};
		UnlockMemoryBank(SettingsMemoryBank, node);
		WriteMemoryBank(SettingsMemoryBank, TimeBasedOffset, writeBytes, node);
		LockMemoryBank(SettingsMemoryBank, node);
	}

	protected override void HandleCommandResponse(CommunicationMessage message, NetworkNode node)
	{
		// Only the first byte of the status reply is used.
		TimeSchedule_MiddleOfNightReadFinished((int)message.Data[0]);
	}

	protected override void HandleMidnightLineMessage(CommunicationMessage message)
	{
		// The bytes are swapped because the device sends the high byte first, while BitConverter
		// reads them in host order. On a little-endian host, 0x01, 0x23 decodes to 0x0123. Values
		// above 0x7FFF come out negative.
		byte[] data = new byte[2]
		{
			message.Data[1],
			message.Data[0]
		};
		TimeSchedule_MiddleOfNight_ReadFinished(BitConverter.ToInt16(data, 0));
	}

	protected override void HandleTimeBasedFlagMessage(CommunicationMessage message)
	{
		// Only the value 1 counts as time-based. Any other byte reads as false.
		TimeSchedule_MiddleOfNightTimed_ReadFinish(message.Data[0] == 1);
	}

	protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
	{
		int num = (int)Math.Round(message.Data[2] / DimLevelScale);
		int hour = message.Data[0];
		int minutes = message.Data[1];
		// A scene is added only if it differs from the one added just before it. Fade is always 0
		// here, so equality depends on level and time alone. For example, a schedule written from
		// two scenes pads slots 2 and 3 with the second scene, and the read gives back two scenes.
		if (_numberOfScenesRead == 0)
		{
			_scenes.Add(new DynadimScriptScene(0, num, hour, minutes));
		}
		else
		{
			DynadimScriptScene dynadimScriptScene = new DynadimScriptScene(0, num, hour, minutes);
			if (!_scenes[_scenes.Count - 1].Equals(dynadimScriptScene))
			{
				_scenes.Add(dynadimScriptScene);
			}
		}
		_numberOfScenesRead++;
		// The result is reported only after the fourth reply has arrived.
		if (_numberOfScenesRead == 4)
		{
			TimeSchedule_ReadFinished(_scenes, true);
		}
	}

	private void ReadOverride(NetworkNode node)
	{
		ReadMemoryBank(SettingsMemoryBank, OverrideOffset, 1, OverrideMode_ReadWriteCompleted, node);
	}

	private void WriteOverride(bool enabled, NetworkNode node)
	{
		byte[] writeBytes = new byte[1]
		{
			(byte)(enabled ? 0 : 1)
		};
		UnlockMemoryBank(SettingsMemoryBank, node);
		WriteMemoryBank(SettingsMemoryBank, OverrideOffset, writeBytes, node);
		LockMemoryBank(SettingsMemoryBank, node);
	}

	private void OverrideMode_ReadWriteCompleted(CommunicationMessage message)
	{
		OverrideMode_ReadWriteFinished(message.Data[0] == 0);
	}

	private void OverrideMode_ReadWriteFinished(bool enabled)
	{
		// Each result adds one row holding a single boolean. SetOverride and ResetOverride clear
		// the table first, so it holds only the latest value.
		DataRowCollection rows = FeatureData[FeatureSet.DynadimLed.Override].Rows;
		object[] values = new object[1] { enabled };
		rows.Add(values);
	}
}
