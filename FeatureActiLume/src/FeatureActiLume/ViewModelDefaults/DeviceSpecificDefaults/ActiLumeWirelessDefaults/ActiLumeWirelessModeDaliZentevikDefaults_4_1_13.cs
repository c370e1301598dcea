/*
 * Returns the default occupancy mode for a mode and group on DALI Zentevik firmware 4_1_13. Each
 * call rebuilds a dictionary from mode keys to arrays of length arr(2), all zero except where
 * index arr(0) is set to arr(2), and then reads the entry for the requested mode and group. The
 * table depends only on ConstantTable, so repeated calls with the same arguments give the same
 * value.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
  /// <summary>
  /// Per-mode, per-group default occupancy modes for DALI Zentevik firmware 4_1_13. Unlike the OEM
  /// table, the mode keyed by arr(7) stays all zero.
  /// </summary>
  public class ActiLumeWirelessModeDaliZentevikDefaults_4_1_13 : ActiLumeWirelessModeMinimumDefaults, IActiLumeWirelessModeDeviceSpecificDefaults
  {
    public int GetOccupancyMode(int mode, int group)
    {
      Dictionary<int, int[]> defaultModes = new Dictionary<int, int[]>();
      int[] occupancyModes;

      // Keys are added with Add, so a duplicate key, whether written out or reached by a loop,
      // would throw ArgumentException while the table is being built.
      defaultModes.Add(ConstantTable.arr(2), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(4), new int[ConstantTable.arr(2)]);

      occupancyModes = new int[ConstantTable.arr(2)];
      // Index arr(0) is set to arr(2). The other slots keep the zero that new int[] gives.
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(5), occupancyModes);

      occupancyModes = new int[ConstantTable.arr(2)];
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(8), occupancyModes);

      defaultModes.Add(ConstantTable.arr(7), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(10), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(9), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(11), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(12), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(13), new int[ConstantTable.arr(2)]);

      occupancyModes = new int[ConstantTable.arr(2)];
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(14), occupancyModes);

      // The loop gives a fresh zero array to every key from arr(15) through arr(34), stepping by
      // arr(2).
      for (int index = ConstantTable.arr(15); index <= ConstantTable.arr(34); index += ConstantTable.arr(2))
        defaultModes.Add(index, new int[ConstantTable.arr(2)]);

      occupancyModes = new int[ConstantTable.arr(2)];
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(35), occupancyModes);

      for (int index = ConstantTable.arr(36); index <= ConstantTable.arr(33); index += ConstantTable.arr(2))
        defaultModes.Add(index, new int[ConstantTable.arr(2)]);

      // A mode missing from the table throws KeyNotFoundException, and a group past the array's
      // end throws IndexOutOfRangeException.
      return defaultModes[mode][group];
    }
  }
}
