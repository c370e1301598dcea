using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using NetworkLayout;
using Utility;
using FeatureGenerics;

/// <summary>
/// This class implements the feature handler part of DynadimmerDualChannel.
/// The FeatureHandler is responsible for data handling and providing the
/// FeatureSupportPlugin with it.
/// </summary>
internal class DualChannelDimmerFeature : DualChannelDimmerFeatureBase
{
  internal DualChannelDimmerFeature(ICommunicationManager commManager) : base(commManager)
  {
    // One bool column. A successful enabled read adds a single row.
    DataTable enabledTable = new DataTable(Utility.FeatureSet.DynadimmerDualChannel.Enabled);

    enabledTable.Columns.Add("<unreadable>", typeof(bool));

    FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);

    // One int column for the midnight line.
    DataTable midnightLineTable = new DataTable(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine);

    midnightLineTable.Columns.Add("<unreadable>", typeof(int));

    FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
  }

  /// <summary>
  /// The number of scenes stored on the device for the channel currently read.
  /// </summary>
  protected int SceneCount
  {
    get { return _sceneCount; }
    set { _sceneCount = value; }
  }

  /// <summary>
  /// Queues the action which writes the light scenes of channel one.
  /// </summary>
  /// <param name="scenes">The scenes to write.</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  /// <param name="maxNumberOfScenes">max number of scenes supported for dynadimmer</param>
  public override void SetLightScenesChannelOne(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
  {
    QueueAction(() => QueueLightScenesChannelOne(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.ReadWrite, node);
  }

  /// <summary>
  /// Queues the action which writes the light scenes of channel two.
  /// </summary>
  /// <param name="scenes">The scenes to write.</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  /// <param name="maxNumberOfScenes">max number of scenes supported for dynadimmer</param>
  public override void SetLightScenesChannelTwo(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
  {
    QueueAction(() => QueueLightScenesChannelTwo(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.ReadWrite, node);
  }

  /// <summary>
  /// Stores the time based clock status for this feature.
  /// This is done by queueing actions which are read from and written to serial port.
  /// </summary>
  /// <param name="timeBased">time based clock status DynamicDimmer</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  public override void SetTimeBasedClockMode(bool timeBased, NetworkNode node)
  {
    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

    // The read must run before the store: StoreTimedBasedClockMode writes both mode bits at once,
    // and _overrideModeBuffer has to hold the device's current value first, or the override bit
    // would be overwritten.
    List<Action> actions = new List<Action>() { () => QueueModeBuffers(node), () => StoreTimedBasedClockMode(node, timeBased, _overrideModeBuffer) };
    QueueActions(actions, Utility.FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.ReadWrite, node);
  }

  /// <summary>
  /// Writes one scene of channel one to the memory bank.
  /// </summary>
  /// <param name="scene">the DynadimmerDualChannel scene to be written</param>
  /// <param name="sceneNumber">the position of the scene</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  /// <param name="maxNumberOfScenes">supported number of scenes for that device</param>
  public override void WriteLightSceneChannelOne(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
  {
    // Channel one scenes start at bank 86 address 12, and each scene takes 6 bytes. Scene 2, for
    // example, starts at 12 + 2 * 6 = 24. The cast to byte wraps once sceneNumber passes 40.
    byte address = (byte)(12 + (sceneNumber * 6));

    // Layout of each 6-byte record: hour, minute, dim level, fade high byte, fade low byte. Byte 5
    // is always written as 0.
    byte[] buffer = new byte[6];

    buffer[2] = (byte)(scene.DimLevel & 0xFF);

    // Fade is stored big-endian. A fade of 300 (0x012C), for example, gives bytes 0x01 and 0x2C.
    buffer[3] = (byte)(scene.Fade >> 8 & 0xFF);

    buffer[4] = (byte)(scene.Fade & 0xFF);

    buffer[0] = (byte)(scene.Hour & 0xFF);

    buffer[1] = (byte)(scene.Minute & 0xFF);

    WriteMemoryBank(86, address, buffer, node);
  }

  /// <summary>
  /// Writes one scene of channel two to the memory bank.
  /// </summary>
  /// <param name="scene">the DynadimmerDualChannel scene to be written</param>
  /// <param name="sceneNumber">the position of the scene</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  /// <param name="maxNumberOfScenes">supported number of scenes for that device</param>
  public override void WriteLightSceneChannelTwo(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
  {
    // Channel two scenes start at address 47, directly after the channel two count byte at 46.
    // Scene 1, for example, starts at 47 + 6 = 53.
    byte address = (byte)(47 + (sceneNumber * 6));

    byte[] buffer = new byte[6];

    buffer[2] = (byte)(scene.DimLevel & 0xFF);

    buffer[3] = (byte)(scene.Fade >> 8 & 0xFF);

    buffer[4] = (byte)(scene.Fade & 0xFF);

    buffer[0] = (byte)(scene.Hour & 0xFF);

    buffer[1] = (byte)(scene.Minute & 0xFF);

    WriteMemoryBank(86, address, buffer, node);
  }

  /// <summary>
  /// This method sets the Dynadimmer Dual Channel enabled status.
  /// </summary>
  /// <param name="enabled">The new enabled status.</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  internal void SetEnabledStatus(bool enabled, NetworkNode node)
  {
    // Rows are cleared so the next read starts from an empty table.
    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();

    QueueAction(() => StoreEnabledStatus(enabled, node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.ReadWrite, node);
  }

  /// <summary>
  /// Retrieves the override mode status for this feature.
  /// This is done by queueing actions which are read from serial port.
  /// </summary>
  /// <param name="node">The node of the device containing the lamp.</param>
  internal void GetOverrideMode(NetworkNode node)
  {
    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();

    QueueAction(() => QueueOverrideMode(node), Utility.FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Read, node);
  }

  /// <summary>
  /// Stores the override mode status for this feature.
  /// This is done by queueing actions which are read from and written to serial port.
  /// </summary>
  /// <param name="overrideEnabled">true if the override is set,false otherwise</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  internal void SetOverrideMode(bool overrideEnabled, NetworkNode node)
  {
    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();

    // Same order as SetTimeBasedClockMode. The time based bit comes from the buffer just read, so
    // only the override bit changes.
    List<Action> actions = new List<Action>() { () => QueueModeBuffers(node), () => StoreTimedBasedClockMode(node, _timeBasedBuffer, overrideEnabled) };
    QueueActions(actions, Utility.FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.ReadWrite, node);
  }

  protected void StoreEnabledStatus(bool enabled, NetworkNode node)
  {
    // Writes to bank 86 happen between unlock and lock. The same pattern is used for the midnight
    // line and the modes.
    UnlockMemoryBank(86, node);

    WriteMemoryBank(86, 4, new byte[1] { Conversion.ToByte(enabled) }, node);

    LockMemoryBank(86, node);
  }

  /// <summary>
  /// Retrieves the enabled status for this feature.
  /// This is done by queueing actions which are read from serial port.
  /// </summary>
  /// <param name="node">The node of the device containing the lamp.</param>
  internal void GetEnabledStatus(NetworkNode node)
  {
    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Clear();

    QueueAction(() => QueueEnabledStatus(node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Read, node);
  }

  /// <summary>
  /// This action queues the action to get the current status of DynadimmerDualChannel.
  /// </summary>
  /// <param name="node">The node to get the data from.</param>
  protected void QueueEnabledStatus(NetworkNode node)
  {
    ReadMemoryBank(86, 4, 1, new Action<CommunicationMessage>(QueryEnabledStatus), node);
  }

  /// <summary>
  /// This action queues the action to get the min dim level of DynadimmerDualChannel.
  /// </summary>
  /// <param name="node">The node to get the data from.</param>
  protected override void QueueMinDimLevel(NetworkNode node)
  {
    ReadMemoryBank(87, 4, 1, new Action<CommunicationMessage>((CommunicationMessage message) => { QueryMinDimLevel(message, node); }), node);
  }

  /// <summary>
  /// This action queues the action to get the current status of light scenes.
  /// </summary>
  /// <param name="node">The node to get the data from.</param>
  /// <param name="maxNumberOfScenes">max number of scenes for the dynadimmer</param>
  protected override void QueueLightScenesChannelOne(NetworkNode node, int maxNumberOfScenes)
  {
    // Resets the shared buffers so scenes from an earlier read of either channel are not carried
    // over.
    _scenes = new List<DynadimmerDualChannelScriptScene>();

    SceneCount = 0;

    QueueChannelOneSceneCount(node, maxNumberOfScenes);
  }

  /// <summary>
  /// This action queues the action to get the current status of light scenes.
  /// </summary>
  /// <param name="node">The node to get the data from.</param>
  /// <param name="maxNumberOfScenes">max number of scenes for the dynadimmer</param>
  protected override void QueueLightScenesChannelTwo(NetworkNode node, int maxNumberOfScenes)
  {
    _scenes = new List<DynadimmerDualChannelScriptScene>();

    SceneCount = 0;

    QueueChannelTwoSceneCount(node, maxNumberOfScenes);
  }

  /// <summary>
  /// Writes the midnight line data for this feature.
  /// </summary>
  /// <param name="midnightLine">The midnight line data which needs to be set.</param>
  /// <param name="node">The node of the device containing the lamp.</param>
  protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
  {
    UnlockMemoryBank(86, node);

    // The int is cut to 16 bits, so values outside the short range wrap.
    WriteMemoryBank(86, 6, BytesFromShort((short)midnightLine), node);

    LockMemoryBank(86, node);
  }

  protected override void WriteTimeBasedCommand(bool timeBased, NetworkNode node)
  {
    byte[] data;

    // Time based is sent as 1, otherwise 0, through command entries 88 and 89.
    if (timeBased)
    {
      data = new byte[1] { 1 };
    }
    else
    {
      data = new byte[1];
    }

    WriteCommandEntry(88, 89, data, node, true);
  }

  protected override void QueryMinDimLevel(CommunicationMessage message, NetworkNode node)
  {
    // A failed Dali read retries once from bank 87 address 90, added to the current sub-queue.
    // Failures of any other message type fall through and still read Data[0].
    if (message.Result != MessageResult.Success && message.Type == MessageType.Dali)
    {
      SetReadWriteStatus(true);

      QueueActionsToExistingSubQueue(new List<Action>() { () => QueueMinDimLevelFallback(node) }, Utility.FeatureSet.DynadimmerDualChannel.MinDimLevel, ReadWriteStatus.Read, node);
      return;
    }

    int level = message.Data[0];

    // Only Dali replies hold an arc power level that needs converting. Other types already hold a
    // light level.
    if (message.Type == MessageType.Dali)
    {
      level = Utility.Dali.ArcPowerToLightLevel(level);
    }

    FillMinDimLevel(level);
  }

  protected virtual void QueueMinDimLevelFallback(NetworkNode node)
  {
    ReadMemoryBank(87, 90, 1, new Action<CommunicationMessage>((CommunicationMessage message) => { QueryMinDimLevelFallback(message, node); }), node);
  }

  private void QueryMinDimLevelFallback(CommunicationMessage message, NetworkNode node)
  {
    if (message.Result != MessageResult.Success && message.Type == MessageType.Dali)
    {
      SetReadWriteStatus(true);
      return;
    }

    QueryMinDimLevel(message, node);
  }

  protected override void QueryMidnightLine(CommunicationMessage message)
  {
    // The device sends the midnight line high byte first. The bytes are swapped for BitConverter,
    // which reads little-endian on the usual platforms. Bytes 0xFF 0x88, for example, give -120.
    byte[] data = new byte[2];

    data[0] = message.Data[1];

    data[1] = message.Data[0];

    FillMidnightLine(BitConverter.ToInt16(data, 0));
  }

  protected void ReadLightScenesChannelOne(NetworkNode node, int maxNumberOfScenes)
  {
    // Reads the whole block in one request: 6 bytes for each scene counted at address 8. A count
    // of zero asks for zero bytes, and the cast to byte wraps above 42 scenes.
    ReadMemoryBank(86, 12, (byte)(6 * SceneCount), new Action<CommunicationMessage>((CommunicationMessage message) => { QueueChannelOneScenes(message, maxNumberOfScenes); }), node);
  }

  protected void ReadLightScenesChannelTwo(NetworkNode node, int maxNumberOfScenes)
  {
    ReadMemoryBank(86, 47, (byte)(6 * SceneCount), new Action<CommunicationMessage>((CommunicationMessage message) => { QueueChannelTwoScenes(message, maxNumberOfScenes); }), node);
  }

  /// <summary>
  /// This action queues the action to get the override mode of DynadimmerDualChannel.
  /// </summary>
  /// <param name="node">The node to get the data from.</param>
  protected void QueueOverrideMode(NetworkNode node)
  {
    ReadMemoryBank(86, 9, 1, new Action<CommunicationMessage>(QueryOverrideMode), node);
  }

  /// <summary>
  /// This action queues the action to get the timebased clock mode of DynadimmerDualChannel.
  /// </summary>
  /// <param name="node">The node to get the data from.</param>
  protected override void QueueTimeBasedClockMode(NetworkNode node)
  {
    ReadMemoryBank(86, 9, 1, new Action<CommunicationMessage>(QueryTimeBasedClockMode), node);
  }

  protected void QueryEnabledStatus(CommunicationMessage message)
  {
    AddEnabledStatus(Convert.ToBoolean(message.Data[0]));
  }

  protected void AddEnabledStatus(bool enabled)
  {
    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(enabled);
  }

  /// <summary>
  /// This action queues the action to get the midnight line of DynadimmerDualChannel.
  /// </summary>
  /// <param name="node">The node to get the data from.</param>
  protected override void QueueMidnightLine(NetworkNode node)
  {
    ReadMemoryBank(86, 6, 2, new Action<CommunicationMessage>(QueryMidnightLine), node);
  }

  protected void QueueChannelOneSceneCount(NetworkNode node, int maxNumberOfScenes)
  {
    ReadMemoryBank(86, 8, 1, new Action<CommunicationMessage>((CommunicationMessage message) => { QueryChannelOneSceneCount(message, maxNumberOfScenes); }), node);
  }

  protected void QueueChannelTwoSceneCount(NetworkNode node, int maxNumberOfScenes)
  {
    ReadMemoryBank(86, 46, 1, new Action<CommunicationMessage>((CommunicationMessage message) => { QueryChannelTwoSceneCount(message, maxNumberOfScenes); }), node);
  }

  protected override void QueryTimeBasedClockMode(CommunicationMessage message)
  {
    // Only bit 0 is time based. Bit 1 is the override flag and is ignored here.
    FillTimeBasedClockMode(Convert.ToBoolean(message.Data[0] & 1));
  }

  protected void QueryOverrideMode(CommunicationMessage message)
  {
    // A cleared bit 1 means override enabled, so a raw byte of 2 or 3 reads as false.
    AddOverrideMode(Convert.ToBoolean((message.Data[0] & 2) == 0));
  }

  protected void AddOverrideMode(bool overrideEnabled)
  {
    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Rows.Add(overrideEnabled);
  }

  /// <summary>
  /// SceneCount must be set before the scene read is queued, because ReadLightScenesChannelOne uses
  /// it for the length and QueueChannelOneScenes uses it for the loop. Both channels share this one
  /// field and _scenes, so a read of one channel has to finish before the other starts.
  /// </summary>
  protected void QueryChannelOneSceneCount(CommunicationMessage message, int maxNumberOfScenes)
  {
    SceneCount = message.Data[0];

    FillChannelOneSceneCount(SceneCount);

    List<Action> actions = new List<Action>() { () => ReadLightScenesChannelOne(message.Node, maxNumberOfScenes) };
    QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Read, message.Node);
  }

  protected void QueryChannelTwoSceneCount(CommunicationMessage message, int maxNumberOfScenes)
  {
    SceneCount = message.Data[0];

    FillChannelTwoSceneCount(SceneCount);

    List<Action> actions = new List<Action>() { () => ReadLightScenesChannelTwo(message.Node, maxNumberOfScenes) };
    QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Read, message.Node);
  }

  /// <summary>
  /// Decodes the scenes of channel one from the memory bank data.
  /// </summary>
  /// <param name="message">The message holding the scene data.</param>
  /// <param name="maxNumberOfScenes">max number of scenes that is supported for dynadimmer</param>
  protected override void QueueChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
  {
    // If the device reports more scenes than allowed, nothing is decoded and the check result is
    // passed on as false with an empty list.
    bool check = SceneCount <= maxNumberOfScenes;

    if (check)
    {
      int z = 0;

      for (int i = 0; i < SceneCount; i++)
      {
        int hour = message.Data[z];

        int minute = message.Data[1 + z];

        int dimLevel = message.Data[2 + z];

        // Fade is rebuilt big-endian from bytes 3 and 4, matching the write layout.
        int fade = (message.Data[3 + z] << 8) + message.Data[4 + z];

        // Hour or minute 255 marks an empty slot. It is skipped, but i still advances, so a scene
        // keeps its slot index.
        if (hour != 255 && minute != 255)
        {
          _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, i));
        }

        z += 6;
      }
    }

    FillChannelOneScenes(_scenes, check);
  }

  /// <summary>
  /// Decodes the scenes of channel two from the memory bank data.
  /// </summary>
  /// <param name="message">The message holding the scene data.</param>
  /// <param name="maxNumberOfScenes">max number of scenes that is supported for dynadimmer</param>
  protected override void QueueChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
  {
    bool check = SceneCount <= maxNumberOfScenes;

    if (check)
    {
      int z = 0;

      for (int i = 0; i < SceneCount; i++)
      {
        int hour = message.Data[z];

        int minute = message.Data[1 + z];

        int dimLevel = message.Data[2 + z];

        int fade = (message.Data[3 + z] << 8) + message.Data[4 + z];

        if (hour != 255 && minute != 255)
        {
          _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, i));
        }

        z += 6;
      }
    }

    FillChannelTwoScenes(_scenes, check);
  }

  /// <summary>
  /// Big-endian, the reverse of QueryMidnightLine. A value of -120, for example, gives 0xFF and
  /// 0x88.
  /// </summary>
  private static byte[] BytesFromShort(short value)
  {
    byte[] data = new byte[2];

    data[0] = (byte)(value >> 8);

    data[1] = (byte)value;

    return data;
  }

  /// <summary>
  /// Packs both modes into one byte. Bit 0 set means time based. Bit 1 is inverted: it is cleared
  /// when override is enabled. Example: time based with override disabled gives 1 + 2 = 3, and not
  /// time based with override enabled gives 0.
  /// </summary>
  private void StoreTimedBasedClockMode(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
  {
    int value = 0;

    value += timeReference ? 1 : 0;

    value += overrideEnabled ? 0 : 2;

    UnlockMemoryBank(86, node);

    WriteMemoryBank(86, 9, new byte[1] { (byte)value }, node);

    LockMemoryBank(86, node);
  }

  private void QueueModeBuffers(NetworkNode node)
  {
    ReadMemoryBank(86, 9, 1, new Action<CommunicationMessage>(StoreModeBuffers), node);
  }

  /// <summary>
  /// Only a reply for address 9 updates the buffers. Any other reply leaves the previous buffer
  /// values in place.
  /// </summary>
  private void StoreModeBuffers(CommunicationMessage message)
  {
    byte addr = message.Addr;

    if (addr == 9)
    {
      _timeBasedBuffer = (message.Data[0] & 1) == 1;

      // Bit 1 is inverted here too: a cleared bit reads as override enabled, which matches
      // StoreTimedBasedClockMode and QueryOverrideMode.
      _overrideModeBuffer = (message.Data[0] & 2) == 0;
    }
  }

  private void StoreLightScenes(int scenesCount, NetworkNode node)
  {
    WriteMemoryBank(86, 8, new byte[1] { (byte)scenesCount }, node);
  }

  private void StoreLightScenesTwo(int scenesCount, NetworkNode node)
  {
    WriteMemoryBank(86, 46, new byte[1] { (byte)scenesCount }, node);
  }

  /// <summary>
  /// This action is used to write the light scenes of channel one.
  /// </summary>
  /// <param name="scenes">The scenes to write.</param>
  /// <param name="node">The node to set the data for.</param>
  /// <param name="maxNumberOfScenes">max number of scenes that is supported for dynadimmer</param>
  protected void QueueLightScenesChannelOne(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
  {
    // Every scene is checked before the bank is unlocked, so an out-of-range scene throws before
    // anything is written.
    foreach (DynadimmerDualChannelScriptScene scene in scenes)
    {
      CheckForCorrectScene(scene);
    }

    UnlockMemoryBank(86, node);

    int counter = scenes.Count;

    StoreLightScenes(counter, node);

    // Pads the list to five entries with hour and minute 255. The decoders skip such records, so
    // slots left over from an earlier, longer schedule read as empty. The count stored above is
    // the real count taken before padding, and the padding also adds to the caller's list.
    for (; counter < 5; counter++)
    {
      scenes.Add(new DynadimmerDualChannelScriptScene(0, 255, 255, 255));
    }

    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();

    // Slots are written in hour, then minute order. Padding entries have hour 255, so they sort
    // last and the real scenes take the lowest slots that the count covers.
    List<DynadimmerDualChannelScriptScene> scenesOrdered = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

    for (int i = 0; i < scenesOrdered.Count; i++)
    {
      int index = i;

      StoreLightSceneChannelOne(scenesOrdered[index], index, node, maxNumberOfScenes);
    }

    LockMemoryBank(86, node);
  }

  /// <summary>
  /// This action is used to write the light scenes of channel two.
  /// </summary>
  /// <param name="scenesTwo">The scenes to write.</param>
  /// <param name="node">The node to set the data for.</param>
  /// <param name="maxNumberOfScenes">max number of scenes that is supported for dynadimmer</param>
  protected void QueueLightScenesChannelTwo(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
  {
    foreach (DynadimmerDualChannelScriptScene scene in scenesTwo)
    {
      CheckForCorrectScene(scene);
    }

    UnlockMemoryBank(86, node);

    int counter = scenesTwo.Count;

    StoreLightScenesTwo(counter, node);

    // Same padding and ordering rule as channel one, written from address 47 with the count at 46.
    for (; counter < 6; counter++)
    {
      scenesTwo.Add(new DynadimmerDualChannelScriptScene(0, 255, 255, 255));
    }

    FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();

    List<DynadimmerDualChannelScriptScene> scenesOrdered = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

    for (int i = 0; i < scenesOrdered.Count; i++)
    {
      int index = i;

      StoreLightSceneChannelTwo(scenesOrdered[index], index, node, maxNumberOfScenes);
    }

    LockMemoryBank(86, node);
  }

  /// <summary>
  /// Limits: fade 0..32767, dim level 0..255, hour 0..12, minute 0..59. The first value out of
  /// range throws ArgumentException.
  /// </summary>
  protected void CheckForCorrectScene(DynadimmerDualChannelScriptScene scene)
  {
    int fade = scene.Fade;

    int maxFade = 32767;

    if ((fade > maxFade) || (fade < 0))
    {
      throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fade", "32767"));
    }

    int dimLevel = scene.DimLevel;

    int maxDimLevel = 255;

    if ((dimLevel > maxDimLevel) || (dimLevel < 0))
    {
      throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dim Level", "255"));
    }

    // Hour tops out at 12, not 23.
    if ((scene.Hour > 12) || (scene.Hour < 0))
    {
      throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "12"));
    }

    if ((scene.Minute > 59) || (scene.Minute < 0))
    {
      throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "59"));
    }
  }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>() { 86 };
  }
}
