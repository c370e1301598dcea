using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Limits, starting values and option tables of the self-contained emergency view model.
    /// </summary>
    public static class SelfContainedEmergencyViewModelDefaults
    {
        // no file gives these limits; each is the full range of its value
        public static byte PowerPercentDefault => 0;
        public static byte PowerPercentFixedMode => 100;
        public static byte Region => 0;
        public static byte RegionFixedMode => (byte)RegionSelection.UnitedStates;
        public static byte DurationTestTimeMin => 0;
        public static byte DurationTestTimeMax => byte.MaxValue;
        public static byte SelfTestModeMin => 0;
        public static byte SelfTestModeMax => (byte)global::FeatureSelfContainedEmergency.SelfTestMode.CommandBased;
        public static byte SelfTestMode => 0;
        public static byte FunctionTestIntervalMin => 0;
        public static byte FunctionTestIntervalMax => byte.MaxValue;
        public static byte DurationTestIntervalMin => 0;
        public static byte DurationTestIntervalMax => byte.MaxValue;
        public static byte BatteryCapacityDefault => 0;
        public static byte BatteryCapacityMax => byte.MaxValue;
        public static byte BatteryCapacity => 0;
        public static byte BatteryTypeDefault => 0;
        public static byte BatteryTypeMax => (byte)global::FeatureSelfContainedEmergency.BatteryType.Lfp;
        public static byte BatteryType => 0;

        // no file gives these tables; each holds every value of its byte, shown as its number
        public static Dictionary<byte, string> BatteryCapacityForNimhDefaults { get; } = AllValues();
        public static Dictionary<byte, string> BatteryCapacityForNmcDefaults { get; } = AllValues();
        public static Dictionary<byte, string> BatteryCapacityForLfpDefaults { get; } = AllValues();

        /// <summary>
        /// Names of the regions, self-test modes and battery types, keyed by the byte the view
        /// model stores.
        /// </summary>
        public static Dictionary<byte, string> RegionDefaults { get; } = Names<RegionSelection>();
        public static Dictionary<byte, string> SelfTestModeDefaults { get; } = Names<global::FeatureSelfContainedEmergency.SelfTestMode>();
        public static Dictionary<byte, string> BatteryTypeDefaults { get; } = Names<global::FeatureSelfContainedEmergency.BatteryType>();

        private static Dictionary<byte, string> Names<T>() where T : Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToDictionary(value => Convert.ToByte(value), value => value.ToString());
        }

        private static Dictionary<byte, string> AllValues()
        {
            return Enumerable.Range(byte.MinValue, byte.MaxValue + 1).ToDictionary(value => (byte)value, value => value.ToString());
        }
    }
}
