namespace FeatureActiLume
{
    /// <summary>
    /// Texts of the ActiLume feature. Its resource file is in no folder of this tree, so each
    /// text is given in its plainest form: the name of its entry (with the placeholders callers format).
    /// </summary>
    internal static class Strings
    {
        internal static string ActiLumeWiredModeFeatureScript_ValidateChannelSet_Between_0_and_1__0x04_cannot_be_used_to_write_only => "ActiLumeWiredModeFeatureScript_ValidateChannelSet_Between_0_and_1__0x04_cannot_be_used_to_write_only";
        internal static string ActiLumeWiredModeFeatureScript_ValidateChannelSet_Cannot_be_less_or_equal_to_21_for_pair => "ActiLumeWiredModeFeatureScript_ValidateChannelSet_Cannot_be_less_or_equal_to_21_for_pair";
        internal static string ActiLumeWiredModeFeatureScript_ValidateChannelSet_Channel_pair_occupancy_mode => "ActiLumeWiredModeFeatureScript_ValidateChannelSet_Channel_pair_occupancy_mode";
        internal static string ActiLumeWiredModeFeatureScript_ValidateChannelSet_Local_occupancy_switch_on_level => "ActiLumeWiredModeFeatureScript_ValidateChannelSet_Local_occupancy_switch_on_level";
        internal static string ActiLumeWiredModeFeatureScript_ValidateChannelSet_groupData_value_cannot_be_null => "ActiLumeWiredModeFeatureScript_ValidateChannelSet_groupData_value_cannot_be_null";
        internal static string ActiLumeWiredModeFeatureScript_Write_0_15 => "ActiLumeWiredModeFeatureScript_Write_0_15";
        internal static string ActiLumeWiredModeFeatureScript_Write_0__2_can_be_used__255_used_to_select_default_value => "ActiLumeWiredModeFeatureScript_Write_0__2_can_be_used__255_used_to_select_default_value";
        internal static string ActiLumeWiredModeFeatureScript_Write_BackgroundLevel => "ActiLumeWiredModeFeatureScript_Write_BackgroundLevel";
        internal static string ActiLumeWiredModeFeatureScript_Write_CalibratedSetpoint => "ActiLumeWiredModeFeatureScript_Write_CalibratedSetpoint";
        internal static string ActiLumeWiredModeFeatureScript_Write_DwellTime => "ActiLumeWiredModeFeatureScript_Write_DwellTime";
        internal static string ActiLumeWiredModeFeatureScript_Write_GraceTime => "ActiLumeWiredModeFeatureScript_Write_GraceTime";
        internal static string ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_cannot_be_null => "ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_cannot_be_null";
        internal static string ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_element_ => "ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_element_";
        internal static string ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_invalid_element_count => "ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_invalid_element_count";
        internal static string ActiLumeWiredModeFeatureScript_Write_HoldTime => "ActiLumeWiredModeFeatureScript_Write_HoldTime";
        internal static string ActiLumeWiredModeFeatureScript_Write_LightStatusOnPowerUp => "ActiLumeWiredModeFeatureScript_Write_LightStatusOnPowerUp";
        internal static string ActiLumeWiredModeFeatureScript_Write_Mode_based_linking_data_cannot_be_null => "ActiLumeWiredModeFeatureScript_Write_Mode_based_linking_data_cannot_be_null";
        internal static string ActiLumeWiredModeFeatureScript_Write_Mode_based_linking_data_element_ => "ActiLumeWiredModeFeatureScript_Write_Mode_based_linking_data_element_";
        internal static string ActiLumeWiredModeFeatureScript_Write_ProlongTime => "ActiLumeWiredModeFeatureScript_Write_ProlongTime";
        internal static string ActiLumeWiredModeFeatureScript_Write_RetentionTime => "ActiLumeWiredModeFeatureScript_Write_RetentionTime";
        internal static string ActiLumeWiredModeFeatureScript_Write_SmartTime => "ActiLumeWiredModeFeatureScript_Write_SmartTime";
        internal static string ActiLumeWiredModeFeatureScript_Write_generalData_value_cannot_be_null => "ActiLumeWiredModeFeatureScript_Write_generalData_value_cannot_be_null";
        internal static string ActiLumeWiredModeViewModelData_BackgroundLevel => "ActiLumeWiredModeViewModelData_BackgroundLevel";
        internal static string ActiLumeWiredModeViewModelData_CalibratedSetpoint => "ActiLumeWiredModeViewModelData_CalibratedSetpoint";
        internal static string ActiLumeWiredModeViewModelData_DaylightRegulationCutoff => "ActiLumeWiredModeViewModelData_DaylightRegulationCutoff";
        internal static string ActiLumeWiredModeViewModelData_DwellTime => "ActiLumeWiredModeViewModelData_DwellTime";
        internal static string ActiLumeWiredModeViewModelData_GraceFading => "ActiLumeWiredModeViewModelData_GraceFading";
        internal static string ActiLumeWiredModeViewModelData_GraceTimer => "ActiLumeWiredModeViewModelData_GraceTimer";
        internal static string ActiLumeWiredModeViewModelData_GroupBasedLinking => "ActiLumeWiredModeViewModelData_GroupBasedLinking";
        internal static string ActiLumeWiredModeViewModelData_GroupBasedLinkingValue1 => "ActiLumeWiredModeViewModelData_GroupBasedLinkingValue1";
        internal static string ActiLumeWiredModeViewModelData_GroupBasedLinkingValue2 => "ActiLumeWiredModeViewModelData_GroupBasedLinkingValue2";
        internal static string ActiLumeWiredModeViewModelData_GroupData => "ActiLumeWiredModeViewModelData_GroupData";
        internal static string ActiLumeWiredModeViewModelData_GroupMode => "ActiLumeWiredModeViewModelData_GroupMode";
        internal static string ActiLumeWiredModeViewModelData_HoldTimer => "ActiLumeWiredModeViewModelData_HoldTimer";
        internal static string ActiLumeWiredModeViewModelData_LightStatus => "ActiLumeWiredModeViewModelData_LightStatus";
        internal static string ActiLumeWiredModeViewModelData_ModeBasedLinking => "ActiLumeWiredModeViewModelData_ModeBasedLinking";
        internal static string ActiLumeWiredModeViewModelData_ModeConfig => "ActiLumeWiredModeViewModelData_ModeConfig";
        internal static string ActiLumeWiredModeViewModelData_ProlongTimeInfinite => "ActiLumeWiredModeViewModelData_ProlongTimeInfinite";
        internal static string ActiLumeWiredModeViewModelData_ProlongTimer => "ActiLumeWiredModeViewModelData_ProlongTimer";
        internal static string ActiLumeWiredModeViewModelData_RetentionTime => "ActiLumeWiredModeViewModelData_RetentionTime";
        internal static string ActiLumeWiredModeViewModelData_SmartTimer => "ActiLumeWiredModeViewModelData_SmartTimer";
        internal static string ActiLume_SceneDataMustHave_EntriesAmount => "ActiLume_SceneDataMustHave_EntriesAmount {0}";
        internal static string DaylightOffsetNotZero => "DaylightOffsetNotZero";
        internal static string Invalid_Data_Value => "Invalid_Data_Value";
        internal static string OverMaxValue => "OverMaxValue";
        internal static string ParameterValueNotCurrentlyAccepted => "ParameterValueNotCurrentlyAccepted";
        internal static string PresenceEnabledReduced => "PresenceEnabledReduced";
        internal static string Script_WriteScenes_SceneCopy => "Script_WriteScenes_SceneCopy";
        internal static string Script_WriteScenes_SceneCopyCount => "Script_WriteScenes_SceneCopyCount {0}";
        internal static string ViewModel_BurnIn => "ViewModel_BurnIn";
        internal static string ViewModel_CalibratedSetpoint => "ViewModel_CalibratedSetpoint";
        internal static string ViewModel_Configuration => "ViewModel_Configuration";
        internal static string ViewModel_FadeTime => "ViewModel_FadeTime";
        internal static string ViewModel_IrChannel => "ViewModel_IrChannel";
        internal static string ViewModel_Mode => "ViewModel_Mode";
        internal static string ViewModel_OccupancySharing => "ViewModel_OccupancySharing";
        internal static string ViewModel_Param_CalibratedSetPoint => "ViewModel_Param_CalibratedSetPoint";
        internal static string ViewModel_Param_HoldTimer => "ViewModel_Param_HoldTimer";
        internal static string ViewModel_Param_LightStatus => "ViewModel_Param_LightStatus";
        internal static string ViewModel_Param_ProlongTimeBackgroundLevel => "ViewModel_Param_ProlongTimeBackgroundLevel";
        internal static string ViewModel_Param_ProlongTimeInfinite => "ViewModel_Param_ProlongTimeInfinite";
        internal static string ViewModel_Param_ProlongTimer => "ViewModel_Param_ProlongTimer";
        internal static string ViewModel_Param_RetentionTime => "ViewModel_Param_RetentionTime";
        internal static string ViewModel_Region => "ViewModel_Region";
        internal static string ViewModel_SendsHVACMessages => "ViewModel_SendsHVACMessages";
        internal static string ViewModel_WalkTest => "ViewModel_WalkTest";
        internal static string avp => "avp";
        internal static string avt => "avt";
        internal static string avw => "avw";
        internal static string awj => "awj";
        internal static string awk => "awk";
        internal static string awl => "awl";
        internal static string awm => "awm";
        internal static string awn => "awn";
        internal static string awo => "awo";
        internal static string awq => "awq";
        internal static string awr => "awr";
        internal static string aws => "aws";
        internal static string awt => "awt";
        internal static string awu => "awu";
        internal static string awv => "awv";
        internal static string aww => "aww";
        internal static string ayb => "ayb";
        internal static string ayg => "ayg";
        internal static string calibrated_setpoint => "calibrated_setpoint";
        internal static string hold_time => "hold_time";
        internal static string prolong_time_background_level => "prolong_time_background_level";
    }
}
