/*
 * Reads and writes a device's occupancy/daylight settings, which are split across two memory
 * banks. The first bank holds four level bytes: hold time, prolong time, grace fading and
 * background light level. The second bank holds three on/off flags. A read starts a fresh
 * accumulator and requests both banks. HandleResponse fills in one half per reply, chosen by
 * message.DC, and raises the read-success event once both halves are present, whichever arrives
 * first. WriteSettings writes the levels and then the flags, and each write sits between an unlock
 * and a lock of its own bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class OccupancyDaylightSettings : Device
{
	#region Constructors

	internal OccupancyDaylightSettings(ICommunicationManager commManager)
		: base(commManager)
	{ }

	#endregion

	#region Private Members

	/// <summary>
	/// Collects the two halves of one read. It is replaced at the start of each read, so halves
	/// from an earlier read never count toward the next one.
	/// </summary>
	private OccupancyDaylightValues _occupancyDaylightData;

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { BankAdd.OccupancyDaylightMemoryBank, BankAdd.OccupancyDaylight1MemoryBank };
	}

	protected override void FeatureSpecificReadDevice(NetworkNode node)
	{
		// HandleResponse dereferences this field, so it must be created here, before either
		// request goes out.
		_occupancyDaylightData = new OccupancyDaylightValues();

		ReadMemoryBank(
			BankAdd.OccupancyDaylightMemoryBank,
			ByteAdd.Settings,
			ByteAdd.Settings,
			HandleResponse,
			node);

		ReadMemoryBank(
			BankAdd.OccupancyDaylight1MemoryBank,
			ByteAdd.Settings,
			ByteAdd.EcoMode,
			HandleResponse,
			node);
	}

	protected override void WriteSettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
	{
		// Only four of the eight positions are set; the rest stay 0 and are written as well. The
		// casts keep the low byte, so for example a holdTime of 300 is written as 44 (300 - 256).
		byte[] settings = new byte[8];
		settings[BytePos.Settings.HoldTime] = (byte)holdTime;
		settings[BytePos.Settings.ProlongTime] = (byte)prolongTime;
		settings[BytePos.Settings.GraceFading] = (byte)graceFading;
		settings[BytePos.Settings.BackgroundLightLevel] = (byte)backgroundLightLevel;

		UnlockMemoryBank(BankAdd.OccupancyDaylightMemoryBank, node);
		WriteMemoryBank(BankAdd.OccupancyDaylightMemoryBank, ByteAdd.Settings, settings, node);
		LockMemoryBank(BankAdd.OccupancyDaylightMemoryBank, node);

		// A new three-byte buffer is used for the second bank. Each flag becomes Constants.ON or
		// Constants.OFF.
		settings = new byte[3];
		settings[BytePos.Settings.LedIndicator] = (ledIndicator ? Constants.ON : Constants.OFF);
		settings[BytePos.Settings.OccupancyControl] = (occupancy ? Constants.ON : Constants.OFF);
		settings[BytePos.Settings.DaylightControl] = (daylightBasedControl ? Constants.ON : Constants.OFF);

		UnlockMemoryBank(BankAdd.OccupancyDaylight1MemoryBank, node);
		WriteMemoryBank(BankAdd.OccupancyDaylight1MemoryBank, ByteAdd.Settings, settings, node);
		LockMemoryBank(BankAdd.OccupancyDaylight1MemoryBank, node);
	}

	protected override void HandleResponse(CommunicationMessage message)
	{
		// message.DC identifies the bank. The two checks are separate ifs, so a message from any
		// other bank sets neither half but still reaches the completion check below.
		if (message.DC == BankAdd.OccupancyDaylightMemoryBank)
		{
			int holdTime = message.Data[BytePos.Settings.HoldTime];
			int prolongTime = message.Data[BytePos.Settings.ProlongTime];
			int graceFading = message.Data[BytePos.Settings.GraceFading];
			int backgroundLightLevel = message.Data[BytePos.Settings.BackgroundLightLevel];
			_occupancyDaylightData.SetLevels(holdTime, prolongTime, graceFading, backgroundLightLevel);
		}

		if (message.DC == BankAdd.OccupancyDaylight1MemoryBank)
		{
			// Any byte other than Constants.ON reads as false.
			bool ledIndicator = message.Data[BytePos.Settings.LedIndicator] == Constants.ON;
			bool occupancy = message.Data[BytePos.Settings.OccupancyControl] == Constants.ON;
			bool daylightBasedControl = message.Data[BytePos.Settings.DaylightControl] == Constants.ON;
			_occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
		}

		// Once both halves are set, every later response also passes this check and raises the
		// event again, until the next read replaces the accumulator.
		if (_occupancyDaylightData.HasFirstPart && _occupancyDaylightData.HasSecondPart)
			RaiseDeviceReadSuccessful(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
	}

	/// <summary>
	/// Each Has flag turns true on its first setter call and never goes back to false; only a new
	/// instance resets them.
	/// </summary>
	internal class OccupancyDaylightValues
	{
		public int HoldTime { get; private set; }
		public int ProlongTime { get; private set; }
		public int GraceFading { get; private set; }
		public int BackgroundLightLevel { get; private set; }

		public bool LedIndicator { get; private set; }
		public bool Occupancy { get; private set; }
		public bool DaylightBasedControl { get; private set; }

		public bool HasFirstPart { get; private set; }
		public bool HasSecondPart { get; private set; }

		public void SetLevels(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
		{
			HoldTime = holdTime;
			ProlongTime = prolongTime;
			GraceFading = graceFading;
			BackgroundLightLevel = backgroundLightLevel;
			HasFirstPart = true;
		}

		public void SetFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl)
		{
			LedIndicator = ledIndicator;
			Occupancy = occupancy;
			DaylightBasedControl = daylightBasedControl;
			HasSecondPart = true;
		}
	}

	#endregion
}
