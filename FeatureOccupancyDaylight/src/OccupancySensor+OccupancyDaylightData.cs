internal partial class OccupancySensor
{
	/// <summary>
	/// Holds one read of the sensor's settings: four timing values and three flags, each set only
	/// through SetTimings or SetFlags, plus a loaded marker per group so a caller can tell when
	/// both groups have arrived.
	/// </summary>
	internal class OccupancyDaylightData
	{
		public int HoldTime
		{
			get;
			private set;
		}

		public int ProlongTime
		{
			get;
			private set;
		}

		public int GraceFading
		{
			get;
			private set;
		}

		public int BackgroundLightLevel
		{
			get;
			private set;
		}

		public bool LedIndicator
		{
			get;
			private set;
		}

		public bool Occupancy
		{
			get;
			private set;
		}

		public bool DaylightBasedControl
		{
			get;
			private set;
		}

		public bool IsTimingLoaded
		{
			get;
			private set;
		}

		public bool IsFlagsLoaded
		{
			get;
			private set;
		}

		/// <summary>
		/// Stores all four timing values together, then sets IsTimingLoaded from a constant
		/// comparison; SetFlags does the same for its own group and marker.
		/// </summary>
		public void SetTimings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
		{
			HoldTime = holdTime;
			ProlongTime = prolongTime;
			GraceFading = graceFading;
			BackgroundLightLevel = backgroundLightLevel;
			IsTimingLoaded = Constants.nq(0) != 0;
		}

		public void SetFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl)
		{
			LedIndicator = ledIndicator;
			Occupancy = occupancy;
			DaylightBasedControl = daylightBasedControl;
			IsFlagsLoaded = Constants.nq(0) != 0;
		}
	}
}
