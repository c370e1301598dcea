/*
 * Supplies per-mode default settings for one device's mode module through
 * IActiLumeModeDeviceSpecificDefaults, with every key, size and value read from ConstantTable.arr.
 * Timer-style getters return one table entry whatever the mode. The table getters build a new
 * dictionary keyed by mode on each call, where each entry is an array indexed by linking slot or
 * group, and then return one lookup from it. The calls share no state, so they may run in any
 * order. The getters after the existing comment return fixed zero, false or empty results.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /* Device Specific 
     * ActiLume
     * Mode Module
     * DALI / Zentevik
     * 1.0
     */
    public class ActiLumeModeDaliZentevikDefaults_1_0 : IActiLumeModeDeviceSpecificDefaults
    {
        /// <summary>
        /// The mode argument is not read, so every mode gets the same hold timer.
        /// </summary>
        public int GetHoldTimer(int mode)
        {
            return ConstantTable.arr(5);
        }

        /// <summary>
        /// As with the hold timer, mode is ignored and one entry is returned for all modes.
        /// </summary>
        public int GetGraceTimer(int mode)
        {
            return ConstantTable.arr(4);
        }

        /// <summary>
        /// This reads the same entry as GetGraceFading, so GetGraceFading is true exactly when this
        /// method returns a nonzero value.
        /// </summary>
        public int GetRetentionTime(int mode)
        {
            return ConstantTable.arr(2);
        }

        /// <summary>
        /// The int entry becomes a bool by a nonzero test, and mode is not read.
        /// </summary>
        public bool GetGraceFading(int mode)
        {
            return ConstantTable.arr(2) != 0;
        }

        /// <summary>
        /// The dictionary is rebuilt on every call and holds 16 keys: ConstantTable.arr(2) through
        /// arr(18), without arr(6). A mode that matches no key makes the indexer throw
        /// KeyNotFoundException. If two of these table entries were ever equal, Add would throw
        /// ArgumentException on every call.
        /// </summary>
        public int[] GetGroupBasedLinkingValues(int mode)
        {
            var modeDefault = new Dictionary<int, int[]>();
            int[] values;

            // Each array has ConstantTable.arr(4) slots, all zero at first. The filled modes set
            // only slots arr(0) and arr(2), both to arr(2).
            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            modeDefault.Add(ConstantTable.arr(12), values);

            // This mode gets an all-zero array, with no slot set.
            modeDefault.Add(ConstantTable.arr(2), new int[ConstantTable.arr(4)]);

            modeDefault.Add(ConstantTable.arr(5), new int[ConstantTable.arr(4)]);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            modeDefault.Add(ConstantTable.arr(13), values);

            modeDefault.Add(ConstantTable.arr(17), new int[ConstantTable.arr(4)]);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            modeDefault.Add(ConstantTable.arr(4), values);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            modeDefault.Add(ConstantTable.arr(15), values);

            modeDefault.Add(ConstantTable.arr(14), new int[ConstantTable.arr(4)]);

            modeDefault.Add(ConstantTable.arr(8), new int[ConstantTable.arr(4)]);

            modeDefault.Add(ConstantTable.arr(16), new int[ConstantTable.arr(4)]);

            modeDefault.Add(ConstantTable.arr(3), new int[ConstantTable.arr(4)]);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            modeDefault.Add(ConstantTable.arr(7), values);

            modeDefault.Add(ConstantTable.arr(9), new int[ConstantTable.arr(4)]);

            modeDefault.Add(ConstantTable.arr(18), new int[ConstantTable.arr(4)]);

            modeDefault.Add(ConstantTable.arr(11), new int[ConstantTable.arr(4)]);

            // This mode sets only slot arr(2) and leaves slot arr(0) at zero, unlike the other
            // filled modes.
            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            modeDefault.Add(ConstantTable.arr(10), values);

            // The array is created on this call, so a caller can change it without affecting later
            // calls.
            return modeDefault[mode];
        }

        /// <summary>
        /// This uses the same 16 mode keys as the linking table. Each bool array has
        /// ConstantTable.arr(7) slots. An unknown mode throws KeyNotFoundException, and a group
        /// outside 0 to arr(7) minus 1 throws IndexOutOfRangeException. A slot can only be true at
        /// index arr(0) or arr(2), and only when arr(2) is nonzero.
        /// </summary>
        public bool GetDaylightOverride(int mode, int group)
        {
            var modeDefault = new Dictionary<int, bool[]>();
            bool[] values;

            // Mode arr(13) sets both slot arr(0) and slot arr(2).
            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            values[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(13), values);

            // Mode arr(10) sets only slot arr(2), so group arr(0) stays false.
            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(10), values);

            modeDefault.Add(ConstantTable.arr(5), new bool[ConstantTable.arr(7)]);

            // Modes that fill their array set only slot arr(0), except arr(13) and arr(10) above.
            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(2), values);

            modeDefault.Add(ConstantTable.arr(15), new bool[ConstantTable.arr(7)]);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(8), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(18), values);

            modeDefault.Add(ConstantTable.arr(12), new bool[ConstantTable.arr(7)]);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(14), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(17), values);

            modeDefault.Add(ConstantTable.arr(7), new bool[ConstantTable.arr(7)]);

            modeDefault.Add(ConstantTable.arr(4), new bool[ConstantTable.arr(7)]);

            modeDefault.Add(ConstantTable.arr(16), new bool[ConstantTable.arr(7)]);

            modeDefault.Add(ConstantTable.arr(3), new bool[ConstantTable.arr(7)]);

            modeDefault.Add(ConstantTable.arr(9), new bool[ConstantTable.arr(7)]);

            modeDefault.Add(ConstantTable.arr(11), new bool[ConstantTable.arr(7)]);

            return modeDefault[mode][group];
        }

        /// <summary>
        /// Every mode here sets slot arr(0), and modes arr(5) and arr(10) also set slot arr(2). For
        /// example, GetDaylightSwitching(ConstantTable.arr(5), ConstantTable.arr(2)) returns arr(2)
        /// != 0, while the same group under mode arr(3) returns false. The key and range rules are
        /// the same as in GetDaylightOverride.
        /// </summary>
        public bool GetDaylightSwitching(int mode, int group)
        {
            var modeDefault = new Dictionary<int, bool[]>();
            bool[] values;

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(3), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(8), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            values[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(5), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(12), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(11), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(15), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(13), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(4), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(18), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(16), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(2), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(7), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(14), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            values[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(10), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(17), values);

            values = new bool[ConstantTable.arr(7)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            modeDefault.Add(ConstantTable.arr(9), values);

            return modeDefault[mode][group];
        }

        /// <summary>
        /// Every mode sets slot arr(2) to ConstantTable.arr(8). Slot arr(4) varies by mode: it is
        /// arr(10) for modes arr(16), arr(11), arr(2), arr(3), arr(18), arr(14) and arr(17); arr(9)
        /// for modes arr(8) and arr(7); arr(4) for modes arr(13), arr(15), arr(4) and arr(12); and
        /// zero otherwise. Traced example: mode arr(8) with group arr(4) returns arr(9).
        /// </summary>
        public int GetDaylightRegulationOffset(int mode, int group)
        {
            var modeDefault = new Dictionary<int, int[]>();
            int[] values;

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(10);
            modeDefault.Add(ConstantTable.arr(16), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(10);
            modeDefault.Add(ConstantTable.arr(11), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(9);
            modeDefault.Add(ConstantTable.arr(8), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(10);
            modeDefault.Add(ConstantTable.arr(2), values);

            // Slot arr(4) is left at zero for this mode, as it is for modes arr(9) and arr(10).
            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            modeDefault.Add(ConstantTable.arr(5), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(4);
            modeDefault.Add(ConstantTable.arr(13), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            modeDefault.Add(ConstantTable.arr(9), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(10);
            modeDefault.Add(ConstantTable.arr(3), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(4);
            modeDefault.Add(ConstantTable.arr(15), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            modeDefault.Add(ConstantTable.arr(10), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(10);
            modeDefault.Add(ConstantTable.arr(18), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(4);
            modeDefault.Add(ConstantTable.arr(4), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(10);
            modeDefault.Add(ConstantTable.arr(14), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(10);
            modeDefault.Add(ConstantTable.arr(17), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(4);
            modeDefault.Add(ConstantTable.arr(12), values);

            values = new int[ConstantTable.arr(7)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(8);
            values[ConstantTable.arr(4)] = ConstantTable.arr(9);
            modeDefault.Add(ConstantTable.arr(7), values);

            // All other group slots hold zero. An unknown mode throws KeyNotFoundException, and a
            // group past the array length throws IndexOutOfRangeException.
            return modeDefault[mode][group];
        }

        // No file gives the values below (README "Values that no file gives"): each is the minimum,
        // and no mode-based linking value is set.
        public int GetProlongTimer(int mode) { return 0; }

        public int GetSmartTimer(int mode) { return 0; }

        public int GetLightStatus(int mode) { return 0; }

        public int GetBackgroundLevel(int mode) { return 0; }

        /// <summary>
        /// The method returns a new empty array rather than null, so a caller can iterate it
        /// without a null check.
        /// </summary>
        public int[] GetModeBasedLinkingValues(int mode) { return new int[0]; }

        /// <summary>
        /// Neither mode nor group is read by this method or by the two getters below it.
        /// </summary>
        public int GetOccupancyMode(int mode, int group) { return 0; }

        public bool GetDaylightRegulation(int mode, int group) { return false; }

        public bool GetActivateDaylightRegulation(int mode, int group) { return false; }
    }
}
