namespace FeatureLanralinDualChannel
{
    /// <summary>
    /// Key names for this feature's parameters. Each string is both the parameter's name and its
    /// lookup key.
    /// </summary>
    public static class LanralinDualChannelParameters
    {
        public static string LanralinChannels => "LanralinChannels";

        public static string LanralinChannel => "LanralinChannel";

        public static string NumberOfActiveChannels => "NumberOfActiveChannels";
    }
}
