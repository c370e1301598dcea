/*
 * Reads and writes an occupancy and daylight sensor's settings through two memory banks of a
 * MemoryBankDevice. A read replaces the shared OccupancyDaylightData holder and requests both
 * banks, with every reply routed to HandleMessage. HandleMessage fills the timing group or the
 * flag group, chosen by matching the reply's DC against the bank numbers, and calls de once both
 * groups are marked loaded. WriteSettings packs the values at the same byte offsets HandleMessage
 * reads them from.
 */
using CommLayer;
using CommLayerInterface;
using System;
using System.Collections.Generic;
using NetworkLayout;

internal partial class OccupancySensor : MemoryBankDevice
{
	internal OccupancySensor(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>(2)
		{
			(ushort)Constants.nq(13),
			(ushort)Constants.nq(14)
		};
	}

	protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
	{
		// A fresh holder starts with both loaded markers false, so values from an earlier read
		// cannot reach de before both new replies arrive.
		_occupancyDaylightData = new OccupancyDaylightData();
		base.ReadMemoryBank((ushort)Constants.nq(13), (byte)Constants.nq(7), (byte)Constants.nq(7), new Action<CommunicationMessage>(HandleMessage), node);
		base.ReadMemoryBank((ushort)Constants.nq(14), (byte)Constants.nq(7), (byte)Constants.nq(6), new Action<CommunicationMessage>(HandleMessage), node);
	}

	protected override void WriteSettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
	{
		byte[] array = new byte[Constants.nq(7)];
		// The byte casts keep only the low eight bits, so a value of 300 would be written as 44.
		array[Constants.nq(1)] = (byte)graceFading;
		array[Constants.nq(2)] = (byte)holdTime;
		array[Constants.nq(0)] = (byte)prolongTime;
		array[Constants.nq(6)] = (byte)backgroundLightLevel;
		// Each bank is unlocked before its write and locked again after it, timing bank first,
		// then flag bank.
		base.UnlockMemoryBank((ushort)Constants.nq(13), node);
		base.WriteMemoryBank((ushort)Constants.nq(13), (byte)Constants.nq(7), array, node);
		base.LockMemoryBank((ushort)Constants.nq(13), node);
		array = new byte[Constants.nq(6)];
		// A true flag is stored as nq(0) and a false one as nq(2); HandleMessage treats only nq(0)
		// as true, so any other byte in the device reads back as false.
		array[Constants.nq(2)] = (byte)((!ledIndicator) ? Constants.nq(2) : Constants.nq(0));
		array[Constants.nq(0)] = (byte)((!occupancy) ? Constants.nq(2) : Constants.nq(0));
		array[Constants.nq(1)] = (byte)((!daylightBasedControl) ? Constants.nq(2) : Constants.nq(0));
		base.UnlockMemoryBank((ushort)Constants.nq(14), node);
		base.WriteMemoryBank((ushort)Constants.nq(14), (byte)Constants.nq(7), array, node);
		base.LockMemoryBank((ushort)Constants.nq(14), node);
	}

	protected override void HandleMessage(CommunicationMessage message)
	{
		if (message.DC == Constants.nq(13))
		{
			int holdTime = message.Data[Constants.nq(2)];
			int prolongTime = message.Data[Constants.nq(0)];
			int graceFading = message.Data[Constants.nq(1)];
			int backgroundLightLevel = message.Data[Constants.nq(6)];
			_occupancyDaylightData.SetTimings(holdTime, prolongTime, graceFading, backgroundLightLevel);
		}
		if (message.DC == Constants.nq(14))
		{
			bool ledIndicator = message.Data[Constants.nq(2)] == Constants.nq(0);
			bool occupancy = message.Data[Constants.nq(0)] == Constants.nq(0);
			bool daylightBasedControl = message.Data[Constants.nq(1)] == Constants.nq(0);
			_occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
		}
		// Runs after every reply, including ones matching neither bank, so once both groups are
		// loaded each further reply calls de again with the current values.
		if (_occupancyDaylightData.IsTimingLoaded && _occupancyDaylightData.IsFlagsLoaded)
		{
			de(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
		}
	}
}
