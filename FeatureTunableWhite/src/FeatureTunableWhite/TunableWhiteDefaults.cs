using System.Collections.Generic;

namespace FeatureTunableWhite
{
    /// <summary>
    /// Collection of Default values for the properties of tunable white. 
    /// </summary>
    public static partial class TunableWhiteDefaults
    {
        /// <summary>
        /// Constant used to describe XY configuration method
        /// </summary>
        public const int CONFIGURATION_BY_XY = 0;
        /// <summary>
        /// Constant used to describe TC configuration method
        /// </summary>
        public const int CONFIGURATION_BY_TC = 1;
        /// <summary>
        /// Constant used to describe constant light oputput type
        /// </summary>
        public const int LIGHT_OUTPUT_CONSTANT = 0;
        /// <summary>
        /// Constant used to describe flexible light oputput type
        /// </summary>
        public const int LIGHT_OUTPUT_FLEXIBLE = 1;
        /// <summary>
        /// Maximum number of values in the power plot
        /// </summary>
        public const int NUM_DUTY_CYCLES = 21;
        /// <summary>
        /// Mimumum value of Tc
        /// </summary>
        public const int MIN_TC_VALUE = 2116;
        /// <summary>
        /// Mimumum value of Tc
        /// </summary>
        public const int EXTEND_MIN_TC_VALUE = 1798;
        /// <summary>
        /// Maximum value of Tc
        /// </summary>
        public const int MAX_TC_VALUE = 7042;
        /// <summary>
        /// Minimum XY value
        /// </summary>
        public const int MIN_XY_VALUE = 1000;
        /// <summary>
        /// Maximum XY value
        /// </summary>
        public const int MAX_XY_VALUE = 10000;
        /// <summary>
        /// Mimumum value of XY value
        /// </summary>
        public const int EXTEND_MIN_XY_VALUE = 1500;
        /// <summary>
        /// Maximum value of XY value
        /// </summary>
        public const int EXTEND_MAX_XY_VALUE = 9999;
        /// <summary>
        /// Minimum value of PWM value
        /// </summary>
        public const int MIN_DUTY_CYCLE_VALUE = 0;
        /// <summary>
        /// Maximum value of PWM value
        /// </summary>
        public const int MAX_DUTY_CYCLE_VALUE = 100;
        /// <summary>
        /// Minimum value of decimirek 
        /// </summary>
        public const int MIN_DECIMIREK_VALUE = 1000;
        /// <summary>
        /// Maximum value of decimirek 
        /// </summary>
        public const int MAX_DECIMIREK_VALUE = 10000;
        /// <summary>
        /// Maximum value of decimirek 
        /// </summary>
        public const int EXTEND_MAX_DECIMIREK_VALUE = 6666;

        /// <summary>
        /// Dictionary for Configuration Methods
        /// </summary>
        public static Dictionary<int, string> ConfigurationMethodList
        {
            // Builds a new dictionary on every read, so callers may change the result without
            // affecting other screens or later reads.
            get
            {
                // Keys are the configuration constants, so a stored configuration value indexes
                // straight into this list.
                return new Dictionary<int, string>
                {
                    { CONFIGURATION_BY_XY, Strings.TW_ConfigurationByXY },
                    { CONFIGURATION_BY_TC, Strings.TW_ConfigurationByTC }
                };
            }
        }

        /// <summary>
        /// Dictionary for Power Output Over Tc
        /// </summary>
        public static Dictionary<int, string> LightOutputOverTcList
        {
            // Builds a new dictionary on every read; the validator indexes it with the stored
            // light output value, so every value it can hold needs a key here.
            get
            {
                // Only keys 0 and 1 exist, so looking up any other value throws
                // KeyNotFoundException.
                return new Dictionary<int, string>
                {
                    { LIGHT_OUTPUT_CONSTANT, Strings.TW_LightOutputOverTcConstants},
                    { LIGHT_OUTPUT_FLEXIBLE, Strings.TW_LightOutputOverTcFlexibility },
                };
            }
        }
    }
}
