/*
 * Exposes, as read-only static properties, the StringsViewModel strings that name the ActiLume
 * mode timers, light status, fading, retention time and the group and linking values. Each getter
 * reads StringsViewModel on every access instead of caching it, so callers get its current value.
 */
namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// Keeps no state of its own; each property returns the StringsViewModel member with the same
    /// name, one to one.
    /// </summary>
    public static class ActiLumeModeParameters
    {
        public static string HoldTimer { get { return StringsViewModel.HoldTimer; } }
        public static string ProlongTimer { get { return StringsViewModel.ProlongTimer; } }
        public static string SmartTimer { get { return StringsViewModel.SmartTimer; } }
        public static string GraceTimer { get { return StringsViewModel.GraceTimer; } }
        public static string LightStatus { get { return StringsViewModel.LightStatus; } }
        public static string ProlongTimeBackgroundLevel { get { return StringsViewModel.ProlongTimeBackgroundLevel; } }
        public static string GraceFading { get { return StringsViewModel.GraceFading; } }
        public static string RetentionTime { get { return StringsViewModel.RetentionTime; } }
        public static string GroupData { get { return StringsViewModel.GroupData; } }
        public static string ModeBasedLinking { get { return StringsViewModel.ModeBasedLinking; } }
        public static string ModeBasedLinkingValue { get { return StringsViewModel.ModeBasedLinkingValue; } }
        public static string GroupBasedLinking { get { return StringsViewModel.GroupBasedLinking; } }
        public static string GroupBasedLinkingValue { get { return StringsViewModel.GroupBasedLinkingValue; } }
        public static string GroupModeValue { get { return StringsViewModel.GroupModeValue; } }
    }
}
