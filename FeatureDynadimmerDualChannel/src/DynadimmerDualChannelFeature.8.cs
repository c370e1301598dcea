/*
 * Reads and writes a dual-channel dimmer's settings held in device memory banks: the enabled flag,
 * a mode byte that packs time-based and override bits, minimum and current dim level, a midnight
 * line, and a time-ordered scene table for each channel. Public and internal Queue and Write
 * methods put delegates on the base class's action queue, and the delegates later issue bank reads
 * or writes. Read replies come back through callbacks that decode the bytes, store rows in
 * FeatureData or pass values on, and sometimes queue follow-up reads in the same sub-queue. Scene
 * reads take two steps: first the count byte, which sets SceneLimit, then a block sized from that
 * count. SceneLimit and _scenes are single fields used by both channels, so each Initialize method
 * resets them before it starts reading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using NetworkLayout;
using FeatureGenerics;

class DynadimmerDualChannelFeature : FeatureBase {
  /// <summary>
  /// Creates the Enabled and MidnightLine tables with one typed column each and registers them in
  /// FeatureData under their FeatureSet keys, so later code can clear them and add rows to them.
  /// </summary>
  internal DynadimmerDualChannelFeature(CommLayer.ICommunicationManager cm) : base(cm) {
		DataTable midnightLine;
		DataTable enabled = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
		enabled.Columns.Add(StringTable.rk(4285), typeof(bool));
		FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, enabled);
		midnightLine = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
		midnightLine.Columns.Add(StringTable.rk(4274), typeof(int));
		FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLine);
	}
  /// <summary>
  /// Number of scene records the device reported in its count byte. ReadChannelOneBank and
  /// ReadChannelTwoBank use it to size their reads, and the parse loops use it as their upper
  /// bound.
  /// </summary>
  protected int SceneLimit { get { return gl; } set { gl = value; } }
	/// <summary>
	/// The scene list is captured now, but nothing is validated or written until the queued
	/// delegate runs LoadChannelOneScenes.
	/// </summary>
	public override void WriteChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) { Action setScenesFunc = delegate { LoadChannelOneScenes(scenes, node, maxNumberOfScenes); }; QueueAction(setScenesFunc, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)RandomSource.rn(4), node); }
	public override void WriteChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) { Action setScenesFunc = delegate { LoadChannelTwoScenes(scenes, node, maxNumberOfScenes); }; QueueAction(setScenesFunc, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)RandomSource.rn(4), node); }
	/// <summary>
	/// The write delegate reads _overrideModeBuffer when it runs, not when it is queued. The value
	/// it writes is therefore whatever the preceding ReadModeBank stored, so the override bit
	/// already on the device is kept while the time-based bit changes.
	/// </summary>
	public override void QueueTimeBasedActions(bool timeBased, NetworkNode node) { List<Action> actions = null; Action getTimeBasedModeFunc = delegate { ReadModeBank(node); }; Action setTimeBasedModeFunc = delegate { WriteModeBank(node, timeBased, _overrideModeBuffer); }; FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear(); actions = new List<Action> { getTimeBasedModeFunc, setTimeBasedModeFunc }; QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, (ReadWriteStatus)RandomSource.rn(4), node); }
	/// <summary>
	/// The record address is the channel's base offset plus sceneNumber times the record length.
	/// The record length is the same constant used as the array size, so records sit back to back
	/// with no gaps. Each field is masked down to one byte, and Fade is split across two bytes with
	/// its shifted high part first.
	/// </summary>
	public override void WriteChannelOneSceneData(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) { byte[] data = null; byte address = (byte)(RandomSource.rn(12) + sceneNumber * RandomSource.rn(6)); data = new byte[RandomSource.rn(6)]; data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85)); data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85)); data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85)); data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85)); data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85)); WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node); }
	/// <summary>
	/// Uses the same record layout as WriteChannelOneSceneData, but starts from channel two's base
	/// offset.
	/// </summary>
	public override void WriteChannelTwoSceneData(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) { byte[] data = null; byte address = (byte)(RandomSource.rn(47) + sceneNumber * RandomSource.rn(6)); data = new byte[RandomSource.rn(6)]; data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85)); data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85)); data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85)); data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85)); data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85)); WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node); }
	/// <summary>
	/// Clearing the rows before the write is queued means no earlier Enabled result is left in the
	/// table.
	/// </summary>
	internal void QueueEnabledWrite(bool enabled, NetworkNode node) { Action setEnabledFunc = delegate { WriteEnabledBank(enabled, node); }; FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear(); QueueAction(setEnabledFunc, FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RandomSource.rn(4), node); }
	internal void QueueOverrideClear(NetworkNode node) { Action getOverrideFunc = delegate { ReadOverrideEnabledBank(node); }; FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear(); QueueAction(getOverrideFunc, FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RandomSource.rn(0), node); }
	/// <summary>
	/// Mirrors QueueTimeBasedActions: the mode byte is read first, so the write reuses the
	/// time-based bit it got and changes only the override bit.
	/// </summary>
	internal void QueueOverrideWrite(bool overrideEnabled, NetworkNode node) { List<Action> actions = null; Action getOverrideModeFunc = delegate { ReadModeBank(node); }; Action setOverrideModeFunc = delegate { WriteModeBank(node, _timeBasedBuffer, overrideEnabled); }; FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear(); actions = new List<Action> { getOverrideModeFunc, setOverrideModeFunc }; QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RandomSource.rn(4), node); }
	/// <summary>
	/// The single-byte write sits between an unlock and a lock of the same bank. UnlockMemoryBank
	/// must come first.
	/// </summary>
	protected void WriteEnabledBank(bool enabled, NetworkNode node) { UnlockMemoryBank((ushort)RandomSource.rn(86), node); byte[] data = new byte[RandomSource.rn(81)]; data[RandomSource.rn(18)] = Conversion.ToByte(enabled); WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), data, node); LockMemoryBank((ushort)RandomSource.rn(86), node); }
	/// <summary>
	/// The table is emptied before the read is queued, and ApplyEnabledFromMessage appends one row
	/// per reply. After a single refresh the table holds only the new value.
	/// </summary>
	internal void QueueEnabledRefresh(NetworkNode node) { Action getEnabledFunc = delegate { ReadEnabledBank(node); }; FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear(); QueueAction(getEnabledFunc, FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RandomSource.rn(0), node); }
	protected void ReadEnabledBank(NetworkNode node) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81), new Action<CommunicationMessage>(ApplyEnabledFromMessage), node); }
	protected override void ReadMinDimLevelBank(NetworkNode node) { ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81), new Action<CommunicationMessage>((m)=>HandleMinDimLevelRead(m, node)), node); }
	/// <summary>
	/// Resets the shared scene list and SceneLimit, then reads channel one's count byte. The scene
	/// block is read only later, from HandleChannelOneMessage.
	/// </summary>
	protected override void InitializeChannelOne(NetworkNode node, int maxNumberOfScenes) { _scenes = new List<DynadimmerDualChannelScriptScene>(); SceneLimit = RandomSource.rn(18); ReadSceneDataBank(node, maxNumberOfScenes); }
	protected override void InitializeChannelTwo(NetworkNode node, int maxNumberOfScenes) { _scenes = new List<DynadimmerDualChannelScriptScene>(); SceneLimit = RandomSource.rn(18); ReadTimeBasedScenesBank(node, maxNumberOfScenes); }
	/// <summary>
	/// The midnight line is narrowed to a short and written as two bytes, high part first (see
	/// ToBytes), inside an unlock/lock pair.
	/// </summary>
	protected override void WriteMidnightLine(int midnightLine, NetworkNode node) { base.UnlockMemoryBank((ushort)RandomSource.rn(86), node); base.WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), ToBytes((short)midnightLine), node); base.LockMemoryBank((ushort)RandomSource.rn(86), node); }
	/// <summary>
	/// The payload is one byte. When timeBased is true one position is set; otherwise the new array
	/// stays zero-filled.
	/// </summary>
	protected override void WriteTimeBasedCommand(bool timeBased, NetworkNode node) { byte[] data; if (timeBased) { data = new byte[RandomSource.rn(81)]; data[RandomSource.rn(18)] = (byte)RandomSource.rn(81); } else { data = new byte[RandomSource.rn(81)]; } base.WriteCommandEntry((ushort)RandomSource.rn(88), (byte)RandomSource.rn(89), data, node, RandomSource.rn(81) != 0); }
	/// <summary>
	/// A failed reply of the default message type sets the status and queues a read of the default
	/// minimum level in the current sub-queue. Any other reply uses the first data byte, converted
	/// with Dali.ArcPowerToLightLevel only when the type is the default one.
	/// </summary>
	protected override void HandleMinDimLevelRead(CommunicationMessage message, NetworkNode node) { Action getMinDimLevelDefaultFunc = delegate { ReadMinDimLevelDefault(node); }; if ((int)message.Result != RandomSource.rn(81) && message.Type == default(MessageType)) { SetReadWriteStatus(RandomSource.rn(81) != 0); QueueActionsToExistingSubQueue(new List<Action> { getMinDimLevelDefaultFunc }, FeatureSet.DynadimmerDualChannel.MinDimLevel, (ReadWriteStatus)RandomSource.rn(0), node); } else { int level = message.Data[RandomSource.rn(18)]; if (message.Type == default(MessageType)) { level = Dali.ArcPowerToLightLevel(level); } fs(level); } }
	/// <summary>
	/// A failure here only sets the status. The reply is handed back to HandleMinDimLevelRead only
	/// when it is not a failure of that kind, so that method never queues this fallback a second
	/// time.
	/// </summary>
	protected virtual void ReadMinDimLevelDefault(NetworkNode node) { ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(90), (byte)RandomSource.rn(81), new Action<CommunicationMessage>((m)=>{ if ((int)m.Result != RandomSource.rn(81) && m.Type == default(MessageType)) { SetReadWriteStatus(RandomSource.rn(81) != 0); } else { HandleMinDimLevelRead(m, node); } }), node); }
	/// <summary>
	/// The two message bytes are copied into the buffer in reversed positions before
	/// BitConverter.ToInt16 reads them in the machine's byte order.
	/// </summary>
	protected override void HandleDimLevelMessage(CommunicationMessage message) { byte[] level = new byte[RandomSource.rn(0)]; level[RandomSource.rn(18)] = message.Data[RandomSource.rn(81)]; level[RandomSource.rn(81)] = message.Data[RandomSource.rn(18)]; ft((int)BitConverter.ToInt16(level, RandomSource.rn(18))); }
	/// <summary>
	/// The read starts at the same base offset WriteChannelOneSceneData uses. Its length is the
	/// record length times SceneLimit, worked out when this runs, so SceneLimit must already hold
	/// the count.
	/// </summary>
	protected void ReadChannelOneBank(NetworkNode node, int maxNumberOfScenes) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(12), (byte)(RandomSource.rn(6) * SceneLimit), new Action<CommunicationMessage>((m)=>ParseChannelOneScenes(m, maxNumberOfScenes)), node); }
	protected void ReadChannelTwoBank(NetworkNode node, int maxNumberOfScenes) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(47), (byte)(RandomSource.rn(6) * SceneLimit), new Action<CommunicationMessage>((m)=>ParseChannelTwoScenes(m, maxNumberOfScenes)), node); }
	protected void ReadOverrideEnabledBank(NetworkNode node) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), new Action<CommunicationMessage>(ApplyOverrideFromMessage), node); }
	protected override void ReadTimeBasedBank(NetworkNode node) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), new Action<CommunicationMessage>(HandleTimeBasedMessage), node); }
	protected void ApplyEnabledFromMessage(CommunicationMessage message) { StoreEnabledFeature(Convert.ToBoolean(message.Data[RandomSource.rn(18)])); }
	protected void StoreEnabledFeature(bool enabled) { FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(new object[] { enabled }); }
	/// <summary>
	/// Reads the current dim level block and passes it to HandleDimLevelMessage, which puts its two
	/// bytes back together.
	/// </summary>
	protected override void ReadDimLevelBank(NetworkNode node) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), (byte)RandomSource.rn(0), new Action<CommunicationMessage>(HandleDimLevelMessage), node); }
	/// <summary>
	/// Reads the count byte at the same address WriteChannelOneSceneCount writes to.
	/// </summary>
	protected void ReadSceneDataBank(NetworkNode node, int maxNumberOfScenes) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), (byte)RandomSource.rn(81), new Action<CommunicationMessage>((m)=>HandleChannelOneMessage(m, maxNumberOfScenes)), node); }
	protected void ReadTimeBasedScenesBank(NetworkNode node, int maxNumberOfScenes) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), (byte)RandomSource.rn(81), new Action<CommunicationMessage>((m)=>HandleChannelTwoMessage(m, maxNumberOfScenes)), node); }
	/// <summary>
	/// Masks the first byte of the mode bank and treats any nonzero result as true.
	/// </summary>
	protected override void HandleTimeBasedMessage(CommunicationMessage message) { fs(Convert.ToBoolean(message.Data[RandomSource.rn(18)] & RandomSource.rn(81))); }
	/// <summary>
	/// Uses the same mask and comparison as the override part of HandleModeRead, so both paths read
	/// the override bit the same way.
	/// </summary>
	protected void ApplyOverrideFromMessage(CommunicationMessage message) { StoreOverrideFeature(Convert.ToBoolean((message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18))); }
	protected void StoreOverrideFeature(bool overrideEnabled) { FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(new object[] { overrideEnabled }); }
	/// <summary>
	/// SceneLimit is set from the count byte before the bank read is queued, because
	/// ReadChannelOneBank sizes its request from SceneLimit when it runs. The follow-up read goes
	/// into the existing ChannelOneScenes sub-queue rather than a new one.
	/// </summary>
	protected void HandleChannelOneMessage(CommunicationMessage message, int maxNumberOfScenes) { Action getScenesFunc = delegate { ReadChannelOneBank(message.Node, maxNumberOfScenes); }; SceneLimit = message.Data[RandomSource.rn(18)]; fu(SceneLimit); List<Action> actions = new List<Action> { getScenesFunc }; QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)RandomSource.rn(0), message.Node); }
	protected void HandleChannelTwoMessage(CommunicationMessage message, int maxNumberOfScenes) { Action getScenesFunc = delegate { ReadChannelTwoBank(message.Node, maxNumberOfScenes); }; SceneLimit = message.Data[RandomSource.rn(18)]; base.__n42dc869db5c3559c5d8cc69d(SceneLimit); List<Action> actions = new List<Action> { getScenesFunc }; QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)RandomSource.rn(0), message.Node); }
	/// <summary>
	/// A flag is computed from whether SceneLimit exceeds maxNumberOfScenes. Records are decoded
	/// only when that flag holds; otherwise _scenes is passed on unchanged together with the false
	/// flag. Each record is read at a running offset that steps by the record length. A record is
	/// kept only if both its hour and minute differ from a marker constant, and its sceneIndex is
	/// its slot position.
	/// </summary>
	protected override void ParseChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes) { bool withinLimit = (SceneLimit > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18); int address = RandomSource.rn(18); if (withinLimit) { for (int sceneIndex = RandomSource.rn(18); sceneIndex < SceneLimit; sceneIndex += RandomSource.rn(81)) { int hour = message.Data[address]; int minute = message.Data[RandomSource.rn(81) + address]; int dimLevel = message.Data[RandomSource.rn(0) + address]; int fade = (message.Data[RandomSource.rn(2) + address] << RandomSource.rn(8)) + message.Data[RandomSource.rn(4) + address]; if (hour != RandomSource.rn(91) && minute != RandomSource.rn(91)) { _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, sceneIndex)); } address += RandomSource.rn(6); } } fs(_scenes, withinLimit); }
	/// <summary>
	/// Decodes channel two with exactly the same layout and empty-slot test as
	/// ParseChannelOneScenes.
	/// </summary>
	protected override void ParseChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes) { bool withinLimit = (SceneLimit > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18); int address = RandomSource.rn(18); if (withinLimit) { for (int sceneIndex = RandomSource.rn(18); sceneIndex < SceneLimit; sceneIndex += RandomSource.rn(81)) { int hour = message.Data[address]; int minute = message.Data[RandomSource.rn(81) + address]; int dimLevel = message.Data[RandomSource.rn(0) + address]; int fade = (message.Data[RandomSource.rn(2) + address] << RandomSource.rn(8)) + message.Data[RandomSource.rn(4) + address]; if (hour != RandomSource.rn(91) && minute != RandomSource.rn(91)) { _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, sceneIndex)); } address += RandomSource.rn(6); } } ft(_scenes, withinLimit); }
	/// <summary>
	/// The first byte holds the shifted high part and the second holds the low byte, which the byte
	/// cast takes from the bottom bits.
	/// </summary>
	private static byte[] ToBytes(short value) { byte[] convertedValue = new byte[RandomSource.rn(0)]; convertedValue[RandomSource.rn(18)] = (byte)(value >> RandomSource.rn(8)); convertedValue[RandomSource.rn(81)] = (byte)value; return convertedValue; }
	/// <summary>
	/// Packs both flags into one byte. The time-reference choice picks a base value, and the
	/// override choice adds one of two constants to it. The result is written at the mode address
	/// inside an unlock/lock pair.
	/// </summary>
	private void WriteModeBank(NetworkNode node, bool timeReference = false, bool overrideEnabled = false) { int timeReferenceValue; if (timeReference) { timeReferenceValue = RandomSource.rn(81); } else { timeReferenceValue = RandomSource.rn(18); } int overrideModeValue = timeReferenceValue + (overrideEnabled ? RandomSource.rn(18) : RandomSource.rn(0)); UnlockMemoryBank((ushort)RandomSource.rn(86), node); byte[] data = new byte[RandomSource.rn(81)]; data[RandomSource.rn(18)] = (byte)overrideModeValue; WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), data, node); LockMemoryBank((ushort)RandomSource.rn(86), node); }
	private void ReadModeBank(NetworkNode node) { ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), new Action<CommunicationMessage>(HandleModeRead), node); }
	/// <summary>
	/// Replies are ignored unless they come from the mode byte's address. The two buffers take the
	/// time-based bit and the override bit with the same masks that HandleTimeBasedMessage and
	/// ApplyOverrideFromMessage use.
	/// </summary>
	private void HandleModeRead(CommunicationMessage message) { byte address = message.Addr; if (address == RandomSource.rn(9)) { _timeBasedBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(81)) == RandomSource.rn(81); _overrideModeBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18); } }
	/// <summary>
	/// Stores the count at the address ReadSceneDataBank later reads back into SceneLimit.
	/// </summary>
	private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node) { byte[] data = new byte[RandomSource.rn(81)]; data[RandomSource.rn(18)] = (byte)scenesCount; WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), data, node); }
	private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node) { byte[] data = new byte[RandomSource.rn(81)]; data[RandomSource.rn(18)] = (byte)scenesCount; WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), data, node); }
	/// <summary>
	/// Every scene is validated before the bank is unlocked, so an ArgumentException stops the
	/// method before anything is written. The count written is the caller's real number of scenes.
	/// The list passed in is then extended in place with padding until it fills the slots between
	/// channel one's scene base and channel two's count address. Padding scenes pass the marker
	/// constant as their last two arguments, which is the same value ParseChannelOneScenes checks
	/// hour and minute against. The list is sorted by hour and then minute, so slot numbers follow
	/// time order rather than input order.
	/// </summary>
	protected void LoadChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) { foreach (DynadimmerDualChannelScriptScene scene in scenes) { ValidateScene(scene); } UnlockMemoryBank((ushort)RandomSource.rn(86), node); int writeScenes = scenes.Count; WriteChannelOneSceneCount(writeScenes, node); for (; writeScenes < (RandomSource.rn(46) - RandomSource.rn(12)) / RandomSource.rn(6); writeScenes += RandomSource.rn(81)) { scenes.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92), RandomSource.rn(91), RandomSource.rn(91))); } FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear(); List<DynadimmerDualChannelScriptScene> sortedScenes = scenes.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList(); for (int i = RandomSource.rn(18); i < sortedScenes.Count; i += RandomSource.rn(81)) { fs(sortedScenes[i], i, node, maxNumberOfScenes); } LockMemoryBank((ushort)RandomSource.rn(86), node); }
	/// <summary>
	/// Works like LoadChannelOneScenes, but pads channel two up to a fixed count and uses channel
	/// two's count address and table.
	/// </summary>
	protected void LoadChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes) { foreach (DynadimmerDualChannelScriptScene scene in scenesTwo) { ValidateScene(scene); } UnlockMemoryBank((ushort)RandomSource.rn(86), node); int writeScenes = scenesTwo.Count; WriteChannelTwoSceneCount(writeScenes, node); for (; writeScenes < RandomSource.rn(6); writeScenes += RandomSource.rn(81)) { scenesTwo.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92), RandomSource.rn(91), RandomSource.rn(91))); } FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear(); List<DynadimmerDualChannelScriptScene> sortedScenes = scenesTwo.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList(); for (int i = RandomSource.rn(18); i < sortedScenes.Count; i += RandomSource.rn(81)) { ft(sortedScenes[i], i, node, maxNumberOfScenes); } LockMemoryBank((ushort)RandomSource.rn(86), node); }
	/// <summary>
	/// Each field is checked against its own inclusive range in a fixed order: fade, dim level,
	/// hour, minute. The first field out of range throws an ArgumentException whose message is
	/// formatted from the shared range string and two StringTable entries.
	/// </summary>
	protected void ValidateScene(DynadimmerDualChannelScriptScene scene) { if (scene.Fade > RandomSource.rn(85) || scene.Fade < RandomSource.rn(18)) { throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.rk(4421), StringTable.rk(4424))); } if (scene.DimLevel > RandomSource.rn(92) || scene.DimLevel < RandomSource.rn(18)) { throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.rk(4434), StringTable.rk(4454))); } if (scene.Hour > RandomSource.rn(32) || scene.Hour < RandomSource.rn(18)) { throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.rk(4448), StringTable.rk(4471))); } if (scene.Minute > RandomSource.rn(75) || scene.Minute < RandomSource.rn(18)) { throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.rk(4464), StringTable.rk(4357))); } }
	/// <summary>
	/// Lists only the bank that the enabled, mode, midnight-line and scene reads and writes go
	/// through. The minimum-level bank and the command entry are not included.
	/// </summary>
	public override System.Collections.Generic.List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)RandomSource.rn(86) }; }
}
