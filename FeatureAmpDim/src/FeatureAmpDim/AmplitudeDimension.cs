/*
 * Reads and writes a device feature's amplitude range (start and stop voltage and level) and its
 * enabled flag on a network node, keeping results in per-feature DataTables in FeatureData. Public
 * entry points clear the matching table, then queue an Action via QueueAction. Each Action is a
 * small capture object that later calls the protected bank routine with the arguments saved at
 * queue time. Reads go through ReadMemoryBank with a callback that decodes the reply bytes. For
 * the Enabled table, that callback adds a row. Writes pack values into a byte array and send it
 * through WriteCommandEntry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using Utility;

namespace FeatureAmpDim
{
	internal class AmplitudeDimension : j
	{
		internal AmplitudeDimension(CommLayer.ICommunicationManager commManager) : base(commManager)
		{
			// Only the Enabled table is created here, with a single bool column; the Values table
			// is looked up from FeatureData by the other methods.
			DataTable dataTable = new DataTable(Utility.FeatureSet.AmpDim.Enabled);
			dataTable.Columns.Add(Utility.FeatureSet.AmpDim.Enabled, typeof(bool));
			base.FeatureData.Add(Utility.FeatureSet.AmpDim.Enabled, dataTable);
		}

		/// <summary>
		/// Reports bank 781, the bank the amplitude read uses.
		/// </summary>
		public override List<ushort> UsedMemoryBanks()
		{
			return new List<ushort>
			{
				781
			};
		}

		/// <summary>
		/// Clears the Values table, then queues the amplitude read for the node; nothing is read
		/// until the queued action runs.
		/// </summary>
		internal override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
		{
			AmplitudeDimension.ReadAmplitudeCapture capture = new AmplitudeDimension.ReadAmplitudeCapture();
			capture.owner = this;
			capture.node = node;
			var featureData = base.FeatureData;
			DataTable dataTable = featureData[Utility.FeatureSet.AmpDim.Values];
			dataTable.Clear();
			base.QueueAction(new Action(capture.RunReadAmplitude), Utility.FeatureSet.AmpDim.Values, CommLayerInterface.ReadWriteStatus.Read, capture.node);
		}

		/// <summary>
		/// Clears the Enabled table and queues a read; OnEnabledRead later adds the fresh row.
		/// </summary>
		internal void ReadEnabled(NetworkLayout.NetworkNode node)
		{
			AmplitudeDimension.ReadEnabledCapture capture = new AmplitudeDimension.ReadEnabledCapture();
			capture.owner = this;
			capture.node = node;
			var featureData = base.FeatureData;
			DataTable dataTable = featureData[Utility.FeatureSet.AmpDim.Enabled];
			dataTable.Clear();
			base.QueueAction(new Action(capture.RunReadEnabled), Utility.FeatureSet.AmpDim.Enabled, CommLayerInterface.ReadWriteStatus.Read, capture.node);
		}

		/// <summary>
		/// Checks all four arguments before anything is queued, so a bad value throws
		/// ArgumentException and leaves FeatureData untouched. Voltages must lie in 2000–4900
		/// (start) and 2100–5000 (stop). Levels must lie in 0–256, ends included.
		/// </summary>
		internal override void dt(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
		{
			AmplitudeDimension.WriteRangeCapture capture = new AmplitudeDimension.WriteRangeCapture();
			capture.owner = this;
			capture.startVoltage = startVoltage;
			capture.stopVoltage = stopVoltage;
			capture.startlevel = startlevel;
			capture.stopLevel = stopLevel;
			capture.node = node;
			if (capture.startVoltage < 2000 || capture.startVoltage > 4900)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "AmpBeginStrokeVoltage", "21 - 50"));
			}
			if (capture.stopVoltage < 2100 || capture.stopVoltage > 5000)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "AmpEndStrokeVoltage", "21 - 50"));
			}
			if (capture.startlevel > 256 || capture.startlevel < 0)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "AmpBeginStrokeLevel", "1 - 4"));
			}
			if (capture.stopLevel > 256 || capture.stopLevel < 0)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "AmpEndStrokeLevel", "1 - 4"));
			}
			base.FeatureData[Utility.FeatureSet.AmpDim.Values].Clear();
			base.QueueAction(new Action(capture.RunWriteRange), Utility.FeatureSet.AmpDim.Values, CommLayerInterface.ReadWriteStatus.Write, capture.node);
		}

		internal void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
		{
			AmplitudeDimension.WriteEnabledCapture capture = new AmplitudeDimension.WriteEnabledCapture();
			capture.owner = this;
			capture.enabled = enabled;
			capture.node = node;
			var featureData = base.FeatureData;
			DataTable dataTable = featureData[Utility.FeatureSet.AmpDim.Enabled];
			dataTable.Clear();
			base.QueueAction(new Action(capture.RunWriteEnabled), Utility.FeatureSet.AmpDim.Enabled, CommLayerInterface.ReadWriteStatus.Write, capture.node);
		}

		protected override void __nbd7333b06d436e7cae2560e0(NetworkLayout.NetworkNode node)
		{
			// Reads 8 bytes from bank 781; OnAmplitudeRead decodes them.
			base.ReadMemoryBank(781, 2, 8, new Action<CommLayerInterface.CommunicationMessage>(this.OnAmplitudeRead), node);
		}

		protected virtual void ReadEnabledBank(NetworkLayout.NetworkNode node)
		{
			// Reads one byte from bank 790; OnEnabledRead takes bit 0 of it.
			base.ReadMemoryBank(790, 7, 1, new Action<CommLayerInterface.CommunicationMessage>(this.OnEnabledRead), node);
		}

		/// <summary>
		/// Each level is scaled by 256 and sent as a big-endian 16-bit value, as is each voltage.
		/// For example, stopLevel 2 gives 512, so byte 0 is 2 and byte 1 is 0. startVoltage 3000
		/// (0x0BB8) gives byte 6 = 11 and byte 7 = 184. The voltage bytes interleave with the level
		/// bytes, so OnAmplitudeRead must use the same positions.
		/// </summary>
		protected override void __n42dc869db5c3559c5d8cc69d(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
		{
			int startLevelValue = startlevel * 256;
			int stopLevelValue = stopLevel * 256;
			byte[] array = new byte[8];
			array[0] = (byte)(stopLevelValue >> 8 & 255);
			array[1] = (byte)(stopLevelValue & 255);
			array[3] = (byte)(startLevelValue >> 8 & 255);
			array[4] = (byte)(startLevelValue & 255);
			array[2] = (byte)(stopVoltage >> 8 & 255);
			array[5] = (byte)(stopVoltage & 255);
			array[6] = (byte)(startVoltage >> 8 & 255);
			array[7] = (byte)(startVoltage & 255);
			base.WriteCommandEntry(768, 23, array, node, true);
		}

		protected virtual void WriteEnabledBank(bool enabled, NetworkLayout.NetworkNode node)
		{
			// Byte 1 is set to 7, byte 0 carries the flag as 1 or 0, and byte 2 stays 0.
			byte[] array = new byte[3];
			array[1] = 7;
			array[0] = (byte)((!enabled) ? 0 : 1);
			base.WriteCommandEntry(768, 3, array, node, true);
		}

		protected void AddEnabledRow(bool enabled)
		{
			DataRowCollection rows = base.FeatureData[Utility.FeatureSet.AmpDim.Enabled].Rows;
			rows.Add(new object[]
			{
				enabled
			});
		}

		protected virtual void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
		{
			// Only bit 0 counts; a reply byte of 3 reads as enabled, 2 as disabled.
			bool flag = ((int)message.Data[0] & 1) > 0;
			this.AddEnabledRow(flag);
		}

		private void OnAmplitudeRead(CommLayerInterface.CommunicationMessage message)
		{
			// Mirrors the write layout: bytes 0–1 hold the stop level ×256 and bytes 3–4 the start
			// level ×256. Bytes 2 and 5 hold the stop voltage, and bytes 6–7 the start voltage. A
			// level stored as 512 decodes back to 2.
			int num = ((int)message.Data[0] << 8) + (int)message.Data[1];
			int num2 = ((int)message.Data[2] << 8) + (int)message.Data[5];
			int num3 = ((int)message.Data[6] << 8) + (int)message.Data[7];
			int num4 = (((int)message.Data[3] << 8) + (int)message.Data[4]) / 256;
			num = (int)(num / 256);
			// Arguments are passed in the order stop level, start level, stop voltage, start
			// voltage.
			this.__nd3bff2f46df9d97c71c9e1e2(num, num4, num2, num3);
		}

		/// <summary>
		/// Keeps the owner and node so the queued Action can run the read later.
		/// </summary>
		private sealed class ReadAmplitudeCapture
		{
			internal AmplitudeDimension owner;

			internal NetworkLayout.NetworkNode node;

			public ReadAmplitudeCapture()
			{
			}

			internal void RunReadAmplitude()
			{
				this.owner.__nbd7333b06d436e7cae2560e0(this.node);
			}
		}

		private sealed class ReadEnabledCapture
		{
			internal AmplitudeDimension owner;

			internal NetworkLayout.NetworkNode node;

			public ReadEnabledCapture()
			{
			}

			internal void RunReadEnabled()
			{
				this.owner.ReadEnabledBank(this.node);
			}
		}

		/// <summary>
		/// Holds the already-validated range values until the queued write runs.
		/// </summary>
		private sealed class WriteRangeCapture
		{
			internal AmplitudeDimension owner;

			internal int startVoltage;

			internal int stopVoltage;

			internal int startlevel;

			internal int stopLevel;

			internal NetworkLayout.NetworkNode node;

			public WriteRangeCapture()
			{
			}

			internal void RunWriteRange()
			{
				this.owner.__n42dc869db5c3559c5d8cc69d(this.startVoltage, this.stopVoltage, this.startlevel, this.stopLevel, this.node);
			}
		}

		/// <summary>
		/// Holds the flag and node for the queued enabled write.
		/// </summary>
		private sealed class WriteEnabledCapture
		{
			internal AmplitudeDimension owner;

			internal bool enabled;

			internal NetworkLayout.NetworkNode node;

			public WriteEnabledCapture()
			{
			}

			internal void RunWriteEnabled()
			{
				this.owner.WriteEnabledBank(this.enabled, this.node);
			}
		}
	}
}
