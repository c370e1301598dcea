/*
 * Supplies per-mode occupancy defaults for the wireless 1-10V Zentevik device. Each call builds a
 * table of two-entry arrays and indexes it by mode, then group; for example, mode 5 with group 0
 * gives 2, and with group 1 gives 0.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    public class ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2 : ActiLumeWirelessModeMinimumDefaults, IActiLumeWirelessModeDeviceSpecificDefaults
    {

        public int GetOccupancyMode(int mode, int group)
        {
            var defaultModes = new Dictionary<int,int[]>();

            defaultModes.Add(2, new int[2]);
            defaultModes.Add(4, new int[2]);
            defaultModes.Add(5, new[] { 2, 0 });
            defaultModes.Add(7, new int[2]);
            defaultModes.Add(8, new[] { 2, 0 });
            defaultModes.Add(9, new int[2]);
            defaultModes.Add(10, new int[2]);
            defaultModes.Add(11, new int[2]);
            defaultModes.Add(12, new int[2]);
            defaultModes.Add(13, new int[2]);
            defaultModes.Add(14, new[] { 2, 0 });

            // This adds only odd keys 15 through 33, so modes such as 16 throw
            // KeyNotFoundException. Raising the bound to 35 would collide with the key added
            // below.
            for(var i = 15; i <= 34; i = i + 2)
                defaultModes.Add(i, new int[2]);

            defaultModes.Add(35, new[] { 2, 0 });

            return defaultModes[mode][group];
        }
    }
}
