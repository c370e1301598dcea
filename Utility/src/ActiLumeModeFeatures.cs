/*
 * Provides constant string keys for mode settings, including timers, grace fading, power-up light
 * status, retention time, group daylight options and linking, plus a lookup from a mode number to
 * a mode name. Mode values are split into general and group keys. Literals are not unique across
 * classes: LongName here equals ActiLumeSceneFeatures.FeatureId, and GroupBasedLinking equals
 * ActiLumeWiredModeFeatures.GroupDaylightRegulation, so a key cannot be mapped back to a single
 * class.
 */
using Utility;

namespace Utility
{
    public class ActiLumeModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "24913"; }
        }

        public string GeneralValues
        {
            get { return "24872"; }
        }

        public string GroupValues
        {
            get { return "24886"; }
        }

        public string LongName
        {
            get { return "24944"; }
        }

        public string ShortName
        {
            get { return "24988"; }
        }

        public string HoldTimer
        {
            get { return "24977"; }
        }

        public string ProlongTimer
        {
            get { return "24983"; }
        }

        public string SmartTimer
        {
            get { return "24704"; }
        }

        public string GraceTimer
        {
            get { return "24695"; }
        }

        public string GraceFading
        {
            get { return "24700"; }
        }

        public string LightStatusOnPowerUp
        {
            get { return "24750"; }
        }

        public string ProlongTimeBackgroundLevel
        {
            get { return "24731"; }
        }

        public string RetentionTime
        {
            get { return "24766"; }
        }

        public string GroupOccupancyMode
        {
            get { return "24806"; }
        }

        public string GroupDaylightOverride
        {
            get { return "24804"; }
        }

        public string GroupDaylightSwitching
        {
            get { return "25593"; }
        }

        public string GroupDaylightRegulation
        {
            get { return "25632"; }
        }

        public string GroupDaylightOffset
        {
            get { return "25624"; }
        }

        public string GroupActivateDaylightRegulation
        {
            get { return "25656"; }
        }

        public string ModeBasedLinking
        {
            get { return "25686"; }
        }

        public string GroupBasedLinking
        {
            get { return "25477"; }
        }

        /// <summary>
        /// Names of the modes that extend a mode feature's identifier.
        /// </summary>
        public Modes Mode
        {
            // A new stateless Modes object is created on each read, so callers can read Mode.RS485
            // directly without keeping an instance.
            get { return new Modes(); }
        }

        /// <summary>
        /// The only member of this nested holder returns its own name as the value, unlike the
        /// numeric literals of the outer class.
        /// </summary>
        public class Modes
        {
            public string RS485
            {
                get { return "RS485"; }
            }
        }

        /// <summary>
        /// Maps a one-based mode number to a name by indexing a table that is rebuilt on each call.
        /// The accepted range is 1 to 16, which matches the table's length.
        /// </summary>
        public string GetActiLumeModeName(int mode)
        {
            // Entries 12 to 16 hold the same literal, so modes 12 through 16 all return one name.
            string[] modes = {
                "24668",
                "24657",
                "24681",
                "24618",
                "24543",
                "24342",
                "24344",
                "24401",
                "24416",
                "24424",
                "24439",
                "24460",
                "24460",
                "24460",
                "24460",
                "24460"
            };

            // Both bounds throw an ArgumentException with the same message, so the message does
            // not show whether the number was too low or too high.
            if (mode < 1) throw new System.ArgumentException("24962");
            if (mode > 16) throw new System.ArgumentException("24962");
            // Converts the one-based mode to a zero-based index. Mode 1 returns the first entry
            // and mode 16 returns index 15, the last.
            return modes[mode - 1];
        }
    }
}
