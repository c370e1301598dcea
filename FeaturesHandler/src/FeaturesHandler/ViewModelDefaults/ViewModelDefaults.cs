/*
 * Supplies fixed option tables for ActiLume settings, plus a few integer bounds. Each table maps
 * an integer key to a display string taken from ActiLumeMode or ActiLumeGarraNixeneral, or built
 * from numbers. Every dictionary property builds a fresh instance on each get. A caller may change
 * what it receives without affecting later readers, but each read allocates a new dictionary.
 * Several tables skip keys, so look entries up by key, not by position. No state is shared and no
 * call order is needed.
 */
using System.Collections.Generic;
using System.Globalization;
using Languages.Controls.SystemOperation.Expert.ActiLume.Mode;
using Languages.Controls.SystemOperation.Expert.ActiLume.Scene;
using Languages.Controls.SystemOperation.Expert.ActiLume.GarraNixeneral;

namespace FeaturesHandler.ViewModelDefaults
{
    /// <summary>
    /// Option tables for mode settings. Apart from BackgroundLevels, every label comes from
    /// ActiLumeMode.
    /// </summary>
    public static class ActiLumeModeViewModelDefaults
    {
        /// <summary>
        /// Keys run 0 to 7 with no gaps. A missing key makes the indexer throw
        /// KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static Dictionary<int, string> HoldTimerValues
        {
            get
            {
                var holdTimeOptions = new Dictionary<int, string>
                {
                    { 0, ActiLumeMode.Time_30Seconds }, 
                    { 1, ActiLumeMode.Time_45Seconds}, 
                    { 2, ActiLumeMode.Time_1Minute}, 
                    { 3, ActiLumeMode.Time_2Minutes}, 
                    { 4, ActiLumeMode.Time_5Minutes}, 
                    { 5, ActiLumeMode.Time_10Minutes}, 
                    { 6, ActiLumeMode.Time_30Minutes}, 
                    { 7 , ActiLumeMode.Time_1Hour}
                };

                return holdTimeOptions;
            }
        }

        /// <summary>
        /// Keys 0 to 6 have no gaps, but the last entry uses key 85. A loop over 0 to Count - 1, or
        /// a check such as key &lt; Count, would miss it.
        /// </summary>
        public static Dictionary<int, string> ProlongTimerValues
        {
            get
            {
                var prolongTimeOptions = new Dictionary<int, string>
                {
                    { 0, ActiLumeMode.Time_30Seconds }, 
                    { 1, ActiLumeMode.Time_45Seconds },
                    { 2, ActiLumeMode.Time_1Minute },
                    { 3, ActiLumeMode.Time_2Minutes },
                    { 4, ActiLumeMode.Time_5Minutes },
                    { 5, ActiLumeMode.Time_10Minutes },
                    { 6, ActiLumeMode.Time_30Minutes },
                    { 85, ActiLumeMode.Time_24Hour }
                };

                return prolongTimeOptions;
            }
        }

        /// <summary>
        /// Only keys 0 to 3 exist. They carry the same labels under the same keys as the first four
        /// entries of HoldTimerValues.
        /// </summary>
        public static Dictionary<int, string> SmartTimerValues
        {
            get
            {
                var smartTimeOptions = new Dictionary<int, string>
                {
                    { 0, ActiLumeMode.Time_30Seconds }, 
                    { 1, ActiLumeMode.Time_45Seconds },
                    { 2, ActiLumeMode.Time_1Minute },
                    { 3, ActiLumeMode.Time_2Minutes }
                };

                return smartTimeOptions;
            }
        }

        /// <summary>
        /// Key 0 holds Time_15Seconds, which shifts this table by one against the hold and prolong
        /// tables. Key 1 here carries Time_30Seconds, the label those tables put under key 0.
        /// </summary>
        public static Dictionary<int, string> GraceTimerValues
        {
            get
            {
                var graceTimeOptions = new Dictionary<int, string>
                {
                    {0, ActiLumeMode.Time_15Seconds},
                    {1, ActiLumeMode.Time_30Seconds},
                    {2, ActiLumeMode.Time_45Seconds},
                    {3, ActiLumeMode.Time_1Minute},
                    {4, ActiLumeMode.Time_2Minutes},
                    {5, ActiLumeMode.Time_5Minutes},
                };

                return graceTimeOptions;
            }
        }

        /// <summary>
        /// Two entries: key 0 holds DimDown_Off and key 1 holds DimUp_On.
        /// </summary>
        public static Dictionary<int, string> LightStatusValues
        {
            get
            {
                var lightStatusOptions = new Dictionary<int, string>
                {
                    {0 ,ActiLumeMode.DimDown_Off},
                    {1 ,ActiLumeMode.DimUp_On},
                };
                return lightStatusOptions;
            }
        }

        public static Dictionary<int, string> BackgroundLevels
        {
            get
            {
                var backgroundLevels = new Dictionary<int, string>();
                // Key 0 is added before the loop because the loop starts at 1.
                backgroundLevels.Add(0, 0.ToString(CultureInfo.InvariantCulture));
                // The increment sits in the body rather than the for header. The loop still runs
                // for i = 1 to 7, giving eight entries in all.
                for (var i = 1; i <= 7;)
                {
                    // Each label is twice its key: i = 3 gives "6", and the table runs "0", "2",
                    // ... "14". The invariant culture keeps the text the same on machines with any
                    // culture setting.
                    backgroundLevels.Add(i, (i * 2).ToString(CultureInfo.InvariantCulture));
                    i = i + 1;
                }
                return backgroundLevels;

            }
        }

        /// <summary>
        /// Keys 0 to 5 match GraceTimerValues in both key and label. Keys 6 and 7 extend the table
        /// with Time_10Minutes and Time_30Minutes.
        /// </summary>
        public static Dictionary<int, string> RetentionTimes
        {
            get
            {
                var retentionTimeOptions = new Dictionary<int, string>
                {
                    { 0, ActiLumeMode.Time_15Seconds }, 
                    { 1, ActiLumeMode.Time_30Seconds },
                    { 2, ActiLumeMode.Time_45Seconds },
                    { 3, ActiLumeMode.Time_1Minute },
                    { 4, ActiLumeMode.Time_2Minutes },
                    { 5, ActiLumeMode.Time_5Minutes },
                    { 6, ActiLumeMode.Time_10Minutes },
                    { 7, ActiLumeMode.Time_30Minutes },
                };

                return retentionTimeOptions;
            }
        }

        /// <summary>
        /// Three link choices under keys 0 to 2.
        /// </summary>
        public static Dictionary<int, string> LinkingOptions
        {
            get
            {
                var LinkingOptions = new Dictionary<int, string>
                {
                    {0, ActiLumeMode.LinkMode_Auto},
                    {1, ActiLumeMode.LinkMode_On},
                    {2, ActiLumeMode.LinkMode_Off},
                };

                return LinkingOptions;
            }
        }

        /// <summary>
        /// Same keys as the OccupancyModes table of ActiLumeWiredGeneralViewModelDefaults, but its
        /// labels come from ActiLumeMode.
        /// </summary>
        public static Dictionary<int, string> OccupancyModes
        {
            get
            {
                var occupancyOptions = new Dictionary<int, string>
                {
                    {0 ,ActiLumeMode.Occupancy_Smart},
                    {1 ,ActiLumeMode.Occupancy_Manual},
                    {2 ,ActiLumeMode.Occupancy_Scheduled}
                };
                return occupancyOptions;
            }
        }

        public static Dictionary<int, string> DaylightRegulationOffsets
        {
            get
            {
                var offsetOptions = new Dictionary<int, string>();

                // Built with Add rather than an initializer. Add throws ArgumentException on a
                // repeated key, so each key from 0 to 7 may appear only once.
                offsetOptions.Add(0, ActiLumeMode.Offset_Disabled);
                offsetOptions.Add(1, ActiLumeMode.Offset_1_4);
                offsetOptions.Add(2, ActiLumeMode.Offset_1_3);
                offsetOptions.Add(3, ActiLumeMode.Offset_1_2);
                offsetOptions.Add(4, ActiLumeMode.OffSet_1);
                offsetOptions.Add(5, ActiLumeMode.Offset_2);
                offsetOptions.Add(6, ActiLumeMode.Offset_4);
                offsetOptions.Add(7, ActiLumeMode.Offset_5);
                return offsetOptions;
            }
        }
    }

    /// <summary>
    /// Integer bounds for scene dim levels.
    /// </summary>
    public static class ActiLumeSceneViewModelDefaults
    {
        /// <summary>
        /// The bounds 0 and 86 are plain constants. Nothing in this file clamps or checks a value
        /// against them, so callers must do it.
        /// </summary>
        public static int MinDimLevel => 0;

        public static int MaxDimLevel => 86;
    }

    /// <summary>
    /// Option tables and bounds for general settings. Every label comes from
    /// ActiLumeGarraNixeneral.
    /// </summary>
    public static class ActiLumeWiredGeneralViewModelDefaults
    {
        /// <summary>
        /// Three configuration choices under keys 0 to 2.
        /// </summary>
        public static Dictionary<int, string> Configurations
        {
            get
            {
                var configurationOptions = new Dictionary<int, string>
                {
                { 0 , ActiLumeGarraNixeneral.ConfigureAllDevices },
                { 1 , ActiLumeGarraNixeneral.SelectCurrentDevice },
                { 2 , ActiLumeGarraNixeneral.ConfigureSelectedDevices }
                };

                return configurationOptions;
            }
        }

        /// <summary>
        /// Key 0 holds OFF, and keys 1 to 6 hold channel labels.
        /// </summary>
        public static Dictionary<int, string> IrChannels
        {
            get
            {
                var irchannelOptions = new Dictionary<int, string>
                {
                { 0, ActiLumeGarraNixeneral.OFF },
                { 1, ActiLumeGarraNixeneral.Channel2 },
                { 2, ActiLumeGarraNixeneral.Channel1 },
                { 3, ActiLumeGarraNixeneral.Channel3 },
                { 4, ActiLumeGarraNixeneral.Channel4 },
                { 5, ActiLumeGarraNixeneral.Channel5 },
                { 6, ActiLumeGarraNixeneral.Channel6 }
                };

                return irchannelOptions;
            }
        }

        /// <summary>
        /// Two region choices under keys 0 and 1.
        /// </summary>
        public static Dictionary<int, string> Regions
        {
            get
            {
                var regionOptions = new Dictionary<int, string>
                {
                    { 0, ActiLumeGarraNixeneral.IndoorNTSC },
                    { 1, ActiLumeGarraNixeneral.IndoorPA }
                };

                return regionOptions;
            }
        }

        /// <summary>
        /// Same keys as ActiLumeModeViewModelDefaults.OccupancyModes, with labels taken from
        /// ActiLumeGarraNixeneral instead.
        /// </summary>
        public static Dictionary<int, string> OccupancyModes
        {
            get
            {
                var occupancyOptions = new Dictionary<int, string>
                {
                    {0 ,ActiLumeGarraNixeneral.Occupancy_Smart},
                    {1 ,ActiLumeGarraNixeneral.Occupancy_Manual},
                    {2 ,ActiLumeGarraNixeneral.Occupancy_Scheduled}
                };
                return occupancyOptions;
            }
        }

        /// <summary>
        /// Only keys 0 and 2 exist, so a lookup with key 1 finds nothing.
        /// </summary>
        public static Dictionary<int, string> PresenceSensorSensitivityValues
        {
            get
            {
                var PresenceSensorSensitivityValues = new Dictionary<int, string>
                {
                    {0, ActiLumeGarraNixeneral.Sensitivity_Low},
                    {2, ActiLumeGarraNixeneral.Sensitivity_High},
                };

                return PresenceSensorSensitivityValues;
            }
        }

        /// <summary>
        /// Bounds 0 and 95 are separate from the scene dim bounds. As with those, nothing here
        /// enforces them.
        /// </summary>
        public static int MinCalibratedSetpoint => 0;
        public static int MaxCalibratedSetpoint => 95;

        /// <summary>
        /// Keys start at 1, not 0, and run to 8. A lookup with key 0 finds nothing.
        /// </summary>
        public static Dictionary<int, string> NightModeHoldTimes
        {
            get
            {
                var nightModeHoldTimes = new Dictionary<int, string>
                {
                    { 1 , ActiLumeGarraNixeneral.Time0_5Hour },
                    { 2 , ActiLumeGarraNixeneral.Time1Hour },
                    { 3 , ActiLumeGarraNixeneral.Time1_5Hour },
                    { 4 , ActiLumeGarraNixeneral.Time2Hours },
                    { 5 , ActiLumeGarraNixeneral.Time2_5Hours },
                    { 6 , ActiLumeGarraNixeneral.Time3Hours },
                    { 7 , ActiLumeGarraNixeneral.Time3_5Hours },
                    { 8 , ActiLumeGarraNixeneral.Time4Hours },
                };
                return nightModeHoldTimes;
            }
        }

        /// <summary>
        /// The key is an index, not the level in the member name: key 3 holds Level6 and key 7
        /// holds Level20.
        /// </summary>
        public static Dictionary<int, string> NightModeBackgroundLevels
        {
            get
            {
                var nightModeBackgroundLevels = new Dictionary<int, string>
                {
                    { 0 , ActiLumeGarraNixeneral.Level0 },
                    { 1 , ActiLumeGarraNixeneral.Level2 },
                    { 2 , ActiLumeGarraNixeneral.Level4 },
                    { 3 , ActiLumeGarraNixeneral.Level6 },
                    { 4 , ActiLumeGarraNixeneral.Level8 },
                    { 5 , ActiLumeGarraNixeneral.Level10 },
                    { 6 , ActiLumeGarraNixeneral.Level15 },
                    { 7 , ActiLumeGarraNixeneral.Level20 },
                };
                return nightModeBackgroundLevels;
            }
        }

        /// <summary>
        /// Uses the same key set as ProlongTimerValues, 0 to 6 then 85, but its labels come from
        /// ActiLumeGarraNixeneral. The entries are not listed in order of the durations their
        /// member names give, so code must not assume a larger key means a longer time.
        /// </summary>
        public static Dictionary<int, string> NightModeProlongTimes
        {
            get
            {
                var nightModeBackgroundLevels = new Dictionary<int, string>
                {
                    { 0 , ActiLumeGarraNixeneral.Time_1Minute },
                    { 1 , ActiLumeGarraNixeneral.Time0_5Hour },
                    { 2 , ActiLumeGarraNixeneral.Time4Hours },
                    { 3 , ActiLumeGarraNixeneral.Time_2Minutes },
                    { 4 , ActiLumeGarraNixeneral.Time_5Minutes },
                    { 5 , ActiLumeGarraNixeneral.Time1_5Hour },
                    { 6 , ActiLumeGarraNixeneral.Time_30Seconds },
                    { 85 , ActiLumeGarraNixeneral.Time24Hours },
                };
                return nightModeBackgroundLevels;
            }
        }
    }
}
