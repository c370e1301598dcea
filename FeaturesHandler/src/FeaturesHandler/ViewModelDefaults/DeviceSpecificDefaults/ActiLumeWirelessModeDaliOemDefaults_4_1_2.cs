/*
 * Supplies the default occupancy mode for a wireless device. Each call builds a table from
 * operating-mode numbers to one-element arrays, then reads the entry for the requested mode and
 * group. Named modes are added one by one, while two loops fill numeric ranges bounded by
 * Eke2OccupancyModes constants.
 */
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// This class contains the DeviceSpecific default values for Wireless ActiLume device.
    /// </summary>
    public class ActiLumeWirelessModeDaliOemDefaults_4_1_2 : IActiLumeWirelessModeDeviceSpecificDefaults
    {
        /// <summary>
        /// This method returns Occupancy modes for respective  group
        /// </summary>
        /// <returns>Occupancy Mode</returns>
        public int GetOccupancyMode(int mode, int group)
        {
            // Each array has one element, so group 0 is the only group that does not throw
            // IndexOutOfRangeException.
            Dictionary<int, int[]> occupancyMode = new Dictionary<int, int[]>();
            occupancyMode.Add(Constants.Eke2OperatingModes.OccupancyOn, new int[1]);
            occupancyMode.Add(Constants.Eke2OperatingModes.UnoccupiedWithTurnOffDelay, new int[1]);
            occupancyMode.Add(Constants.Eke2OperatingModes.EmergencyWalkthrough, new int[1]
            {
                                       1
            });
            occupancyMode.Add(Constants.Eke2OperatingModes.OccupancyOff, new int[1]
            {
                                       1
            });
            occupancyMode.Add(Constants.Eke2OperatingModes.OccupancyOffWithoutDimming, new int[1]
            {
                                       1
            });
            occupancyMode.Add(Constants.Eke2OperatingModes.WalkWithoutDimming, new int[1]);
            occupancyMode.Add(Constants.Eke2OperatingModes.PanelLockedOff, new int[1]);
            occupancyMode.Add(Constants.Eke2OperatingModes.WalkThrough, new int[1]);
            occupancyMode.Add(Constants.Eke2OperatingModes.OccupancyOn5, new int[1]);
            occupancyMode.Add(Constants.Eke2OperatingModes.PowerCheckout, new int[1]);
            occupancyMode.Add(Constants.Eke2OperatingModes.UnoccupiedWithoutTurnOffDelay, new int[1]
            {
                      1
            });
            // Modes from EmergencyLighting through DefaultModeMax get 0. This loop adds nothing if
            // DefaultModeMax is below EmergencyLighting, and reaching a key added above makes Add
            // throw ArgumentException.
            for (int operatingMode = Constants.Eke2OperatingModes.EmergencyLighting; operatingMode <= Constants.Eke2OccupancyModes.DefaultModeMax; operatingMode++)
            {
                occupancyMode.Add(operatingMode, new int[1]);
            }

            // Only the mode just past DefaultModeMax is set to 1; the range after it up to
            // PartSliderMax returns to 0.
            occupancyMode.Add(Constants.Eke2OccupancyModes.DefaultModeMax + 1, new int[1]
            {
                      1
            });
            for (int operatingMode = Constants.Eke2OccupancyModes.DefaultModeMax + 2; operatingMode <= Constants.Eke2OccupancyModes.PartSliderMax; operatingMode++)
            {
                occupancyMode.Add(operatingMode, new int[1]);
            }

            // Example: GetOccupancyMode(OccupancyOff, 0) returns 1 and
            // GetOccupancyMode(OccupancyOn, 0) returns 0; an unlisted mode throws
            // KeyNotFoundException.
            return occupancyMode[mode][group];
        }
    }
}
