/*
 * Moves dynamic-dimming settings and a timed scene schedule between local DataTables and a network
 * node. Writes pack values into byte arrays for WriteCommandEntry. Reads issue ReadMemoryBank or
 * ReadCommand requests whose replies arrive in the Handle* callbacks. Reading the scene list is a
 * chain: RequestSceneList resets the shared _scenes, _numberOfScenes and _numberOfScenesRetrieved
 * fields. HandleSceneListRead then stores the expected count and queues entry reads, and
 * HandleSceneEntryRead collects entries until the two counters match, then sorts and reports them.
 */
using System.Collections.Generic;
using static Utility.FeatureSet;
using System.Linq;

internal partial class DynadimSceneFeature : FeatureBase
{
    /// <summary>
    /// Registers a single-column table for each of two settings, a bool column under
    /// Dynadim.Enabled and an int column under Dynadim.MidnightLine, so read handlers have a typed
    /// place to store rows.
    /// </summary>
    public DynadimSceneFeature(CommLayer.ICommunicationManager commManager)
      : base(commManager)
    {
      System.Data.DataTable table1 = new System.Data.DataTable(Dynadim.Enabled);
      table1.Columns.Add(StringTable.uz(4900), typeof (bool));
      this.FeatureData.Add(Dynadim.Enabled, table1);
      System.Data.DataTable table2 = new System.Data.DataTable(Dynadim.MidnightLine);
      table2.Columns.Add(StringTable.uz(4925), typeof (int));
      this.FeatureData.Add(Dynadim.MidnightLine, table2);
    }

    /// <summary>
    /// The bank reported here is the same constant passed to ReadMemoryBank by ReadMidnightLine,
    /// ReadSceneEnabled, ReadScenesFromMemory and ReadSceneEntries.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
      return new List<ushort>() { (ushort) ConstantResolver.vc(99) };
    }

    /// <summary>
    /// Rebuilds the whole schedule as one batch. The first queued action clears the node's scenes,
    /// then each supplied scene is written in time order, then the remaining slots below a fixed
    /// bound are filled with a placeholder scene.
    /// </summary>
    public override void SetScenes(
      List<FeatureDynadimmer.DynadimScriptScene> scenes,
      NetworkLayout.NetworkNode node,
      int maxNumberOfScenes)
    {
      this.FeatureData[Dynadim.Scenes].Rows.Clear();
      List<System.Action> commands = new List<System.Action>();
      commands.Add(new System.Action(() => this.ClearScenes(node)));
      // Slot numbers follow time of day, not input order: given scenes at 22:00 and 06:30, the
      // 06:30 scene gets the first slot.
      List<FeatureDynadimmer.DynadimScriptScene> orderedScenes = scenes.OrderBy<FeatureDynadimmer.DynadimScriptScene, int>(x => x.Hour).ThenBy<FeatureDynadimmer.DynadimScriptScene, int>(x => x.Minute).ToList<FeatureDynadimmer.DynadimScriptScene>();
      int index = ConstantResolver.vc(1);
      foreach (FeatureDynadimmer.DynadimScriptScene scene in orderedScenes)
      {
        // The lambda captures this copy, not index; capturing index would give every queued write
        // the final loop value.
        int sceneNumber = index;
        // Validation runs while the list is built and before QueueActions, so an out-of-range
        // scene throws with nothing queued for the node.
        this.ValidateScene(scene);
        commands.Add(new System.Action(() => this.WriteSceneEntry(scene, sceneNumber, node, maxNumberOfScenes)));
        index += ConstantResolver.vc(0);
      }
      // Continues numbering after the last real scene; if the sorted scenes already reached the
      // bound, no padding is added.
      for (; index < ConstantResolver.vc(4); index += ConstantResolver.vc(0))
      {
        int sceneNumber = index;
        // Two of the placeholder's arguments use the same constant that HandleSceneEntryRead
        // compares against when deciding to drop an entry.
        commands.Add(new System.Action(() => this.WriteSceneEntry(new FeatureDynadimmer.DynadimScriptScene(ConstantResolver.vc(1), ConstantResolver.vc(86), ConstantResolver.vc(105), ConstantResolver.vc(105)), sceneNumber, node, maxNumberOfScenes)));
      }
      this.QueueActions(commands, Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus) ConstantResolver.vc(3), node);
    }

    /// <summary>
    /// Packs one scene into a fixed-length buffer. Fade and the scaled DimLevel are each split into
    /// a high and a low byte, while Minute, Hour and the slot number take one masked byte each.
    /// Masking keeps only low bits, so range limits are enforced only by ValidateScene in
    /// SetScenes.
    /// </summary>
    public override void WriteSceneEntry(
      FeatureDynadimmer.DynadimScriptScene scene,
      int sceneNumber,
      NetworkLayout.NetworkNode node,
      int maxNumberOfScenes)
    {
      byte[] data = new byte[ConstantResolver.vc(15)];
      data[ConstantResolver.vc(1)] = (byte) (scene.Fade >> ConstantResolver.vc(14) & ConstantResolver.vc(90));
      data[ConstantResolver.vc(0)] = (byte) (scene.Fade & ConstantResolver.vc(90));
      // DimLevel is multiplied by a factor before splitting, and HandleSceneEntryRead divides by
      // the same constant, so the level round-trips.
      data[ConstantResolver.vc(2)] = (byte) (scene.DimLevel * ConstantResolver.vc(86) >> ConstantResolver.vc(14) & ConstantResolver.vc(90));
      data[ConstantResolver.vc(6)] = (byte) (scene.DimLevel * ConstantResolver.vc(86) & ConstantResolver.vc(90));
      data[ConstantResolver.vc(3)] = (byte) (scene.Minute & ConstantResolver.vc(90));
      data[ConstantResolver.vc(4)] = (byte) (scene.Hour & ConstantResolver.vc(90));
      data[ConstantResolver.vc(13)] = (byte) (sceneNumber & ConstantResolver.vc(90));
      this.WriteCommandEntry((ushort) ConstantResolver.vc(100), (byte) ConstantResolver.vc(101), data, node, ConstantResolver.vc(0) != 0);
    }

    /// <summary>
    /// The reply to ReadEnabledState reaches HandleEnabledRead, which adds the single row back to
    /// the table cleared here.
    /// </summary>
    internal void QueueEnabledRead(NetworkLayout.NetworkNode node)
    {
      this.FeatureData[Dynadim.Enabled].Clear();
      this.QueueAction(new System.Action(() => this.ReadEnabledState(node)), Dynadim.Enabled, (CommLayerInterface.ReadWriteStatus) ConstantResolver.vc(2), node);
    }

    /// <summary>
    /// Nothing in this write path adds a row back, so the Enabled table stays empty after the write
    /// is queued.
    /// </summary>
    internal void QueueEnabledWrite(bool enabled, NetworkLayout.NetworkNode node)
    {
      this.FeatureData[Dynadim.Enabled].Rows.Clear();
      this.QueueAction(new System.Action(() => this.WriteEnabledCommand(enabled, node)), Dynadim.Enabled, (CommLayerInterface.ReadWriteStatus) ConstantResolver.vc(3), node);
    }

    /// <summary>
    /// Checks Fade, DimLevel, Hour and Minute, in that order, against inclusive bounds and throws
    /// ArgumentException for the first failing field, with a message naming that field and its
    /// range.
    /// </summary>
    protected void ValidateScene(FeatureDynadimmer.DynadimScriptScene scene)
    {
      if (scene.Fade > ConstantResolver.vc(90) || scene.Fade < ConstantResolver.vc(1))
        throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object) StringTable.uz(4908), (object) StringTable.uz(4883)));
      if (scene.DimLevel > ConstantResolver.vc(86) || scene.DimLevel < ConstantResolver.vc(1))
        throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object) StringTable.uz(4893), (object) StringTable.uz(4865)));
      if (scene.Hour > ConstantResolver.vc(35) || scene.Hour < ConstantResolver.vc(1))
        throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object) StringTable.uz(4875), (object) StringTable.uz(4990)));
      if (scene.Minute > ConstantResolver.vc(78) || scene.Minute < ConstantResolver.vc(1))
        throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, (object) StringTable.uz(4987), (object) StringTable.uz(4972)));
    }

    /// <summary>
    /// The value's array position must match the single bool column added in the constructor.
    /// </summary>
    protected void AddEnabledRow(bool enabled)
    {
      object[] values = new object[ConstantResolver.vc(0)];
      values[ConstantResolver.vc(1)] = (object) enabled;
      this.FeatureData[Dynadim.Enabled].Rows.Add(values);
    }

    /// <summary>
    /// Reads from a memory bank and passes the reply to HandleEnabledRead.
    /// </summary>
    protected virtual void ReadEnabledState(NetworkLayout.NetworkNode node) => this.ReadMemoryBank((ushort) ConstantResolver.vc(102), (byte) ConstantResolver.vc(4), (byte) ConstantResolver.vc(0), new System.Action<CommLayerInterface.CommunicationMessage>(this.HandleEnabledRead), node);

    /// <summary>
    /// Hands the reply to HandleDimLevelRead; the lambda captures node because the callback itself
    /// only receives the message.
    /// </summary>
    protected override void ReadSceneCount(NetworkLayout.NetworkNode node) => this.ReadCommand(ConstantResolver.vc(98), (System.Action<CommLayerInterface.CommunicationMessage>) (message => this.HandleDimLevelRead(message, node)), node);

    /// <summary>
    /// The reply is decoded by HandleMidnightLineRead.
    /// </summary>
    protected override void ReadMidnightLine(NetworkLayout.NetworkNode node) => this.ReadMemoryBank((ushort) ConstantResolver.vc(99), (byte) ConstantResolver.vc(3), (byte) ConstantResolver.vc(2), new System.Action<CommLayerInterface.CommunicationMessage>(this.HandleMidnightLineRead), node);

    protected override void ReadSceneEnabled(NetworkLayout.NetworkNode node) => this.ReadMemoryBank((ushort) ConstantResolver.vc(99), (byte) ConstantResolver.vc(26), (byte) ConstantResolver.vc(0), new System.Action<CommLayerInterface.CommunicationMessage>(this.HandleSceneEnabledRead), node);

    /// <summary>
    /// Must run before any entry reply arrives, because HandleSceneEntryRead appends to _scenes and
    /// compares both counters; without the reset, entries from an earlier read would mix in.
    /// </summary>
    protected override void RequestSceneList(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
      this._scenes = new List<FeatureDynadimmer.DynadimScriptScene>();
      this._numberOfScenesRetrieved = ConstantResolver.vc(1);
      this._numberOfScenes = ConstantResolver.vc(1);
      this.ReadScenesFromMemory(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Sends a two-byte payload: a fixed first byte and a second byte chosen between two constants
    /// by the flag.
    /// </summary>
    protected virtual void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
      byte[] data = new byte[ConstantResolver.vc(2)];
      data[ConstantResolver.vc(0)] = (byte) ConstantResolver.vc(6);
      data[ConstantResolver.vc(1)] = (byte) (enabled ? ConstantResolver.vc(0) : ConstantResolver.vc(1));
      this.WriteCommandEntry((ushort) ConstantResolver.vc(100), (byte) ConstantResolver.vc(0), data, node, ConstantResolver.vc(0) != 0);
    }

    /// <summary>
    /// Splits the value into a high byte and a low byte; HandleMidnightLineRead reverses this by
    /// swapping the reply bytes.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
    {
      byte num1 = (byte) (midnightLine >> ConstantResolver.vc(14) & ConstantResolver.vc(90));
      // The byte cast keeps only the low 8 bits of midnightLine.
      byte data = (byte) midnightLine;
      byte[] command = new byte[ConstantResolver.vc(2)];
      command[ConstantResolver.vc(1)] = num1;
      command[ConstantResolver.vc(0)] = data;
      this.WriteCommandEntry((ushort) ConstantResolver.vc(100), (byte) ConstantResolver.vc(103), command, node, ConstantResolver.vc(0) != 0);
    }

    protected override void CommandDynamic(
      bool timeBased,
      NetworkLayout.NetworkNode node)
    {
      // When timeBased is false, the array keeps its zero initialisation.
      byte[] data = new byte[ConstantResolver.vc(0)];
      if (timeBased)
        data[ConstantResolver.vc(1)] = (byte) ConstantResolver.vc(0);
      this.WriteCommandEntry((ushort) ConstantResolver.vc(100), (byte) ConstantResolver.vc(104), data, node, ConstantResolver.vc(0) != 0);
    }

    protected virtual void HandleEnabledRead(
      CommLayerInterface.CommunicationMessage message)
    {
      // Masks one reply byte, compares it with a threshold and stores the result as the table's
      // row.
      this.AddEnabledRow((message.Data[ConstantResolver.vc(1)] & ConstantResolver.vc(14)) > ConstantResolver.vc(1));
    }

    protected override void HandleMidnightLineRead(
      CommLayerInterface.CommunicationMessage message)
    {
      // The two reply bytes are placed in swapped positions before BitConverter.ToInt16, which
      // reads in the machine's byte order; the signed 16-bit result is then widened to int.
      byte[] data = new byte[ConstantResolver.vc(2)];
      data[ConstantResolver.vc(1)] = message.Data[ConstantResolver.vc(0)];
      data[ConstantResolver.vc(0)] = message.Data[ConstantResolver.vc(1)];
      this.ic((int) System.BitConverter.ToInt16(data, ConstantResolver.vc(1)));
    }

    protected override void HandleSceneEnabledRead(
      CommLayerInterface.CommunicationMessage message)
    {
      // Convert.ToBoolean on a byte yields true for any nonzero value.
      this.ib(System.Convert.ToBoolean(message.Data[ConstantResolver.vc(1)]));
    }

    /// <summary>
    /// Runs once per entry reply. Each entry is kept unless either of two reply bytes equals the
    /// placeholder constant. Results are reported only when _numberOfScenesRetrieved equals
    /// _numberOfScenes exactly; if fewer replies arrive nothing is reported, and extra replies
    /// never match again.
    /// </summary>
    protected override void HandleSceneEntryRead(
      CommLayerInterface.CommunicationMessage message,
      int maxNumberOfScenes)
    {
      this._numberOfScenesRetrieved += ConstantResolver.vc(0);
      int extra = message.Data[ConstantResolver.vc(1)];
      int sceneIndex = message.Data[ConstantResolver.vc(0)];
      int marker = message.Data[ConstantResolver.vc(2)];
      int hour = (message.Data[ConstantResolver.vc(4)] << ConstantResolver.vc(14)) + message.Data[ConstantResolver.vc(13)];
      int level = ((message.Data[ConstantResolver.vc(6)] << ConstantResolver.vc(14)) + message.Data[ConstantResolver.vc(3)]) / ConstantResolver.vc(86);
      if (sceneIndex != ConstantResolver.vc(105) && marker != ConstantResolver.vc(105))
        this._scenes.Add(new FeatureDynadimmer.DynadimScriptScene(hour, level, sceneIndex, marker, extra));
      if (this._numberOfScenesRetrieved != this._numberOfScenes)
        return;
      // After sorting by time, checks that the scene indices form an unbroken sequence. The first
      // gap flips contiguous and stops the scan, and the list and flag then go to ib.
      this._scenes = this._scenes.OrderBy<FeatureDynadimmer.DynadimScriptScene, int>(x => x.Hour).ThenBy<FeatureDynadimmer.DynadimScriptScene, int>(x => x.Minute).ToList<FeatureDynadimmer.DynadimScriptScene>();
      int expectedIndex = ConstantResolver.vc(1);
      bool contiguous = ConstantResolver.vc(0) != 0;
      foreach (FeatureDynadimmer.DynadimScriptScene scene in this._scenes)
      {
        if (scene.SceneIndex != expectedIndex)
        {
          contiguous = ConstantResolver.vc(1) != 0;
          break;
        }
        expectedIndex += ConstantResolver.vc(0);
      }
      this.ib(this._scenes, contiguous);
    }

    /// <summary>
    /// Stores the count from the reply as the target HandleSceneEntryRead waits for. It then adds
    /// entry reads to the existing Scenes sub-queue so they run within the same batch.
    /// </summary>
    protected virtual void HandleSceneListRead(
      CommLayerInterface.CommunicationMessage message,
      NetworkLayout.NetworkNode node,
      int maxNumberOfScenes)
    {
      this._numberOfScenes = message.Data[ConstantResolver.vc(1)];
      this.id(this._numberOfScenes);
      List<System.Action> actions = new List<System.Action>();
      // The same delegate is added repeatedly; each call issues a ReadMemoryBank request with
      // identical bank, length and offset arguments.
      System.Action readEntries = () => this.ReadSceneEntries(node, ConstantResolver.vc(4));
      for (int index = ConstantResolver.vc(1); index < this._numberOfScenes; index += ConstantResolver.vc(0))
        actions.Add(readEntries);
      this.QueueActionsToExistingSubQueue(actions, Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus) ConstantResolver.vc(2), node);
    }

    protected override void HandleDimLevelRead(
      CommLayerInterface.CommunicationMessage message,
      NetworkLayout.NetworkNode node)
    {
      // A DALI reply with this result marks the read/write status and falls back to
      // ReadSceneSchedule under MinDimLevel. That reply returns to this handler, so a second such
      // reply queues the fallback again.
      if ((int) message.Result != ConstantResolver.vc(0) && message.Type == CommLayerInterface.MessageType.Dali)
      {
        this.SetReadWriteStatus(ConstantResolver.vc(0) != 0);
        this.QueueActionsToExistingSubQueue(new List<System.Action>()
        {
          new System.Action(() => this.ReadSceneSchedule(node))
        }, Dynadim.MinDimLevel, (CommLayerInterface.ReadWriteStatus) ConstantResolver.vc(2), node);
        return;
      }
      int level = message.Data[ConstantResolver.vc(1)];
      // DALI replies carry arc power, which is converted to a light level before being reported.
      if (message.Type == CommLayerInterface.MessageType.Dali)
        level = Utility.Dali.ArcPowerToLightLevel(level);
      this.ib(level);
    }

    protected virtual void ReadSceneSchedule(
      NetworkLayout.NetworkNode node)
    {
      // Routes the reply back to HandleDimLevelRead with the captured node.
      this.ReadMemoryBank((ushort) ConstantResolver.vc(106), (byte) ConstantResolver.vc(107), (byte) ConstantResolver.vc(0), (System.Action<CommLayerInterface.CommunicationMessage>) (message => this.HandleDimLevelRead(message, node)), node);
    }

    protected virtual void ReadScenesFromMemory(
      NetworkLayout.NetworkNode node,
      int maxNumberOfScenes)
    {
      // First step of the list read; its reply supplies the scene count to HandleSceneListRead.
      this.ReadMemoryBank((ushort) ConstantResolver.vc(99), (byte) ConstantResolver.vc(15), (byte) ConstantResolver.vc(0), (System.Action<CommLayerInterface.CommunicationMessage>) (message => this.HandleSceneListRead(message, node, maxNumberOfScenes)), node);
    }

    protected virtual void ReadSceneEntries(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
      // Reads a single scene entry; the reply is decoded by HandleSceneEntryRead.
      this.ReadMemoryBank((ushort) ConstantResolver.vc(99), (byte) ConstantResolver.vc(14), (byte) ConstantResolver.vc(15), (System.Action<CommLayerInterface.CommunicationMessage>) (message => this.HandleSceneEntryRead(message, maxNumberOfScenes)), node);
    }

    /// <summary>
    /// Sends the clear command with a zero-filled payload; SetScenes queues it ahead of every entry
    /// write.
    /// </summary>
    protected void ClearScenes(NetworkLayout.NetworkNode node) => this.WriteCommandEntry((ushort) ConstantResolver.vc(100), (byte) ConstantResolver.vc(108), new byte[ConstantResolver.vc(0)], node, ConstantResolver.vc(0) != 0);
}
