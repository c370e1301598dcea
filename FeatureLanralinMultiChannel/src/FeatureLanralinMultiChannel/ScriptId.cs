namespace FeatureLanralinMultiChannel
{
    /// <summary>
    /// Identifiers of the two script versions; each reads as its own member name.
    /// </summary>
    internal static class ScriptId
    {
        internal const string LanralinMultiChannelV1 = "LanralinMultiChannelV1";
        internal const string LanralinMultiChannelV2 = "LanralinMultiChannelV2";
    }
}
