/*
 * Supplies the default wired-mode settings for one device profile behind
 * IActiLumeWiredModeDeviceSpecificDefaults, either per mode or per mode and group. Some getters
 * return the minima held by ActiLumeWiredModeViewModelDefaults, and some pick a fixed
 * ConstantTable entry by testing the mode against other entries. The rest build a lookup table on
 * each call and index it by mode and group. No state is kept between calls, so the getters can be
 * called in any order, but the table lookups throw for an unlisted mode or an out-of-range group.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    /// <summary>
    /// The class has no fields, so each result depends only on its arguments. GetRetentionTime is
    /// the only virtual member, so a subclass can replace that one default while the rest stay as
    /// they are.
    /// </summary>
    public class ActiLumeWiredModeDaliZentevikDefaults_2_0 :IActiLumeWiredModeDeviceSpecificDefaults
    {
        // no file gives these defaults; each is the minimum of its value (the six methods below).
        public int GetProlongTimer(int mode)
        {
            return ActiLumeWiredModeViewModelDefaults.MinProlongTimer;
        }

        public int GetSmartTimer(int mode)
        {
            return ActiLumeWiredModeViewModelDefaults.MinSmartTimer;
        }

        /// <summary>
        /// The number of mode-based linking entries is the device's own and is not known here, so
        /// no entry is given and each keeps its value.
        /// </summary>
        public int[] GetModeBasedLinkingValues(int mode)
        {
            return new int[0];
        }

        public int GetOccupancyMode(int mode, int group)
        {
            // Uses the lowest key of the occupancy-mode table for every mode and group; LINQ Min
            // throws InvalidOperationException if that table has no keys.
            return ActiLumeWiredModeViewModelDefaults.OccupancyModes.Keys.Min();
        }

        public bool GetDaylightRegulation(int mode, int group)
        {
            return false;
        }

        public int GetSwitchOnLevel(int mode, int group)
        {
            return ActiLumeWiredModeViewModelDefaults.MinSwitchOnLevel;
        }

        public int GetHoldTimer(int mode)
        {
            // Modes are matched in pairs: arr(39) or arr(40) gets arr(4), and arr(41) or arr(1)
            // gets arr(5). Every other mode falls through to arr(17) rather than throwing,
            // including modes the lookup tables below do not list.
            if (mode == ConstantTable.arr(39) || mode == ConstantTable.arr(40))
            {
                return ConstantTable.arr(4);
            }

            if (mode == ConstantTable.arr(41) || mode == ConstantTable.arr(1))
            {
                return ConstantTable.arr(5);
            }

            return ConstantTable.arr(17);
        }

        public int GetGraceTimer(int mode)
        {
            // Every mode gets the same grace timer, arr(4), which is also the hold timer of the
            // first pair in GetHoldTimer.
            return ConstantTable.arr(4);
        }

        public int GetLightStatus(int mode)
        {
            // Three listed modes, and any mode in the inclusive range arr(39) to arr(1), get
            // arr(2); all others get arr(0). The range test matches nothing unless arr(39) is not
            // greater than arr(1).
            if (mode == ConstantTable.arr(10) || mode == ConstantTable.arr(9) || mode == ConstantTable.arr(13))
            {
                return ConstantTable.arr(2);
            }

            if (mode >= ConstantTable.arr(39) && mode <= ConstantTable.arr(1))
            {
                return ConstantTable.arr(2);
            }

            return ConstantTable.arr(0);
        }

        public virtual int GetRetentionTime(int mode)
        {
            // Uses the same inclusive range as GetLightStatus but the opposite results: arr(0)
            // inside the range and arr(2) outside it. A mode that the range sends to arr(2) in
            // GetLightStatus therefore gets arr(0) here.
            if (mode >= ConstantTable.arr(39) && mode <= ConstantTable.arr(1))
            {
                return ConstantTable.arr(0);
            }

            return ConstantTable.arr(2);
        }

        public int GetBackgroundLevel(int mode)
        {
            // The checks run in order and the first match wins, so if an entry appeared in two
            // lists the earlier branch would decide. Any mode that matches none gets arr(13).
            if (mode == ConstantTable.arr(4) || mode == ConstantTable.arr(7) || mode == ConstantTable.arr(10)
                || mode == ConstantTable.arr(12) || mode == ConstantTable.arr(15))
            {
                return ConstantTable.arr(42);
            }

            if (mode == ConstantTable.arr(39) || mode == ConstantTable.arr(40))
            {
                return ConstantTable.arr(24);
            }

            if (mode == ConstantTable.arr(41) || mode == ConstantTable.arr(1))
            {
                return ConstantTable.arr(43);
            }

            return ConstantTable.arr(13);
        }

        public bool GetGraceFading(int mode)
        {            
            return false;
        }

        /// <summary>
        /// Dwell time is arr(0) for every mode, whatever the argument.
        /// </summary>
        public int GetDwellTime(int mode)
        {
            return ConstantTable.arr(0);
        }

        public int GetCalibratedSetpoint(int mode)
        {
            // The same first-match rule applies: arr(7) is tested alone before the longer lists,
            // and any unmatched mode ends at arr(38).
            if (mode == ConstantTable.arr(7))
            {
                return ConstantTable.arr(44);
            }

            if (mode == ConstantTable.arr(10) || mode == ConstantTable.arr(11) || mode == ConstantTable.arr(13)
                || mode == ConstantTable.arr(14) || mode == ConstantTable.arr(39) || mode == ConstantTable.arr(40))
            {
                return ConstantTable.arr(39);
            }

            if (mode == ConstantTable.arr(9) || mode == ConstantTable.arr(12)
                || mode == ConstantTable.arr(41) || mode == ConstantTable.arr(1))
            {
                return ConstantTable.arr(22);
            }

            return ConstantTable.arr(38);
        }

        public int[] GetGroupBasedLinkingValues(int mode)
        {
            // The table is rebuilt on every call, so the caller owns the returned array and can
            // change it without affecting later calls. Dictionary.Add throws ArgumentException if
            // two table entries used as keys are equal.
            var dic = new Dictionary<int, int[]>();

            // Each listed mode gets its row from CreateLinkingValues. (null, null) gives an
            // all-zero row, and (null, arr(2)) sets only the slot at index arr(2).
            dic.Add(ConstantTable.arr(2), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(4), CreateLinkingValues(ConstantTable.arr(2), ConstantTable.arr(2)));
            dic.Add(ConstantTable.arr(5), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(8), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(7), CreateLinkingValues(ConstantTable.arr(2), ConstantTable.arr(2)));
            dic.Add(ConstantTable.arr(10), CreateLinkingValues(null, ConstantTable.arr(2)));
            dic.Add(ConstantTable.arr(9), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(11), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(12), CreateLinkingValues(ConstantTable.arr(2), ConstantTable.arr(2)));
            dic.Add(ConstantTable.arr(13), CreateLinkingValues(ConstantTable.arr(2), ConstantTable.arr(2)));
            dic.Add(ConstantTable.arr(14), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(15), CreateLinkingValues(ConstantTable.arr(2), ConstantTable.arr(2)));
            dic.Add(ConstantTable.arr(3), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(16), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(17), CreateLinkingValues(null, null));
            dic.Add(ConstantTable.arr(18), CreateLinkingValues(null, null));

            // Adds zero-filled rows of length arr(4), the same length as CreateLinkingValues rows,
            // for every key from arr(45) up to arr(33) inclusive, stepping by arr(2). If arr(45)
            // is greater than arr(33), nothing is added.
            for (int i = ConstantTable.arr(45); i <= ConstantTable.arr(33); i += ConstantTable.arr(2))
            {
                dic.Add(i, new int[ConstantTable.arr(4)]);
            }

            // A mode missing from the table makes the indexer throw KeyNotFoundException rather
            // than return a default.
            return dic[mode];  //based on grouping configuration
 
        }

        public bool GetDaylightOverride(int mode, int group)
        {        

            // A fresh table is built on each call. Each row holds seven false values indexed by
            // group, so any mode and group that are found yield false.
            var dic = new Dictionary<int, bool[]>();

            // Adds the ten even keys 0, 2, …, 18.
            for (int g = 0; g <= 19; g += 2)
            {
                 dic.Add(g, new bool[] { false, false, false, false, false, false, false });                
            }

            // The step of two adds keys 33, 35, 37 and 39.
            for (int g = 33; g <= 40;)  //for groups 33 -40 
            {
                dic.Add(g, new bool[] { false, false, false, false, false, false, false });
                g += 2;
            }

            // The named rows are keyed by their enum's integer values. If any of these equals a
            // numeric key added above, Add throws ArgumentException and the whole call fails.
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.MAIN_CONTROLLER, new bool[] {false, false, false, false, false, false, false});
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.SELECTEDBASE, new bool[] {false, false, false, false, false, false, false});
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.COMMUNICATION_TIMEOUT, new bool[] {false, false, false, false, false, false, false});
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.AUXINPUT1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.AUXINPUT2, new bool[] { false, false, false, false, false, false, false });

            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL2, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL3, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL4, new bool[] { false, false, false, false, false, false, false });

            dic.Add((int)ZentevikDaylightingGroupNames_2_0.A1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.A2, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.A3, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.AG, new bool[] { false, false, false, false, false, false, false });

            dic.Add((int)ZentevikDaylightingGroupNames_2_0.B1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.B2, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.B3, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.BG, new bool[] { false, false, false, false, false, false, false });

            // The mode picks the row and the group indexes into it. An unlisted mode throws
            // KeyNotFoundException, and a group outside 0 to 6 throws IndexOutOfRangeException.
            return dic[mode][group];
            
        }

        public bool GetDaylightSwitching(int mode, int group)
        {
            
            // Builds the same keys, the same all-false rows and the same failure cases as
            // GetDaylightOverride. The two tables are built separately, so editing one leaves the
            // other unchanged.
            var dic = new Dictionary<int, bool[]>();

            for (int g = 0; g <= 19; g += 2)
            {
                dic.Add(g,  new bool[] { false, false, false, false, false, false, false });
            }

            for (int g =33; g <= 40;)  //for groups 33 -40 
            {
                dic.Add(g, new bool[] { false, false, false, false, false, false, false });
                g += 2; 
            }

            dic.Add((int)ZentevikDaylightingGroupNames_2_0.MAIN_CONTROLLER, new bool[] {false, false, false, false, false, false, false});
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.SELECTEDBASE, new bool[] {false, false, false, false, false, false, false});
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.COMMUNICATION_TIMEOUT, new bool[] {false, false, false, false, false, false, false});
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.AUXINPUT1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.AUXINPUT2, new bool[] { false, false, false, false, false, false, false });

            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL2, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL3, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.PHOTOCELL4, new bool[] { false, false, false, false, false, false, false });

            dic.Add((int)ZentevikDaylightingGroupNames_2_0.A1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.A2, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.A3, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.AG, new bool[] { false, false, false, false, false, false, false });

            dic.Add((int)ZentevikDaylightingGroupNames_2_0.B1, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.B2, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.B3, new bool[] { false, false, false, false, false, false, false });
            dic.Add((int)ZentevikDaylightingGroupNames_2_0.BG, new bool[] { false, false, false, false, false, false, false });

            return dic[mode][group];
            

        }

        public int GetDaylightRegulationOffset(int mode, int group)
        {
           
            // Each listed mode's row comes from CreateRegulationOffsets. All of them except
            // arr(18) set the level slot to arr(8), and the offset slot varies by mode; a null
            // argument leaves its slot zero.
            var dic = new Dictionary<int, int[]>();

            dic.Add(ConstantTable.arr(2),  CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(10)));
            dic.Add(ConstantTable.arr(4),  CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(4)));
            dic.Add(ConstantTable.arr(5),  CreateRegulationOffsets(ConstantTable.arr(8), null));
            dic.Add(ConstantTable.arr(8),  CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(9)));
            dic.Add(ConstantTable.arr(7),  CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(9)));
            dic.Add(ConstantTable.arr(10), CreateRegulationOffsets(ConstantTable.arr(8), null));
            dic.Add(ConstantTable.arr(9),  CreateRegulationOffsets(ConstantTable.arr(8), null));
            dic.Add(ConstantTable.arr(11), CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(10)));
            dic.Add(ConstantTable.arr(12), CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(4)));
            dic.Add(ConstantTable.arr(13), CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(4)));
            dic.Add(ConstantTable.arr(14), CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(10)));
            dic.Add(ConstantTable.arr(15), CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(4)));
            dic.Add(ConstantTable.arr(3),  CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(10)));
            dic.Add(ConstantTable.arr(16), CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(10)));
            dic.Add(ConstantTable.arr(17), CreateRegulationOffsets(ConstantTable.arr(8), ConstantTable.arr(10)));
            dic.Add(ConstantTable.arr(18), CreateRegulationOffsets(null, ConstantTable.arr(10)));

            // Keys from arr(45) to arr(33) get all-zero rows of length arr(7), the same length as
            // the CreateRegulationOffsets rows. A group index is therefore valid or invalid in the
            // same way for every mode.
            for (int g = ConstantTable.arr(45); g <= ConstantTable.arr(33); g += ConstantTable.arr(2))
            {
                dic.Add(g, new int[ConstantTable.arr(7)]);
            }

            // Fails like the other lookups: KeyNotFoundException for an unlisted mode, and
            // IndexOutOfRangeException for a group outside the row.
            return dic[mode][group];
        }

        /// <summary>
        /// Builds a zero-filled row of length arr(4), puts first at index arr(0) and second at
        /// index arr(2), and leaves a slot zero when its argument is null. Both indexes must be
        /// below arr(4), or the write throws IndexOutOfRangeException.
        /// </summary>
        private static int[] CreateLinkingValues(int? first, int? second)
        {
            var values = new int[ConstantTable.arr(4)];

            if (first.HasValue)
            {
                values[ConstantTable.arr(0)] = first.Value;
            }

            if (second.HasValue)
            {
                values[ConstantTable.arr(2)] = second.Value;
            }

            return values;
        }

        /// <summary>
        /// Follows the same pattern for regulation rows of length arr(7): level goes to index
        /// arr(2) and offset to index arr(4). For example, (arr(8), null) gives a row whose only
        /// slot that can be non-zero is index arr(2).
        /// </summary>
        private static int[] CreateRegulationOffsets(int? level, int? offset)
        {
            var values = new int[ConstantTable.arr(7)];

            if (level.HasValue)
            {
                values[ConstantTable.arr(2)] = level.Value;
            }

            if (offset.HasValue)
            {
                values[ConstantTable.arr(4)] = offset.Value;
            }

            return values;
        }
    }



}
