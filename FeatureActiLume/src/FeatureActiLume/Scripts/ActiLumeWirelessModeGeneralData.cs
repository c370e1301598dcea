namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds the general settings of one wireless mode as plain values; the script reads and writes
    /// them, the data handler fills them from the view model.
    /// </summary>
    public class ActiLumeWirelessModeGeneralData
    {
        internal int HoldTime { set; get; }
        internal int ProlongTimeTimer { set; get; }
        internal int LightStatusOnPowerUp { set; get; }
        internal int ProlongTimeBackgroundLevel { set; get; }
        internal int CalibratedSetpoint { set; get; }
        internal int RetentionTime { set; get; }
    }
}
