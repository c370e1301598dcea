namespace FeatureStartFadeUpTime
{
    /// <summary>
    /// Script ids of the start-up fade time plug-in (written anew: no file holds it). No file gives
    /// the ids; each is the name of the script class it selects.
    /// </summary>
    internal static class ScriptIds
    {
        internal const string Read = "BankNineHandler";
        internal const string Write = "BankNineWriteHandler";
        internal const string WriteToFlash = "BankSevenHandler";
    }
}
