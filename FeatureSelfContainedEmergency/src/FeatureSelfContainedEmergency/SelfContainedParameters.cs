/*
 * Supplies the dictionary key for each emergency parameter. Each key is a fixed name prefixed with
 * Configuration.PARAM_PREFIX, and SelfContainedEmergencyViewModelData uses these keys to build and
 * index Parameters.
 */
using System;

namespace FeatureSelfContainedEmergency
{
    public static class
        SelfContainedParameters
    {
        /// <summary>
        /// Each initializer runs once, when the class is first used. Changing a key breaks every
        /// lookup that expects the old string.
        /// </summary>
        public static String EmOutputPowerPct { get; } = Configuration.PARAM_PREFIX + "EM_OUTPUT_POWER_PCT";
        public static String EmRegion { get; } = Configuration.PARAM_PREFIX + "EM_REGION";
        public static String EmDurationTestAcceptTime { get; } = Configuration.PARAM_PREFIX + "EM_DURATION_TEST_ACCEPT_TIME";
        public static String EmSelfTestMode { get; } = Configuration.PARAM_PREFIX + "EM_SELF_TEST_MODE";
        public static String EmFunctionTestInterval { get; } = Configuration.PARAM_PREFIX + "EM_FUNCTION_TEST_INTERVAL";
        public static String EmDurationTestInterval { get; } = Configuration.PARAM_PREFIX + "EM_DURATION_TEST_INTERVAL";
        public static String EmBatteryCapacity { get; } = Configuration.PARAM_PREFIX + "EM_BATTERY_CAPACITY";
        public static String EmBatteryType { get; } = Configuration.PARAM_PREFIX + "EM_BATTERY_TYPE";
    }
}
