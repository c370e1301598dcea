using System;
using System.Collections.Generic;
using System.Linq;

using CommLayerInterface;

using FeatureDynadimmer;

using FeatureGenerics;

using NetworkLayout;

using Utility;

/// <summary>
///  Logical structure for the Dynadimmer feature
/// </summary>
internal partial class DynadimFeature : GenericFeature {

  #region Overrides of GenericFeature

  /// <summary>
  ///   Create a list of memory banks that the feature uses.
  /// </summary>
  /// <returns> List of memory bank numbers that the feature uses. </returns>
  public override List<ushort> UsedMemoryBanks() {
    return new List<ushort>() { (ushort)MemoryBanks.MEMORY_BANK_95, (ushort)MemoryBanks.MEMORY_BANK_96, (ushort)MemoryBanks.MEMORY_BANK_97 };
  }

  /// <summary>
  ///   Store scenes on the device. Unused scene slots are filled with the last scene of the day.
  /// </summary>
  /// <param name="scenes"> The scenes to store. </param>
  /// <param name="node"> The node to store the scenes on. </param>
  /// <param name="maxNumberOfScenes"> Passed on to each scene write. </param>
  public override void StoreScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {
    List<Action> actions = new List<Action>();
    // Sorting by time of day puts the latest scene last, which the padding loop below relies on.
    // It also means slot indices follow the day's order, not the input order.
    List<DynadimScriptScene> scenesOrderedByTimeOfDay = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
    int sceneIndex = 0;
    foreach (var scene in scenesOrderedByTimeOfDay) {
      if (scene.Hour < 0 || scene.Hour > MAX_HOURS) {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hours", "0-23"));
      } else if (scene.Minute < 0 || scene.Minute > MAX_MINUTES) {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minutes", "0-60"));
      } else if (scene.DimLevel < 0 || scene.DimLevel > MAX_DIM_LEVEL) {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel", "0-86"));
      }

      DynadimScriptScene sceneToWrite = scene;
      // Converts the dim level to the device's integer scale. HandleSceneRead divides by the same
      // multiplier, so a stored and re-read level comes back only after rounding twice.
      sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * ManufacturerValues.FLOAT_TO_INT_DIM_MULTIPLIER);
      // Copies the index into a local so each queued closure keeps its own slot number. The
      // actions run later, after sceneIndex has moved on.
      int indexToWrite = sceneIndex;

      // Writes are queued, not executed here. WriteScene unlocks the bank at slot 0 and locks it
      // at the last slot, so the queue must run these actions in the order they were added.
      actions.Add(() => {
        WriteScene(sceneToWrite, indexToWrite, node, maxNumberOfScenes);
      });

      sceneIndex++;
    }

    // Fills every remaining slot up to TotalScenes so the device table never holds leftover
    // entries. The padding duplicates the last scene, and those duplicates collapse again on read.
    while (sceneIndex < (int)ManufacturerValues.TotalScenes) {
      // Last() throws InvalidOperationException when no scenes were given, so an empty list never
      // reaches the queue.
      DynadimScriptScene lastScene = scenesOrderedByTimeOfDay.Last();
      // Per-iteration copy for the closure, for the same reason as indexToWrite.
      int sceneIdex = sceneIndex;
      actions.Add(() => {
        WriteScene(lastScene, sceneIdex, node, maxNumberOfScenes);
      });

      sceneIndex++;
    }

    QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.User, node);
  }

  /// <summary>
  ///   Store a single scene on the device. The memory bank is unlocked before the first
  ///   scene and locked after the last one.
  /// </summary>
  /// <param name="scene"> The scene to store</param>
  /// <param name="sceneNumber"> The scene number to store it on </param>
  public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) {

    byte[] sceneData = new byte[(int)ManufacturerValues.SceneSize];
    sceneData[0] = (byte)scene.Hour;
    sceneData[1] = (byte)scene.Minute;
    sceneData[2] = (byte)scene.DimLevel;

    int lastSceneIndex = (int)ManufacturerValues.TotalScenes - 1;

    // The unlock happens before the range check, so slot 0 always unlocks the bank. Every write
    // between slot 0 and the last slot depends on that unlock.
    if (sceneNumber == 0) {
      UnlockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_95, node);
    }

    // Slot numbers past the table are ignored without writing anything.
    if (sceneNumber > lastSceneIndex) {
      return;
    }

    WriteMemoryBank((ushort)MemoryBanks.MEMORY_BANK_95, _sceneAddr[sceneNumber], sceneData, node);

    if (sceneNumber == lastSceneIndex) {
      LockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_95, node);
    }
  }

  #endregion

  #region ReadWriteSpecialMethods

  internal void QueueOverrideRefresh(NetworkNode node) {
    // Cached rows are cleared so only the response from this read populates the table.
    FeatureData[FeatureSet.DynadimLed.Override].Clear();

    QueueAction(() => {
      ReadOverride(node);
    }, FeatureSet.DynadimLed.Override, ReadWriteStatus.Manufacturer, node);
  }

  internal void QueueOverrideWrite(bool enabled, NetworkNode node) {
    // Clears the cache, and no row is added after the write. Callers must queue a refresh to see
    // the new value.
    FeatureData[FeatureSet.DynadimLed.Override].Clear();

    QueueAction(() => {
      WriteOverrideToDevice(enabled, node);
    }, FeatureSet.DynadimLed.Override, ReadWriteStatus.User, node);
  }

  private void ReadOverride(NetworkNode node) {
    ReadMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, 23, 1, (message) => HandleOverrideResponse(message), node);
  }

  private void WriteOverrideToDevice(bool enabled, NetworkNode node) {
    // The device stores the override inverted: 0 means enabled and 1 means disabled.
    // HandleOverrideResponse decodes it the same way.
    byte[] writeData = new byte[] { enabled ? (byte)0 : (byte)1 };
    UnlockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, node);
    WriteMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, 23, writeData, node);
    LockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, node);
  }

  #endregion

  #region ReadWriteMethods

  /// <summary>
  ///   Issues the command that reads the number of scenes
  /// </summary>
  /// <param name="node"> The node to read from </param>
  protected override void RequestSceneCount(NetworkNode node) {
    ReadCommand(98, (message) => HandleSceneCount(message, node), node);
  }

  /// <summary>
  ///   Gets the midnight line from the device
  /// </summary>
  /// <param name="node">The node to read from</param>
  protected override void ReadMidnightLine(NetworkNode node) {
    ReadMemoryBank((ushort)MemoryBanks.MEMORY_BANK_96, 0x1A, 2, (message) => HandleMidnightLine(message), node);
  }

  /// <summary>
  ///   Get the time based flag
  /// </summary>
  /// <param name="node">The node to read from</param>
  protected override void ReadTimeBasedFlag(NetworkNode node) {
    ReadMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, 0x30, 1, (message) => ReadLightSensorOverrideDataToMemory(message), node);
  }

  /// <summary>
  ///   Issues a memory read for every scene slot
  /// </summary>
  /// <param name="node"> The node to read from </param>
  protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes) {

    // Resets the counter and the list, because HandleSceneRead accumulates into both across the
    // asynchronous responses.
    _numberOfScenesRead = 0;
    _scenes = new List<DynadimScriptScene>();

    int count = 0;
    while (count < (int)ManufacturerValues.TotalScenes) {
      ReadMemoryBank((ushort)MemoryBanks.MEMORY_BANK_95, _sceneAddr[count], (byte)ManufacturerValues.SceneSize, (message) => HandleSceneRead(message, maxNumberOfScenes), node);
      count++;
    }
  }

  /// <summary>
  ///   Store the midnight line on the device. This is a manufacturer action.
  /// </summary>
  /// <param name="midnightLine"> The value to store </param>
  protected override void StoreMidnightLine(int midnightLine, NetworkNode node) {
    // The device expects big-endian order. For example, 0x0123 is sent as 0x01 then 0x23.
    byte solenoidLineMSB = (byte)((midnightLine >> 8) & 0xFF);
    byte solenoidLineLSB = (byte)(midnightLine);

    UnlockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_96, node);

    WriteMemoryBank((ushort)MemoryBanks.MEMORY_BANK_96, 0x1A, new byte[2] { solenoidLineMSB, solenoidLineLSB }, node);

    LockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_96, node);
  }

  /// <summary>
  ///   Send a memory write command to write the time based flag
  /// </summary>
  /// <param name="timeBased"> Time based or not </param>
  /// <param name="node"> The node to write to </param>
  protected override void WriteLightSensorOverride(bool timeBased, NetworkNode node) {
    // The time-based flag is stored non-inverted: 0x01 means time based. Contrast this with the
    // override byte.
    byte[] writeData = new byte[1] { timeBased ? (byte)0x01 : (byte)0x00 };

    UnlockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, node);

    WriteMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, 0x30, writeData, node);

    LockMemoryBank((ushort)MemoryBanks.MEMORY_BANK_97, node);
  }

  #endregion

  #region ReadMessageDataMethods

  /// <summary>
  ///   Read the number of scenes from the command response
  /// </summary>
  /// <param name="message"> The message from the device </param>
  /// <param name="node"> The node read from </param>
  protected override void HandleSceneCount(CommunicationMessage message, NetworkNode node) {
    SetNumberOfScenes((int)message.Data[0]);
  }

  /// <summary>
  ///   Reads message data into memory
  /// </summary>
  /// <param name="message">The message</param>
  protected override void HandleMidnightLine(CommunicationMessage message) {
    // Swaps the big-endian device bytes into the little-endian order that BitConverter expects on
    // x86. The value is read as signed 16 bits, so device values of 0x8000 or higher come back
    // negative.
    byte[] byteData = new byte[2];
    byteData[1] = message.Data[0];
    byteData[0] = message.Data[1];
    SetMidnightLine(BitConverter.ToInt16(byteData, 0));
  }

  /// <summary>
  ///   Reads the time based flag from a message into memory
  /// </summary>
  /// <param name="message">The message to be read from</param>
  protected override void ReadLightSensorOverrideDataToMemory(CommunicationMessage message) {
    SetTimeBased(message.Data[0] == 0x01);
  }

  /// <summary>
  ///   Read a single scene from the response message
  /// </summary>
  /// <param name="message"> Message received from the device </param>
  protected override void HandleSceneRead(CommunicationMessage message, int maxNumberOfScenes) {
    int dimLevel = (int)Math.Round(((double)message.Data[2] / ManufacturerValues.FLOAT_TO_INT_DIM_MULTIPLIER));
    int hour = message.Data[0];
    int minute = message.Data[1];

    // Consecutive identical scenes are skipped, which undoes the padding added by StoreScenes. Two
    // genuinely identical adjacent entries also merge into one.
    if (_numberOfScenesRead == 0) {
      _scenes.Add(new DynadimScriptScene(0, dimLevel, hour, minute));
    } else {
      DynadimScriptScene sceneBeingRead = new DynadimScriptScene(0, dimLevel, hour, minute);
      if (!_scenes[_scenes.Count - 1].Equals(sceneBeingRead)) {
        _scenes.Add(sceneBeingRead);
      }
    }

    _numberOfScenesRead++;

    if (_numberOfScenesRead == (int)ManufacturerValues.TotalScenes) {
      ReadScenesToMemory(_scenes, true);
    }
  }

  #endregion

  private void HandleOverrideResponse(CommunicationMessage message) {
    StoreOverride(message.Data[0] == 0x0);
  }

  private void StoreOverride(bool enabled) {
    FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(new object[] { enabled });
  }
}
