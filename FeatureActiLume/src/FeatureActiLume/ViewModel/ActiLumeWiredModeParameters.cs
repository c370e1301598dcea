namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// This class provides the list of parameter Name
    /// </summary>
    public static class ActiLumeWiredModeParameters
    {
        /// <summary>
        /// Gets Hold Timer
        /// </summary>
        public static string HoldTimer => ParameterResources.HoldTimer;

        /// <summary>
        /// Gets Prolong Timer
        /// </summary>
        public static string ProlongTimer => ParameterResources.ProlongTimer;

        /// <summary>
        /// Gets Prolong Time Infinite
        /// </summary>
        public static string ProlongTimeInfinite => ParameterResources.ProlongTimeInfinite;

        /// <summary>
        /// Gets Auto On
        /// </summary>
        public static string SmartTimer => ParameterResources.SmartTimer;

        /// <summary>
        /// Gets Light Status
        /// </summary>
        public static string LightStatus => ParameterResources.LightStatus;

        /// <summary>
        /// Gets Background Level
        /// </summary>
        public static string BackgroundLevel => ParameterResources.BackgroundLevel;

        /// <summary>
        /// Gets Dwell Time
        /// </summary>
        public static string DwellTime => ParameterResources.DwellTime;

        /// <summary>
        /// Gets Calibrated Setpoint
        /// </summary>
        public static string CalibratedSetpoint => ParameterResources.CalibratedSetpoint;

        /// <summary>
        /// Gets Group Data
        /// </summary>
        public static string GroupData => ParameterResources.GroupData;

        /// <summary>
        /// Gets Daylight Regulation Cutoff
        /// </summary>
        public static string DaylightRegulationCutoff => ParameterResources.DaylightRegulationCutoff;

        /// <summary>
        /// Gets Mode Based Linking
        /// </summary>
        public static string ModeBasedLinking => ParameterResources.ModeBasedLinking;

        /// <summary>
        /// Gets Mode Based Linking Value
        /// </summary>
        public static string ModeBasedLinkingValue => ParameterResources.ModeBasedLinkingValue;

        /// <summary>
        /// Gets Group Based Linking 
        /// </summary>
        public static string GroupBasedLinking => ParameterResources.GroupBasedLinking;

        /// <summary>
        /// Gets Group Based Linking Value
        /// </summary>
        public static string GroupBasedLinkingValue => ParameterResources.GroupBasedLinkingValue;

        /// <summary>
        /// Gets Grace Timer
        /// </summary>
        public static string GraceTimer => ParameterResources.GraceTimer;

        /// <summary>
        /// Gets Grace Fading
        /// </summary>
        public static string GraceFading => ParameterResources.GraceFading;

        /// <summary>
        /// Gets Retention Time
        /// </summary>
        public static string RetentionTime => ParameterResources.RetentionTime;

        /// <summary>
        /// Gets Group Mode Value
        /// </summary>
        public static string GroupModeValue => ParameterResources.GroupModeValue;
    }
}
