namespace Utility
{
    /// <summary>
    /// Fixed names of the DriverTemperatureProtection feature group; each value key reads as its own member name.
    /// </summary>
    public class DriverTemperatureProtection : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DriverTemperatureProtection"; }
        }

        public string LongName
        {
            get { return "DriverTemperatureProtection"; }
        }

        public string ShortName
        {
            get { return "DriverTemperatureProtection"; }
        }

        public string StartDim
        {
            get { return "StartDim"; }
        }

        public string StopDim
        {
            get { return "StopDim"; }
        }

        public string ShutDown
        {
            get { return "ShutDown"; }
        }

        public string TemperatureValues
        {
            get { return "TemperatureValues"; }
        }

        public string DimLevel
        {
            get { return "DimLevel"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string TMaxStop
        {
            get { return "TMaxStop"; }
        }

        public string TMaxStart
        {
            get { return "TMaxStart"; }
        }

        public string TMaxShutdown
        {
            get { return "TMaxShutdown"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
