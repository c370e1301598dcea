namespace FeatureGenerics
{
    /// <summary>
    /// Messages, units and names shared by the feature parts. Format items are noted where a
    /// text takes them.
    /// </summary>
    public static class FeatureGenericStrings
    {
        // {0} feature id
        public static string DataHandler_Error_FeatureDataIsInvalid => "The data of feature {0} is invalid.";
        public static string DataHandler_Error_WhileLoadingFeatureValues => "An error occurred while loading the values of feature {0}.";
        public static string DataHandler_Error_LoadedDataIsNotValid => "The loaded data of feature {0} is not valid.";
        public static string Invalid_Feature_Data_Loaded => "Invalid data was loaded for feature {0}.";
        // {0} feature id, {1} version of the data
        public static string DataHandler_Error_UnsupportedDataVersion => "Feature {0}: data version {1} is not supported.";
        public static string DataHandler_Error_FeatureStoredInDeviceIsInvalid => "The feature settings stored in the device are invalid.";
        public static string DataHandler_Error_InvalidInputSendingData => "The data to send is invalid.";
        public static string DataHandler_Error_ModelDataInvalid => "The settings are invalid.";
        public static string DataHandler_Error_CommunicationFailure => "Communication with the device failed.";
        public static string DataHandler_Ok => "OK";
        public static string Error_WhileSavingValuesIntoScript => "An error occurred while saving the values into the script.";

        public static string Validator_ViewModelIsNull => "The view model is null.";
        // {0} expected model
        public static string Validator_IncorrectModelProvided => "Incorrect model provided, expected {0}.";
        // {0} feature
        public static string Validator_ViewModelTypeIncorrect => "The view model type is incorrect for {0}.";
        public static string Validator_InvalidInputCharacter => "The input contains an invalid character.";

        // {0} value name, {1} allowed range
        public static string Script_FeatureValueNotWithinRange => "The value of {0} is not within range {1}.";
        // {0} minimum, {1} maximum
        public static string Script_FeatureValueNotWithinRange_With_Range => "{0}...{1}";
        public static string Script_Integer_Range => "{0}...{1}";
        // {0} value name
        public static string Script_FeatureValueNotValidByte => "The value of {0} is not a valid byte.";
        public static string Script_FeatureAlmmOffsetValueRange => "the allowed offset range";
        public static string Script_DimLevel_One_To_100 => "1...100 (%)";
        public static string Script_ErrorHoursOutOfRange => "0...23 (h)";
        public static string Script_ErrorMinutesOutOfRange => "0...59 (min)";
        public static string Script_ErrorSceneValueTooHigh => "The scene value is too high.";
        public static string Script_ErrorSceneFadeTooSmall => "The scene fade time is too small.";
        public static string Script_Feature_Dimlevel => "Dim level";
        public static string Script_Feature_DimBehaviour => "Dim behaviour";
        public static string Script_FadeTime_s => "Fade time (s)";
        public static string Script_Hour => "Hour";
        public static string Script_Minute => "Minute";
        public static string Script_ResistanceValue => "ResistanceValue";
        public static string Script_BetaValue => "BetaValue";

        public static string DimLevel => "Dim level";
        public static string Fade => "Fade";
        public static string Hour => "Hour";
        public static string Hours => "0, 4 or 11";
        public static string Minute => "Minute";
        public static string TimeNumber => "0";
        public static string NumberBelowSix => "0...5";
        public static string ModeEnumRange => "the defined modes";
        public static string PolarityDynamicEnumRange => "the defined polarities";
        public static string Pref_SceneDimLevelMenuText => "Scene dim level";
        public static string Pref_SceneFadeTimeDurationMenuText => "Scene fade time duration";
        public static string Pref_SceneTimeOfDayMenuText => "Scene time of day";
        public static string FadeOnTimeColumn => "FadeOnTime";
        public static string FadeOffTimeColumn => "FadeOffTime";
        public static string SwitchOffDelayTimeColumn => "SwitchOffDelayTime";

        public static string ViewModel_Enabled => "Enabled";
        public static string ViewModel_NoUnitFound => "";
        public static string ViewModel_Percentage => "%";
        public static string ViewModel_Seconds => "s";
        public static string ViewModel_MilliSeconds => "ms";
        public static string ViewModel_HalfMinutes => "x 30 s";
        public static string ViewModel_Minutes => "min";
        public static string ViewModel_Hours => "h";
        public static string ViewModel_Kelvin => "K";
        public static string ViewModel_Ohm => "Ohm";
        public static string ViewModel_Lux => "lx";
        public static string ViewModel_Lumens => "lm";
        public static string ViewModel_Hertz => "Hz";
        public static string ViewModel_Degrees => "°C";
        public static string ViewModel_Volts => "V";
        public static string ViewModel_MilliAmpere => "mA";
        public static string ViewModel_Watts => "W";
        public static string ViewModel_KiloWatt => "kW";
        public static string ViewModel_MegaWatt => "MW";
        public static string ViewModel_WattsPerHour => "Wh";
        public static string ViewModel_KiloWattPerHour => "kWh";
        public static string ViewModel_MegaWattPerHour => "MWh";
        public static string ViewModel_YYWW => "YYWW";
        public static string Units_Percent => "%";
        public static string Units_mA => "mA";
    }
}
