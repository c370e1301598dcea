namespace Utility
{
    /// <summary>
    /// Fixed names of the OccupancyDaylight feature group; each value key reads as its own member name.
    /// </summary>
    public class OccupancyDaylight : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "OccupancyDaylight"; }
        }

        public string LongName
        {
            get { return "OccupancyDaylight"; }
        }

        public string ShortName
        {
            get { return "OccupancyDaylight"; }
        }

        public string OccupancyMode
        {
            get { return "OccupancyMode"; }
        }

        public string EcoLevel
        {
            get { return "EcoLevel"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string ProlongTime
        {
            get { return "ProlongTime"; }
        }

        public string Occupancy
        {
            get { return "Occupancy"; }
        }

        public string LedIndicator
        {
            get { return "LedIndicator"; }
        }

        public string HoldTime
        {
            get { return "HoldTime"; }
        }

        public string GraceFading
        {
            get { return "GraceFading"; }
        }

        public string DaylightBasedControl
        {
            get { return "DaylightBasedControl"; }
        }

        public string BackgroundLightLevel
        {
            get { return "BackgroundLightLevel"; }
        }
    }
}
