namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// The control interfaces a device can offer; the data handler maps each to the name used in
    /// the model and in files.
    /// </summary>
    public enum Interfaces
    {
        DALI2600,
        DALI1800,
        TouchandDIM,
        Dynadimmer,
        CodedMains,
        Undefined,
        Touch,
        AccessoryDALI,
        LineSwitch,
        MinDimLevelOneToTenVolt,
        AmpDim,
        DynadimmerDualChannel,
        LumiStep,
        BACnetMSTP,
        SDIDmxRdmMIB16,
        Automatic
    }
}
