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
        Automatic,

        // The names InterfaceSelectionControls gives the interfaces above (LineSwitch's bank 0x6405 is
        // LineSwitchScript's); ZTV (0-10 V) is taken as the 1-10 V interface.
        LinearSwitch = LineSwitch,
        AmplitudeDimming = AmpDim,
        LuminanceStep = LumiStep,
        DynaDim = Dynadimmer,
        ZTV = MinDimLevelOneToTenVolt,

        // The states and interfaces InterfaceSelectionFeature and InterfaceSelectionFeature2 report.
        Pmbus,
        Dynadimmerpmbus,
        None,
        AuxDI0,
        AuxDI1,
        AuxDI2,
        Multiple,
        Disabled
    }
}
