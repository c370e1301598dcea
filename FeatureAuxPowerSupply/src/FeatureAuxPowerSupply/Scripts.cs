namespace FeatureAuxPowerSupply
{
    /// <summary>
    /// Identifiers of the scripts this feature supplies; each reads as its own member name.
    /// </summary>
    internal static class Scripts
    {
        internal const string WriteScript = "WriteScript";
    }
}
