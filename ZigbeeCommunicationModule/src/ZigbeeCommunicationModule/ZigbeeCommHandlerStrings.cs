namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// Texts of ZigbeeCommHandler, read from the part's resources by key; the .resx holds no text
    /// for them, so each reads as null.
    /// </summary>
    internal static class ZigbeeCommHandlerStrings
    {
        internal static string LocalizedMessageOne => ExceptionStrings.ResourceManager.GetString(nameof(LocalizedMessageOne), ExceptionStrings.ResourceCulture);

        internal static string LocalizedMessageTwo => ExceptionStrings.ResourceManager.GetString(nameof(LocalizedMessageTwo), ExceptionStrings.ResourceCulture);

        internal static string LocalizedMessageThree => ExceptionStrings.ResourceManager.GetString(nameof(LocalizedMessageThree), ExceptionStrings.ResourceCulture);

        internal static string LocalizedMessageFour => ExceptionStrings.ResourceManager.GetString(nameof(LocalizedMessageFour), ExceptionStrings.ResourceCulture);

        internal static string FallbackFlagName => ExceptionStrings.ResourceManager.GetString(nameof(FallbackFlagName), ExceptionStrings.ResourceCulture);
    }
}
