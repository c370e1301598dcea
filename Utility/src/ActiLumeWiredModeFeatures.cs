/*
 * Provides constant string keys for the mode settings of a wired variant, including an extra
 * FeatureIdExtension key, timers, dwell time, a daylight regulation cutoff and group daylight and
 * linking options. It also maps a mode number to a name through GetActiLumeWiredModeName. The
 * properties have no state; only the lookup method takes input and can throw.
 */
using Utility;

namespace Utility
{
    public class ActiLumeWiredModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "25188"; }
        }

        public string FeatureIdExtension
        {
            get { return "25170"; }
        }

        public string GeneralValues
        {
            get { return "25158"; }
        }

        public string GroupValues
        {
            get { return "25228"; }
        }

        public string LongName
        {
            get { return "24405"; }
        }

        public string ShortName
        {
            get { return "24481"; }
        }

        public string HoldTimer
        {
            get { return "24466"; }
        }

        public string ProlongTimer
        {
            get { return "24444"; }
        }

        public string SmartTimer
        {
            get { return "24656"; }
        }

        public string LightStatusOnPowerUp
        {
            get { return "24580"; }
        }

        public string BackgroundLevel
        {
            get { return "24609"; }
        }

        public string DwellTime
        {
            get { return "24892"; }
        }

        public string CalibratedSetpoint
        {
            get { return "24922"; }
        }

        public string DaylightRegulationCutoff
        {
            get { return "24990"; }
        }

        public string GroupOccupancyMode
        {
            get { return "25044"; }
        }

        public string GroupDaylightOverride
        {
            get { return "25002"; }
        }

        public string GroupDaylightSwitching
        {
            get { return "25485"; }
        }

        public string GroupDaylightRegulation
        {
            get { return "25477"; }
        }

        public string GroupDaylightOffset
        {
            get { return "25518"; }
        }

        public string GroupLocalOccupancySwitchOnLevel
        {
            get { return "26113"; }
        }

        public string GroupBasedLinking
        {
            get { return "26144"; }
        }

        public string ModeBasedLinking
        {
            get { return "26126"; }
        }

        public string GraceTimer
        {
            get { return "26173"; }
        }

        public string GraceFading
        {
            get { return "26162"; }
        }

        public string RetentionTime
        {
            get { return "26198"; }
        }

        /// <summary>
        /// Accepts modes 1 to 38. Modes 1 to 11 index an eleven-entry table, and modes 12 to 38 all
        /// share one fixed name.
        /// </summary>
        public string GetActiLumeWiredModeName(int mode)
        {
            string[] modes = {
                "26184",
                "24995",
                "25505",
                "25535",
                "25544",
                "25553",
                "25562",
                "25572",
                "25609",
                "25616",
                "25681"
            };

            // The range checks must run before the mode >= 12 shortcut. Otherwise 39 or above
            // would return the shared name instead of throwing.
            if (mode < 1) throw new System.ArgumentException("26167");
            if (mode > 38) throw new System.ArgumentException("26167");
            // The table holds only 11 entries, so this return keeps modes 12 to 38 from indexing
            // past its end. For example, mode 12 returns the shared name, while mode 11 reads
            // index 10, the last entry.
            if (mode >= 12) return "26181";
            return modes[mode - 1];
        }
    }
}
