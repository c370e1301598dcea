/*
 * Reads and writes an occupancy/daylight sensor's configuration, which is held in two device
 * memory banks: ConstantLookup.nq(13) for timings and nq(14) for flags.
 * __n5af0acca57065538ce20fc86 creates a fresh OccupancyDaylightSettings and requests both banks.
 * Each reply reaches OnMessageReceived, which fills the settings object and passes the full set to
 * de once both parts have been handled. WriteConfigurationBanks works the other way, packing
 * values into the same byte positions that the reader decodes.
 */
using System;
using System.Collections.Generic;

internal class OccupancySensorDevice : NetworkDeviceBase {
	/// <summary>
	/// Constructor for the feature
	/// </summary>
	/// <param name="commManager">The communicator object for the feature</param>
	internal OccupancySensorDevice(CommLayer.ICommunicationManager commManager)
		: base(commManager) {
	}


	/// <summary>
	/// Lists the same two bank ids that the read and write methods use.
	/// </summary>
	public override List<ushort> UsedMemoryBanks() {
		return new List<ushort>() { (ushort)ConstantLookup.nq(13), (ushort)ConstantLookup.nq(14) };
	}



	protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node) {
		// Replacing the settings object resets both readiness flags to false, so values from an
		// earlier read cannot be mixed with half of a new one.
		_occupancyDaylightData = new OccupancyDaylightSettings();

		// The third argument matches each bank's buffer length in WriteConfigurationBanks: nq(7)
		// bytes here and nq(6) for the flag bank.
		base.ReadMemoryBank((ushort)ConstantLookup.nq(13), (byte)ConstantLookup.nq(7), (byte)ConstantLookup.nq(7),
												(mr) => OnMessageReceived(mr), node);
		base.ReadMemoryBank((ushort)ConstantLookup.nq(14), (byte)ConstantLookup.nq(7), (byte)ConstantLookup.nq(6),
												(mr) => OnMessageReceived(mr), node);
	}

	protected override void WriteConfigurationBanks(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkLayout.NetworkNode node) {
		// These byte positions must stay in step with OnMessageReceived. In an unchecked context
		// the (byte) casts keep only the low eight bits, so a value such as 300 is written as 44.
		byte[] data1 = new byte[ConstantLookup.nq(7)];
		data1[ConstantLookup.nq(2)] = (byte)holdTime;
		data1[ConstantLookup.nq(0)] = (byte)prolongTime;
		data1[ConstantLookup.nq(1)] = (byte)graceFading;
		data1[ConstantLookup.nq(6)] = (byte)backgroundLightLevel;

		// Each bank is unlocked, written and then locked again, in that order.
		base.UnlockMemoryBank((ushort)ConstantLookup.nq(13), node);
		base.WriteMemoryBank((ushort)ConstantLookup.nq(13), (byte)ConstantLookup.nq(7), data1, node);
		base.LockMemoryBank((ushort)ConstantLookup.nq(13), node);

		byte[] data2 = new byte[ConstantLookup.nq(6)];
		// True is stored as nq(0) and false as nq(2). The reader treats only nq(0) as true, so any
		// other byte reads back as false.
		data2[ConstantLookup.nq(2)] = (byte)(ledIndicator ? ConstantLookup.nq(0) : ConstantLookup.nq(2));
		data2[ConstantLookup.nq(0)] = (byte)(occupancy ? ConstantLookup.nq(0) : ConstantLookup.nq(2));
		data2[ConstantLookup.nq(1)] = (byte)(daylightBasedControl ? ConstantLookup.nq(0) : ConstantLookup.nq(2));

		base.UnlockMemoryBank((ushort)ConstantLookup.nq(14), node);
		base.WriteMemoryBank((ushort)ConstantLookup.nq(14), (byte)ConstantLookup.nq(7), data2, node);
		base.LockMemoryBank((ushort)ConstantLookup.nq(14), node);
	}

	protected override void OnMessageReceived(CommLayerInterface.CommunicationMessage message) {
		// DC tells which bank the reply carries. A message that matches neither bank leaves the
		// settings unchanged but still reaches the readiness check below.
		if (message.DC == ConstantLookup.nq(13)) {
			int holdTime = message.Data[ConstantLookup.nq(2)];
			int prolongTime = message.Data[ConstantLookup.nq(0)];
			int graceFading = message.Data[ConstantLookup.nq(1)];
			int backgroundLightLevel = message.Data[ConstantLookup.nq(6)];

			_occupancyDaylightData.SetTimings(holdTime, prolongTime, graceFading, backgroundLightLevel);
		}
		if (message.DC == ConstantLookup.nq(14)) {
			bool ledIndicator = (message.Data[ConstantLookup.nq(2)] == ConstantLookup.nq(0));
			bool occupancy = (message.Data[ConstantLookup.nq(0)] == ConstantLookup.nq(0));
			bool daylightBasedControl = (message.Data[ConstantLookup.nq(1)] == ConstantLookup.nq(0));

			_occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
		}
		// Both flags start false and are set only by SetTimings and SetFlags, so de runs only
		// after a reply from each bank has been handled since the last read.
		if (_occupancyDaylightData.IsHoldActive && _occupancyDaylightData.IsFadeActive) {
			de(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel,
				 _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
		}
	}




	internal class OccupancyDaylightSettings {
		public Int32 HoldTime { get; private set; }
		public Int32 ProlongTime { get; private set; }
		public Int32 GraceFading { get; private set; }
		public Int32 BackgroundLightLevel { get; private set; }
		public Boolean LedIndicator { get; private set; }
		public Boolean Occupancy { get; private set; }
		public Boolean DaylightBasedControl { get; private set; }
		public Boolean IsHoldActive { get; private set; }
		public Boolean IsFadeActive { get; private set; }




		public void SetTimings(Int32 holdTime, Int32 prolongTime, Int32 graceFading, Int32 backgroundLightLevel) {
			this.HoldTime = holdTime;
			this.ProlongTime = prolongTime;
			this.GraceFading = graceFading;
			this.BackgroundLightLevel = backgroundLightLevel;
			// This is the only place IsHoldActive is assigned, just as SetFlags is for
			// IsFadeActive. OnMessageReceived reads the two together.
			this.IsHoldActive = (ConstantLookup.nq(0) != 0);
		}

		public void SetFlags(Boolean ledIndicator, Boolean occupancy, Boolean daylightBasedControl) {
			this.LedIndicator = ledIndicator;
			this.Occupancy = occupancy;
			this.DaylightBasedControl = daylightBasedControl;
			this.IsFadeActive = (ConstantLookup.nq(0) != 0);
		}
	}
}
