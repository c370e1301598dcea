namespace MultiOne.MenuStrip
{
    /// <summary>
    /// Control commands for the DALI interface; the values are the command numbers the DALI
    /// communication module reads (0 power supply, 1 glitch filter).
    /// </summary>
    internal enum ControlCommand : byte
    {
        POWER_SUPPLY_CONTROL = 0,
        GLITCH_FILTER_CONTROL = 1
    }
}
