/*
 * Builds lookup tables from integer option IDs, declared in GlobalConstants, to localized display
 * strings from DaliResourceStrings. There are three tables: the configuration settings, the
 * dimming curve choices and the channel-count choices. Each property creates and fills its
 * dictionary inside its getter. The properties share no state and need no call order.
 */
using System.Collections.Generic;
using Commons;

namespace FeatureDali207MC
{
    /// <summary>
    /// Feature view model data "default" functions
    /// providing ID to string mappings for the selectable options.
    /// </summary>
    public static class Dali207MCViewModelDefaults
    {
        /// <summary>
        /// Default ID to string mappings for configuration settings.
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            // A new dictionary is built on every read, so each caller gets its own instance and
            // may change it without affecting later reads. The cost is 28 Add calls per access, so
            // a caller reading this in a loop should keep the result rather than read the property
            // again.
            get
            {
                // Create dictionary
                Dictionary<int, string> defaultMapping = new Dictionary<int, string>();

                // Add the configuration options
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_SETTINGSMC, DaliResourceStrings.Dali207MC_ChannelOneSettingsMC);
                // Channels one, two and three each get the same nine keys, in the same order:
                // settings, physical minimum, system failure, minimum, maximum and power-on
                // levels, fast fade time and rate, and dimming curve. Adding a channel means
                // adding its nine keys in this pattern.
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_PHYSICAL_MINIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelOnePhysicalMinimumLevelMC);
                // Dictionary.Add throws ArgumentException on a duplicate key. If two of these
                // GlobalConstants IDs ever share a value, this getter fails on every access
                // instead of overwriting the earlier entry.
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_SYSTEM_FAILURE_LEVELMC, DaliResourceStrings.Dali207MC_ChannelOneSystemFailureLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_MINIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelOneMinimumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_MAXIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelOneMaximumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_POWER_ON_LEVELMC, DaliResourceStrings.Dali207MC_ChannelOnePowerOnLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_FAST_FADE_TIMEMC, DaliResourceStrings.Dali207MC_ChannelOneFastFadeTimeMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_FAST_FADE_RATEMC, DaliResourceStrings.Dali207MC_ChannelOneFastFadeRateMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_ONE_DIMMING_CURVEMC, DaliResourceStrings.Dali207MC_ChannelOneDimmingCurveMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_SETTINGSMC, DaliResourceStrings.Dali207MC_ChannelTwoSettingsMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_PHYSICAL_MINIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelTwoPhysicalMinimumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_SYSTEM_FAILURE_LEVELMC, DaliResourceStrings.Dali207MC_ChannelTwoSystemFailureLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_MINIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelTwoMinimumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_MAXIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelTwoMaximumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_POWER_ON_LEVELMC, DaliResourceStrings.Dali207MC_ChannelTwoPowerOnLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_FAST_FADE_TIMEMC, DaliResourceStrings.Dali207MC_ChannelTwoFastFadeTimeMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_FAST_FADE_RATEMC, DaliResourceStrings.Dali207MC_ChannelTwoFastFadeRateMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_TWO_DIMMING_CURVEMC, DaliResourceStrings.Dali207MC_ChannelTwoDimmingCurveMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_SETTINGSMC, DaliResourceStrings.Dali207MC_ChannelThreeSettingsMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_PHYSICAL_MINIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelThreePhysicalMinimumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_SYSTEM_FAILURE_LEVELMC, DaliResourceStrings.Dali207MC_ChannelThreeSystemFailureLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_MINIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelThreeMinimumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_MAXIMUM_LEVELMC, DaliResourceStrings.Dali207MC_ChannelThreeMaximumLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_POWER_ON_LEVELMC, DaliResourceStrings.Dali207MC_ChannelThreePowerOnLevelMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_FAST_FADE_TIMEMC, DaliResourceStrings.Dali207MC_ChannelThreeFastFadeTimeMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_FAST_FADE_RATEMC, DaliResourceStrings.Dali207MC_ChannelThreeFastFadeRateMC);
                defaultMapping.Add(GlobalConstants.CHANNEL_THREE_DIMMING_CURVEMC, DaliResourceStrings.Dali207MC_ChannelThreeDimmingCurveMC);
                // The companion settings take a single key with no channel number, which brings
                // the table to 28 entries: three channels of nine, plus this one.
                defaultMapping.Add(GlobalConstants.CHANNEL_COMPANION_SETTINGSMC, DaliResourceStrings.Dali207MC_ChannelCompanionSettingsMC);

                return defaultMapping;
            }
        }

        /// <summary>
        /// Default ID to string mappings for dimming curves.
        /// </summary>
        public static Dictionary<int, string> DimmingCurveConfigurations
        {
            // Like the configuration table, this dictionary is rebuilt on every access. It holds
            // exactly two entries.
            get
            {
                // Create dictionary
                Dictionary<int, string> defaultMapping = new Dictionary<int, string>();

                // Add the dimming curve options
                defaultMapping.Add(GlobalConstants.LOGARITHMIC_DIMMING_CURVEMC, DaliResourceStrings.Dali207MC_LogarithmicDimmingCurveMC);
                // No string is mapped for any ID other than these two. A caller that looks up
                // another ID with the indexer gets a KeyNotFoundException, while TryGetValue
                // returns false.
                defaultMapping.Add(GlobalConstants.LINEAR_DIMMING_CURVEMC, DaliResourceStrings.Dali207MC_LinearDimmingCurveMC);

                return defaultMapping;
            }
        }

        /// <summary>
        /// Default ID to string mappings for channel configurations.
        /// </summary>
        public static Dictionary<int, string> ChannelConfigurations
        {
            // This table holds only the one-channel and two-channel options, keyed by their
            // GlobalConstants IDs. The same duplicate-key rule applies here: equal ID values make
            // Add throw when the getter runs.
            get
            {
                // Create dictionary
                Dictionary<int, string> defaultMapping = new Dictionary<int, string>();

                // Add the channel options
                defaultMapping.Add(GlobalConstants.ONE_CHANNEL_MC, DaliResourceStrings.Dali207MC_OneChannelMC);
                defaultMapping.Add(GlobalConstants.TWO_CHANNEL_MC, DaliResourceStrings.Dali207MC_TwoChannelMC);

                // The caller owns the returned dictionary; nothing here keeps a reference to it.
                return defaultMapping;
            }
        }
    }
}
