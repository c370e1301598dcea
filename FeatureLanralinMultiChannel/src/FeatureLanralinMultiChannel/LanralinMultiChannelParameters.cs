namespace FeatureLanralinMultiChannel
{
    /// <summary>
    /// Key names for this feature's parameters. Each string is both the parameter's name and its
    /// lookup key, so renaming one changes the key too.
    /// </summary>
    public static class LanralinMultiChannelParameters
    {
        /// <summary>
        ///  Given name of the parameter (which is also the key to it)
        /// </summary>
        public static string LanralinChannels => "LanralinChannels";

        /// <summary>
        ///  Given name of the parameter (which is also the key to it)
        /// </summary>
        public static string LanralinChannel => "LanralinChannel";

        /// <summary>
        ///  Given name of the parameter (which is also the key to it)
        /// </summary>
        public static string NumberOfActiveChannels => "NumberOfActiveChannels";

    }
}
