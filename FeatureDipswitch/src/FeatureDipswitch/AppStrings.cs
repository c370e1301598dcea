namespace FeatureDipswitch
{
    /// <summary>
    /// Identifiers of the scripts this feature supplies; each reads as its own member name.
    /// </summary>
    internal static class AppStrings
    {
        internal const string Script_Read = "Script_Read";
        internal const string Script_Write = "Script_Write";
    }
}
