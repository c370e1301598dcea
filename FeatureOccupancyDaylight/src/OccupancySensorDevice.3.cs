/*
 * Reads and writes an occupancy and daylight sensor's settings, which are split across two memory
 * banks on a network node. ReadData starts a fresh data holder and requests both banks, with
 * HandleMessage as the reply handler. Each reply fills the half of the holder that matches its
 * bank. Once both halves are marked loaded, the combined settings are passed to the feature
 * callback. WriteSettingsBanks packs four numeric settings into one bank buffer and three flags
 * into the other, wrapping each write in an unlock and a lock of that bank.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class OccupancySensorDevice : MemoryBankDevice
{
	/// <summary>
	/// Replaced on every ReadData call, so replies are always stored in the holder of the latest
	/// read.
	/// </summary>
	private OccupancyDaylightData _occupancyDaylightData;

	internal OccupancySensorDevice(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// Lists the same two bank ids that ReadData, WriteSettingsBanks and HandleMessage use.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantTable.nq(13), (ushort)ConstantTable.nq(14) };
	}

	protected override void ReadData(NetworkNode node)
	{
		// A new holder starts with both loaded flags false, so the callback waits until both banks
		// answer again.
		_occupancyDaylightData = new OccupancyDaylightData();
		ReadMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(7), (byte)ConstantTable.nq(7), HandleMessage, node);
		ReadMemoryBank((ushort)ConstantTable.nq(14), (byte)ConstantTable.nq(7), (byte)ConstantTable.nq(6), HandleMessage, node);
	}

	protected override void WriteSettingsBanks(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
	{
		// Each value is cast to a byte and keeps only its low eight bits, so a hold time of 300 is
		// written as 44.
		byte[] array = new byte[ConstantTable.nq(7)];
		array[ConstantTable.nq(2)] = (byte)holdTime;
		array[ConstantTable.nq(0)] = (byte)prolongTime;
		array[ConstantTable.nq(1)] = (byte)graceFading;
		array[ConstantTable.nq(6)] = (byte)backgroundLightLevel;
		// The bank is unlocked before the write and locked again after it.
		UnlockMemoryBank((ushort)ConstantTable.nq(13), node);
		WriteMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(7), array, node);
		LockMemoryBank((ushort)ConstantTable.nq(13), node);
		array = new byte[ConstantTable.nq(6)];
		// Each flag becomes one of two table values. HandleMessage treats only the value written
		// for true as true, so any other byte reads back as false.
		array[ConstantTable.nq(2)] = (byte)(ledIndicator ? ConstantTable.nq(0) : ConstantTable.nq(2));
		array[ConstantTable.nq(0)] = (byte)(occupancy ? ConstantTable.nq(0) : ConstantTable.nq(2));
		array[ConstantTable.nq(1)] = (byte)(daylightBasedControl ? ConstantTable.nq(0) : ConstantTable.nq(2));
		UnlockMemoryBank((ushort)ConstantTable.nq(14), node);
		WriteMemoryBank((ushort)ConstantTable.nq(14), (byte)ConstantTable.nq(7), array, node);
		LockMemoryBank((ushort)ConstantTable.nq(14), node);
	}

	protected override void HandleMessage(CommunicationMessage message)
	{
		// Messages are routed by their DC bank id. A message from neither bank only re-checks the
		// loaded flags.
		if (message.DC == ConstantTable.nq(13))
		{
			_occupancyDaylightData.Load(message.Data[ConstantTable.nq(2)], message.Data[ConstantTable.nq(0)], message.Data[ConstantTable.nq(1)], message.Data[ConstantTable.nq(6)]);
		}
		if (message.DC == ConstantTable.nq(14))
		{
			bool ledIndicator = message.Data[ConstantTable.nq(2)] == ConstantTable.nq(0);
			bool occupancy = message.Data[ConstantTable.nq(0)] == ConstantTable.nq(0);
			bool daylightBasedControl = message.Data[ConstantTable.nq(1)] == ConstantTable.nq(0);
			_occupancyDaylightData.Load(ledIndicator, occupancy, daylightBasedControl);
		}
		// Once both flags are set, every later message for this holder raises the callback again.
		if (_occupancyDaylightData.HasBankOne && _occupancyDaylightData.HasBankTwo)
		{
			RaiseFeatureCallback(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
		}
	}

	/// <summary>
	/// Each Load overload fills the fields of one bank and sets that bank's loaded flag.
	/// </summary>
	internal class OccupancyDaylightData
	{
		public int HoldTime { get; private set; }

		public int ProlongTime { get; private set; }

		public int GraceFading { get; private set; }

		public int BackgroundLightLevel { get; private set; }

		public bool LedIndicator { get; private set; }

		public bool Occupancy { get; private set; }

		public bool DaylightBasedControl { get; private set; }

		public bool HasBankOne { get; private set; }

		public bool HasBankTwo { get; private set; }

		public void Load(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
		{
			HoldTime = holdTime;
			ProlongTime = prolongTime;
			GraceFading = graceFading;
			BackgroundLightLevel = backgroundLightLevel;
			HasBankOne = ConstantTable.nq(0) != 0;
		}

		public void Load(bool ledIndicator, bool occupancy, bool daylightBasedControl)
		{
			LedIndicator = ledIndicator;
			Occupancy = occupancy;
			DaylightBasedControl = daylightBasedControl;
			HasBankTwo = ConstantTable.nq(0) != 0;
		}
	}
}
