namespace FeatureSrPowerSupply
{
    /// <summary>
    /// Script ids of the SR power supply plug-in (written anew: no file holds it). No file gives the
    /// ids; each is the name of the script class it selects.
    /// </summary>
    internal static class Scripts
    {
        internal const string ScriptWrite = "MemoryBankWriter";
        internal const string ScriptRead = "PowerSupplyMonitorScript";
    }
}
