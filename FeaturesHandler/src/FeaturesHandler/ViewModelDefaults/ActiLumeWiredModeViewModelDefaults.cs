/*
 * Holds the choice lists and limits used for a wired operating-mode settings view. Dictionary
 * properties turn a stored integer code into a display label, and Min/Max pairs give the allowed
 * range of each numeric setting. Every dictionary getter builds a fresh instance on each read, so
 * edits by one caller never reach another. Several codes (0, 4, 3, 62, 21, 52, 32, 46) recur
 * across tables, and each table gives them its own meaning.
 */
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults
{
    public static class ActiLumeWiredModeViewModelDefaults
    {
        public static int MinHoldTimer => 0;
        public static int MaxHoldTimer => 96;
        public static int MinProlongTimer => 0;
        public static int MaxProlongTimer => 97;
        public static int MinSmartTimer => 0;
        public static int MaxSmartTimer => 96;
        /// <summary>
        /// Only codes 0 and 4 are defined, so any other stored value has no label here.
        /// </summary>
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

        public static int MinBackgroundLevel => 0;
        public static int MaxBackgroundLevel => 86;
        public static int MinDwellTime => 0;
        public static int MaxDwellTime => 79;
        public static int MinCalibratedSetpoint => 0;
        public static int MaxCalibratedSetpoint => 95;
        /// <summary>
        /// These two limits are byte, unlike the int limits around them, so comparing them with int
        /// values widens them implicitly.
        /// </summary>
        public static byte MinDaylightRegulationCutoff => 0;
        public static byte MaxDaylightRegulationCutoff => 26;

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
        /// The keys do not follow the order of the times: 3 gives "01:00" and 62 gives "00:15".
        /// </summary>
        public static Dictionary<int, string> GraceTimerValues
        {
            get
            {
                var GraceTimer = new Dictionary<int, string>();
                GraceTimer.Add(0, "00:00");
                GraceTimer.Add(4, "02:00");
                GraceTimer.Add(3, "01:00");
                GraceTimer.Add(62, "00:15");
                GraceTimer.Add(21, "Until timeout");
                GraceTimer.Add(52, "Similar to active");
                return GraceTimer;
            }
        }

        /// <summary>
        /// Keys must stay distinct in every table, because Dictionary.Add throws ArgumentException
        /// on a repeated key and that would happen each time the property is read.
        /// </summary>
        public static Dictionary<int, string> RetentionTimes
        {
            get
            {
                var timer = new Dictionary<int, string>();
                timer.Add(0, "00:00");
                timer.Add(4, "00:15");
                timer.Add(3, "00:30");
                timer.Add(62, "01:00");
                timer.Add(21, "02:00");
                timer.Add(52, "Similar to active");
                timer.Add(32, "No Time-out");
                timer.Add(46, "OFF or Excep.off");
                return timer;
            }
        }

        public static Dictionary<int, string> DaylightRegulationOffsets
        {
            get
            {
                var daylight = new Dictionary<int, string>();
                daylight.Add(0, "00:00");
                daylight.Add(4, "01:00");
                daylight.Add(3, "00:15");
                daylight.Add(62, "Until timeout");
                daylight.Add(21, "00:30");
                daylight.Add(52, "Similar to active");
                daylight.Add(32, "Value differs with more than %");
                daylight.Add(46, "01:00");
                return daylight;
            }
        }

        /// <summary>
        /// The same code means different things per table: 4 is "High" here but "Disabled" in
        /// OccupancyModes.
        /// </summary>
        public static Dictionary<int, string> LinkingOptions
        {
            get
            {
                var psuLevel = new Dictionary<int, string>();
                psuLevel.Add(0, "Off");
                psuLevel.Add(4, "High");
                psuLevel.Add(3, "Normal");
                return psuLevel;
            }
        }

        public static int MinSwitchOnLevel => 0;
        public static int MaxSwitchOnLevel => 86;
    }
}
