using CommLayer;
using CommLayerInterface;
using CommLayerInterface.Exceptions;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using Utility.LinqExtension;

#pragma warning disable 618

// @formatter:off

#region Interfaces Class

/// <summary>
///     Provides the Dynadim commands and responses for the override, the script kind, the midnight line
///     and the scenes of the script held in the memory banks of a device.
/// </summary>
internal class DynadimmerFeature : FeatureBase

{
  private static readonly ushort SceneBank = (ushort)ConstantProvider.jy(90);
  private static readonly ushort MidnightLineBank = (ushort)ConstantProvider.jy(91);
  private static readonly ushort OverrideBank = (ushort)ConstantProvider.jy(92);
  private static readonly int CurrentSceneCommand = ConstantProvider.jy(93);
  private static readonly byte OverrideAddr = (byte)ConstantProvider.jy(22);
  private static readonly byte MidnightLineAddr = (byte)ConstantProvider.jy(25);
  private static readonly byte ScriptKindAddr = (byte)ConstantProvider.jy(47);

  /// <summary>
  ///     The memory banks used by this feature
  /// </summary>
  public override List<ushort> UsedMemoryBanks()
  {
    // These are the three banks this feature unlocks, writes and reads.
    return new List<ushort> { SceneBank, MidnightLineBank, OverrideBank };
  }

  #region Override Interface Public Wrappers

  /// <summary>
  ///     Command for writing a true or false as to whether the override is set or not
  /// </summary>
  /// <param name="enabled">whether the override is set or not</param>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  internal void SetOverride(bool enabled, NetworkNode node)
  {
    // Earlier results are cleared before queuing, so the table only holds rows from this request.
    FeatureData[FeatureSet.DynadimLed.Override].Clear();
    QueueAction(() => StartOverrideInternal(enabled, node), FeatureSet.DynadimLed.Override,
      ReadWriteStatus.Write, node);
  }

  /// <summary>
  ///     Command for getting whether override is set or not
  /// </summary>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  internal void RefreshOverride(NetworkNode node)
  {
    FeatureData[FeatureSet.DynadimLed.Override].Clear();
    QueueAction(() => GetOverrideSetInternal(node), FeatureSet.DynadimLed.Override,
      ReadWriteStatus.Read, node);
  }

  /// <summary>
  ///     Command for writing the given scenes, ordered by time, and filling the remaining scenes with the last one
  /// </summary>
  /// <param name="scenes">The scenes to write over the default ones</param>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  /// <param name="maxNumberOfScenes">The maximum number of scenes that can be in a script</param>
  public override void ClearNewScript(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
  {
    // Scenes are written in time order so that slot 0 holds the earliest switch time and the
    // padding repeats the latest one.
    scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
    var actions = new List<Action>();
    var sceneIndex = 0;
    foreach (var scene in scenes)
    {
      // Validation runs before any action is queued, so an out-of-range scene throws
      // ArgumentException and nothing is written.
      if (scene.Hour < 0 || scene.Hour > 23)
        throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
          StringTable.jv(11308), StringTable.jv(11307)));
      if (scene.Minute < 0 || scene.Minute > 59)
        throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
          StringTable.jv(11286), StringTable.jv(11295)));
      if (scene.DimLevel < 0 || scene.DimLevel > 100)
        throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
          StringTable.jv(11290), StringTable.jv(11277)));
      var sceneToWrite = scene;
      // Converts the percentage to a device byte, e.g. 50 * 2.55 = 127.5, which Math.Round (round
      // half to even) turns into 128, and 100 becomes 255.
      sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * (255.0 / 100.0));
      // The index is copied into a local so that each queued action captures its own slot, not the
      // final value of sceneIndex.
      var idex = sceneIndex;
      actions.Add(() => WriteScene(sceneToWrite, idex, node, maxNumberOfScenes));
      ++sceneIndex;
    }

    // Pads every remaining slot with the last sorted scene so all maxNumberOfScenes slots are
    // written, and the final WriteScene call locks the bank. With an empty scenes list and
    // maxNumberOfScenes above zero, Last throws InvalidOperationException.
    while (sceneIndex < maxNumberOfScenes)
    {
      // The padding copy is taken from the sorted list, so its DimLevel is already converted
      // to 0–255 like the scenes above.
      var sceneToWrite = scenes.Last();
      var idex = sceneIndex;
      actions.Add(() => WriteScene(sceneToWrite, idex, node, maxNumberOfScenes));
      ++sceneIndex;
    }

    QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
  }

  #endregion

  #region Dynadim Specific Commands

  /// <summary>
  ///     A command to read the current scene of the script
  /// </summary>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  protected override void RequestSceneStatus(NetworkNode node)
  {
    ReadCommand(CurrentSceneCommand, message => HandleSceneAck(message, node), node);
  }

  /// <summary>
  ///     A command to read the midnight line of the new script
  /// </summary>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  protected override void ReadSceneCount(NetworkNode node)
  {
    ReadMemoryBank(MidnightLineBank, MidnightLineAddr, 2, HandleSceneCount, node);
  }

  /// <summary>
  ///     A command to read whether the timed script or the new script is set
  /// </summary>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  protected override void ReadOverrideState(NetworkNode node)
  {
    ReadMemoryBank(OverrideBank, ScriptKindAddr, 1, GetScriptKindResponse, node);
  }

  /// <summary>
  ///     A command to read all scenes of the script
  /// </summary>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  /// <param name="maxNumberOfScenes">The maximum number of scenes that can be in a script</param>
  protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
  {
    // The list and the counter are reset before any read is issued, because HandleSceneData counts
    // replies against maxNumberOfScenes to know when the script is complete.
    _scenes = new List<DynadimScriptScene>();
    _numberOfScenesRead = 0;
    for (var sceneIndex = 0; sceneIndex < maxNumberOfScenes; sceneIndex++)
    {
      // One 4-byte read is issued per slot. The replies are appended to _scenes in the order they
      // arrive.
      ReadMemoryBank(SceneBank, _sceneAddr[sceneIndex], 4,
        message => HandleSceneData(message, maxNumberOfScenes), node);
    }
  }

  /// <summary>
  ///     A command to write the midnight line of the new script
  /// </summary>
  /// <param name="midnightLine">The midnight line to write</param>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  protected override void SetCustomScript(int midnightLine, NetworkNode node)
  {
    // The midnight line is written big-endian, high byte first, e.g. 300 (0x012C) becomes { 0x01,
    // 0x2C }. Only the low 16 bits are kept.
    var highByte = (byte)((midnightLine >> 8) & 0xFF);
    var lowByte = (byte)midnightLine;
    var script = new byte[2] { highByte, lowByte };
    // The bank is unlocked before the write and locked again right after it, so the midnight line
    // is the only change made while it is open.
    UnlockMemoryBank(MidnightLineBank, node);
    WriteMemoryBank(MidnightLineBank, MidnightLineAddr, script, node);
    LockMemoryBank(MidnightLineBank, node);
  }

  /// <summary>
  ///     Sets the currently selected script to "Default" or "New"
  /// </summary>
  /// <param name="timeBased">Whether the timed script or the new script is set</param>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  protected override void SetScriptKind(bool timeBased, NetworkNode node)
  {
    var data = new byte[1] { (byte)(timeBased ? 0x01 : 0x00) };
    // The script kind shares OverrideBank with the override flag. 0x01 selects the timed script
    // and 0x00 the new one.
    UnlockMemoryBank(OverrideBank, node);
    WriteMemoryBank(OverrideBank, ScriptKindAddr, data, node);
    LockMemoryBank(OverrideBank, node);
  }

  /// <summary>
  ///     A command to set a specific scene in the script
  /// </summary>
  /// <param name="scene">The scene to write</param>
  /// <param name="sceneNumber">The index of the scene to write</param>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  /// <param name="maxNumberOfScenes">The maximum number of scenes that can be in a script</param>
  public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node,
    int maxNumberOfScenes)
  {
    var data = new byte[4] { (byte)scene.Hour, (byte)scene.Minute, (byte)scene.DimLevel, 0 };
    // The bank is unlocked only on the first slot and locked only on the last. This relies on the
    // slots being written in index order from 0 to maxNumberOfScenes - 1, as ClearNewScript queues
    // them.
    if (sceneNumber == 0)
    {
      UnlockMemoryBank(SceneBank, node);
    }

    WriteMemoryBank(SceneBank, _sceneAddr[sceneNumber], data, node);

    if (sceneNumber == maxNumberOfScenes - 1)
    {
      LockMemoryBank(SceneBank, node);
    }
  }
  #endregion

  #region Override Specific Responses

  /// <summary>
  ///     Provides access to data returned from the Override / Get response
  /// </summary>
  /// <param name="message"> The CommunicationMessage received from the command being run on the device </param>
  private void OverrideGetResponse(CommunicationMessage message)
  {
    // A stored 0x00 reads back as enabled, matching the inverted encoding in
    // StartOverrideInternal.
    AddOverrideState(message.Data[0] == 0x00);
  }

  /// <summary>
  ///     Stores whether the override is set or not
  /// </summary>
  /// <param name="enabled"> whether the override is set or not </param>
  private void AddOverrideState(bool enabled)
  {
    FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
  }
  #endregion

  #region Dynadim Specific Responses

  /// <summary>
  ///     A response to the reading of the current scene
  /// </summary>
  /// <param name="message">The message returned from the command</param>
  /// <param name="node">the node which the message came from</param>
  protected override void HandleSceneAck(CommunicationMessage message, NetworkNode node)
  {
    SetCurrentScene(message.Data[0]);
  }

  /// <summary>
  ///     A response to the reading of the midnight line of the new script
  /// </summary>
  /// <param name="message">The message returned from the command</param>
  protected override void HandleSceneCount(CommunicationMessage message)
  {
    // Swaps the big-endian bytes from the device into the low-byte-first order that
    // BitConverter.ToInt16 expects on a little-endian machine.
    var addr = new byte[2] { message.Data[1], message.Data[0] };
    SetCustomScript(BitConverter.ToInt16(addr, 0));
  }

  /// <summary>
  ///     A response to the command checking if the script has "Default" or "New"
  /// </summary>
  /// <param name="message">The message returned from the command</param>
  protected override void GetScriptKindResponse(CommunicationMessage message)
  {
    // Only 0x01 counts as the timed script; every other value is read as the new script.
    SetScriptKind(message.Data[0] == 0x01);
  }


  /// <summary>
  ///     A response to the reading of a scene from the script. A scene equal to the previous one is skipped and
  ///     the scene list is set once all scenes have been read.
  /// </summary>
  /// <param name="message">The message returned from the command</param>
  /// <param name="maxNumberOfScenes">The maximum number of scenes that can be in a script</param>
  protected override void HandleSceneData(CommunicationMessage message, int maxNumberOfScenes)
  {
    var hour = (int)message.Data[0];
    var minute = message.Data[1];
    var dim = (byte)Math.Round(message.Data[2] / (255.0 / 100.0));
    // The first reply is always kept. Later replies that equal the previous scene are dropped,
    // which collapses the padding copies written by ClearNewScript.
    if (_numberOfScenesRead == 0)
    {
      _scenes.Add(new DynadimScriptScene(0, hour, dim, minute));
    }
    else
    {
      var scene = new DynadimScriptScene(0, hour, dim, minute);
      if (!_scenes[_scenes.Count - 1].Equals(scene))
        _scenes.Add(scene);
    }

    ++_numberOfScenesRead;
    // The scene list is published only once every slot has replied, so a missing reply leaves it
    // unset.
    if (_numberOfScenesRead == maxNumberOfScenes)
    {
      SetSceneList(_scenes, true);
    }
  }
  #endregion

  #region Override Device Calls

  /// <summary>
  ///     The internal non wrapped method for reading whether the override is set or not
  /// </summary>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  private void GetOverrideSetInternal(NetworkNode node)
  {
    ReadMemoryBank(OverrideBank, OverrideAddr, 1, OverrideGetResponse, node);
  }

  /// <summary>
  ///     The internal non wrapped method for writing whether the scene override is set or not
  /// </summary>
  /// <param name="enabled">whether the override is set or not</param>
  /// <param name="node">The node to send the command to. Use INode.AnyNode to send to all connected nodes</param>
  private void StartOverrideInternal(bool enabled, NetworkNode node)
  {
    // The device stores the override inverted: 0x00 means enabled and 0x01 means disabled.
    // OverrideGetResponse reads it back with the same mapping.
    var data = new byte[1] { (byte)(enabled ? 0x00 : 0x01) };
    UnlockMemoryBank(OverrideBank, node);
    WriteMemoryBank(OverrideBank, OverrideAddr, data, node);
    LockMemoryBank(OverrideBank, node);
  }

  #endregion
}

#endregion

#pragma warning restore 618
