namespace FeatureLumiStep
{
    /// <summary>
    /// Identifiers of the scripts this feature supplies; each reads as its own member name.
    /// </summary>
    internal static class ScriptIdsFeatureLumiStep
    {
        internal const string LumiStepScriptRLKey = "LumiStepScriptRLKey";
        internal const string LumiStepScriptRLKey01 = "LumiStepScriptRLKey01";
        internal const string LumiStepScriptRLKey01_1 = "LumiStepScriptRLKey01_1";
        internal const string LumiStepScriptRLKey04 = "LumiStepScriptRLKey04";
    }
}
