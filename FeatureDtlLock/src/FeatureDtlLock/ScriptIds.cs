namespace FeatureDtlLock
{
    /// <summary>
    /// Identifiers of the scripts this feature supplies; each reads as its own member name.
    /// </summary>
    internal static class ScriptIds
    {
        internal const string Script0 = "Script0";
    }
}
