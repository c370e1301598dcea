using System.Collections.Generic;
using System.Globalization;

namespace FeatureActiLume.ViewModelDefaults
{
    /// <summary>
    /// Default values for the general settings of the actilume device
    /// </summary>
    public static class ActiLumeGeneralViewModelDefaults
    {
        /// <summary>
        /// All the possible Luminance Configurations
        /// </summary>
        public static Dictionary<int, string> Configurations
        {
            get
            {
                var dict = new Dictionary<int, string>();
                //40x Default
                dict.Add(0, "40x Default");
                //17x Default
                dict.Add(2, "17x Default");
                // 17x + 40x
                dict.Add(4, "17x + 40x");
                // Each read builds a new dictionary, so a caller that adds to or removes from the
                // result changes only its own copy and never the list the next caller sees.
                return dict;
            }
        }

        /// <summary>
        /// All the possible Ir Channel settings
        /// </summary>
        public static Dictionary<int, string> IrChannels
        {
            get
            {
                var dict = new Dictionary<int, string>();
                // The label for key 0 comes from the string table rather than a literal, so its
                // text is whatever that entry holds at run time.
                dict.Add(0, StringTable.aro(24816));
                // IR 880 + 950
                dict.Add(2, "IR 880 + 950");
                // IR 720 Only
                dict.Add(4, "IR 720 Only");
                // IR 720 + 950
                dict.Add(5, "IR 720 + 950");
                // IR 950 Only
                dict.Add(8, "IR 950 Only");
                // IR 720 + 880
                dict.Add(7, "IR 720 + 880");
                // IR 880 Only
                dict.Add(10, "IR 880 Only");

                // Keys are not contiguous and were added out of order; Dictionary enumeration
                // order is not guaranteed, so sort by key or label if display order matters.
                return dict;
            }
        }

        /// <summary>
        /// All the possible regions
        /// </summary>
        public static Dictionary<int, string> Regions
        {
            get
            {
                var dict = new Dictionary<int, string>();
                // -500K
                dict.Add(0, "-500K");
                // +500K
                dict.Add(2, "+500K");

                return dict;
            }
        }

        /// <summary>
        /// All the possible fade times
        /// </summary>
        public static Dictionary<int, string> FadeTimes
        {
            get
            {
                var dict = new Dictionary<int, string>();
                // 11 hours
                dict.Add(0, "11 hours");
                // 10 hours
                dict.Add(2, "10 hours");
                // 1 hour
                dict.Add(4, "1 hour");
                // 1.5 hour
                dict.Add(5, "1.5 hour");
                // .25 hour
                dict.Add(8, ".25 hour");
                // 2.75 hour
                dict.Add(7, "2.75 hour");
                // .75 hour
                dict.Add(10, ".75 hour");
                // 2 hour
                dict.Add(9, "2 hour");
                // 7.75 hour
                dict.Add(11, "7.75 hour");
                // 1.25 hour
                dict.Add(12, "1.25 hour");
                // .5 hour
                dict.Add(13, ".5 hour");
                // 2.5 hour
                dict.Add(14, "2.5 hour");
                // 1.75 hour
                dict.Add(15, "1.75 hour");
                // 8 hours
                dict.Add(3, "8 hours");
                // 9 hours
                dict.Add(16, "9 hours");
                // 9.75 hours
                dict.Add(17, "9.75 hours");

                // Sixteen entries with keys 0 and 2 through 17, except 1 and 6, which are never
                // offered. Adding an existing key throws ArgumentException when the property is
                // read.
                return dict;
            }
        }

        /// <summary>
        /// All the possible Modes
        /// </summary>
        public static Dictionary<int, string> Modes
        {
            get
            {
                var dict = new Dictionary<int, string>();
                // Even values only, from 2 to 128 inclusive, giving 64 entries; each key's label
                // is the same number, e.g. 42 maps to "42".
                for (var i = 2; i <= 128; i = i + 2)
                {
                    // The invariant culture keeps the digits the same whatever the user's locale.
                    dict.Add(i, i.ToString(CultureInfo.InvariantCulture));
                }

                return dict;
            }
        }

        /// <summary>
        /// All the possible occupancy modes
        /// </summary>
        public static Dictionary<int, string> OccupancyModes
        {
            get
            {
                var dict = new Dictionary<int, string>();
                //Latch, Time
                dict.Add(0, "Latch, Time");
                // Unlatch, Time
                dict.Add(2, "Unlatch, Time");
                // Disabled
                dict.Add(4, "Disabled");
                return dict;
            }
        }

        /// <summary>
        /// Minimal Calibrated Setpoint
        /// </summary>
        public static int MinCalibratedSetpoint
        {
            // The allowed calibrated setpoint range is 0 to 19 inclusive, twenty values in all.
            get { return 0; }
        }

        /// <summary>
        /// Maximal Calibrated Setpoint
        /// </summary>
        public static int MaxCalibratedSetpoint
        {
            get { return 19; }
        }
    }
}
