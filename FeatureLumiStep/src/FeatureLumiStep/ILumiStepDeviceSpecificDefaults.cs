namespace FeatureLumiStep
{
    /// <summary>
    /// Device-specific defaults for the LumiStep feature.
    /// </summary>
    internal interface ILumiStepDeviceSpecificDefaults
    {
        bool Enabled { get; }
    }
}
