/*
 * Reads and writes a node's dimming settings (scene list, enabled flag, midnight line, time-based
 * and override mode) as memory bank reads and writes. All bank numbers, offsets, lengths and masks
 * come from ChangeFlags.vc. Writing a scene list runs in one unlocked window: write the count,
 * pad, sort, write each scene into its slot, then lock. Reading scenes takes two steps: the count
 * is read first, and its reply queues a read of the scene block sized by SceneCount. The
 * time-based and override flags share one byte, so each update reads both into buffers and then
 * writes them back together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using FeatureDynadimmer;
using FeatureSet = Utility.FeatureSet;

/// <summary>
/// Implements the hooks of DynadimOverrideHandler for one memory layout, routing each read's reply
/// to a handler that turns the data into feature rows.
/// </summary>
internal class DynadimmerFeature : DynadimOverrideHandler {
   /// <summary>
   /// Last time-based and override values read from the device by ApplyModeFlags; a write of one
   /// flag copies the other from here.
   /// </summary>
   protected bool _timeBasedBuffer = false;
   protected bool _overrideModeBuffer = false;

   internal DynadimmerFeature(ICommunicationManager commManager) : base(commManager) { }

   /// <summary>
   /// Reset by WriteScenes, then set from the device's reply in ProcessSceneMessage; ReadSceneBank
   /// uses it to size its read and HandleSceneMessage uses it as its loop bound.
   /// </summary>
   protected System.Int32 SceneCount { get; set; }

   public override void ApplyScenes(System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes) {
      // The scene write runs later through the queue, under the Scenes feature, not in this call.
      QueueAction(() => WriteSceneList(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ChangeFlags.vc(3), node);
   }

   public override void QueueTimeBasedFlagWrite(System.Boolean timeBased, NetworkLayout.NetworkNode node) {
      FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
      var actions = new List<Action>();
      // Reading first refreshes _overrideModeBuffer, so the write keeps the device's override bit
      // and changes only the time-based flag; this holds only if the read's reply reaches
      // ApplyModeFlags before the write action runs.
      actions.Add(() => ReadModeFlags(node));
      actions.Add(() => WriteModeFlags(node, timeBased, _overrideModeBuffer));
      QueueActions(actions, FeatureSet.Dynadim.TimeBased, (CommLayerInterface.ReadWriteStatus)ChangeFlags.vc(3), node);
   }

   public override void ApplyScene(FeatureDynadimmer.DynadimScriptScene scene, System.Int32 sceneNumber, NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
      // Each scene has a fixed-size slot after a base offset, so scene n starts at base + n × slot
      // size; scene 2 starts two slots past the base.
      Byte address = (Byte)(ChangeFlags.vc(18) + sceneNumber * ChangeFlags.vc(4));
      Byte[] Data = new Byte[ChangeFlags.vc(4)];
      // Every field is masked to one byte; fade takes two bytes, its shifted high part and its low
      // part, which HandleSceneMessage joins again.
      Data[ChangeFlags.vc(1)] = (Byte)(scene.Hour & ChangeFlags.vc(90));
      Data[ChangeFlags.vc(0)] = (Byte)(scene.Minute & ChangeFlags.vc(90));
      Data[ChangeFlags.vc(2)] = (Byte)(scene.DimLevel & ChangeFlags.vc(90));
      Data[ChangeFlags.vc(6)] = (Byte)(scene.Fade >> ChangeFlags.vc(14) & ChangeFlags.vc(90));
      Data[ChangeFlags.vc(3)] = (Byte)(scene.Fade & ChangeFlags.vc(90));
      // No unlock or lock here; WriteSceneList unlocks the bank before it calls this for each
      // scene and locks it afterwards.
      WriteMemoryBank((System.UInt16)ChangeFlags.vc(99), address, Data, node);
   }

   internal override void UpdateOverrideState(System.Boolean overrideEnabled, NetworkLayout.NetworkNode node) {
      FeatureData[FeatureSet.Dynadim.Override].Clear();
      var actions = new List<Action>();
      actions.Add(() => ReadModeFlags(node));
      // Mirrors QueueTimeBasedFlagWrite: the buffered time-based value is written back and only
      // the override bit takes the new value.
      actions.Add(() => WriteModeFlags(node, _timeBasedBuffer, overrideEnabled));
      QueueActions(actions, FeatureSet.Dynadim.Override, (CommLayerInterface.ReadWriteStatus)ChangeFlags.vc(3), node);
   }

   protected override void WriteEnabledCommand(System.Boolean enabled, NetworkLayout.NetworkNode node) {
      // The write is wrapped in unlock and lock of the same bank.
      UnlockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
      Byte[] data = new Byte[ChangeFlags.vc(0)];
      data[ChangeFlags.vc(1)] = Utility.Conversion.ToByte(enabled);
      WriteMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(3), data, node);
      LockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
   }

   protected override void ReadEnabledStatus(NetworkLayout.NetworkNode node) {
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(3), (Byte)ChangeFlags.vc(0), ApplyEnabledReply, node);
   }

   protected override void WriteMinDimLevel(NetworkLayout.NetworkNode node) {
      // Issues a read, not a write, on a different bank; the lambda captures the node so
      // ProcessMessageWithNode receives it with the reply.
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(110), (Byte)ChangeFlags.vc(3), (Byte)ChangeFlags.vc(0), message => ProcessMessageWithNode(message, node), node);
   }

   protected override void WriteScenes(NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
      // Starts a fresh scene read: empties _scenes and resets SceneCount, then reads the slot
      // count, whose reply goes to ProcessSceneMessage.
      _scenes = new List<DynadimScriptScene>();
      SceneCount = ChangeFlags.vc(1);
      ReadSceneSlots(node, maxNumberOfScenes);
   }

   protected override void WriteMidnightLineValue(System.Int32 midnightLine, NetworkLayout.NetworkNode node) {
      UnlockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
      // midnightLine is cast to Int16 before ShortToBytes splits it, so values outside the Int16
      // range wrap.
      WriteMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(4), ShortToBytes((System.Int16)midnightLine), node);
      LockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
   }

   protected override void ReadSceneBank(NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
      // The read length is slot size × SceneCount cast to a byte, so it depends on the count read
      // just before.
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(18), (Byte)(ChangeFlags.vc(4) * SceneCount), message => HandleSceneMessage(message, maxNumberOfScenes), node);
   }

   protected override void ReadOverrideMemory(NetworkLayout.NetworkNode node) {
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(15), (Byte)ChangeFlags.vc(0), OnOverrideReadCompleted, node);
   }

   protected override void WriteTimeBased(NetworkLayout.NetworkNode node) {
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(15), (Byte)ChangeFlags.vc(0), HandleTimeBasedMessage, node);
   }

   protected override void ApplyEnabledReply(CommunicationMessage message) {
      // Only the first reply byte is used; any nonzero value counts as enabled.
      AddEnabledRow(Convert.ToBoolean(message.Data[ChangeFlags.vc(1)]));
   }

   protected override void WriteMidnightLine(NetworkLayout.NetworkNode node) {
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(4), (Byte)ChangeFlags.vc(2), HandleMessage, node);
   }

   protected override void ReadSceneSlots(NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
      // The reply carries the number of stored scenes, which ProcessSceneMessage turns into the
      // scene block read.
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(14), (Byte)ChangeFlags.vc(0), message => ProcessSceneMessage(message, maxNumberOfScenes), node);
   }

   protected override void HandleTimeBasedMessage(CommunicationMessage message) {
      // Only the bits kept by the mask decide the time-based flag.
      AddTimeBasedRow(Convert.ToBoolean(message.Data[ChangeFlags.vc(1)] & ChangeFlags.vc(0)));
   }

   protected override void OnOverrideReadCompleted(CommunicationMessage message) {
      AddOverrideRow(Convert.ToBoolean((message.Data[ChangeFlags.vc(1)] & ChangeFlags.vc(2)) == ChangeFlags.vc(1)));
   }

   protected void ProcessSceneMessage(CommunicationMessage message, Int32 maxNumberOfScenes) {
      // The count from the device is stored before the scene block read is queued, because
      // ReadSceneBank sizes its read from it.
      SceneCount = message.Data[ChangeFlags.vc(1)];
      AddNumberOfScenesRow(SceneCount);
      var actions = new List<Action>();
      actions.Add(() => ReadSceneBank(message.Node, maxNumberOfScenes));
      // Joins the existing Scenes sub-queue so the block read stays part of the same scene
      // operation.
      QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ChangeFlags.vc(2), message.Node);
   }

   protected override void HandleSceneMessage(CommunicationMessage message, Int32 maxNumberOfScenes) {
      // Records are parsed only when reloadScenes is true; otherwise AddSceneRows receives _scenes
      // unchanged.
      var reloadScenes = (SceneCount > maxNumberOfScenes ? 1 : 0) == ChangeFlags.vc(1);
      Int32 hour, minute, fade, dimLevel;
      Int32 p = ChangeFlags.vc(1);
      if (reloadScenes) {
         // p steps one slot size per record, reading each field at the same offsets ApplyScene
         // writes to; x becomes the scene's number.
         for (int x = ChangeFlags.vc(1); x < SceneCount; x += ChangeFlags.vc(0)) {
            hour = message.Data[p];
            minute = message.Data[ChangeFlags.vc(0) + p];
            dimLevel = message.Data[ChangeFlags.vc(2) + p];
            fade = (message.Data[ChangeFlags.vc(6) + p] << ChangeFlags.vc(14)) + message.Data[ChangeFlags.vc(3) + p];
            // Slots whose hour or minute holds the placeholder value written by the padding in
            // WriteSceneList are skipped.
            if (hour != ChangeFlags.vc(105) && minute != ChangeFlags.vc(105)) {
               _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, x));
            }

            p += ChangeFlags.vc(4);
         }
      }
      AddSceneRows(_scenes, reloadScenes);
   }

   /// <summary>
   /// One element takes the value shifted right, the other its low byte, the split
   /// HandleSceneMessage-style readers reverse.
   /// </summary>
   private static System.Byte[] ShortToBytes(System.Int16 value) {
      Byte[] data = new Byte[ChangeFlags.vc(2)];
      data[ChangeFlags.vc(1)] = (Byte)(value >> ChangeFlags.vc(14));
      data[ChangeFlags.vc(0)] = (Byte)value;
      return data;
   }

   /// <summary>
   /// The byte is the sum of two ChangeFlags values, one chosen by the time flag and one by the
   /// override flag.
   /// </summary>
   private void WriteModeFlags(NetworkLayout.NetworkNode node, Boolean timeReference = false, Boolean overrideEnabled = false) {
      Int32 bitmask;
      if (timeReference) {
         bitmask = ChangeFlags.vc(0);
      } else {
         bitmask = ChangeFlags.vc(1);
      }

      if (overrideEnabled) {
         bitmask += ChangeFlags.vc(1);
      } else {
         bitmask += ChangeFlags.vc(2);
      }

      // Same unlock, write, lock pattern as the other single-value writes.
      base.UnlockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
      Byte[] data = new Byte[ChangeFlags.vc(0)];
      data[ChangeFlags.vc(1)] = (System.Byte)bitmask;
      base.WriteMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(15), data, node);
      base.LockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
   }

   private void ReadModeFlags(NetworkLayout.NetworkNode node) {
      ReadMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(15), (Byte)ChangeFlags.vc(0), this.ApplyModeFlags, node);
   }

   private void ApplyModeFlags(CommLayerInterface.CommunicationMessage message) {
      Byte address = message.Addr;
      var overrideModeAddress = ChangeFlags.vc(15);
      // Only a reply from the mode flags address updates the buffers; any other reply leaves them
      // as they were.
      if (address == overrideModeAddress) {
         _timeBasedBuffer = (message.Data[ChangeFlags.vc(1)] & ChangeFlags.vc(0)) == ChangeFlags.vc(0);
         _overrideModeBuffer = (message.Data[ChangeFlags.vc(1)] & ChangeFlags.vc(2)) == ChangeFlags.vc(1);
      }
   }

   private void WriteSceneCount(System.Int32 scenesCount, NetworkLayout.NetworkNode node) {
      Byte[] data = new Byte[ChangeFlags.vc(0)];
      data[ChangeFlags.vc(1)] = (Byte)scenesCount;
      // No unlock or lock; WriteSceneList calls this inside its own unlocked window.
      WriteMemoryBank((System.UInt16)ChangeFlags.vc(99), (Byte)ChangeFlags.vc(14), data, node);
   }

   protected virtual void WriteSceneList(System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
      // Every scene goes through ValidateScene before the bank is unlocked or anything is written.
      foreach (var scene in scenes) {
         ValidateScene(scene);
      }
      UnlockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
      Int32 scenesCount = scenes.Count;
      // The stored count is the caller's scene count, taken before the padding below.
      WriteSceneCount(scenesCount, node);
      // Pads a copy of the caller's list with placeholder scenes up to a fixed number of slots, so
      // unused slots on the device are overwritten too.
      scenes = new List<DynadimScriptScene>(scenes);
      for (; scenesCount < ChangeFlags.vc(4); scenesCount += ChangeFlags.vc(0)) {
         scenes.Add(new DynadimScriptScene(ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(105), ChangeFlags.vc(105)));
      }
      // Cached scene rows are cleared so they no longer show the device state from before this
      // write.
      FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
      // OrderBy and ThenBy are stable, so scenes with equal hour and minute keep their input
      // order; a scene's slot is its position in this sorted list, and placeholders sort by their
      // placeholder hour.
      List<DynadimScriptScene> sortedList = scenes.OrderBy((DynadimScriptScene x) => x.Hour).ThenBy((DynadimScriptScene x) => x.Minute).ToList();
      for (int i = ChangeFlags.vc(1); i < sortedList.Count; i += ChangeFlags.vc(0)) {
         var myIndex = i;
         ApplyScene(sortedList[myIndex], myIndex, node, maxNumberOfScenes);
      }
      LockMemoryBank((System.UInt16)ChangeFlags.vc(99), node);
   }

   /// <summary>
   /// Pads the given list in place with the same placeholder scene WriteSceneList uses and returns
   /// the count after padding; a count already at or above the limit is returned as is.
   /// </summary>
   protected virtual System.Int32 FillSceneList(System.Int32 scenesCount, List<DynadimScriptScene> scenes) {
      while(scenesCount < ChangeFlags.vc(4)) {
            scenes.Add(new DynadimScriptScene(ChangeFlags.vc(1), ChangeFlags.vc(1), ChangeFlags.vc(105), ChangeFlags.vc(105)));
            scenesCount += ChangeFlags.vc(0);
      }
      return scenesCount;
   }
}
