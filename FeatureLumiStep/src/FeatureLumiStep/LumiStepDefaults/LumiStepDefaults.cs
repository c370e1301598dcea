namespace FeatureLumiStep.LumiStepDefaults
{
    /// <summary>
    /// General LumiStep defaults: the feature starts enabled, as a new view model does.
    /// </summary>
    internal class LumiStepDefaults : ILumiStepDeviceSpecificDefaults
    {
        public bool Enabled { get { return true; } }
    }

    /// <summary>
    /// Defaults for the XiLp devices LumiStepDefaultsFactory lists: the feature starts disabled.
    /// </summary>
    internal class LumiStepXiLpDefaults : ILumiStepDeviceSpecificDefaults
    {
        public bool Enabled { get { return false; } }
    }
}
