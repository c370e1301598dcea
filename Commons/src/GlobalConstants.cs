namespace Commons
{
    /// <summary>
    /// IDs of the DALI 207 multi-channel choices. No file gives their values; within each list they
    /// count up from 0 in the order first used, so the IDs of one list are distinct.
    /// </summary>
    public static class GlobalConstants
    {
        // DefaultConfigurations
        public const int CHANNEL_ONE_SETTINGSMC = 0;
        public const int CHANNEL_ONE_PHYSICAL_MINIMUM_LEVELMC = 1;
        public const int CHANNEL_ONE_SYSTEM_FAILURE_LEVELMC = 2;
        public const int CHANNEL_ONE_MINIMUM_LEVELMC = 3;
        public const int CHANNEL_ONE_MAXIMUM_LEVELMC = 4;
        public const int CHANNEL_ONE_POWER_ON_LEVELMC = 5;
        public const int CHANNEL_ONE_FAST_FADE_TIMEMC = 6;
        public const int CHANNEL_ONE_FAST_FADE_RATEMC = 7;
        public const int CHANNEL_ONE_DIMMING_CURVEMC = 8;
        public const int CHANNEL_TWO_SETTINGSMC = 9;
        public const int CHANNEL_TWO_PHYSICAL_MINIMUM_LEVELMC = 10;
        public const int CHANNEL_TWO_SYSTEM_FAILURE_LEVELMC = 11;
        public const int CHANNEL_TWO_MINIMUM_LEVELMC = 12;
        public const int CHANNEL_TWO_MAXIMUM_LEVELMC = 13;
        public const int CHANNEL_TWO_POWER_ON_LEVELMC = 14;
        public const int CHANNEL_TWO_FAST_FADE_TIMEMC = 15;
        public const int CHANNEL_TWO_FAST_FADE_RATEMC = 16;
        public const int CHANNEL_TWO_DIMMING_CURVEMC = 17;
        public const int CHANNEL_THREE_SETTINGSMC = 18;
        public const int CHANNEL_THREE_PHYSICAL_MINIMUM_LEVELMC = 19;
        public const int CHANNEL_THREE_SYSTEM_FAILURE_LEVELMC = 20;
        public const int CHANNEL_THREE_MINIMUM_LEVELMC = 21;
        public const int CHANNEL_THREE_MAXIMUM_LEVELMC = 22;
        public const int CHANNEL_THREE_POWER_ON_LEVELMC = 23;
        public const int CHANNEL_THREE_FAST_FADE_TIMEMC = 24;
        public const int CHANNEL_THREE_FAST_FADE_RATEMC = 25;
        public const int CHANNEL_THREE_DIMMING_CURVEMC = 26;
        public const int CHANNEL_COMPANION_SETTINGSMC = 27;

        // DimmingCurveConfigurations
        public const int LOGARITHMIC_DIMMING_CURVEMC = 0;
        public const int LINEAR_DIMMING_CURVEMC = 1;

        // ChannelConfigurations
        public const int ONE_CHANNEL_MC = 0;
        public const int TWO_CHANNEL_MC = 1;
    }
}
