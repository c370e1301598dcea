/*
 * Reads and writes an occupancy/daylight configuration held in two device memory banks: a control
 * bank with timing values and a sensor bank with on/off flags. ReadData starts a fresh
 * LightingState and requests both banks. HandleMessage fills the timing half or the flag half as
 * each reply arrives, and raises OnDataRead only once both halves are present, in either arrival
 * order. WriteConfiguration packs the same fields into the same byte positions, unlocking each
 * bank before its write and locking it after.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal partial class OccupancySensor : DeviceFunction {
	internal OccupancySensor(ICommunicationManager commManager) : base(commManager) { }

	public override List<ushort> UsedMemoryBanks() {
		return new List<ushort>() { (ushort)MemoryBanks.OccupancyDaylightControlN, (ushort)MemoryBanks.OccupancyDaylightSensorN };
	}

	protected override void ReadData(NetworkNode node) {
		// A new state per read clears IsReady and IsComplete, so values from an earlier read
		// cannot complete this one.
		_occupancyDaylightData = new LightingState();

		ReadMemoryBank((ushort)MemoryBanks.OccupancyDaylightControlN, (byte)0x07, (byte)0x07, HandleMessage, node);
		ReadMemoryBank((ushort)MemoryBanks.OccupancyDaylightSensorN, (byte)0x07, (byte)0x06, HandleMessage, node);
	}

	protected override void WriteConfiguration(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node) {
		// Bytes 3 to 5 stay zero, and each int cast keeps only the low 8 bits, so a hold time of
		// 300 is stored as 44.
		byte[] data = new byte[7];

		data[0] = (byte)holdTime;
		data[1] = (byte)prolongTime;
		data[2] = (byte)graceFading;
		data[6] = (byte)backgroundLightLevel;

		UnlockMemoryBank((ushort)MemoryBanks.OccupancyDaylightControlN, node);

		WriteMemoryBank((ushort)MemoryBanks.OccupancyDaylightControlN, 0x07, data, node);

		LockMemoryBank((ushort)MemoryBanks.OccupancyDaylightControlN, node);

		data = new byte[6];

		// Flags are stored as 1 or 0, matching HandleMessage, which treats only a byte equal to 1
		// as true.
		data[0] = (byte)(ledIndicator ? 1 : 0);
		data[1] = (byte)(occupancy ? 1 : 0);
		data[2] = (byte)(daylightBasedControl ? 1 : 0);

		UnlockMemoryBank((ushort)MemoryBanks.OccupancyDaylightSensorN, node);

		WriteMemoryBank((ushort)MemoryBanks.OccupancyDaylightSensorN, 0x07, data, node);

		LockMemoryBank((ushort)MemoryBanks.OccupancyDaylightSensorN, node);
	}

	protected override void HandleMessage(CommunicationMessage message) {
		// DC identifies the bank a reply came from. A message from neither bank changes no state,
		// but it still re-raises OnDataRead once both halves are set.
		ushort index = message.DC;
		int dataBank = (int)MemoryBanks.OccupancyDaylightControlN;

		if (index == dataBank) {
			int holdTime = message.Data[0];
			int prolongTime = message.Data[1];
			int graceFading = message.Data[2];
			int backgroungLightLevel = message.Data[6];

			_occupancyDaylightData.ApplyTimings(holdTime, prolongTime, graceFading, backgroungLightLevel);
		}

		if (message.DC == (ushort)MemoryBanks.OccupancyDaylightSensorN) {
			bool ledIndicator = (message.Data[0] == 1);
			bool occupancy = (message.Data[1] == 1);
			bool daylightBasedControl = (message.Data[2] == 1);

			_occupancyDaylightData.ApplyFlags(ledIndicator, occupancy, daylightBasedControl);
		}

		// IsReady marks the control bank as received and IsComplete the sensor bank; both must be
		// true.
		if (_occupancyDaylightData.IsReady == false) {
			return;
		}

		if (_occupancyDaylightData.IsComplete == false) {
			return;
		}

		OnDataRead(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
	}

	/// <summary>
	/// Collects the two halves of one read. Each Apply method sets its own arrival flag, and
	/// nothing clears them except replacing the object.
	/// </summary>
	internal class LightingState {
		public int HoldTime { get; private set; }
		public int ProlongTime { get; private set; }
		public int GraceFading { get; private set; }
		public int BackgroundLightLevel { get; private set; }
		public bool LedIndicator { get; private set; }
		public bool Occupancy { get; private set; }
		public bool DaylightBasedControl { get; private set; }
		public bool IsReady { get; private set; }
		public bool IsComplete { get; private set; }

		public void ApplyTimings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel) {
			this.HoldTime = holdTime;
			this.ProlongTime = prolongTime;
			this.GraceFading = graceFading;
			this.BackgroundLightLevel = backgroundLightLevel;
			this.IsReady = true;
		}

		public void ApplyFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl) {
			this.LedIndicator = ledIndicator;
			this.Occupancy = occupancy;
			this.DaylightBasedControl = daylightBasedControl;
			this.IsComplete = true;
		}
	}
}
