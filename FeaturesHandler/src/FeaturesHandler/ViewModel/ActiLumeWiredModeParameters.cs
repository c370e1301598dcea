/*
 * Supplies fixed parameter-name strings as read-only static properties. Each property returns the
 * same literal on every call, so callers can use them as stable lookup keys or labels.
 */
namespace FeaturesHandler.ViewModel {
    public static class ActiLumeWiredModeParameters {
        public static string HoldTimer {
            get { return "Hold Timer"; }
        }

        public static string ProlongTimer {
            get { return "Prolong Timer"; }
        }

        public static string ProlongTimeInfinite {
            get { return "Prolong Time Infinite"; }
        }

        public static string SmartTimer {
            get { return "Smart Timer"; }
        }

        /// <summary>
        /// The returned text is "Status", which is shorter than the property name.
        /// </summary>
        public static string LightStatus {
            get { return "Status"; }
        }

        public static string BackgroundLevel {
            get { return "Background Level"; }
        }

        public static string DwellTime {
            get { return "Dwell Time"; }
        }

        public static string CalibratedSetpoint {
            get { return "Calibrated Setpoint"; }
        }

        /// <summary>
        /// Unlike the other values, this one contains no space.
        /// </summary>
        public static string GroupData {
            get { return "GroupData"; }
        }

        public static string DaylightRegulationCutoff {
            get { return "Daylight Regulation Cutoff"; }
        }

        /// <summary>
        /// The returned text adds "Occupancy" in front of the property's wording, and
        /// ModeBasedLinkingValue below does the same.
        /// </summary>
        public static string ModeBasedLinking {
            get { return "Occupancy Mode Based Linking"; }
        }

        public static string ModeBasedLinkingValue {
            get { return "Occupancy Mode Linking Value"; }
        }

        public static string GroupBasedLinking {
            get { return "Group Based Linking"; }
        }

        public static string GroupBasedLinkingValue {
            get { return "Group Based Linking Value"; }
        }
        public static string GraceTimer {
            get { return "Grace Timer"; }
        }

        public static string GraceFading {
            get { return "Grace Fading"; }
        }

        public static string RetentionTime {
            get { return "Retention Time"; }
        }

        public static string GroupModeValue {
            get { return "Group Mode Value"; }
        }
    }
}
