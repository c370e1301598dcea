/// <summary>
/// Scripts of the Coded Light Randomize feature.
/// </summary>
internal enum ScriptsNames
{
    CodedLightRandomize
}

/// <summary>
/// Script ids of the Coded Light Randomize feature.
/// </summary>
internal static class ScriptName
{
    /// <summary>
    /// No file gives the ids: each reads as its script's name.
    /// </summary>
    internal static string String(ScriptsNames script)
    {
        return script.ToString();
    }
}
