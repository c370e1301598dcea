namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// The wireless general settings, as the view model's parameters name them. The device's own
    /// numbers for them are in no folder of this tree, so the members count up in the order the
    /// view model lists its parameters.
    /// </summary>
    internal enum ActiLumeWirelessPropertyID
    {
        Region,
        Mode,
        CalibratedSetpoint,
        IrChannel,
        BurnIn,
        SetpointCorrectionFactor,
        OccupancyModeOverride
    }
}
