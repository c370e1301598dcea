namespace DevLayer
{
    /// <summary>
    /// Commands that DeviceLayer writes to a node, by the command numbers of the DALI module
    /// (DaliCommands): DeviceReset is the DALI RESET command (32).
    /// </summary>
    public enum DeviceMem
    {
        DeviceReset = 32
    }
}
