/*
 * Reads and writes two single-byte values, the occupancy mode and the eco level, in a node's
 * occupancy/daylight memory bank. Each internal method clears the matching one-column table in
 * FeatureData and then queues a deferred action, tagged with the table name, the read or write
 * status and the node. Read actions request the byte with ReceivedInformationFromFeatureSet as the
 * callback, and that callback files each reply into the right table by its address. Write actions
 * put a one-byte write between an unlock and a lock of the bank.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class OccupancyDaylightFeature : OccupancyDaylightSettings
{
	internal OccupancyDaylightFeature(ICommunicationManager commManager)
		: base(commManager)
	{
		// Each table is registered in FeatureData under the same key it is named with, and has a
		// single Byte column to match the one value the callback adds per reply.
		DataTable occupancyMode = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
		occupancyMode.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(Byte));
		FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancyMode);

		DataTable ecoLevel = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
		ecoLevel.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(Byte));
		FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevel);
	}

	#region Internal Methods
	internal void ReadOccupancyMode(NetworkNode node)
	{
		Action act = () => BeginOccupancyModeReadingOperation(node);
		// Clearing before queueing drops rows left from an earlier read, so only replies to this
		// request land in the table.
		FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
		QueueAction(act, FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Read, node);
	}

	internal void ReadEcoLevel(NetworkNode node)
	{
		Action act = () => BeginEcoReadingOperation(node);
		FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
		QueueAction(act, FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Read, node);
	}

	internal void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
	{
		Action act = () => WriteNewOccupancyMode(occupancyMode, node);
		// Writes clear the table too, but nothing here adds a row after a write, so it stays empty
		// until the next read.
		FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
		QueueAction(act, FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Write, node);
	}

	internal void WriteEcoLevel(byte ecoLevel, NetworkNode node)
	{
		Action act = () => WriteNewEcoLevel(ecoLevel, node);
		FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
		QueueAction(act, FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Write, node);
	}

	#endregion

	#region Private Methods

	private void BeginOccupancyModeReadingOperation(NetworkNode node)
	{
		ReadMemoryBank(
		   BankAdd.OccupancyDaylightMemoryBank,
		   ByteAdd.OccupancyMode,
		   1,
		   ReceivedInformationFromFeatureSet,
		   node);
	}

	private void BeginEcoReadingOperation(NetworkNode node)
	{
		ReadMemoryBank(
		BankAdd.OccupancyDaylightMemoryBank,
		ByteAdd.Eco,
		1,
		ReceivedInformationFromFeatureSet,
		node);
	}

	private void WriteNewOccupancyMode(byte occupancyMode, NetworkNode node)
	{
		// Unlock, write and lock all run inside one queued action, in this order, so the bank is
		// locked again right after the write.
		UnlockMemoryBank(BankAdd.OccupancyDaylightMemoryBank, node);

		byte[] occupancy = new byte[1];
		// The buffer is one byte long, so BytePos.EcoMode.OccupancyModeByte must be 0 or this line
		// throws IndexOutOfRangeException.
		occupancy[BytePos.EcoMode.OccupancyModeByte] = occupancyMode;

		WriteMemoryBank(BankAdd.OccupancyDaylightMemoryBank, ByteAdd.OccupancyMode, occupancy, node);

		LockMemoryBank(BankAdd.OccupancyDaylightMemoryBank, node);
	}

	private void WriteNewEcoLevel(byte ecoLevel, NetworkNode node)
	{
		UnlockMemoryBank(BankAdd.OccupancyDaylightMemoryBank, node);

		byte[] eco = new byte[1];
		eco[BytePos.EcoMode.EcoByte] = ecoLevel;

		WriteMemoryBank(BankAdd.OccupancyDaylightMemoryBank, ByteAdd.Eco, eco, node);

		LockMemoryBank(BankAdd.OccupancyDaylightMemoryBank, node);
	}

	private void ReceivedInformationFromFeatureSet(CommunicationMessage message)
	{
		// Both reads share this callback and are told apart only by message.Addr. A reply at any
		// other address adds nothing.
		if (message.Addr == ByteAdd.OccupancyMode)
		{
			FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(message.Data[BytePos.EcoMode.OccupancyModeByte]);
		}
		else if (message.Addr == ByteAdd.Eco)
		{
			FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(message.Data[BytePos.EcoMode.EcoByte]);
		}
	}

	#endregion
}
