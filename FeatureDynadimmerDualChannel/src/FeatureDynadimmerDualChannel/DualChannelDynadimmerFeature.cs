/*
 * Reads and writes a two-channel dimmer's settings in device memory banks on a network node, and
 * mirrors what it reads into FeatureData tables keyed by FeatureSet ids. Queue methods clear the
 * matching table and enqueue delegates. When the queue runs those delegates, they call
 * ReadMemoryBank or WriteMemoryBank, and each reply reaches a Process, Parse or Handle callback
 * that stores the value or chains more work onto the same sub-queue. Writes to the Extended bank
 * are wrapped in UnlockMemoryBank and LockMemoryBank. One mode byte holds both the time-reference
 * and override flags, so changing one flag first reads the byte into _timeBasedBuffer and
 * _overrideModeBuffer to keep the other. SceneCount and _scenes are shared by both channels'
 * scene-reload paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using FeatureSet = Utility.FeatureSet;

namespace FeatureDynadimmerDualChannel
{
	/// <summary>
	/// Each channel keeps its scene count at its own address and its scenes as a run of fixed-size
	/// frames in the Extended bank, starting at that channel's table start address.
	/// </summary>
	internal class DualChannelDynadimmerFeature : Base
	{
		/// <summary>
		/// Creates the Enabled table with one bool column and the MidnightLine table with one int
		/// column, so rows added later by the read handlers match the schema.
		/// </summary>
		internal DualChannelDynadimmerFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
		{
			DataTable midnightLineTable = null;
			var dataTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
			dataTable.Columns.Add(V1_0_3624_1958_strings.Database_OverrideEnabled, typeof(bool));
			FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, dataTable);
			midnightLineTable = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
			midnightLineTable.Columns.Add(V1_0_3624_1958_strings.Database_MidnightLine, typeof(int));
			FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
		}

		/// <summary>
		/// Number of frames the next scene-table read fetches and parses. Both channels share it,
		/// so a channel's reload must finish parsing before the other channel's reload resets it.
		/// </summary>
		protected int SceneCount
		{
			get { return _channelCount; }
			set { _channelCount = value; }
		}

		/**
         *  Writes the scenes (full table) for channel one to the queue.
         *  Will cause retransmit of EEPROM
         *  data, any previous values will be overwritten.
         */

		public override void QueueChannelOneScenes(List<FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene> scenes,
			NetworkLayout.NetworkNode node,
			int maxNumberOfScenes)
		{
			// The delegate runs later from the queue and gets the caller's list itself.
			// SaveChannelOneScenes pads that list in place with unused scenes, so the caller's
			// list grows when the action runs.
			QueueAction(delegate() { this.SaveChannelOneScenes(scenes, node, maxNumberOfScenes); },
				FeatureSet.DynadimmerDualChannel.ChannelOneScenes, CommLayerInterface.ReadWriteStatus.Write, node);
		}

		/**
         *  Writes the scenes (full table) for channel two to the queue.
         *  Will cause retransmit of EEPROM
         *  data, any previous values will be overwritten.
         */

		public override void QueueChannelTwoScenes(List<FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene> scenes,
			NetworkLayout.NetworkNode node,
			int maxNumberOfScenes)
		{
			// Same as channel one, but queued under the ChannelTwoScenes key and saved at channel
			// two's addresses.
			QueueAction(delegate() { this.SaveChannelTwoScenes(scenes, node, maxNumberOfScenes); },
				FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, CommLayerInterface.ReadWriteStatus.Write, node);
		}

		/**
         *  Sets and writes scheduling mode for channel one (Time reference/lux level) to the queue.
         *  The current override mode is kept.
         *  Will cause retransmit of EEPROM data, old values will be overwritten, even if identical.
         */

		public override void QueueTimeBasedActions(bool timeBased, NetworkLayout.NetworkNode node)
		{

			// Clear time based data - it must be reloaded for new mode

			FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

			// Write time reference/level mode

			List<Action> actions = new List<Action>() {
				delegate() { this.TimeBasedChannelOneRead(node); },
				delegate() { this.WriteModeFlags(node, timeBased, this._overrideModeBuffer); }
			};

			// The two actions stay in this order: the read stores the current override flag in
			// _overrideModeBuffer, and the write reads that field when it runs, not when queued,
			// so the reply must be processed first.
			QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, CommLayerInterface.ReadWriteStatus.Write, node);
		}

		/**
	     *  Sets for channel one and writes scene to the node.
         *  Non-standard operation, not to be used together with the other scenes-methods.
		 */

		public override void WriteChannelOneSceneBytes(FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene scene, int sceneNumber,
			NetworkLayout.NetworkNode node,
			int maxNumberOfScenes)
		{
			byte[] sceneBytes = null;
			// Frame n starts at the table start plus n × Sizes.Scene; for example, scene 3 lands
			// at start + 3 × Sizes.Scene. The byte cast wraps any address past the byte range.
			byte address = (byte)((int)Addresses.ChannelOneSceneTableStart + sceneNumber * (int)Sizes.Scene);

			// New arrays are zero-filled, so any frame byte not assigned below is written as zero.
			sceneBytes = new byte[(int)Sizes.Scene];

			// Hour
			sceneBytes[(int)Offsets.Start] = (byte)(scene.Hour & (int)Masks.OneByte);

			// Minute
			sceneBytes[(int)Sizes.One] = (byte)(scene.Minute & (int)Masks.OneByte);

			// Dim Level
			sceneBytes[(int)Sizes.Two] = (byte)(scene.DimLevel & (int)Masks.OneByte);

			// Fade, high byte
			sceneBytes[(int)Sizes.Four] = (byte)(scene.Fade >> 8 & (int)Masks.OneByte);

			// Fade, low byte
			sceneBytes[(int)Sizes.Five] = (byte)(scene.Fade & (int)Masks.OneByte);

			// The bank is not unlocked or locked here; SaveChannelOneScenes wraps its calls in
			// Unlock and Lock, and direct callers must do the same.
			WriteMemoryBank((ushort)Memory.BankNumber.Extended, address, sceneBytes, node);
		}

		/**
	     *  Sets for channel two and writes scene to the node.
         *  Non-standard operation, not to be used together with the other scenes-methods.
		 */

		public override void WriteChannelTwoSceneBytes(FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene scene, int sceneNumber,
			NetworkLayout.NetworkNode node,
			int maxNumberOfScenes)
		{
			byte[] sceneBytes = null;
			// Same frame layout and address rule as channel one, offset from channel two's table
			// start.
			byte address = (byte)((int)Addresses.ChannelTwoSceneTableStart + sceneNumber * (int)Sizes.Scene);

			sceneBytes = new byte[(int)Sizes.Scene];

			// Hour
			sceneBytes[(int)Offsets.Start] = (byte)(scene.Hour & (int)Masks.OneByte);

			// Minute
			sceneBytes[(int)Sizes.One] = (byte)(scene.Minute & (int)Masks.OneByte);

			// Dim Level
			sceneBytes[(int)Sizes.Two] = (byte)(scene.DimLevel & (int)Masks.OneByte);

			// Fade, high byte
			sceneBytes[(int)Sizes.Four] = (byte)(scene.Fade >> 8 & (int)Masks.OneByte);

			// Fade, low byte
			sceneBytes[(int)Sizes.Five] = (byte)(scene.Fade & (int)Masks.OneByte);

			WriteMemoryBank((ushort)Memory.BankNumber.Extended, address, sceneBytes, node);
		}

		internal void QueueEnabledWrite(bool enabled, NetworkLayout.NetworkNode node)
		{
			// Only the rows are dropped, so the Enabled schema stays for the next read to fill.
			FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();
			QueueAction(delegate() { this.WriteEnabledFlag(enabled, node); },
				FeatureSet.DynadimmerDualChannel.Enabled, CommLayerInterface.ReadWriteStatus.Write, node);
		}

		internal void QueueEnabledRead(NetworkLayout.NetworkNode node)
		{
			// Refills the Override table from the mode byte through ReadOverrideStatus; the
			// Enabled table is left untouched.
			FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
			QueueAction(delegate() { this.ReadOverrideStatus(node); },
				FeatureSet.DynadimmerDualChannel.Override, CommLayerInterface.ReadWriteStatus.Read, node);
		}

		internal void QueueOverrideWrite(bool overrideEnabled, NetworkLayout.NetworkNode node)
		{
			FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

			// The read stores the current time-reference flag in _timeBasedBuffer; the write then
			// reads it so that flag survives when the whole mode byte is rewritten.
			List<Action> actions = new List<Action>() {
				delegate() { this.TimeBasedChannelOneRead(node); },
				delegate() { this.WriteModeFlags(node, this._timeBasedBuffer, overrideEnabled); }
			};

			QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, CommLayerInterface.ReadWriteStatus.Write, node);
		}

		protected void WriteEnabledFlag(bool enabled, NetworkLayout.NetworkNode node)
		{
			// Unlock, write, lock: the single Enabled byte is written only while the Extended bank
			// is unlocked.
			UnlockMemoryBank((ushort)Memory.BankNumber.Extended, node);
			WriteMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.Enabled, new byte[] { Utility.Conversion.ToByte(enabled) }, node);
			LockMemoryBank((ushort)Memory.BankNumber.Extended, node);
		}

		internal void QueueEnabledFlagRead(NetworkLayout.NetworkNode node)
		{
			// DataTable.Clear empties the rows so the reply adds the only Enabled row.
			FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();
			QueueAction(delegate() { this.ReadEnabledFlag(node); },
				FeatureSet.DynadimmerDualChannel.Enabled, CommLayerInterface.ReadWriteStatus.Read, node);
		}

		protected void ReadEnabledFlag(NetworkLayout.NetworkNode node)
		{
			// The one-byte reply goes to ProcessEnabledResponse, which turns any nonzero byte into
			// true.
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.Enabled, (byte)Sizes.One, ProcessEnabledResponse, node);
		}

		protected override void ReadDimLevelBank(NetworkLayout.NetworkNode node)
		{
			// Reads the DimLevel byte from the Standard bank. A failed reply makes
			// ProcessMinDimLevelResponse queue a read of the MinDimLevel address instead.
			ReadMemoryBank((ushort)Memory.BankNumber.Standard, (byte)Addresses.DimLevel, (byte)Sizes.One,
				delegate(CommLayerInterface.CommunicationMessage message) { this.ProcessMinDimLevelResponse(message, node); }, node);
		}

		protected override void ReloadChannelOneScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			// Starts a fresh list and count before the count read. ParseChannelOneScenes appends
			// to _scenes, so without this reset, scenes from an earlier reload would be reported
			// again.
			_scenes = new List<FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene>();
			SceneCount = (int)Offsets.Start;
			ReadChannelOneCount(node, maxNumberOfScenes);
		}

		protected override void ReloadChannelTwoScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			_scenes = new List<FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene>();
			SceneCount = (int)Offsets.Start;
			ReadChannelTwoCount(node, maxNumberOfScenes);
		}

		protected override void WriteMidnightLineValue(int midnightLine, NetworkLayout.NetworkNode node)
		{
			UnlockMemoryBank((ushort)Memory.BankNumber.Extended, node);
			// The int is cast to short first, so values outside the short range wrap (70000
			// becomes 4464). The two bytes go high first: 300 is written as 1 then 44.
			WriteMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.MidnightLine, OverrideModeReceivedTransform((short)midnightLine), node);
			LockMemoryBank((ushort)Memory.BankNumber.Extended, node);
		}

		/**
		 *  Writes scheduling mode for channel one (Time reference/lux level) as a command entry.
		 */

		protected override void WriteTimeBasedCommandEntry(bool timeBased, NetworkLayout.NetworkNode node)
		{
			// When true, a single byte holding Sizes.One; when false, a zero-filled array of
			// length Sizes.One.
			byte[] scenesBytes = timeBased ? (new byte[] { (byte)Sizes.One }) : (new byte[(int)Sizes.One]);
			WriteCommandEntry((ushort)Memory.BankNumber.Command, (byte)Addresses.ChannelOneTimeBasedCommand, scenesBytes, node, true);
		}

		/**
		 *  Handles results of communication.
		 */

		protected override void ProcessMinDimLevelResponse(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node)
		{
			int minDimLevel;

			// If a read result carries a result code other than Sizes.One, it is treated as a
			// failed read. The connection is marked active and the min dim level address is read
			// once in the same sub-queue; a failed reply to that read is not queued again.
			if ((int)message.Result != (int)Sizes.One && message.Type == CommLayerInterface.MessageType.ReadResult)
			{
				// Refresh connected state
				SetReadWriteStatus(true);

				// Request the value again
				var actions = new List<Action>() { delegate() { this.ReadMinDimLevel(node); } };
				QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.MinDimLevel, CommLayerInterface.ReadWriteStatus.Read, node);
				return;
			}

			// Reached on success, or for any message that is not a ReadResult; only the first data
			// byte is used.
			minDimLevel = message.Data[(int)Offsets.Start];

			// On-wire values needs conversion to actual light level
			if (message.Type == CommLayerInterface.MessageType.ReadResult)
			{
				// Only read replies are converted; the byte from other message types is passed to
				// SetMinDimLevel unchanged.
				minDimLevel = Utility.Dali.ArcPowerToLightLevel(minDimLevel);
			}

			SetMinDimLevel(minDimLevel);
		}

		protected virtual void ReadMinDimLevel(NetworkLayout.NetworkNode node)
		{
			ReadMemoryBank((ushort)Memory.BankNumber.Standard, (byte)Addresses.MinDimLevel, (byte)Sizes.One,
				delegate(CommLayerInterface.CommunicationMessage message)
				{
					// Failed read replies are dropped here. Successful ones go back through
					// ProcessMinDimLevelResponse to be converted and stored.
					if ((int)message.Result != (int)Sizes.One && message.Type == CommLayerInterface.MessageType.ReadResult)
					{
						return;
					}

					this.ProcessMinDimLevelResponse(message, node);
				}, node);
		}

		protected override void HandleMidnightLineReport(CommLayerInterface.CommunicationMessage message)
		{
			var data = new byte[(int)Sizes.Two];
			// Swaps the high-first wire order into the low-first order BitConverter expects on a
			// little-endian host. Wire bytes 1, 44 become 44, 1, which reads as 300. Values of
			// 0x8000 and above come out negative because the result is a short.
			data[(int)Offsets.Start] = message.Data[(int)Sizes.One];
			data[(int)Sizes.One] = message.Data[(int)Offsets.Start];
			SetMidnightLine(BitConverter.ToInt16(data, (int)Offsets.Start));
		}

		protected void ReadChannelOneSceneBlocks(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			// Requests Sizes.Scene × SceneCount bytes in one read. The byte cast wraps if that
			// product exceeds the byte range.
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelOneSceneTableStart, (byte)((int)Sizes.Scene * SceneCount),
				delegate(CommLayerInterface.CommunicationMessage message) { this.ParseChannelOneScenes(message, maxNumberOfScenes); }, node);
		}

		protected void ReadChannelTwoSceneBlocks(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelTwoSceneTableStart, (byte)((int)Sizes.Scene * SceneCount),
				delegate(CommLayerInterface.CommunicationMessage message) { this.ParseChannelTwoScenes(message, maxNumberOfScenes); }, node);
		}

		protected void ReadOverrideStatus(NetworkLayout.NetworkNode node)
		{
			// Reads the same mode byte as ReadTimeBasedMode; only the handler differs, and it
			// decodes the override bit instead of the time-reference bit.
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelOneTimeBasedMode, (byte)Sizes.One, ProcessOverrideResponse, node);
		}

		protected override void ReadTimeBasedMode(NetworkLayout.NetworkNode node)
		{
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelOneTimeBasedMode, (byte)Sizes.One, ProcessTimeBasedResponse, node);
		}

		protected void ProcessEnabledResponse(CommLayerInterface.CommunicationMessage message)
		{
			// Convert.ToBoolean maps zero to false and every other byte value to true.
			AddEnabledRow(Convert.ToBoolean(message.Data[(int)Offsets.Start]));
		}

		protected void AddEnabledRow(bool enabled)
		{
			FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(new object[]
			{
				enabled
			});
		}

		protected override void ReadMidnightLine(NetworkLayout.NetworkNode node)
		{
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.MidnightLine, (byte)Sizes.Two, HandleMidnightLineReport, node);
		}

		protected void ReadChannelOneCount(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelOneNumberOfScenes, (byte)Sizes.One,
				delegate(CommLayerInterface.CommunicationMessage message) { this.ProcessChannelOneSceneMessage(message, maxNumberOfScenes); }, node);
		}

		protected void ReadChannelTwoCount(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelTwoNumberOfScenes, (byte)Sizes.One,
				delegate(CommLayerInterface.CommunicationMessage message) { this.ProcessChannelTwoSceneMessage(message, maxNumberOfScenes); }, node);
		}

		protected override void ProcessTimeBasedResponse(CommLayerInterface.CommunicationMessage message)
		{
			// Only the Masks.One bit is tested; other bits of the mode byte are ignored.
			SetTimeBased(Convert.ToBoolean(message.Data[(int)Offsets.Start] & (int)Masks.One));
		}

		protected void ProcessOverrideResponse(CommLayerInterface.CommunicationMessage message)
		{
			// Override is reported as enabled when the Masks.Two bit is clear, the inverse of how
			// WriteModeFlags stores it.
			AddOverrideRow(Convert.ToBoolean((message.Data[(int)Offsets.Start] & (int)Masks.Two) == (int)Offsets.Start));
		}

		protected void AddOverrideRow(bool overrideEnabled)
		{
			FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(new object[]
			{
				overrideEnabled
			});
		}

		protected void ProcessChannelOneSceneMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
		{
			// The count byte sets how many frames the follow-up read fetches and is also reported
			// to the base through SetChannelOneSceneCount.
			SceneCount = message.Data[(int)Offsets.Start];
			SetChannelOneSceneCount(SceneCount);

			// After the number of scenes is known, request the scenes
			var actions = new List<Action>() { delegate() { this.ReadChannelOneSceneBlocks(message.Node, maxNumberOfScenes); } };
			// Appending to the existing ChannelOneScenes sub-queue keeps the scene read grouped
			// with the count read that caused it.
			QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, CommLayerInterface.ReadWriteStatus.Read, message.Node);
		}

		protected void ProcessChannelTwoSceneMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
		{
			// Mirrors channel one: the count byte sizes the channel two table read queued below.
			SceneCount = message.Data[(int)Offsets.Start];
			base.SetChannelTwoSceneCount(SceneCount);

			// After the number of scenes is known, request the scenes
			var actions = new List<Action>() { delegate() { this.ReadChannelTwoSceneBlocks(message.Node, maxNumberOfScenes); } };
			QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, CommLayerInterface.ReadWriteStatus.Read, message.Node);
		}

		protected override void ParseChannelOneScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
		{
			// If the device reports more scenes than allowed, nothing is parsed, but the empty
			// list from the reload is still reported with withinLimit false.
			bool withinLimit = (SceneCount > maxNumberOfScenes) == false;

			if (withinLimit)
			{
				// The message data must hold at least SceneCount full frames; a shorter reply
				// makes an index go out of range.
				int offset = (int)Offsets.Start;

				// Each scene frame is 6 bytes.
				for (int i = (int)Offsets.Start; i < SceneCount; i += 1)
				{
					int hour = message.Data[offset];
					int minute = message.Data[(int)Sizes.One + offset];
					int dimLevel = message.Data[(int)Sizes.Two + offset];
					// Fade is two bytes, high first: bytes 1 and 44 give (1 << 8) + 44 = 300.
					int fade = (message.Data[(int)Sizes.Four + offset] << 8) + message.Data[(int)Sizes.Five + offset];

					// Unused scenes are marked in hour and minute
					if (hour != (int)Masks.SevenBits && minute != (int)Masks.SevenBits)
					{
						// The frame index i is kept as the scene number, so skipped frames leave
						// gaps in the numbering.
						_scenes.Add(new FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, i));
					}

					offset += (int)Sizes.Scene;
				}
			}

			SetChannelOneScenes(_scenes, withinLimit);
		}

		protected override void ParseChannelTwoScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
		{
			// Same limit check and frame parsing as channel one. The result goes to
			// SetChannelTwoScenes from the shared _scenes list.
			bool withinLimit = (SceneCount > maxNumberOfScenes) == false;

			if (withinLimit)
			{
				int offset = (int)Offsets.Start;

				// Each scene frame is 6 bytes.
				for (int i = (int)Offsets.Start; i < SceneCount; i += 1)
				{
					int hour = message.Data[offset];
					int minute = message.Data[(int)Sizes.One + offset];
					int dimLevel = message.Data[(int)Sizes.Two + offset];
					int fade = (message.Data[(int)Sizes.Four + offset] << 8) + message.Data[(int)Sizes.Five + offset];

					// Unused scenes are marked in hour and minute
					if (hour != (int)Masks.SevenBits && minute != (int)Masks.SevenBits)
					{
						_scenes.Add(new FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, i));
					}

					offset += (int)Sizes.Scene;
				}
			}

			SetChannelTwoScenes(_scenes, withinLimit);
		}

		private static byte[] OverrideModeReceivedTransform(short value)
		{
			// ASSUMES: MSB, LSB order on wire
			byte[] output = new byte[(int)Sizes.Two];
			// Low byte goes after the start offset and high byte at it, the same order
			// HandleMidnightLineReport undoes.
			output[(int)Sizes.One] = (byte)value;
			output[(int)Offsets.Start] = (byte)(value >> 8);
			return output;
		}

		/**
		 *  Writes time reference mode (bit 0) and override mode (bit 1, set when override is disabled) to EEPROM.
		 */

		private void WriteModeFlags(NetworkLayout.NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
		{
			// The time-reference flag contributes Masks.One when set. The override flag
			// contributes Masks.Two when override is disabled; otherwise Offsets.Start is added.
			// Time reference on with override off gives Masks.One + Masks.Two.
			int mode = timeReference ? (int)Masks.One : (int)Offsets.Start;
			mode = mode + ((overrideEnabled == false) ? (int)Masks.Two : (int)Offsets.Start);

			UnlockMemoryBank((ushort)Memory.BankNumber.Extended, node);
			// The whole mode byte is replaced, which is why callers read it first to carry over
			// the flag they do not change.
			WriteMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelOneTimeBasedMode, new byte[] { (byte)mode }, node);
			LockMemoryBank((ushort)Memory.BankNumber.Extended, node);
		}

		private void TimeBasedChannelOneRead(NetworkLayout.NetworkNode node)
		{
			ReadMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelOneTimeBasedMode, (byte)Sizes.One, TimeBasedChannelOneReadResult, node);
		}

		private void TimeBasedChannelOneReadResult(CommLayerInterface.CommunicationMessage message)
		{
			byte address = message.Addr;
			// Replies for other addresses are ignored, so the buffers change only from a read of
			// the mode byte.
			if (address == (int)Addresses.ChannelOneTimeBasedMode)
			{
				_timeBasedBuffer = (message.Data[(int)Offsets.Start] & (int)Masks.One) == (int)Masks.One;
				// Decoded the same way as ProcessTimeBasedResponse and ProcessOverrideResponse:
				// the time flag is set when the Masks.One bit is set, and the override flag when
				// the Masks.Two bit is clear.
				_overrideModeBuffer = (message.Data[(int)Offsets.Start] & (int)Masks.Two) == (int)Offsets.Start;
			}
		}

		/**
	    *  Writes the number of scenes to configuration memory for channel one.
		*/

		private void NumberOfScenesWrite(int scenesCount, NetworkLayout.NetworkNode node)
		{
			// The count is truncated to one byte. There is no unlock here; it runs inside
			// SaveChannelOneScenes's Unlock/Lock pair.
			WriteMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelOneNumberOfScenes, new byte[] { (byte)scenesCount }, node);
		}

		/**
	    *  Writes the number of scenes to configuration memory for channel two.
		*/

		private void NumberOfScenesTwoWrite(int scenesCount, NetworkLayout.NetworkNode node)
		{
			// Channel two's counterpart, also called only between SaveChannelTwoScenes's Unlock
			// and Lock.
			WriteMemoryBank((ushort)Memory.BankNumber.Extended, (byte)Addresses.ChannelTwoNumberOfScenes, new byte[] { (byte)scenesCount }, node);
		}

		/**
         *  Writes the number of scenes for channel one to configuration memory, then scenes.
         *  The table is filled up with unused scenes and sorted by time before writing.
         */

		protected void SaveChannelOneScenes(List<FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			// Every scene is checked before anything is unlocked or written, so one invalid scene
			// throws ArgumentException and leaves the node unchanged.
			foreach (var scene in scenes)
			{
				ValidateScene(scene);
			}

			UnlockMemoryBank((ushort)Memory.BankNumber.Extended, node);

			// The stored count is the caller's real scene count, taken before padding adds the
			// unused entries.
			int counter = scenes.Count;
			NumberOfScenesWrite(counter, node);

			// Pads up to Constants.MaximumNumberOfScenes with unused scenes: hour and minute set
			// to the Masks.SevenBits marker, full dim level, no fade. A list already at or over
			// the maximum gets no padding.
			for (; counter < Constants.MaximumNumberOfScenes; counter += 1)
			{
				scenes.Add(new FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene(0, Constants.MaximumDimLevel, (int)Masks.SevenBits, (int)Masks.SevenBits));
			}

			FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();
			// LINQ OrderBy and ThenBy are stable, so scenes with the same hour and minute keep
			// their input order.
			var scenesList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
			for (int i = 0; i < scenesList.Count; i += 1)
			{
				int sceneNumber = i;
				// Slot numbers follow the sorted order, not the scenes' own numbers, so scene i of
				// the sorted list goes to frame i.
				WriteChannelOneSceneBytes(scenesList[sceneNumber], sceneNumber, node, maxNumberOfScenes);
			}

			LockMemoryBank((ushort)Memory.BankNumber.Extended, node);
		}

		/**
         *  Writes the number of scenes for channel two to configuration memory, then scenes.
         *  The table is filled up with unused scenes and sorted by time before writing.
         */

		protected void SaveChannelTwoScenes(List<FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene> scenesTwo, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
		{
			// Channel two's save follows the same validate, count, pad, sort and write steps under
			// its own count and table addresses.
			foreach (var scene in scenesTwo)
			{
				ValidateScene(scene);
			}

			UnlockMemoryBank((ushort)Memory.BankNumber.Extended, node);

			int counter = scenesTwo.Count;
			NumberOfScenesTwoWrite(counter, node);

			for (; counter < Constants.MaximumNumberOfScenes; counter += 1)
			{
				scenesTwo.Add(new FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene(0, Constants.MaximumDimLevel, (int)Masks.SevenBits, (int)Masks.SevenBits));
			}

			FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();
			var scenesList = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
			for (int i = 0; i < scenesList.Count; i += 1)
			{
				int sceneNumber = i;
				WriteChannelTwoSceneBytes(scenesList[sceneNumber], sceneNumber, node, maxNumberOfScenes);
			}

			LockMemoryBank((ushort)Memory.BankNumber.Extended, node);
		}

		protected void ValidateScene(FeatureDynadimmerDualChannel.DynadimmerDualChannelScriptScene scene)
		{
			// Bounds are inclusive: each value from 0 up to its maximum passes. Checks run fade,
			// dim level, hour, minute, and only the first failing field is reported.
			if (scene.Fade > (int)Masks.OneByte || scene.Fade < 0)
			{
				throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, V1_0_3624_1958_strings.Script_Fade, V1_0_3624_1958_strings.Script_FadeRange));
			}

			if (scene.DimLevel > Constants.MaximumDimLevel || scene.DimLevel < 0)
			{
				throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, V1_0_3624_1958_strings.Script_DimLevel, V1_0_3624_1958_strings.Script_DimLevelRange));
			}

			if (scene.Hour > Constants.MaximumHour || scene.Hour < 0)
			{
				throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, V1_0_3624_1958_strings.Script_Hour, V1_0_3624_1958_strings.Script_HourRange));
			}

			if (scene.Minute > Constants.MaximumMinute || scene.Minute < 0)
			{
				throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, V1_0_3624_1958_strings.Script_Minute, V1_0_3624_1958_strings.Script_MinuteRange));
			}
		}

		public override List<ushort> UsedMemoryBanks()
		{
			// A new one-element list is built on every call, so callers may change it freely.
			return new List<ushort>() { (ushort)Memory.BankNumber.Extended };
		}
	}
}
