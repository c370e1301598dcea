/*
 * Supplies fixed per-mode default settings through the mode defaults interface. The hold, grace,
 * retention and grace fading methods return one value whatever mode is passed. The linking,
 * daylight override, daylight switching and regulation offset methods each build a fresh lookup
 * table keyed by Eke2OperatingModes constants on every call, then index it by mode and, where
 * taken, by group. No state is kept between calls, so the methods can be called in any order, and
 * a caller can change a returned array without affecting later results. A mode missing from a
 * table raises KeyNotFoundException, and a group outside 0 to 4 raises IndexOutOfRangeException.
 */
namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults
{
    using System.Collections.Generic;

    /// <summary>
    /// This class contains the DeviceSpecific default values for ActiLume device.
    /// </summary>
    public class ActiLumeModeDaliZentevikDefaults_1_0 : IActiLumeModeDeviceSpecificDefaults
    {
        /// <summary>
        /// This method returns the Hold time of the PIR sensor
        /// </summary>
        /// <returns>Integer value for Hold time</returns>                
        public int GetHoldTimer(int mode)
        {
            // The mode argument is not read, so every mode gets a hold time of 3, including values
            // absent from the tables below.
            return 3;
        }

        /// <summary>
        /// This method is used to get the grace Time.
        /// </summary>
        /// <returns>Grace time</returns>
        public int GetGraceTimer(int mode)
        {
            // As with the hold time, the mode is ignored and 2 is returned for any input.
            return 2;
        }

        /// <summary>
        /// This methods returns the selected  retention time
        /// </summary>
        /// <returns>Retention Time</returns>
        public int GetRetentionTime(int mode)
        {
            // Returns 1 for any mode; no lookup is made, so an unknown mode does not throw here as
            // it does in the table methods.
            return 1;
        }

        /// <summary>
        /// This methods return the selected  Grace Fading state
        /// </summary>
        /// <returns>Grace Fading State</returns>
        public bool GetGraceFading(int mode)
        {
            // Passes through the shared General constant, so changing that constant changes the
            // grace fading default for every mode at once.
            return Constants.General.IsGraceFading;
        }

        /// <summary>
        /// This method returns the updated link values for the thresholds.
        /// </summary>
        /// <returns>link values for the thresholds</returns>
        public int[] GetGroupBasedLinkingValues(int mode)
        {
            // The table is rebuilt on each call, so the caller receives its own array;
            // Dictionary.Add throws ArgumentException if two of the mode constants below share a
            // value, so they must stay distinct.
            Dictionary<int, int[]> groupLinking = new Dictionary<int, int[]>();
            // An int[2] with no initializer holds two zeros, so this mode and the other bare
            // entries have no linked values.
            groupLinking.Add(Constants.Eke2OperatingModes.OccupancyOn, new int[2]);
            // Five modes carry 1 in both slots; WalkWithoutDimming below is the one mode with a
            // mixed pair.
            groupLinking.Add(Constants.Eke2OperatingModes.UnoccupiedWithTurnOffDelay, new int[2]
            {
                                      1, 1
            });
            groupLinking.Add(Constants.Eke2OperatingModes.EmergencyWalkthrough, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.OccupancyOff, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.OccupancyOffWithoutDimming, new int[2]
            {
                                      1, 1
            });
            // Example: mode WalkWithoutDimming returns {0, 1}, so the first slot is 0 and the
            // second is 1.
            groupLinking.Add(Constants.Eke2OperatingModes.WalkWithoutDimming, new int[2]
            {
                                      0, 1
            });
            groupLinking.Add(Constants.Eke2OperatingModes.PanelLockedOff, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.WalkThrough, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.OccupancyOn5, new int[2]
            {
                                      1, 1
            });
            groupLinking.Add(Constants.Eke2OperatingModes.PowerCheckout, new int[2]
            {
                                      1, 1
            });
            groupLinking.Add(Constants.Eke2OperatingModes.UnoccupiedWithoutTurnOffDelay, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.EmergencyLighting, new int[2]
            {
                                       1, 1
            });
            groupLinking.Add(Constants.Eke2OperatingModes.OccupancyOnly, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.GroupBasedSingleSnsr, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.FENRARAAlgorithm, new int[2]);
            groupLinking.Add(Constants.Eke2OperatingModes.WalkwithoutTurnOffDelay, new int[2]);
            // The whole two-element array is returned rather than one slot; a mode not added above
            // throws KeyNotFoundException.
            return groupLinking[mode];
        }

        /// <summary>
        /// This method returns the daylight override flag value for groups 
        /// </summary>
        /// <returns>daylight override flag value</returns>
        public bool GetDaylightOverride(int mode, int group)
        {
            // Each mode maps to five flags indexed by group 0 to 4; a bool[5] without an
            // initializer is all false, so bare entries turn the override off for every group.
            Dictionary<int, bool[]> daylightOverride = new Dictionary<int, bool[]>();
            daylightOverride.Add(Constants.Eke2OperatingModes.OccupancyOn, new bool[5]
            {
                                             true, false, false, false, false
            });
            // Bare entries such as UnoccupiedWithTurnOffDelay and EmergencyWalkthrough disable
            // daylight override for all five groups.
            daylightOverride.Add(Constants.Eke2OperatingModes.UnoccupiedWithTurnOffDelay, new bool[5]);
            daylightOverride.Add(Constants.Eke2OperatingModes.EmergencyWalkthrough, new bool[5]);
            daylightOverride.Add(Constants.Eke2OperatingModes.OccupancyOff, new bool[5]
            {
                                            true, false, false, false, false
            });
            daylightOverride.Add(Constants.Eke2OperatingModes.OccupancyOffWithoutDimming, new bool[5]);
            // WalkWithoutDimming is the only mode where group 1 is overridden and group 0 is not.
            daylightOverride.Add(Constants.Eke2OperatingModes.WalkWithoutDimming, new bool[5]
            {
                                            false, true, false, false, false
            });
            daylightOverride.Add(Constants.Eke2OperatingModes.PanelLockedOff, new bool[5]);
            daylightOverride.Add(Constants.Eke2OperatingModes.WalkThrough, new bool[5]);
            daylightOverride.Add(Constants.Eke2OperatingModes.OccupancyOn5, new bool[5]);
            // Example: GetDaylightOverride(PowerCheckout, 1) reads index 1 of this array and
            // returns true, while group 2 returns false.
            daylightOverride.Add(Constants.Eke2OperatingModes.PowerCheckout, new bool[5]
            {
                                          true, true, false, false, false
            });
            daylightOverride.Add(Constants.Eke2OperatingModes.UnoccupiedWithoutTurnOffDelay, new bool[5]
            {
                                          true, false, false, false, false
            });
            daylightOverride.Add(Constants.Eke2OperatingModes.EmergencyLighting, new bool[5]);
            daylightOverride.Add(Constants.Eke2OperatingModes.OccupancyOnly, new bool[5]);
            daylightOverride.Add(Constants.Eke2OperatingModes.GroupBasedSingleSnsr, new bool[5]);
            // FENRARAAlgorithm and WalkwithoutTurnOffDelay match OccupancyOn, overriding group 0
            // only.
            daylightOverride.Add(Constants.Eke2OperatingModes.FENRARAAlgorithm, new bool[5]
            {
                                         true, false, false, false, false
            });
            daylightOverride.Add(Constants.Eke2OperatingModes.WalkwithoutTurnOffDelay, new bool[5]
            {
                                         true, false, false, false, false
            });
            // The mode is looked up first, then the group indexes the five-flag array; a group
            // below 0 or above 4 throws IndexOutOfRangeException.
            return daylightOverride[mode][group];
        }

        /// <summary>
        /// This method returns the daylight switching flag value for groups 
        /// </summary>
        /// <returns>daylight switching flag value</returns>
        public bool GetDaylightSwitching(int mode, int group)
        {
            // Every mode here enables switching for group 0, and groups 2 to 4 are false for all
            // modes.
            Dictionary<int, bool[]> daylightSwitching = new Dictionary<int, bool[]>();
            daylightSwitching.Add(Constants.Eke2OperatingModes.OccupancyOn, new bool[5]
            {
                                         true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.UnoccupiedWithTurnOffDelay, new bool[5]
            {
                                            true, false, false, false, false
            });
            // EmergencyWalkthrough and WalkWithoutDimming are the two modes that also enable
            // switching for group 1.
            daylightSwitching.Add(Constants.Eke2OperatingModes.EmergencyWalkthrough, new bool[5]
            {
                                             true, true, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.OccupancyOff, new bool[5]
            {
                                             true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.OccupancyOffWithoutDimming, new bool[5]
            {
                                                      true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.WalkWithoutDimming, new bool[5]
            {
                                             true, true, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.PanelLockedOff, new bool[5]
            {
                                            true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.WalkThrough, new bool[5]
            {
                                         true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.OccupancyOn5, new bool[5]
            {
                                             true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.PowerCheckout, new bool[5]
            {
                                             true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.UnoccupiedWithoutTurnOffDelay, new bool[5]
            {
                                                    true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.EmergencyLighting, new bool[5]
            {
                                            true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.OccupancyOnly, new bool[5]
            {
                                         true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.GroupBasedSingleSnsr, new bool[5]
            {
                                      true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.FENRARAAlgorithm, new bool[5]
            {
                                            true, false, false, false, false
            });
            daylightSwitching.Add(Constants.Eke2OperatingModes.WalkwithoutTurnOffDelay, new bool[5]
            {
                                               true, false, false, false, false
            });
            // Example: GetDaylightSwitching(WalkWithoutDimming, 1) returns true, while the same
            // group for OccupancyOn returns false.
            return daylightSwitching[mode][group];
        }

        /// <summary>
        /// Gets the value for Group based daylight Regulation Offset
        /// </summary>
        public int GetDaylightRegulationOffset(int mode, int group)
        {
            // Across all modes, groups 0, 3 and 4 are 0 and group 1 is 4; only the group 2 offset
            // differs by mode, taking 6, 2, 0 or 7.
            Dictionary<int, int[]> daylightRegulationOffset = new Dictionary<int, int[]>();
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.OccupancyOn, new int[5]
            {
                                               0, 4, 6, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.UnoccupiedWithTurnOffDelay, new int[5]
            {
                                              0, 4, 2, 0, 0
            });
            // EmergencyWalkthrough, WalkWithoutDimming and PanelLockedOff set the group 2 offset
            // to 0.
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.EmergencyWalkthrough, new int[5]
            {
                                               0, 4, 0, 0, 0
            });
            // OccupancyOff and OccupancyOffWithoutDimming are the only modes with a group 2 offset
            // of 7.
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.OccupancyOff, new int[5]
            {
                                               0, 4, 7, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.OccupancyOffWithoutDimming, new int[5]
            {
                                                        0, 4, 7, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.WalkWithoutDimming, new int[5]
            {
                                               0, 4, 0, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.PanelLockedOff, new int[5]
            {
                                              0, 4, 0, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.WalkThrough, new int[5]
            {
                                              0, 4, 6, 0, 0
            });
            // OccupancyOn5, PowerCheckout, EmergencyLighting and UnoccupiedWithTurnOffDelay share
            // a group 2 offset of 2.
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.OccupancyOn5, new int[5]
            {
                                                0, 4, 2, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.PowerCheckout, new int[5]
            {
                                               0, 4, 2, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.UnoccupiedWithoutTurnOffDelay, new int[5]
            {
                                                       0, 4, 6, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.EmergencyLighting, new int[5]
            {
                                              0, 4, 2, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.OccupancyOnly, new int[5]
            {
                                            0, 4, 6, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.GroupBasedSingleSnsr, new int[5]
            {
                                          0, 4, 6, 0, 0
            });
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.FENRARAAlgorithm, new int[5]
            {
                                              0, 4, 6, 0, 0
            });
            // The last entries repeat the 0, 4, 6 pattern used by OccupancyOn, WalkThrough and
            // UnoccupiedWithoutTurnOffDelay.
            daylightRegulationOffset.Add(Constants.Eke2OperatingModes.WalkwithoutTurnOffDelay, new int[5]
            {
                                                  0, 4, 6, 0, 0
            });
            // Example: GetDaylightRegulationOffset(UnoccupiedWithTurnOffDelay, 2) returns 2, and
            // the same group for OccupancyOff returns 7; group 1 returns 4 for any mode in the
            // table.
            return daylightRegulationOffset[mode][group];
        }
    }
}
