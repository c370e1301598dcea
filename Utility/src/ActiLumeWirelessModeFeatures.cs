/*
 * Supplies constant string keys for the mode settings of a wireless variant, covering hold and
 * prolong timers, power-up light status, background level, group occupancy mode, retention time
 * and calibrated setpoint. GetActiLumeWirelessModeName turns a mode number into a name. The
 * properties are stateless literals.
 */
using Utility;

namespace Utility
{
    public class ActiLumeWirelessModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "25290"; }
        }

        public string GeneralValues
        {
            get { return "25285"; }
        }

        public string GroupValues
        {
            get { return "25063"; }
        }

        public string LongName
        {
            get { return "25051"; }
        }

        public string ShortName
        {
            get { return "25097"; }
        }

        public string HoldTimer
        {
            get { return "25104"; }
        }

        public string ProlongTimer
        {
            get { return "25094"; }
        }

        public string LightStatusOnPowerUp
        {
            get { return "25129"; }
        }

        public string ProlongTimeBackgroundLevel
        {
            get { return "25124"; }
        }

        public string GroupOccupancyMode
        {
            get { return "25145"; }
        }

        public string RetentionTime
        {
            get { return "24974"; }
        }

        public string CalibratedSetpoint
        {
            get { return "24944"; }
        }

        /// <summary>
        /// Accepts modes 1 to 38. Modes 1 to 26 read a table that is rebuilt on each call, and
        /// modes 27 to 38 return a fixed name.
        /// </summary>
        public string GetActiLumeWirelessModeName(int mode)
        {
            // Entries 11 to 20 hold the same literal that is returned for modes 27 and above, so
            // modes 11 to 20 and 27 to 38 all yield that one name.
            string[] modes = {
                "24961",
                "24977",
                "24939",
                "24809",
                "24816",
                "24855",
                "24792",
                "24839",
                "24892",
                "24858",
                "24982",
                "24982",
                "24982",
                "24982",
                "24982",
                "24982",
                "24982",
                "24982",
                "24982",
                "24982",
                "24680",
                "25008",
                "25024",
                "24730",
                "24735",
                "24751"
            };

            // Out-of-range input on either side throws an ArgumentException with the same message.
            if (mode < 1) throw new System.ArgumentException("25170");
            if (mode > 38) throw new System.ArgumentException("25170");
            // Must come after the bound checks and before indexing. Mode 27 would otherwise read
            // past the 26-entry table, and 39 would not throw.
            if (mode >= 27) return "24982";
            // One-based to zero-based: mode 21 reads index 20, the first entry after the repeated
            // run, and mode 26 reads index 25, the last.
            return modes[mode - 1];
        }
    }
}
