/// <summary>
/// Script ids the driver temperature protection plug-in routes by.
/// </summary>
internal static class FeatureGenericScripts
{
    internal static class Consts
    {
        // No file gives these ids: each reads as its own name.
        internal const string SCRIPT_PARSER = "SCRIPT_PARSER";
        internal const string SCRIPT_WRITER = "SCRIPT_WRITER";
    }
}
