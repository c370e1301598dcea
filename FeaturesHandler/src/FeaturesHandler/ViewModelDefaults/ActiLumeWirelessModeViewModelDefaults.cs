/*
 * Provides the choice lists and numeric limits for a wireless operating-mode settings view. Each
 * dictionary property maps a stored integer code to its label and is built anew on every read.
 */
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults
{
    public static class ActiLumeWirelessModeViewModelDefaults
    {
        public static Dictionary<int, string> LightStatusValues
        {
            get
            {
                var LightValue = new Dictionary<int, string>();
                LightValue.Add(0, "Startup value");
                LightValue.Add(4, "Last active value");
                return LightValue;
            }
        }

        public static Dictionary<int, string> OccupancyModes
        {
            get
            {
                var occupancyMode = new Dictionary<int, string>();
                occupancyMode.Add(0, "Automatic");
                occupancyMode.Add(4, "Disabled");
                occupancyMode.Add(3, "Manual");
                return occupancyMode;
            }
        }

        /// <summary>
        /// Unlike the other getters this one uses a collection initializer, yet it still yields a
        /// new dictionary per read; the initializer calls Add, so a repeated key would throw.
        /// </summary>
        public static Dictionary<int, string> RetentionTime => new Dictionary<int, string>()
        {
            { 0,"00:00" },
            { 4, "00:15" },
            { 3, "00:30" },
            { 62, "01:00" },
            { 21, "02:00" },
            { 52, "Similar to active" },
            { 32, "No Time-out" },
            { 46, "OFF or Excep.off" }
        };

        /// <summary>
        /// These values match the same-named limits in the wired-mode class, but they are separate
        /// constants, so editing one leaves the other unchanged.
        /// </summary>
        public static int MinHoldTimer => 0;
        public static int MaxHoldTimer => 96;
        public static int MinProlongTimer => 0;
        public static int MaxProlongTimer => 97;
        public static int MinBackgroundLevel => 0;
        public static int MaxBackgroundLevel => 86;
        public static int MinCalibratedSetpoint => 0;
        public static int MaxCalibratedSetpoint => 95;
    }
}
