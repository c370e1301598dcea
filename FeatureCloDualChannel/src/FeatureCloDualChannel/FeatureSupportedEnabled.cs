namespace FeatureCloDualChannel
{
    /// <summary>
    /// How a device offers a feature's enabled switch; a nonzero value means supported and user
    /// configurable.
    /// </summary>
    internal enum FeatureSupportedEnabled
    {
        USER_CONFIGURABLE = 1
    }
}
