/*
 * Reads and writes a dimming scene schedule on a network node through memory-bank reads and
 * command-entry writes. A read starts in ReadSceneSchedule, which resets state and reads a header.
 * The header callback queues flag checks and one scene read per step, and each ParseScene reply
 * decodes one scene. After the last expected scene, the collected Scenes and ValidationPassed are
 * handed to ds. A write validates every scene, then queues the flag, midnight-line and scene
 * writes in order. Scenes, SceneIndex, TotalScenes and ValidationPassed hold the state of one read
 * and are reset only at the start of each read.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class DynadimScheduleSender : DynadimFeatureBase
{
	internal DynadimScheduleSender(ICommunicationManager commManager) : base(commManager)
	{
		this.Scenes = new List<DynadimScriptScene>();
	}

	/// <summary>
	/// Collects decoded scenes across ParseScene callbacks; it is cleared at the start of each
	/// read, so a new read discards the scenes of any earlier one.
	/// </summary>
	protected List<DynadimScriptScene> Scenes { get; set; }

	protected int TotalScenes { get; set; }

	protected int SceneIndex { get; set; }

	/// <summary>
	/// Combined with &amp;= by the Check methods, so one failed check keeps it false until
	/// ReadSceneSchedule resets it.
	/// </summary>
	protected bool ValidationPassed { get; set; }

	/// <summary>
	/// Reports the bank that the schedule and flag reads below use.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			(ushort)ConstantLookup.oo(8)
		};
	}

	protected override void ReadDimmingStatus(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantLookup.oo(9), (byte)ConstantLookup.oo(10), (byte)ConstantLookup.oo(0), new Action<CommunicationMessage>(this.HandleDimmingStatus), node);
	}

	/// <summary>
	/// All counters and results must be reset before the header read, since ParseScene compares
	/// SceneIndex against TotalScenes to detect the last scene.
	/// </summary>
	protected override void ReadSceneSchedule(NetworkNode node)
	{
		this.SceneIndex = ConstantLookup.oo(1);
		this.TotalScenes = ConstantLookup.oo(1);
		this.ValidationPassed = ConstantLookup.oo(0) != 0;
		this.Scenes.Clear();
		this.ReadSceneHeader(node);
	}

	/// <summary>
	/// Every scene is checked before any action is queued, so an out-of-range Fade, DimLevel, Hour
	/// or Minute throws ArgumentException and nothing is written to the node.
	/// </summary>
	protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
	{
		List<DynadimScriptScene> scenes = this.ds(dimPeriod, dimLevel);
		List<Action> actions = new List<Action>();
		foreach (DynadimScriptScene dynadimScriptScene in scenes)
		{
			if (dynadimScriptScene.Fade != 0)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(8378), StringTable.ok(8367)));
			}
			if (dynadimScriptScene.DimLevel > ConstantLookup.oo(5) || dynadimScriptScene.DimLevel < ConstantLookup.oo(1))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(8361), StringTable.ok(8349)));
			}
			if (dynadimScriptScene.Hour != ConstantLookup.oo(11) && dynadimScriptScene.Hour != 0 && dynadimScriptScene.Hour != ConstantLookup.oo(4))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(8343), StringTable.ok(8332)));
			}
			if (dynadimScriptScene.Minute != 0)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(8572), StringTable.ok(8367)));
			}
		}
		actions.Add(() => this.WriteOverrideEnabled(ConstantLookup.oo(1) != 0, node));
		actions.Add(() => this.WriteTimeBased(ConstantLookup.oo(1) != 0, node));
		actions.Add(() => this.WriteMidnightLine(ConstantLookup.oo(1), node));
		// Scenes are sent in Hour-then-Minute order, and each scene's position in this sorted list
		// becomes the scene number written with it.
		scenes = (from x in scenes
		orderby x.Hour
		select x).ThenBy((DynadimScriptScene x) => x.Minute).ToList<DynadimScriptScene>();
		for (int i = ConstantLookup.oo(1); i < scenes.Count; i += ConstantLookup.oo(0))
		{
			// The value is copied into a local so each queued lambda keeps its own index; C#
			// for-loop variables are shared across iterations, so capturing i would give every
			// action its final value.
			int sceneNumber = i;
			actions.Add(() => this.WriteScene(scenes[sceneNumber], sceneNumber, node));
		}
		base.QueueActions(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantLookup.oo(3), node);
	}

	protected override void WriteEnabledState(bool enabled, NetworkNode node)
	{
		// Maps the flag onto one of two looked-up byte values rather than writing the bool
		// directly.
		byte b = (byte)(enabled ? ConstantLookup.oo(0) : ConstantLookup.oo(1));
		byte[] asDeviceData = new byte[ConstantLookup.oo(2)];
		asDeviceData[ConstantLookup.oo(1)] = b;
		asDeviceData[ConstantLookup.oo(0)] = (byte)ConstantLookup.oo(12);
		base.WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(0), asDeviceData, node, ConstantLookup.oo(0) != 0);
	}

	protected void CheckDataFlag(CommunicationMessage message)
	{
		// Joins two reply bytes into one value, high byte shifted, and requires it to equal a
		// fixed constant.
		this.ValidationPassed &= (message.Data[ConstantLookup.oo(1)] << ConstantLookup.oo(14) | message.Data[ConstantLookup.oo(0)]) == ConstantLookup.oo(1);
	}

	protected void CheckOverrideFlag(CommunicationMessage message)
	{
		bool flag = Convert.ToBoolean(message.Data[ConstantLookup.oo(1)]);
		this.ValidationPassed &= (flag ? 1 : 0) == ConstantLookup.oo(1);
	}

	protected void CheckFlagPayload(CommunicationMessage message)
	{
		bool flag = (Convert.ToBoolean(message.Data[ConstantLookup.oo(1)]) ? 1 : 0) == ConstantLookup.oo(1);
		this.ValidationPassed &= (flag ? 1 : 0) == ConstantLookup.oo(1);
	}

	/// <summary>
	/// Packs Fade and the scaled DimLevel each as a high and a low byte, using a shift and a mask.
	/// Minute, Hour and sceneNumber are each masked to one byte. ParseScene reverses this layout
	/// when reading.
	/// </summary>
	private void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
	{
		byte[] asDeviceData = new byte[ConstantLookup.oo(15)];
		asDeviceData[ConstantLookup.oo(1)] = (byte)(scene.Fade >> ConstantLookup.oo(14) & ConstantLookup.oo(16));
		asDeviceData[ConstantLookup.oo(0)] = (byte)(scene.Fade & ConstantLookup.oo(16));
		// DimLevel is multiplied by the same constant that caps it in validation, and ParseScene
		// divides by that constant again when decoding.
		asDeviceData[ConstantLookup.oo(2)] = (byte)(scene.DimLevel * ConstantLookup.oo(5) >> ConstantLookup.oo(14) & ConstantLookup.oo(16));
		asDeviceData[ConstantLookup.oo(7)] = (byte)(scene.DimLevel * ConstantLookup.oo(5) & ConstantLookup.oo(16));
		asDeviceData[ConstantLookup.oo(3)] = (byte)(scene.Minute & ConstantLookup.oo(16));
		asDeviceData[ConstantLookup.oo(17)] = (byte)(scene.Hour & ConstantLookup.oo(16));
		asDeviceData[ConstantLookup.oo(4)] = (byte)(sceneNumber & ConstantLookup.oo(16));
		base.WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(18), asDeviceData, node, ConstantLookup.oo(0) != 0);
	}

	/// <summary>
	/// Splits the value into a high byte, made by shift and mask, and a low byte, made by
	/// truncation.
	/// </summary>
	private void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		byte b = (byte)(midnightLine >> ConstantLookup.oo(14) & ConstantLookup.oo(16));
		byte low = (byte)midnightLine;
		byte[] asDeviceData = new byte[ConstantLookup.oo(2)];
		asDeviceData[ConstantLookup.oo(1)] = b;
		asDeviceData[ConstantLookup.oo(0)] = low;
		base.WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(19), asDeviceData, node, ConstantLookup.oo(0) != 0);
	}

	private void WriteTimeBased(bool timeBased, NetworkNode node)
	{
		byte[] asDeviceData = new byte[ConstantLookup.oo(0)];
		if (timeBased)
		{
			asDeviceData[ConstantLookup.oo(1)] = (byte)ConstantLookup.oo(0);
		}
		base.WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(20), asDeviceData, node, ConstantLookup.oo(0) != 0);
	}

	private void WriteOverrideEnabled(bool overrideEnabled, NetworkNode node)
	{
		byte[] asDeviceData = new byte[ConstantLookup.oo(0)];
		asDeviceData[ConstantLookup.oo(1)] = (byte)(overrideEnabled ? ConstantLookup.oo(1) : ConstantLookup.oo(0));
		base.WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(21), asDeviceData, node, ConstantLookup.oo(0) != 0);
	}

	private void ReadTimeBasedFlag(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(22), (byte)ConstantLookup.oo(0), new Action<CommunicationMessage>(this.CheckFlagPayload), node);
	}

	private void ReadOverrideFlag(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(23), (byte)ConstantLookup.oo(0), new Action<CommunicationMessage>(this.CheckOverrideFlag), node);
	}

	private void ReadStateFlag(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(3), (byte)ConstantLookup.oo(2), new Action<CommunicationMessage>(this.CheckDataFlag), node);
	}

	/// <summary>
	/// Masks one status byte and passes the result of a threshold comparison to ds.
	/// </summary>
	private void HandleDimmingStatus(CommunicationMessage message)
	{
		this.ds((message.Data[ConstantLookup.oo(1)] & ConstantLookup.oo(24)) > ConstantLookup.oo(1));
	}

	/// <summary>
	/// The header byte is stored as TotalScenes before the check, so ParseScene's completion test
	/// uses it. If the byte does not match the expected constant, nothing more is queued, and no
	/// scene callback ever reaches ds.
	/// </summary>
	private void QueueSceneReads(CommunicationMessage message, NetworkNode node)
	{
		this.TotalScenes = (int)message.Data[ConstantLookup.oo(1)];
		if (message.Data[ConstantLookup.oo(1)] != ConstantLookup.oo(2))
		{
			return;
		}
		List<Action> actions = new List<Action>();
		// The flag checks are queued ahead of the scene reads, so they can update ValidationPassed
		// before the last scene triggers ds.
		actions.Add(() => this.ReadTimeBasedFlag(node));
		actions.Add(() => this.ReadOverrideFlag(node));
		actions.Add(() => this.ReadStateFlag(node));
		// One delegate is reused for every scene read, since each read targets the same bank and
		// offset and only the reply order tells scenes apart.
		Action readSceneMessages = () => this.ReadSceneMessages(node);
		for (int i = ConstantLookup.oo(1); i < this.TotalScenes; i += ConstantLookup.oo(0))
		{
			actions.Add(readSceneMessages);
		}
		base.QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantLookup.oo(2), node);
	}

	private void ParseScene(CommunicationMessage message)
	{
		// SceneIndex counts every reply, including replies skipped below, so completion depends on
		// the number of reads and not on the number of scenes kept.
		this.SceneIndex += ConstantLookup.oo(0);
		int value = message.Data[ConstantLookup.oo(1)];
		int value4 = message.Data[ConstantLookup.oo(0)];
		int value2 = message.Data[ConstantLookup.oo(2)];
		// Rebuilds the scaled level from two bytes and divides by the scale factor that WriteScene
		// used.
		int value3 = ((message.Data[ConstantLookup.oo(7)] << ConstantLookup.oo(14)) + message.Data[ConstantLookup.oo(3)]) / ConstantLookup.oo(5);
		int value5 = (message.Data[ConstantLookup.oo(17)] << ConstantLookup.oo(14)) + message.Data[ConstantLookup.oo(4)];
		// Replies whose fields equal a looked-up marker value are not added as scenes.
		if (value4 != ConstantLookup.oo(25) && value2 != ConstantLookup.oo(25))
		{
			this.Scenes.Add(new DynadimScriptScene(value5, value3, value4, value2, value));
		}
		if (this.SceneIndex == this.TotalScenes)
		{
			this.ds(this.Scenes, this.ValidationPassed);
		}
	}

	private void ReadSceneMessages(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(14), (byte)ConstantLookup.oo(15), new Action<CommunicationMessage>(this.ParseScene), node);
	}

	private void ReadSceneHeader(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(15), (byte)ConstantLookup.oo(0), delegate(CommunicationMessage message)
		{
			this.QueueSceneReads(message, node);
		}, node);
	}
}
