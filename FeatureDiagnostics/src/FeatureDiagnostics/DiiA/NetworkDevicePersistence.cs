namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// How long a device keeps a parameter; used as the parameter's mask value.
    /// </summary>
    public enum NetworkDevicePersistence : ulong
    {
        /// <summary>
        /// Kept over a DC power off and on; the value is the parameter's default mask value.
        /// </summary>
        DCPowerOffAndOnPersistence = 65535
    }
}
