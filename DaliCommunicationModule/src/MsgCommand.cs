/// <summary>
/// Commands a message of type Delay carries for the interface itself rather than for a device.
/// </summary>
internal enum MsgCommand
{
    SetPowerSupply,
    SetGlitchFilter
}

/// <summary>
/// The DALI interface chosen by the user, as its resource description.
/// </summary>
internal class DaliSettings
{
    public string SelectedInterface { get; set; }
}
