using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// Writes and reads the stepped dimming scenes, which all live in one device memory bank; every
/// read and write in this class targets the bank that UsedMemoryBanks reports.
/// </summary>
internal class DynadimmerFeature : DynadimSceneScheduler
{
  internal DynadimmerFeature(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
  }

  /// <inheritdoc/>
  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>() { (ushort)ConfigValues.oo(26) };
  }

  /// <summary>
  /// Resets the read state and starts reading the scenes from the device.
  /// </summary>
  /// <param name="node">The device</param>
  protected override void RunReadSequence(NetworkNode node)
  {
    // Reset before each read so the cursor and scenes from an earlier read don't carry into the
    // completion check in HandleSceneEntryMessage.
    SceneCursor = ConfigValues.oo(1);
    ExpectedSceneCount = ConfigValues.oo(1);
    StatusOk = ConfigValues.oo(0) != 0;
    Scenes.Clear();
    ReadSceneCount(node);
  }

  protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
  {
    // Every scene is checked before anything is queued, so one invalid scene throws and nothing is
    // written to the device.
    List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

    foreach (var scene in scenes)
    {
      // Only a zero fade, a zero minute, one of three fixed hours and a dim level within bounds
      // are accepted.
      if (scene.Fade != 0)
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                                   StringSource.ok(15279),
                                                                   StringSource.ok(14932)));
      if (scene.DimLevel > ConfigValues.oo(5) || scene.DimLevel < ConfigValues.oo(1))
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                                   StringSource.ok(14942),
                                                                   StringSource.ok(14922)));
      if (scene.Hour != ConfigValues.oo(11) && scene.Hour != 0 &&
          scene.Hour != ConfigValues.oo(4))
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                                   StringSource.ok(14924),
                                                                   StringSource.ok(14969)));
      if (scene.Minute != 0)
        throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                                   StringSource.ok(14953),
                                                                   StringSource.ok(14932)));
    }

    // The write runs later from the queue, using the scenes list captured here.
    QueueAction(() => WriteSortedScenes(scenes, node), FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConfigValues.oo(3), node);
  }

  protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
  {
    // The bank is unlocked before the first write and locked again after the last one.
    UnlockMemoryBank((ushort)ConfigValues.oo(26), node);
    WriteMidnightAndFlags(ConfigValues.oo(1), ConfigValues.oo(1) != 0, ConfigValues.oo(1) != 0, node);

    // The count is written before the entries; it is taken from the unsorted list, which has the
    // same length.
    int sceneCount = scenes.Count;
    WriteSceneCount(sceneCount, node);

    List<DynadimScriptScene> scriptScenes;
    // Entries are stored in time order, so a slot number follows hour then minute rather than the
    // order the caller gave.
    scriptScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
    for (int i = ConfigValues.oo(1); i < scriptScenes.Count; i += ConfigValues.oo(0))
      WriteSceneEntry(scriptScenes[i], i, node);

    LockMemoryBank((ushort)ConfigValues.oo(26), node);
  }

  /// <summary>
  /// Communicate to device that a value needs to be saved in memory
  /// </summary>
  /// <param name="midnightLine">The value for midnight line</param>
  /// <param name="timeReference">Time reference</param>
  /// <param name="overrideEnabled">Whether override is enabled</param>
  /// <param name="node">The network node</param>
  protected virtual void WriteMidnightAndFlags(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
  {
    // The midnight line is stored as a big-endian ushort.
    byte[] getAddress = Conversion.ToBigEndianByteArray((ushort)midnightLine);
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(3), getAddress, node);

    byte[] timeReferenceData = new byte[ConfigValues.oo(0)];
    timeReferenceData[ConfigValues.oo(1)] = Convert.ToByte(timeReference);
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(4), timeReferenceData, node);

    byte[] overrideData = new byte[ConfigValues.oo(0)];
    overrideData[ConfigValues.oo(1)] = Convert.ToByte(overrideEnabled);
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(14), overrideData, node);
  }

  /// <summary>
  /// Communicate to the device that the scene count needs to be saved in memory
  /// </summary>
  protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
  {
    byte[] countData = new byte[ConfigValues.oo(0)];
    countData[ConfigValues.oo(1)] = (byte)scenesCount;
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(27), countData, node);
  }

  /// <summary>
  /// Communicate to the device that the scene needs to be saved in memory
  /// </summary>
  /// <param name="scene">The scene that needs to be stored</param>
  protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
  {
    // Each scene has a fixed-size slot after a base offset. ReadSceneEntry and
    // HandleSceneEntryMessage use the same base and stride, so a change here must be made in all
    // three. The cast to byte means base plus index times stride must fit in a byte.
    int totalOffsetSize = ConfigValues.oo(28) + sceneNumber * ConfigValues.oo(17);

    byte[] hourData = new byte[ConfigValues.oo(0)];
    hourData[ConfigValues.oo(1)] = (byte)scene.Hour;
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)totalOffsetSize, hourData, node);

    byte[] minuteData = new byte[ConfigValues.oo(0)];
    minuteData[ConfigValues.oo(1)] = (byte)scene.Minute;
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)(totalOffsetSize + ConfigValues.oo(0)), minuteData, node);

    byte[] dimLevelData = new byte[ConfigValues.oo(0)];
    dimLevelData[ConfigValues.oo(1)] = (byte)scene.DimLevel;
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)(totalOffsetSize + ConfigValues.oo(2)), dimLevelData, node);

    // Fade is written as a big-endian ushort.
    WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)(totalOffsetSize + ConfigValues.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
  }

  /// <summary>
  /// A method to read the number of scenes on the device.
  /// </summary>
  /// <param name="node">The device</param>
  protected virtual void ReadSceneCount(NetworkNode node)
  {
    // The count is read first because it decides how many scene reads get queued.
    ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(27), (byte)ConfigValues.oo(0), message => HandleSceneCountMessage(message, node), node);
  }

  /// <summary>
  /// A method to read the scene settings on the device.
  /// </summary>
  /// <param name="node">The device</param>
  protected virtual void ReadConfiguration(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(14), (byte)ConfigValues.oo(0), __nbd7333b06d436e7cae2560e0, node);
    ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(4), (byte)ConfigValues.oo(0), __n5af0acca57065538ce20fc86, node);
    ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(3), (byte)ConfigValues.oo(2), en, node);
  }

  /// <summary>
  /// A method to read a scene on the device.
  /// </summary>
  /// <param name="sceneIndex">The index of the scene</param>
  /// <param name="node">The device</param>
  protected virtual void ReadSceneEntry(int sceneIndex, NetworkNode node)
  {
    int totalOffsetSize = ConfigValues.oo(28) + sceneIndex * ConfigValues.oo(17);
    ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)totalOffsetSize, (byte)ConfigValues.oo(17), HandleSceneEntryMessage, node);
  }

  /// <summary>
  /// Handles the response message of a scene count read.
  /// </summary>
  /// <param name="message">The response message</param>
  /// <param name="node">The device</param>
  private void HandleSceneCountMessage(CommunicationMessage message, NetworkNode node)
  {
    ExpectedSceneCount = (int)message.Data[ConfigValues.oo(1)];
    // A count above the limit stops here: no configuration or scene reads are queued, and the
    // completion call in HandleSceneEntryMessage is never reached.
    if (ExpectedSceneCount > ConfigValues.oo(2))
      return;

    List<Action> actions = new List<Action>();
    actions.Add(() => ReadConfiguration(node));

    for (int i = ConfigValues.oo(1); i < ExpectedSceneCount; i += ConfigValues.oo(0))
    {
      // Copy the loop variable so each queued lambda keeps its own index; the for variable is
      // shared across iterations.
      int sceneIndex = i;
      actions.Add(() => ReadSceneEntry(sceneIndex, node));
    }

    QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConfigValues.oo(2), node);
  }

  /// <summary>
  /// Extracts scene data from a 'read scene' message.
  /// </summary>
  /// <param name="message">The message that contains the scene info.</param>
  private void HandleSceneEntryMessage(CommunicationMessage message)
  {
    SceneCursor += ConfigValues.oo(0);

    // The scene id comes from the reply address by inverting the slot formula, so it doesn't
    // depend on reply order, while Scenes keeps arrival order.
    int id = (message.Addr - ConfigValues.oo(28)) / ConfigValues.oo(17);
    int hour = message.Data[ConfigValues.oo(1)];
    int minute = message.Data[ConfigValues.oo(0)];
    int dimLevel = message.Data[ConfigValues.oo(2)];
    // Fade is rebuilt from two data bytes, the first shifted up as the high part.
    int fade = (message.Data[ConfigValues.oo(7)] << ConfigValues.oo(14)) + message.Data[ConfigValues.oo(3)];

    Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, id));

    // Completion fires once, when the number of handled replies reaches the count read earlier.
    if (SceneCursor == ExpectedSceneCount)
      ds(Scenes, StatusOk);
  }
}
