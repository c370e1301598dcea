/*
 * Reads and writes two settings of a network node that sit in one memory bank: a resistance paired
 * with a beta value, and an enabled flag. Each public read or write clears its result table in the
 * shared FeatureData map, then queues a delegate through QueueAction, tagged with the feature key,
 * a status and the node. The queued work reads or writes the bank, and the read callbacks parse
 * the reply bytes into table rows. EnabledFeature extends ResistanceFeature, so one object serves
 * both settings.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility.FeatureSet;

internal partial class ResistanceFeature : DimmerControlB
{
		/// <summary>
		/// Registers a two-column int table under the Resistance key; OnResistanceRead fills the
		/// columns in order, beta value first, then resistance.
		/// </summary>
		internal ResistanceFeature(ICommunicationManager commManager) : base(commManager)
		{
			DataTable featureData = new DataTable(FenraraIndoor.FeatureId);
			featureData.Columns.Add(de.sy(5007), typeof(int));
			featureData.Columns.Add(de.sy(5055), typeof(int));
			base.FeatureData.Add(FenraraIndoor.Resistance, featureData);
		}
		internal void ReadResistance(NetworkNode node)
		{
			{
				// Cleared before queueing so that, once the callbacks run, the table holds only
				// rows from this read.
				base.FeatureData[FenraraIndoor.Resistance].Clear();
				base.QueueAction(delegate
				{
					ExecuteReadResistance(node);
				}, FenraraIndoor.Resistance, (ReadWriteStatus)NumericHelper.tb(3), node);
			}
		}
		internal void WriteResistance(int resistance, int betaValue, NetworkNode node)
		{
			// Both values are checked against the same bounds; out-of-range input throws before
			// the table is cleared or anything is queued.
			if (resistance < NumericHelper.tb(2) || resistance > NumericHelper.tb(12))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, de.sy(5009), de.sy(5018)));
			}
			if (betaValue < NumericHelper.tb(2) || betaValue > NumericHelper.tb(12))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, de.sy(5100), de.sy(5018)));
			}
			base.FeatureData[FenraraIndoor.Resistance].Clear();
			base.QueueAction(delegate
			{
				ExecuteWriteResistance(resistance, betaValue, node);
			}, FenraraIndoor.Resistance, (ReadWriteStatus)NumericHelper.tb(1), node);
		}
		/// <summary>
		/// Both reads share one callback: the reply from the first address supplies the beta value
		/// and the reply from the second completes a row, so a row appears only after the second
		/// address replies.
		/// </summary>
		private void ExecuteReadResistance(NetworkNode node)
		{
			base.ReadMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(33), (byte)NumericHelper.tb(3), OnResistanceRead, node);
			base.ReadMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(34), (byte)NumericHelper.tb(3), OnResistanceRead, node);
		}
		private void ExecuteWriteResistance(int resistance, int betaValue, NetworkNode node)
		{
			// Each value is narrowed to 16 bits and its bytes are put in the reverse of
			// BitConverter's order before writing, the same order in which OnResistanceRead
			// recombines them.
			byte[] betaValueBytes = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
			byte[] resistanceBytes = BitConverter.GetBytes(Convert.ToUInt16(resistance));
			Array.Reverse(betaValueBytes);
			Array.Reverse(resistanceBytes);
			// Both writes are bracketed by unlocking and relocking the same bank that the reads
			// use.
			base.UnlockMemoryBank((ushort)NumericHelper.tb(31), node);
			base.WriteMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(33), betaValueBytes, node);
			base.WriteMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(34), resistanceBytes, node);
			base.LockMemoryBank((ushort)NumericHelper.tb(31), node);
		}
		private void OnResistanceRead(CommunicationMessage message)
		{
			byte addr = message.Addr;
			int calibrationValueMemAddr = NumericHelper.tb(33);
			if (addr == calibrationValueMemAddr)
			{
				// Held in the _betaValue field until the resistance reply arrives, so the two
				// separate replies pair into one row.
				_betaValue = (message.Data[NumericHelper.tb(2)] << NumericHelper.tb(32)) + message.Data[NumericHelper.tb(0)];
				return;
			}
			// Replies from any other address add nothing.
			if (message.Addr == NumericHelper.tb(34))
			{
				int resistance = (message.Data[NumericHelper.tb(2)] << NumericHelper.tb(32)) + message.Data[NumericHelper.tb(0)];
				base.FeatureData[FenraraIndoor.Resistance].Rows.Add(_betaValue, resistance);
			}
		}
}
internal class EnabledFeature : ResistanceFeature
{
		internal EnabledFeature(ICommunicationManager commManager) : base(commManager)
		{
			DataTable featureData = new DataTable(FenraraIndoor.FeatureId);
			featureData.Columns.Add(FenraraIndoor.Enabled, typeof(bool));
			base.FeatureData.Add(FenraraIndoor.Enabled, featureData);
		}
		internal void ReadEnabled(NetworkNode node)
		{
			{
				base.FeatureData[FenraraIndoor.Enabled].Rows.Clear();
				base.QueueAction(delegate
				{
					ExecuteReadEnabled(node);
				}, FenraraIndoor.Enabled, (ReadWriteStatus)NumericHelper.tb(3), node);
			}
		}
		internal void WriteEnabled(bool enabled, NetworkNode node)
		{
			base.FeatureData[FenraraIndoor.Enabled].Rows.Clear();
			base.QueueAction(delegate
			{
				ExecuteWriteEnabled(enabled, node);
			}, FenraraIndoor.Enabled, (ReadWriteStatus)NumericHelper.tb(1), node);
		}
		private void ExecuteReadEnabled(NetworkNode node)
		{
			base.ReadMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(35), (byte)NumericHelper.tb(0), OnEnabledRead, node);
		}
		private void ExecuteWriteEnabled(bool enabled, NetworkNode node)
		{
			// The flag goes into one index of the buffer, with one value for enabled and another
			// for disabled, matching the comparison in OnEnabledRead.
			byte[] data = new byte[NumericHelper.tb(0)];
			data[NumericHelper.tb(2)] = (byte)(enabled ? NumericHelper.tb(0) : NumericHelper.tb(2));
			base.UnlockMemoryBank((ushort)NumericHelper.tb(31), node);
			base.WriteMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(35), data, node);
			base.LockMemoryBank((ushort)NumericHelper.tb(31), node);
		}
		private void OnEnabledRead(CommunicationMessage message)
		{
			// Any byte other than the enabled value reads back as disabled.
			bool enabled = message.Data[NumericHelper.tb(2)] == NumericHelper.tb(0);
			base.FeatureData[FenraraIndoor.Enabled].Rows.Add(enabled);
		}
}
