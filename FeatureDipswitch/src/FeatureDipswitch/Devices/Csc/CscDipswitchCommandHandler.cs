namespace FeatureDipswitch.Devices.Csc
{
    /// <summary>
    /// Defaults of the dipswitch scene. The table behind them is not part of this source tree:
    /// sixteen is the number of settings the part holds, and each setting value reads as the
    /// number in its name. Only DipswitchViewModelData.SetDefaults, which nothing calls, uses them.
    /// </summary>
    internal static class CscDipswitchCommandHandler
    {
        internal const int MaxSceneSupported = 16;
        internal const int DefaultSetting0 = 0;
        internal const int DefaultSetting1 = 1;
    }
}
