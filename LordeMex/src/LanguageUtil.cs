namespace LordeMex
{
    /// <summary>
    /// The translation lookup the LordeMex layouts call. No file holds the translations: a key
    /// stands as its own text, as the resource classes without a .resx do.
    /// </summary>
    public static class LanguageUtil
    {
        public static string TranslateString(string key)
        {
            return key;
        }
    }

    /// <summary>
    /// The keys ZentevikZenmetixControl's layout translates, each named as itself.
    /// </summary>
    public static class LanguageKeys
    {
        public const string ActiveAutoHighLevel = nameof(ActiveAutoHighLevel);
        public const string ActiveBrightness = nameof(ActiveBrightness);
        public const string ActiveWhenHighLevelPresent = nameof(ActiveWhenHighLevelPresent);
        public const string ActiveWhenLowLevelPresent = nameof(ActiveWhenLowLevelPresent);
        public const string EnableOutputOff = nameof(EnableOutputOff);
        public const string Enabled = nameof(Enabled);
        public const string FadeOffTime = nameof(FadeOffTime);
        public const string FadeOnTime = nameof(FadeOnTime);
        public const string HoldOffDelay = nameof(HoldOffDelay);
        public const string InactiveBrightness = nameof(InactiveBrightness);
        public const string Mode = nameof(Mode);
        public const string MyriadProBold = nameof(MyriadProBold);
        public const string OffAfterSwitchOffDelay = nameof(OffAfterSwitchOffDelay);
        public const string RemainedOnAfterSwitchOffDelay = nameof(RemainedOnAfterSwitchOffDelay);
        public const string SwitchOffDelay = nameof(SwitchOffDelay);
    }
}
