/*
 * Pairs integer codes with string labels in lookup tables and gives the integer bounds of a
 * calibrated setpoint. Every dictionary property is expression-bodied, so each read builds and
 * returns a new Dictionary, and a caller may add or remove entries without affecting any other
 * reader. Lookups go from code to label: the indexer throws KeyNotFoundException for an absent
 * code, and TryGetValue returns false. Because the collection initializer calls Add, a repeated
 * key in any table would make every read of that property throw ArgumentException.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    /// <summary>
    /// Static and stateless: every member is a getter with no backing field, so no call order is
    /// required and nothing is shared between callers.
    /// </summary>
    public static class ActiLumeWiredGeneralViewModelDefaults
    {
        /// <summary>
        /// Only codes 0x00, 0x02 and 0x04 have labels, so a raw value of 0x01 or 0x03 finds no
        /// entry.
        /// </summary>
        public static Dictionary<int, string> Configurations => new Dictionary<int, string>
                                                                {
                                                                    {0x00, "General_ConfigurationOffline"},
                                                                    {0x02, "General_ConfigurationOutdoor"},
                                                                    {0x04, "General_ConfigurationNightLighting"}
                                                                };

        /// <summary>
        /// Key order does not match label order: III is 0x08 and IIIA is 0x07. Sorting by key gives
        /// 0x00 Alone, 0x02 I, 0x04 II, 0x05 IA, 0x07 IIIA, 0x08 III, 0x0A IIIB. Keep the listed
        /// order, not key order, when the labels must read in sequence.
        /// </summary>
        public static Dictionary<int, string> IrChannels => new Dictionary<int, string>
                                                            {
                                                                {0x00, "General_IrChannelAlone"},
                                                                {0x02, "General_IrChannelI"},
                                                                {0x04, "General_IrChannelII"},
                                                                {0x05, "General_IrChannelIA"},
                                                                {0x08, "General_IrChannelIII"},
                                                                {0x07, "General_IrChannelIIIA"},
                                                                {0x0A, "General_IrChannelIIIB"}
                                                            };

        /// <summary>
        /// Two codes, 0x00 and 0x02, so a raw value of 0x01 has no label.
        /// </summary>
        public static Dictionary<int, string> Regions => new Dictionary<int, string>
                                                            {
                                                                {0x00, "General_Region50Hz"},
                                                                {0x02, "General_Region60Hz"}
                                                            };

        /// <summary>
        /// Same keys and labels as OccupancyModes in ActiLumeWiredModeViewModelDefaults, but the
        /// two are separate definitions, so editing one leaves the other unchanged.
        /// </summary>
        public static Dictionary<int, string> OccupancyModes => new Dictionary<int, string>
                                                                {
                                                                    {0x00, "General_OccupancyOn"},
                                                                    {0x02, "General_OccupancyOff"},
                                                                    {0x04, "General_OccupancyAuto"}
                                                                };

        /// <summary>
        /// Code 0x02 is a key in every other table in this class, but not here: only 0x00 and 0x04
        /// have labels.
        /// </summary>
        public static Dictionary<int, string> PresenceSensorSensitivityValues => new Dictionary<int, string>
                                                                                {
                                                                                    {0x00, "General_PresenceSensitivity0"},
                                                                                    {0x04, "General_PresenceSensitivity1"}
                                                                                };

        /// <summary>
        /// Pairs with MaxCalibratedSetpoint, 0x13 (19), which gives 20 integer values if both ends
        /// count. ActiLumeWiredModeViewModelDefaults declares the same pair separately.
        /// </summary>
        public static int MinCalibratedSetpoint => 0x00;

        /// <summary>
        /// A plain int that nothing here enforces, so any range check belongs to the code that
        /// reads it.
        /// </summary>
        public static int MaxCalibratedSetpoint => 0x13;

        /// <summary>
        /// The key values do not follow the durations. 0x0A (1min 15s) is listed before 0x09
        /// (1min 30s). Sort by duration only through the labels, and never by key.
        /// </summary>
        public static Dictionary<int, string> NightModeHoldTimes => new Dictionary<int, string>
                                                                    {
                                                                        {0x02, "General_NmHolds_0min_5s"},
                                                                        {0x04, "General_NmHolds_0min_15s"},
                                                                        {0x05, "General_NmHolds_0min_30s"},
                                                                        {0x08, "General_NmHolds_0min_45s"},
                                                                        {0x07, "General_NmHolds_1min_00s"},
                                                                        {0x0A, "General_NmHolds_1min_15s"},
                                                                        {0x09, "General_NmHolds_1min_30s"},
                                                                        {0x0B, "General_NmHolds_1min_45s"}
                                                                    };

        /// <summary>
        /// Keys run 0x00, 0x02, 0x04, 0x05, 0x08, 0x07, 0x0A, 0x09, so the labels rise in listed
        /// order but not in key order. Sorting by key puts MediumHigh (0x07) before Medium (0x08)
        /// and VeryHigh (0x09) before High (0x0A).
        /// </summary>
        public static Dictionary<int, string> NightModeBackgroundLevels => new Dictionary<int, string>
                                                                            {
                                                                                {0x00, "General_NmBackgroundNone"},
                                                                                {0x02, "General_NmBackgroundVeryLow"},
                                                                                {0x04, "General_NmBackgroundLow"},
                                                                                {0x05, "General_NmBackgroundMediumLow"},
                                                                                {0x08, "General_NmBackgroundMedium"},
                                                                                {0x07, "General_NmBackgroundMediumHigh"},
                                                                                {0x0A, "General_NmBackgroundHigh"},
                                                                                {0x09, "General_NmBackgroundVeryHigh"}
                                                                            };

        /// <summary>
        /// Keys follow the background-level sequence up to 0x0A and then jump to 0x14 for 5 min 30
        /// s, the largest key and the longest time. Sorting by key would still place 4 min 30 s
        /// (0x07) before 4 min (0x08).
        /// </summary>
        public static Dictionary<int, string> NightModeProlongTimes => new Dictionary<int, string>
                                                                        {
                                                                            {0x00, "General_NmProlong_2min"},
                                                                            {0x02, "General_NmProlong_2min_30s"},
                                                                            {0x04, "General_NmProlong_3min"},
                                                                            {0x05, "General_NmProlong_3min_30s"},
                                                                            {0x08, "General_NmProlong_4min"},
                                                                            {0x07, "General_NmProlong_4min_30s"},
                                                                            {0x0A, "General_NmProlong_5min"},
                                                                            {0x14, "General_NmProlong_5min_30s"}
                                                                        };
    }
}
