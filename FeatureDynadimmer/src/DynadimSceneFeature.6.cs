/*
 * Configures a dimming schedule on a network node and reads it back. A write queues a clear
 * command, then one seven-byte entry per scene sorted by time, padded with filler entries up to
 * four. A read fetches a scene count from bank 99, then queues that many seven-byte reads whose
 * responses collect in _scenes until the count is reached. RequestScenes must reset the three
 * scene fields before a new read, since HandleSceneResponse uses them to spot the last record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimSceneFeature : FeatureBase
{
	/// <summary>
	/// Registers the Enabled and MidnightLine tables in FeatureData; later methods index
	/// FeatureData by these keys.
	/// </summary>
	public DynadimSceneFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
		DataTable dataTable = new DataTable(FeatureSet.Dynadim.Enabled);
		dataTable.Columns.Add(StringResources.uz(21725), typeof(bool));
		DataTable dataTable2 = new DataTable(FeatureSet.Dynadim.MidnightLine);
		dataTable2.Columns.Add(StringResources.uz(21717), typeof(int));
		base.FeatureData.Add(FeatureSet.Dynadim.Enabled, dataTable);
		base.FeatureData.Add(FeatureSet.Dynadim.MidnightLine, dataTable2);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			99
		};
	}

	public override void WriteScriptScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		// The clear action is queued first, so the node's old entries go before any new entry is
		// written.
		List<Action> actions = new List<Action>();
		actions.Add(delegate()
		{
			this.ClearScenes(node);
		});
		base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
		// Sorting sets each scene's written index: scenes at 22:00 and 06:30 are written as
		// entries 1 and 0.
		List<DynadimScriptScene> list = scenes.OrderBy((DynadimScriptScene x) => x.Hour).ThenBy((DynadimScriptScene x) => x.Minute).ToList<DynadimScriptScene>();
		int num = 0;
		using (List<DynadimScriptScene>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				DynadimScriptScene sceneToWrite = enumerator.Current;
				// Validation runs while the action list is built and before QueueActions, so one
				// out-of-range scene throws and nothing is queued.
				this.ValidateScene(sceneToWrite);
				// Copying the counter gives each closure its own index; capturing num would give
				// every entry num's final value.
				int index = num;
				actions.Add(delegate()
				{
					this.WriteSceneEntry(sceneToWrite, index, node, maxNumberOfScenes);
				});
				num++;
			}
		}
		// With one real scene, entries 1 to 3 get filler; with four or more scenes, no filler is
		// added and every scene is still written.
		while (num < 4)
		{
			int index = num;
			actions.Add(delegate()
			{
				this.WriteSceneEntry(new DynadimScriptScene(0, 100, 255, 255), index, node, maxNumberOfScenes);
			});
			num++;
		}
		base.QueueActions(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
	}

	public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		// Fade goes big-endian into bytes 0 and 1, then minute, hour and scene number. Level times
		// 100 is split high byte to 2 and low byte to 6: level 50 gives 5000 (0x1388), so byte 2
		// is 0x13 and byte 6 is 0x88.
		byte[] array = new byte[7];
		array[1] = (byte)(scene.Fade & 255);
		array[0] = (byte)(scene.Fade >> 8 & 255);
		array[2] = (byte)(scene.DimLevel * 100 >> 8 & 255);
		array[3] = (byte)(scene.Minute & 255);
		array[4] = (byte)(scene.Hour & 255);
		array[5] = (byte)(sceneNumber & 255);
		array[6] = (byte)(scene.DimLevel * 100 & 255);
		byte[] data = array;
		base.WriteCommandEntry(100, 101, data, node, true);
	}

	internal void ResetEnabledState(NetworkNode node)
	{
		// Clearing the table means no old flag can be read before HandleEnabledResponse adds the
		// new row.
		base.FeatureData[FeatureSet.Dynadim.Enabled].Clear();
		base.QueueAction(delegate()
		{
			this.ReadFeatureFlag(node);
		}, FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
	}

	internal void QueueEnabledWrite(bool enabled, NetworkNode node)
	{
		base.FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
		base.QueueAction(delegate()
		{
			this.WriteEnabledCommand(enabled, node);
		}, FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
	}

	protected void ValidateScene(DynadimScriptScene scene)
	{
		// The checks run in order and the first value out of range throws ArgumentException: fade
		// 0 to 255, level 0 to 100, hour 0 to 23, minute 0 to 59.
		if (scene.Fade < 0 || scene.Fade > 255)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.uz(21708), StringResources.uz(21691)));
		}
		if (scene.DimLevel < 0 || scene.DimLevel > 100)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.uz(21693), StringResources.uz(21673)));
		}
		if (scene.Hour > 23 || scene.Hour < 0)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.uz(21667), StringResources.uz(21662)));
		}
		if (scene.Minute > 59 || scene.Minute < 0)
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.uz(21651), StringResources.uz(21644)));
		}
	}

	protected void AddEnabledRow(bool enabled)
	{
		base.FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(new object[]
		{
			enabled
		});
	}

	protected virtual void ReadFeatureFlag(NetworkNode node)
	{
		// Reads one byte from bank 102; HandleEnabledResponse takes the flag from bit mask 8 of
		// that byte.
		base.ReadMemoryBank(102, 4, 1, new Action<CommunicationMessage>(this.HandleEnabledResponse), node);
	}

	protected override void ReadSceneList(NetworkNode node)
	{
		base.ReadCommand(ConstantTable.vc(98), delegate(CommunicationMessage message)
		{
			this.HandleWriteResponse(message, node);
		}, node);
	}

	protected override void ReadLightLevel(NetworkNode node)
	{
		base.ReadMemoryBank(99, 3, 2, new Action<CommunicationMessage>(this.HandleLightLevelResponse), node);
	}

	protected override void ReadEnabledState(NetworkNode node)
	{
		base.ReadMemoryBank(99, (byte)ConstantTable.vc(26), 1, new Action<CommunicationMessage>(this.HandleEnabledStateResponse), node);
	}

	protected override void RequestScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// Resets the shared state; HandleSceneResponse compares _numberOfScenesRetrieved with
		// _numberOfScenes to find the last record.
		this._scenes = new List<DynadimScriptScene>();
		this._numberOfScenesRetrieved = 0;
		this._numberOfScenes = 0;
		this.ReadSceneData(node, maxNumberOfScenes);
	}

	protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		byte[] array = new byte[2];
		array[1] = 6;
		array[0] = (byte)(enabled ? 1 : 0);
		byte[] data = array;
		base.WriteCommandEntry(100, 1, data, node, true);
	}

	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		// Splits the value big-endian: 1000 (0x03E8) is sent as 0x03, 0xE8. Bits above 16 are
		// dropped.
		byte b = (byte)(midnightLine >> 8 & 255);
		byte b2 = (byte)midnightLine;
		byte[] data = new byte[]
		{
			b,
			b2
		};
		base.WriteCommandEntry(100, 103, data, node, true);
	}

	protected override void WriteDynadimDisablingTimeMode(bool timeBased, NetworkNode node)
	{
		byte[] data = new byte[]
		{
			(byte)(timeBased ? 1 : 0)
		};
		base.WriteCommandEntry(100, 104, data, node, true);
	}

	protected virtual void HandleEnabledResponse(CommunicationMessage message)
	{
		// A first byte of 0x0C yields true and 0x04 yields false.
		this.AddEnabledRow((message.Data[0] & 8) > 0);
	}

	protected override void HandleLightLevelResponse(CommunicationMessage message)
	{
		// The bytes are swapped because BitConverter reads in host order, so on a little-endian
		// host Data[0] becomes the high byte: 0x01, 0x2C gives 300. ToInt16 is signed, so values
		// from 0x8000 up come out negative.
		byte[] bytes = new byte[]
		{
			message.Data[1],
			message.Data[0]
		};
		this.ic((int)BitConverter.ToInt16(bytes, 0));
	}

	protected override void HandleEnabledStateResponse(CommunicationMessage message)
	{
		// Convert.ToBoolean on a byte is true for any nonzero value.
		this.ib(Convert.ToBoolean(message.Data[0]));
	}

	protected override void HandleSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
	{
		// Every response is counted, empty slots included, so the final record is still detected
		// when some are skipped.
		this._numberOfScenesRetrieved++;
		int fade = (int)message.Data[0];
		int hour = (int)message.Data[1];
		int minute = (int)message.Data[2];
		int index = (message.Data[4] << 8) + message.Data[5];
		// Byte 6 is the high byte and byte 3 the low: 0x13 and 0x88 give 5000, which divides to
		// level 50.
		int dimLevel = ((message.Data[6] << 8) + message.Data[3]) / 100;
		// An hour or minute of 255 marks an unused slot, which is counted but not kept.
		if (minute != 255 && hour != 255)
		{
			this._scenes.Add(new DynadimScriptScene(index, dimLevel, hour, minute, fade));
		}
		if (this._numberOfScenesRetrieved == this._numberOfScenes)
		{
			this._scenes = this._scenes.OrderBy((DynadimScriptScene x) => x.Hour).ThenBy((DynadimScriptScene x) => x.Minute).ToList<DynadimScriptScene>();
			// suspended stays true only while the sorted indexes run 0, 1, 2 and so on; indexes 0,
			// 1, 3 make it false at the third scene. An empty list leaves it true.
			bool suspended = true;
			int expectedIndex = 0;
			foreach (DynadimScriptScene dynadimScriptScene in this._scenes)
			{
				if (dynadimScriptScene.SceneIndex != expectedIndex)
				{
					suspended = false;
					break;
				}
				expectedIndex++;
			}
			this.ib(this._scenes, suspended);
		}
	}

	protected virtual void HandleSceneCountResponse(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
	{
		// Byte 0 is the record count, and one seven-byte read is queued into the existing Scenes
		// sub-queue per record. A count of 0 queues nothing, so HandleSceneResponse never runs.
		this._numberOfScenes = message.Data[0];
		this.id(this._numberOfScenes);
		List<Action> actions = new List<Action>();
		for (int i = 0; i < this._numberOfScenes; i++)
		{
			actions.Add(delegate()
			{
				this.WriteSceneData(node, 4);
			});
		}
		base.QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
	}

	protected override void HandleWriteResponse(CommunicationMessage message, NetworkNode node)
	{
		// A DALI message whose Result is not 1 triggers a power-level read from bank 106, whose
		// response comes back into this same method. Any other message supplies its first byte as
		// the level, converted from DALI arc power when the message is DALI.
		if ((int)message.Result != 1 && message.Type == MessageType.Dali)
		{
			base.SetReadWriteStatus(true);
			base.QueueActionsToExistingSubQueue(new List<Action>
			{
				delegate()
				{
					this.ReadPowerLevel(node);
				}
			}, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read, node);
		}
		else
		{
			int light = (int)message.Data[0];
			if (message.Type == MessageType.Dali)
			{
				light = Dali.ArcPowerToLightLevel(light);
			}
			this.ib(light);
		}
	}

	protected virtual void ReadPowerLevel(NetworkNode node)
	{
		base.ReadMemoryBank(106, 107, 1, delegate(CommunicationMessage message)
		{
			this.HandleWriteResponse(message, node);
		}, node);
	}

	protected virtual void ReadSceneData(NetworkNode node, int maxNumberOfScenes)
	{
		base.ReadMemoryBank(99, 7, 1, delegate(CommunicationMessage message)
		{
			this.HandleSceneCountResponse(message, node, maxNumberOfScenes);
		}, node);
	}

	protected virtual void WriteSceneData(NetworkNode node, int maxNumberOfScenes)
	{
		base.ReadMemoryBank(99, 8, 7, delegate(CommunicationMessage message)
		{
			this.HandleSceneResponse(message, maxNumberOfScenes);
		}, node);
	}

	protected void ClearScenes(NetworkNode node)
	{
		base.WriteCommandEntry(100, 108, new byte[1], node, true);
	}
}
