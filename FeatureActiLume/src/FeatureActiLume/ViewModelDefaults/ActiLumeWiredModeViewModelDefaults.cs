/*
 * Supplies the integer bounds of several numeric settings and tables that pair integer codes with
 * string labels. Each member is a getter that computes its value on every read, and each
 * dictionary is a new instance, so callers may change it freely. No member enforces its own
 * bounds, which leaves range checks to the code that reads them. Several tables reuse the key
 * order 0x00, 0x02, 0x04, 0x05, 0x08, 0x07, 0x0A, 0x09, in which the keys do not rise with the
 * listed labels.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    public static class ActiLumeWiredModeViewModelDefaults
    {
        /// <summary>
        /// Timer bounds come in min/max pairs that all start at 0x00. Hold and smart timers stop at
        /// 0x16 (22) and the prolong timer at 0x17 (23).
        /// </summary>
        public static int MinHoldTimer => 0x00;

        public static int MaxHoldTimer => 0x16;

        public static int MinProlongTimer => 0x00;

        public static int MaxProlongTimer => 0x17;

        public static int MinSmartTimer => 0x00;

        public static int MaxSmartTimer => 0x16;

        /// <summary>
        /// Only 0x00 and 0x02 have labels, and these carry no General prefix, unlike every other
        /// table in this class.
        /// </summary>
        public static Dictionary<int, string> LightStatusValues => new Dictionary<int, string>
                                                                    {
                                                                        {0x00, "LightStatusOff"},
                                                                        {0x02, "LightStatusSmartTimer"}
                                                                    };

        /// <summary>
        /// Background and switch-on levels share the upper bound 0x15 (21), but they are separate
        /// members, so one can change without the other.
        /// </summary>
        public static int MinBackgroundLevel => 0x00;

        public static int MaxBackgroundLevel => 0x15;

        /// <summary>
        /// Dwell time has the smallest upper bound in this class, 0x11 (17).
        /// </summary>
        public static int MinDwellTime => 0x00;

        public static int MaxDwellTime => 0x11;
        
        /// <summary>
        /// Same values as the calibrated-setpoint bounds in ActiLumeWiredGeneralViewModelDefaults,
        /// declared separately, so the two pairs must be kept in step by hand.
        /// </summary>
        public static int MinCalibratedSetpoint => 0x00;

        public static int MaxCalibratedSetpoint => 0x13;

        /// <summary>
        /// Typed byte rather than int, unlike the other bounds. Its maximum 0x18 (24) fits, and it
        /// widens to int implicitly wherever it is compared with int codes.
        /// </summary>
        public static byte MinDaylightRegulationCutoff => 0x00;

        public static byte MaxDaylightRegulationCutoff => 0x18;

        public static Dictionary<int, string> OccupancyModes => new Dictionary<int, string>
                                                                {
                                                                    {0x00, "General_OccupancyOn"},
                                                                    {0x02, "General_OccupancyOff"},
                                                                    {0x04, "General_OccupancyAuto"}
                                                                };

        /// <summary>
        /// Six entries. The longest grace time, 1 min, has key 0x07, while 45 s sits at the larger
        /// key 0x08, so key order is not time order.
        /// </summary>
        public static Dictionary<int, string> GraceTimerValues => new Dictionary<int, string>
                                                                    {
                                                                        {0x00, "General_GraceTimerDisabled"},
                                                                        {0x02, "General_NmGrace_15s"},
                                                                        {0x04, "General_NmGrace_20s"},
                                                                        {0x05, "General_NmGrace_30s"},
                                                                        {0x08, "General_NmGrace_45s"},
                                                                        {0x07, "General_NmGrace_1min"}
                                                                    };

        /// <summary>
        /// Eight retention times. Ordering by key swaps 15 and 30 min (0x08, 0x07) and also 60 and
        /// 120 min (0x0A, 0x09).
        /// </summary>
        public static Dictionary<int, string> RetentionTimes => new Dictionary<int, string>
                                            {
                                                {0x00, "GeneralRetentionTime_0_5min"},
                                                {0x02, "GeneralRetentionTime_1min"},
                                                {0x04, "GeneralRetentionTime_2min"},
                                                {0x05, "GeneralRetentionTime_5min"},
                                                {0x08, "GeneralRetentionTime_15min"},
                                                {0x07, "GeneralRetentionTime_30min"},
                                                {0x0A, "GeneralRetentionTime_60min"},
                                                {0x09, "GeneralRetentionTime_120min"}
                                            };

        /// <summary>
        /// Neither listed order nor key order follows the signed value: listed, the labels run -5,
        /// -2, -1, +2, +3, +5, -4, +4. A caller that needs the offsets sorted must derive the order
        /// from the labels, not from key or position.
        /// </summary>
        public static Dictionary<int, string> DaylightRegulationOffsets => new Dictionary<int, string>
                                                                            {
                                                                                {0x00, "General_DaylightRegulationOffsetNegative_5"},
                                                                                {0x02, "General_DaylightRegulationOffsetNegative_2"},
                                                                                {0x04, "General_DaylightRegulationOffsetNegative_1"},
                                                                                {0x05, "General_DaylightRegulationOffsetPositive_2"},
                                                                                {0x08, "General_DaylightRegulationOffsetPositive_3"},
                                                                                {0x07, "General_DaylightRegulationOffsetPositive_5"},
                                                                                {0x0A, "General_DaylightRegulationOffsetNegative_4"},
                                                                                {0x09, "General_DaylightRegulationOffsetPositive_4"}
                                                                            };

        /// <summary>
        /// Three entries on keys 0x00, 0x02 and 0x04, the same codes the occupancy modes use.
        /// </summary>
        public static Dictionary<int, string> LinkingOptions => new Dictionary<int, string>
                                                                {
                                                                    {0x00, "General_Linking_Forterro_Minus"},
                                                                    {0x02, "General_Linking_Forterro_Plus"},
                                                                    {0x04, "General_Linking_AirConditioning"}
                                                                };
                                                          
        public static int MinSwitchOnLevel => 0x00;

        public static int MaxSwitchOnLevel => 0x15;
    }
}
