namespace FeatureAuxPowerSupply
{
    /// <summary>
    /// The auxiliary supply voltages a device offers; AuxPowerSupplyDefaults lists each under its
    /// value cast to byte.
    /// </summary>
    public enum AuxPowerSupplyVoltageList : byte
    {
        _110VDC,
        _125VDC
    }
}
