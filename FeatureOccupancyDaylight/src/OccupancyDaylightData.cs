internal partial class OccupancySensor
{
    /// <summary>
    /// Holds the two halves of a sensor's settings, which arrive separately. Callers check IsLoaded
    /// and IsPending together to know both have come in.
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
        public bool IsLoaded { get; private set; }
        public bool IsPending { get; private set; }

        public void SetTimings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;

            // Marks the SETUP_A half as received. Nothing clears it, so starting over needs a new
            // instance.
            IsLoaded = true;
        }

        public void SetFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;

            // Marks the SETUP_B half as received, independent of whether the timings have arrived
            // yet.
            IsPending = true;
        }
    }
}
