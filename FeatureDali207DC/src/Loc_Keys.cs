namespace FeatureDali207DC
{
    /// <summary>
    /// Keys of the DALI 207 DC settings, used by Dali207DCViewModelDefaults as dictionary keys.
    /// Each key is distinct, as Dictionary.Add requires.
    /// </summary>
    internal static class Loc_Keys
    {
        public const int DALI_Configuration_AppControlManagementCodes = 1;
        public const int DALI_Configuration_CheckPhysicalSelectorConfiguration = 2;
        public const int DALI_Configuration_Include4 = 3;
        public const int DALI_Configuration_Include3 = 4;
        public const int DALI_Configuration_Input3DaliConfiguration = 5;
        public const int DALI_Configuration_Input4DaliConfiguration = 6;
        public const int DALI_LightLevel_FadeRate = 7;
        public const int DALI_LightLevel_SceneFadeTime = 8;
        public const int DALI_2018BlockEnable = 9;
        public const int DALI_16BitDimmingLogic_Linear = 10;
        public const int DALI_16BitDimmingLogic_Logarithmic = 11;
        public const int DALI_16BitDimmingLogic_MidLightSetting = 12;
        public const int DALI_DaliLogic_Linear = 13;
        public const int DALI_DaliLogic_Logarithmic = 14;
        public const int DALI_DaliLogic_LogarithmicInverted = 15;
        public const int DALI_DaliLogic_AsIs = 16;
        public const int DALI_LightSourceSpecificConfiguration = 17;
        public const int DALI_Configuration_LightSensorInput = 18;
        public const int DALI_Configuration_OptimizedDimming = 19;
        public const int DALI_Configuration_16BitDimming = 20;
        public const int DALI_16BitDimmingLogic_1001Mid = 21;
        public const int DALI_OccLightLevel = 22;
        public const int DALI_OccHoldTime = 23;
        public const int DALI_PwrOnLightLevel = 24;
        public const int DALI_ChannelConfiguration_EvaluateDaliMaximum = 25;
        public const int DALI_ChannelConfiguration_AlwaysOn = 26;
        public const int DALI_DimmingCurveSelection_Linear = 27;
        public const int DALI_DimmingCurveSelection_Logarithmic = 28;
    }
}
