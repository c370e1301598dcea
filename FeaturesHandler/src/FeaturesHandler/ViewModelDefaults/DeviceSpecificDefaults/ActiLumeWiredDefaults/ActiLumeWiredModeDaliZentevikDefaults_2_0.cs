/*
 * Supplies per-mode default settings for a wired sensor device, each method mapping an integer
 * mode code (and for some, a group index) to a constant from CommonTypes. The methods share no
 * state and need no call order. Each one either switches on the mode, tests it against an
 * inclusive numeric range, returns a fixed value, or builds a fresh lookup table on every call and
 * indexes it. Switch and range methods fall back to a default for any unlisted mode, while table
 * methods throw when the mode or group has no entry.
 */
using CommonTypes;
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of callers. Only GetRetentionTime is
    /// virtual, so it is the one default a subclass can replace.
    /// </summary>
    public class ActiLumeWiredModeDaliZentevikDefaults_2_0 : IActiLumeWiredModeDeviceSpecificDefaults
    {
        /// <summary>
        /// Only the four listed mix modes get a longer hold time. Every other code, including
        /// unknown or reserved ones, falls through to the default at the end.
        /// </summary>
        public int GetHoldTimer(int mode)
        {
            switch(mode)
            {
                // Example: OccupancyOsramMix stops here and yields Minutes_5, while
                // CorridorOsramMix stops at the next group and yields Minutes_1.
                case ActiLumeWiredModeTypes.OccupancyOsramMix:
                case ActiLumeWiredModeTypes.DayOccupancyOsramMix:
                    return HoldTimerTypes.Minutes_5;

                case ActiLumeWiredModeTypes.CorridorDimmingOsramMix:
                case ActiLumeWiredModeTypes.CorridorOsramMix:
                    return HoldTimerTypes.Minutes_1;
            }
            return HoldTimerTypes.Seconds_20;
        }

        /// <summary>
        /// The mode is ignored; every mode gets the same grace timer.
        /// </summary>
        public int GetGraceTimer(int mode)
        {
            return GraceTimerTypes.Minutes_5;
        }

        /// <summary>
        /// Checks the explicit cases first, then a numeric range, and otherwise returns Disabled.
        /// </summary>
        public int GetLightStatus(int mode)
        {
            switch(mode)
            {
                // Gives the same result as the next case group; both are listed explicitly because
                // they need not fall inside the numeric range below.
                case ActiLumeWiredModeTypes.DayOccupancySwitching:
                    return ActiLumeLightStatusTypes.Enabled;

                case ActiLumeWiredModeTypes.CorridorSensorSwitching:
                case ActiLumeWiredModeTypes.SpecialSensorSwitching:
                    return ActiLumeLightStatusTypes.Enabled;
            }

            // This compares the raw integer values, so any mode whose code lies between these two
            // constants, inclusive, is Enabled. It depends on the constants' numeric order, and a
            // new mode code added inside that span is enabled without being listed.
            if ((mode >= ActiLumeWiredModeTypes.OccupancyOsramMix) &&
               (mode <= ActiLumeWiredModeTypes.CorridorOsramMix))
                return ActiLumeLightStatusTypes.Enabled;

            return ActiLumeLightStatusTypes.Disabled;
        }

        public virtual int GetRetentionTime(int mode)
        {
            // Uses the same inclusive range as GetLightStatus, so both methods treat the same set
            // of codes as mix modes. Change the bounds in both places together.
            if ((mode >= ActiLumeWiredModeTypes.OccupancyOsramMix) &&
               (mode <= ActiLumeWiredModeTypes.CorridorOsramMix))
                return RetentionTimerTypes.Retention_1_min;

            return RetentionTimerTypes.Retention_30_sec;
        }

        /// <summary>
        /// Switch cases are matched before the fallback, so listed modes never reach
        /// Level_2_0_Hundred.
        /// </summary>
        public int GetBackgroundLevel(int mode)
        {
            switch (mode)
            {
                case ActiLumeWiredModeTypes.DayOccupancySwitching:
                case ActiLumeWiredModeTypes.CorridorSwitching:
                    return BackgroundLevelTypes.Level_1_0_Hundred;

                case ActiLumeWiredModeTypes.OccupancySwitching:
                case ActiLumeWiredModeTypes.SpecialSensorDimming:
                case ActiLumeWiredModeTypes.Corridor5_15:
                    return BackgroundLevelTypes.Level_1_0_Hundred;

                // The two occupancy mix modes get a lower background level than the switching
                // modes above.
                case ActiLumeWiredModeTypes.OccupancyOsramMix:
                case ActiLumeWiredModeTypes.DayOccupancyOsramMix:
                    return BackgroundLevelTypes.Level_0_5_Hundred;

                // The corridor mix modes turn the background off entirely.
                case ActiLumeWiredModeTypes.CorridorDimmingOsramMix:
                case ActiLumeWiredModeTypes.CorridorOsramMix:
                    return BackgroundLevelTypes.Off;

            }
            // Reached by every mode not listed above, including out-of-range codes, since nothing
            // here validates the mode.
            return BackgroundLevelTypes.Level_2_0_Hundred;
        }

        /// <summary>
        /// Grace fading is on for every mode; the argument is unused.
        /// </summary>
        public bool GetGraceFading(int mode)
        {
            return true;
        }

        /// <summary>
        /// Dwell time is zero for every mode.
        /// </summary>
        public int GetDwellTime(int mode)
        {
            return DwellTimerTypes.Timer_0_sec;
        }

        /// <summary>
        /// Three explicit outcomes, plus CS_0_0_Hundred for anything unlisted. Note that CS_OFF and
        /// CS_0_0_Hundred are distinct constants.
        /// </summary>
        public int GetCalibratedSetpoint(int mode)
        {
            switch (mode)
            {
                case ActiLumeWiredModeTypes.Corridor5_15:
                    return CalibratedSetpointTypes.CS_0_8_Hundred;

                case ActiLumeWiredModeTypes.DayOccupancySwitching:
                case ActiLumeWiredModeTypes.Roaming:
                case ActiLumeWiredModeTypes.SpecialSensorSwitching:
                case ActiLumeWiredModeTypes.Corridor10_30:
                case ActiLumeWiredModeTypes.OccupancyOsramMix:
                case ActiLumeWiredModeTypes.DayOccupancyOsramMix:
                    return CalibratedSetpointTypes.CS_0_75_Hundred;

                case ActiLumeWiredModeTypes.CorridorSensorSwitching:
                case ActiLumeWiredModeTypes.SpecialSensorDimming:
                case ActiLumeWiredModeTypes.CorridorDimmingOsramMix:
                case ActiLumeWiredModeTypes.CorridorOsramMix:
                    // Example: SpecialSensorDimming returns CS_OFF, while SpecialSensorSwitching
                    // returned CS_0_75_Hundred in the group above.
                    return CalibratedSetpointTypes.CS_OFF;
            }
            // Fallback for unlisted modes such as OccupancySwitching.
            return CalibratedSetpointTypes.CS_0_0_Hundred;
        }

        /// <summary>
        /// Returns a two-element array of bit values for the mode. The dictionary and its arrays
        /// are rebuilt on each call, so a caller can change the returned array without affecting
        /// later calls.
        /// </summary>
        public int[] GetGroupBasedLinkingValues(int mode)
        {
            var groupValues = new Dictionary<int, int[]>
            {
                { ActiLumeWiredModeTypes.OccupancySwitching,            new int[]{ BitValueTypes.Enabled, BitValueTypes.Enabled } },
                { ActiLumeWiredModeTypes.CorridorSwitching,             new int[]{ BitValueTypes.Enabled, BitValueTypes.Enabled } },
                { ActiLumeWiredModeTypes.OccupancyDim,                  new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.OccupancyGraceDimming,         new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.Roaming,                       new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.SpecialSensorSwitching,        new int[]{ BitValueTypes.Enabled, BitValueTypes.Enabled } },
                { ActiLumeWiredModeTypes.SpecialSensorDimming,          new int[]{ BitValueTypes.Enabled, BitValueTypes.Enabled } },
                { ActiLumeWiredModeTypes.CorridorSensorSwitching,       new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.CorridorSensorDimSwitching,    new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.Corridor5_15,                  new int[]{ BitValueTypes.Enabled, BitValueTypes.Enabled } },
                { ActiLumeWiredModeTypes.Corridor10_30,                 new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.Corridor20_60,                 new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.CorridorDimming,               new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.DayOccupancySwitching,         new int[]{ BitValueTypes.Disabled, BitValueTypes.Enabled } },
                { ActiLumeWiredModeTypes.RoamingOsramMix,               new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
                { ActiLumeWiredModeTypes.SpecialSensorOsramMix,         new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled } },
            };

            // Fills every code from FirstReserved through LastMode with Disabled pairs.
            // Dictionary.Add throws ArgumentException if a reserved code equals a key listed
            // above, so reserved codes must stay distinct from the named modes. If FirstReserved
            // exceeds LastMode, nothing is added.
            for (var reservedMode = ActiLumeWiredModeTypes.FirstReserved; reservedMode <= ActiLumeWiredModeTypes.LastMode; reservedMode++)
                groupValues.Add(reservedMode, new int[]{ BitValueTypes.Disabled, BitValueTypes.Disabled });

            // The indexer throws KeyNotFoundException for a mode not in the table. Example:
            // DayOccupancySwitching yields {Disabled, Enabled}, the only entry whose two values
            // differ.
            return groupValues[mode];
        }

        public bool GetDaylightOverride(int mode, int group)
        {
            // This table has no reserved-mode loop, so reserved codes throw here. It does list
            // CorridorOsramMix, which the linking table does not.
            var daylightOverride = new Dictionary<int, bool[]>
            {
                { ActiLumeWiredModeTypes.OccupancySwitching,            new bool[] { true, true } },
                { ActiLumeWiredModeTypes.CorridorSwitching,             new bool[] { true, true } },
                { ActiLumeWiredModeTypes.OccupancyDim,                  new bool[] { true, true } },
                { ActiLumeWiredModeTypes.OccupancyGraceDimming,         new bool[] { true, true } },
                { ActiLumeWiredModeTypes.Roaming,                       new bool[] { true, false } },
                { ActiLumeWiredModeTypes.SpecialSensorSwitching,        new bool[] { true, true } },
                { ActiLumeWiredModeTypes.SpecialSensorDimming,          new bool[] { true, true } },
                { ActiLumeWiredModeTypes.CorridorSensorSwitching,       new bool[] { true, true } },
                { ActiLumeWiredModeTypes.CorridorSensorDimSwitching,    new bool[] { true, true } },
                { ActiLumeWiredModeTypes.Corridor5_15,                  new bool[] { true, true } },
                { ActiLumeWiredModeTypes.Corridor10_30,                 new bool[] { true, true } },
                { ActiLumeWiredModeTypes.Corridor20_60,                 new bool[] { true, true } },
                { ActiLumeWiredModeTypes.CorridorDimming,               new bool[] { true, true } },
                { ActiLumeWiredModeTypes.DayOccupancySwitching,         new bool[] { true, false } },
                { ActiLumeWiredModeTypes.RoamingOsramMix,               new bool[] { true, true } },
                { ActiLumeWiredModeTypes.SpecialSensorOsramMix,         new bool[] { true, true } },
                { ActiLumeWiredModeTypes.CorridorOsramMix,              new bool[] { true, true } },
            };

            // Each entry has two values, so group must be 0 or 1, or an IndexOutOfRangeException
            // follows. Example: Roaming with group 1 gives false, and with group 0 gives true.
            return daylightOverride[mode][group];
        }

        public bool GetDaylightSwitching(int mode, int group)
        {
            // Every entry is {true, false}, so for any listed mode the result depends only on the
            // group: 0 gives true and 1 gives false.
            var daylightSwitching = new Dictionary<int, bool[]>
            {
                { ActiLumeWiredModeTypes.OccupancySwitching,            new bool[] { true, false } },
                { ActiLumeWiredModeTypes.CorridorSwitching,             new bool[] { true, false } },
                { ActiLumeWiredModeTypes.OccupancyDim,                  new bool[] { true, false } },
                { ActiLumeWiredModeTypes.OccupancyGraceDimming,         new bool[] { true, false } },
                { ActiLumeWiredModeTypes.Roaming,                       new bool[] { true, false } },
                { ActiLumeWiredModeTypes.SpecialSensorSwitching,        new bool[] { true, false } },
                { ActiLumeWiredModeTypes.SpecialSensorDimming,          new bool[] { true, false } },
                { ActiLumeWiredModeTypes.CorridorSensorSwitching,       new bool[] { true, false } },
                { ActiLumeWiredModeTypes.CorridorSensorDimSwitching,    new bool[] { true, false } },
                { ActiLumeWiredModeTypes.Corridor5_15,                  new bool[] { true, false } },
                { ActiLumeWiredModeTypes.Corridor10_30,                 new bool[] { true, false } },
                { ActiLumeWiredModeTypes.Corridor20_60,                 new bool[] { true, false } },
                { ActiLumeWiredModeTypes.CorridorDimming,               new bool[] { true, false } },
                { ActiLumeWiredModeTypes.DayOccupancySwitching,         new bool[] { true, false } },
                { ActiLumeWiredModeTypes.RoamingOsramMix,               new bool[] { true, false } },
                { ActiLumeWiredModeTypes.SpecialSensorOsramMix,         new bool[] { true, false } },
                { ActiLumeWiredModeTypes.CorridorOsramMix,              new bool[] { true, false } },
            };

            // Unlisted modes throw KeyNotFoundException, and a group outside 0–1 throws
            // IndexOutOfRangeException.
            return daylightSwitching[mode][group];
        }

        public int GetDaylightRegulationOffset(int mode, int group)
        {
            // Each entry holds three offsets, so group may be 0, 1 or 2 here, unlike the two-slot
            // boolean tables. Slot 0 is 0 in every listed entry.
            var daylightRegulationOffset = new Dictionary<int, int[]>
            {
                { ActiLumeWiredModeTypes.OccupancySwitching,            new int[]{ 0, 7, 3 } },
                { ActiLumeWiredModeTypes.CorridorSwitching,             new int[]{ 0, 7, 3 } },
                { ActiLumeWiredModeTypes.OccupancyDim,                  new int[]{ 0, 7, 0 } },
                { ActiLumeWiredModeTypes.OccupancyGraceDimming,         new int[]{ 0, 0, 32 } },
                { ActiLumeWiredModeTypes.Roaming,                       new int[]{ 0, 7, 32 } },
                { ActiLumeWiredModeTypes.SpecialSensorSwitching,        new int[]{ 0, 7, 3 } },
                { ActiLumeWiredModeTypes.SpecialSensorDimming,          new int[]{ 0, 7, 3 } },
                { ActiLumeWiredModeTypes.CorridorSensorSwitching,       new int[]{ 0, 7, 0 } },
                { ActiLumeWiredModeTypes.CorridorSensorDimSwitching,    new int[]{ 0, 7, 32 } },
                { ActiLumeWiredModeTypes.Corridor5_15,                  new int[]{ 0, 7, 46 } },
                { ActiLumeWiredModeTypes.Corridor10_30,                 new int[]{ 0, 7, 32 } },
                { ActiLumeWiredModeTypes.Corridor20_60,                 new int[]{ 0, 7, 46 } },
                { ActiLumeWiredModeTypes.CorridorDimming,               new int[]{ 0, 7, 32 } },
                { ActiLumeWiredModeTypes.DayOccupancySwitching,         new int[]{ 0, 7, 0 } },
                { ActiLumeWiredModeTypes.RoamingOsramMix,               new int[]{ 0, 7, 32 } },
                { ActiLumeWiredModeTypes.SpecialSensorOsramMix,         new int[]{ 0, 7, 32 } },
            };

            // Reserved codes get all-zero offsets for all three groups. As with the linking table,
            // Add throws if a reserved code matches a listed key.
            for (var reservedMode = ActiLumeWiredModeTypes.FirstReserved; reservedMode <= ActiLumeWiredModeTypes.LastMode; reservedMode++)
                daylightRegulationOffset.Add(reservedMode, new int[]{ 0, 0, 0 });

            // Example: Corridor5_15 with group 2 yields 46, and OccupancyGraceDimming with group 1
            // yields 0. CorridorOsramMix has no entry in this table, so it throws
            // KeyNotFoundException here even though the daylight tables accept it.
            return daylightRegulationOffset[mode][group];
        }
    }
}
