namespace Commons
{
    /// <summary>
    /// Texts of the DALI choices. No resource file gives them, so each text is the one its name
    /// gives.
    /// </summary>
    public static class DaliResourceStrings
    {
        public static string Dali207MC_ChannelOneSettingsMC => "Channel one settings";

        public static string Dali207MC_ChannelOnePhysicalMinimumLevelMC => "Channel one physical minimum level";

        public static string Dali207MC_ChannelOneSystemFailureLevelMC => "Channel one system failure level";

        public static string Dali207MC_ChannelOneMinimumLevelMC => "Channel one minimum level";

        public static string Dali207MC_ChannelOneMaximumLevelMC => "Channel one maximum level";

        public static string Dali207MC_ChannelOnePowerOnLevelMC => "Channel one power on level";

        public static string Dali207MC_ChannelOneFastFadeTimeMC => "Channel one fast fade time";

        public static string Dali207MC_ChannelOneFastFadeRateMC => "Channel one fast fade rate";

        public static string Dali207MC_ChannelOneDimmingCurveMC => "Channel one dimming curve";

        public static string Dali207MC_ChannelTwoSettingsMC => "Channel two settings";

        public static string Dali207MC_ChannelTwoPhysicalMinimumLevelMC => "Channel two physical minimum level";

        public static string Dali207MC_ChannelTwoSystemFailureLevelMC => "Channel two system failure level";

        public static string Dali207MC_ChannelTwoMinimumLevelMC => "Channel two minimum level";

        public static string Dali207MC_ChannelTwoMaximumLevelMC => "Channel two maximum level";

        public static string Dali207MC_ChannelTwoPowerOnLevelMC => "Channel two power on level";

        public static string Dali207MC_ChannelTwoFastFadeTimeMC => "Channel two fast fade time";

        public static string Dali207MC_ChannelTwoFastFadeRateMC => "Channel two fast fade rate";

        public static string Dali207MC_ChannelTwoDimmingCurveMC => "Channel two dimming curve";

        public static string Dali207MC_ChannelThreeSettingsMC => "Channel three settings";

        public static string Dali207MC_ChannelThreePhysicalMinimumLevelMC => "Channel three physical minimum level";

        public static string Dali207MC_ChannelThreeSystemFailureLevelMC => "Channel three system failure level";

        public static string Dali207MC_ChannelThreeMinimumLevelMC => "Channel three minimum level";

        public static string Dali207MC_ChannelThreeMaximumLevelMC => "Channel three maximum level";

        public static string Dali207MC_ChannelThreePowerOnLevelMC => "Channel three power on level";

        public static string Dali207MC_ChannelThreeFastFadeTimeMC => "Channel three fast fade time";

        public static string Dali207MC_ChannelThreeFastFadeRateMC => "Channel three fast fade rate";

        public static string Dali207MC_ChannelThreeDimmingCurveMC => "Channel three dimming curve";

        public static string Dali207MC_ChannelCompanionSettingsMC => "Channel companion settings";

        public static string Dali207MC_LogarithmicDimmingCurveMC => "Logarithmic dimming curve";

        public static string Dali207MC_LinearDimmingCurveMC => "Linear dimming curve";

        public static string Dali207MC_OneChannelMC => "One channel";

        public static string Dali207MC_TwoChannelMC => "Two channel";
    }
}
