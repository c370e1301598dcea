/*
 * Supplies default text values for DALI 207 device-control settings, keyed by integer Loc_Keys
 * identifiers. Each property getter builds and returns a new Dictionary on every read, so a caller
 * can change the result without affecting later reads. The dimming-curve and channel dictionaries
 * reuse keys that also appear in the general defaults, but give them different values.
 */
using System.Collections.Generic;

namespace FeatureDali207DC
{
    public static class Dali207DCViewModelDefaults
    {
        /// <summary>
        /// Entries are added with Add, so this getter throws ArgumentException if any two Loc_Keys
        /// constants used here share the same integer value. Every value is a string, so callers
        /// must parse it into the type the setting needs.
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            get
            {
                var config = new Dictionary<int, string>();

                //txtAppControlManagementCodes
                config.Add(Loc_Keys.DALI_Configuration_AppControlManagementCodes , "1111 0011 0000 1010 0111 1101 1000 00");

                //cmbCheckAllPhysicalSelectors
                config.Add(Loc_Keys.DALI_Configuration_CheckPhysicalSelectorConfiguration, "0");

                //cmbAndCheck
                config.Add(Loc_Keys.DALI_Configuration_Include4, "0");

                //cmbOrCheck
                config.Add(Loc_Keys.DALI_Configuration_Include3, "0");

                //cmbUpwardLightTransition
                config.Add(Loc_Keys.DALI_Configuration_Input3DaliConfiguration, "0");

                //cmbDownwardLightTransition
                config.Add(Loc_Keys.DALI_Configuration_Input4DaliConfiguration, "0");

                //txtbFadeRate
                config.Add(Loc_Keys.DALI_LightLevel_FadeRate, "0");

                //txtbSceneFadeTime
                config.Add(Loc_Keys.DALI_LightLevel_SceneFadeTime, "0");

                config.Add(Loc_Keys.DALI_2018BlockEnable, "0");

                // Each dimming-logic key maps to its selection code within its own group: the
                // 16-bit options use 1 to 3, and the DALI logic options use 0 to 3.
                config.Add(Loc_Keys.DALI_16BitDimmingLogic_Linear, "1");
                config.Add(Loc_Keys.DALI_16BitDimmingLogic_Logarithmic, "2");
                config.Add(Loc_Keys.DALI_16BitDimmingLogic_MidLightSetting, "3");
                config.Add(Loc_Keys.DALI_DaliLogic_Linear, "0");
                config.Add(Loc_Keys.DALI_DaliLogic_Logarithmic, "1");
                config.Add(Loc_Keys.DALI_DaliLogic_LogarithmicInverted, "2");
                config.Add(Loc_Keys.DALI_DaliLogic_AsIs, "3");

                config.Add(Loc_Keys.DALI_LightSourceSpecificConfiguration, "0");

                //Input1
                config.Add(Loc_Keys.DALI_Configuration_LightSensorInput, "0");

                config.Add(Loc_Keys.DALI_Configuration_OptimizedDimming, "0");
                config.Add(Loc_Keys.DALI_Configuration_16BitDimming, "0");
                // Uses code 3, the same value as the 16-bit mid light setting option.
                config.Add(Loc_Keys.DALI_16BitDimmingLogic_1001Mid, "3"); //Mid Light Setting

                config.Add(Loc_Keys.DALI_OccLightLevel, "0");
                config.Add(Loc_Keys.DALI_OccHoldTime, "0");
                config.Add(Loc_Keys.DALI_PwrOnLightLevel, "0");

                ////Channel Configuration
                config.Add(Loc_Keys.DALI_ChannelConfiguration_EvaluateDaliMaximum, "0");
                config.Add(Loc_Keys.DALI_ChannelConfiguration_AlwaysOn, "0");
                // Both curve keys default to "0" here, while DimmingCurveConfigurations gives them
                // distinct values: "-2" for linear and "-3" for logarithmic.
                config.Add(Loc_Keys.DALI_DimmingCurveSelection_Linear, "0");
                config.Add(Loc_Keys.DALI_DimmingCurveSelection_Logarithmic, "0");

                return config;
            }
        }
        /// <summary>
        /// Holds only the two dimming-curve keys, so any lookup of another key in this dictionary
        /// throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, string> DimmingCurveConfigurations
        {
            get
            {
                var config = new Dictionary<int, string>();
                config.Add(Loc_Keys.DALI_DimmingCurveSelection_Linear, "-2");             // LED CURVE CONFIG VALUE(TYPE IS HEXA)
                config.Add(Loc_Keys.DALI_DimmingCurveSelection_Logarithmic, "-3");

                return config;
            }
        }
        /// <summary>
        /// Gives both channel keys the same value "-2", unlike the curve dictionary, where each key
        /// has its own value.
        /// </summary>
        public static Dictionary<int, string> ChannelConfigurations
        {
            get
            {
                var config = new Dictionary<int, string>();

                config.Add(Loc_Keys.DALI_ChannelConfiguration_EvaluateDaliMaximum, "-2");    // CHANNEL CONFIG VALUE(TYPE IS HEXA)
                config.Add(Loc_Keys.DALI_ChannelConfiguration_AlwaysOn, "-2");

                return config;
            }
        }
    }
}
