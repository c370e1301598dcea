namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Holds the general settings as plain values; the script checks the ranges before it writes
    /// them.
    /// </summary>
    public class ActiLumeGeneralData
    {
        internal int Region { set; get; }
        internal int Mode { set; get; }
        internal int CalibratedSetpoint { set; get; }
        internal int DaliConfig { set; get; }
        internal int OccupancySharing { set; get; }
        internal int IrChannel { set; get; }
        internal bool BurnIn { set; get; }
        internal bool WalkTest { set; get; }
        internal int FadeTime { set; get; }
        internal bool SendHVACMessages { set; get; }
    }
}
