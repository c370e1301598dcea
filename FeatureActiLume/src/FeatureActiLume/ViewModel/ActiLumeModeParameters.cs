/*
 * Central string keys for ActiLume mode parameters, grouped into timer conditions, light scene
 * values and mode group settings. Each value comes from nameof, so it equals the property's own
 * name, and renaming a property changes the key.
 */
namespace FeatureActiLume.ViewModel
{
    public static class ActiLumeModeParameters
    {
        #region Condition

        public static string HoldTimer { get; } = nameof(HoldTimer);
        public static string ProlongTimer { get; } = nameof(ProlongTimer);
        public static string SmartTimer { get; } = nameof(SmartTimer);
        public static string GraceTimer { get; } = nameof(GraceTimer);

        #endregion

        #region Light scene

        public static string LightStatus { get; } = nameof(LightStatus);
        public static string ProlongTimeBackgroundLevel { get; } = nameof(ProlongTimeBackgroundLevel);
        public static string GraceFading { get; } = nameof(GraceFading);
        public static string RetentionTime { get; } = nameof(RetentionTime);

        #endregion

        #region ModeGroups

        /// <summary>
        /// ActiLumeModeGroupData uses these as both child parameter names and keys in its
        /// Parameters dictionary.
        /// </summary>
        public static string GroupData { get; } = nameof(GroupData);
        public static string ModeBasedLinking { get; } = nameof(ModeBasedLinking);
        /// <summary>
        /// The Value variants are strings distinct from their base keys, so a lookup with one will
        /// not find an entry stored under the other.
        /// </summary>
        public static string ModeBasedLinkingValue { get; } = nameof(ModeBasedLinkingValue);
        public static string GroupBasedLinking { get; } = nameof(GroupBasedLinking);
        public static string GroupBasedLinkingValue { get; } = nameof(GroupBasedLinkingValue);
        public static string GroupModeValue { get; } = nameof(GroupModeValue);
        public static string DaylightOverride { get; } = nameof(DaylightOverride);
        public static string DaylightSwitching { get; } = nameof(DaylightSwitching);
        public static string DaylightRegulation { get; } = nameof(DaylightRegulation);

        #endregion
    }
}
