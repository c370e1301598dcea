/*
 * Looks up a default occupancy mode for a DALI OEM driver by mode and group. GetOccupancyMode
 * builds a new dictionary on every call, mapping each mode key from ConstantTable to an int array
 * of length arr(2), then indexes it by mode and group. Arrays made with new start at zero, so a
 * slot is nonzero only where the code sets index arr(0) to arr(2). Nothing is cached between
 * calls.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
  /// <summary>
  /// Per-mode, per-group default occupancy modes for a DALI OEM driver. Unlike the Zentevik tables,
  /// the mode keyed by arr(7) has its first group set.
  /// </summary>
  public class ActiLumeWirelessModeDaliOemDefaults_4_1_2 : ActiLumeWirelessModeMinimumDefaults, IActiLumeWirelessModeDeviceSpecificDefaults
  {
    public int GetOccupancyMode(int mode, int group)
    {
      Dictionary<int, int[]> defaultModes = new Dictionary<int, int[]>();
      int[] occupancyModes;

      // Entries go in through Add, which throws ArgumentException on a repeated key, so every key,
      // including those the loops produce, must be distinct.
      defaultModes.Add(ConstantTable.arr(2), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(4), new int[ConstantTable.arr(2)]);

      occupancyModes = new int[ConstantTable.arr(2)];
      // Only the slot at index arr(0) gets arr(2). Every other group index of this mode still
      // reads zero.
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(5), occupancyModes);

      occupancyModes = new int[ConstantTable.arr(2)];
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(8), occupancyModes);

      occupancyModes = new int[ConstantTable.arr(2)];
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(7), occupancyModes);

      defaultModes.Add(ConstantTable.arr(10), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(9), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(11), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(12), new int[ConstantTable.arr(2)]);
      defaultModes.Add(ConstantTable.arr(13), new int[ConstantTable.arr(2)]);

      occupancyModes = new int[ConstantTable.arr(2)];
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(14), occupancyModes);

      // Each key the loop visits gets its own all-zero array.
      for (int index = ConstantTable.arr(15); index <= ConstantTable.arr(34); index += ConstantTable.arr(2))
        defaultModes.Add(index, new int[ConstantTable.arr(2)]);

      occupancyModes = new int[ConstantTable.arr(2)];
      occupancyModes[ConstantTable.arr(0)] = ConstantTable.arr(2);
      defaultModes.Add(ConstantTable.arr(35), occupancyModes);

      for (int index = ConstantTable.arr(36); index <= ConstantTable.arr(33); index += ConstantTable.arr(2))
        defaultModes.Add(index, new int[ConstantTable.arr(2)]);

      // An unknown mode throws KeyNotFoundException. A group outside 0 to arr(2) minus one throws
      // IndexOutOfRangeException. Neither is caught here.
      return defaultModes[mode][group];
    }
  }
}
