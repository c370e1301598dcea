/*
 * Uses the same table-building lookup as the 4_1_13 class, with identical lp.buz arguments. Each
 * GetOccupancyMode call allocates a new dictionary whose values are zero-filled arrays or arrays
 * from CreateOccupancyModes, then returns the element at [mode][group]. Because every call
 * rebuilds the table, it is never shared.
 */
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    public class ActiLumeWirelessModeDaliZentevikDefaults_4_1_2 : IActiLumeWirelessModeDeviceSpecificDefaults
    {
        public int GetOccupancyMode(int mode, int group)
        {
            Dictionary<int, int[]> defaults = new Dictionary<int, int[]>();
            defaults.Add(lp.buz(4), new int[lp.buz(4)]);
            defaults.Add(lp.buz(3), new int[lp.buz(4)]);
            defaults.Add(lp.buz(62), CreateOccupancyModes());
            defaults.Add(lp.buz(21), CreateOccupancyModes());
            defaults.Add(lp.buz(52), new int[lp.buz(4)]);
            defaults.Add(lp.buz(32), new int[lp.buz(4)]);
            defaults.Add(lp.buz(46), new int[lp.buz(4)]);
            defaults.Add(lp.buz(45), new int[lp.buz(4)]);
            defaults.Add(lp.buz(18), new int[lp.buz(4)]);
            defaults.Add(lp.buz(69), new int[lp.buz(4)]);
            defaults.Add(lp.buz(17), CreateOccupancyModes());
            // Adds one zero-filled entry per key in the loop's range. Any key here that matches a
            // single Add above or below makes Add throw.
            for (int i = lp.buz(51); i <= lp.buz(13); i += lp.buz(4))
            {
                defaults.Add(i, new int[lp.buz(4)]);
            }
            defaults.Add(lp.buz(59), CreateOccupancyModes());
            for (int i = lp.buz(58); i <= lp.buz(98); i += lp.buz(4))
            {
                defaults.Add(i, new int[lp.buz(4)]);
            }
            // A missing mode raises KeyNotFoundException. A group outside the array raises
            // IndexOutOfRangeException.
            return defaults[mode][group];
        }

        private static int[] CreateOccupancyModes()
        {
            int[] occupancyModes = new int[lp.buz(4)];
            occupancyModes[lp.buz(0)] = lp.buz(4);
            return occupancyModes;
        }
    }
}
