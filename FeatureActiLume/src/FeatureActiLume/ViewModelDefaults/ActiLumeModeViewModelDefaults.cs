/*
 * Supplies the fixed option lists for the ActiLume mode settings. Each static property builds and
 * returns a new dictionary that maps an integer key from ConstantTable.arr to a display string.
 * Most labels come from StringTable.aro, but BackgroundLevels computes its labels. Because every
 * getter allocates anew, a caller can modify the returned dictionary without affecting other
 * callers or later reads. Dictionary.Add throws ArgumentException on a repeated key, so the
 * ConstantTable entries used within one property must resolve to distinct values.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    public static class ActiLumeModeViewModelDefaults
    {
        /// <summary>
        /// Eight choices keyed by the same ConstantTable indices, in the same order, as
        /// RetentionTimes and DaylightRegulationOffsets, so those lists share key values and differ
        /// only in their labels.
        /// </summary>
        public static Dictionary<int, string> HoldTimerValues
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25444));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25467));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25449));
                dic.Add(ConstantTable.arr(5), StringTable.aro(25465));
                dic.Add(ConstantTable.arr(8), StringTable.aro(25460));
                dic.Add(ConstantTable.arr(7), StringTable.aro(25441));
                dic.Add(ConstantTable.arr(10), StringTable.aro(25442));
                dic.Add(ConstantTable.arr(9), StringTable.aro(25468));
                return dic;
            }
        }

        /// <summary>
        /// Uses the first seven hold-timer key indices, but its last entry is keyed by arr(20)
        /// rather than arr(9), and every label comes from a different string id.
        /// </summary>
        public static Dictionary<int, string> ProlongTimerValues
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25496));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25475));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25502));
                dic.Add(ConstantTable.arr(5), StringTable.aro(25459));
                dic.Add(ConstantTable.arr(8), StringTable.aro(25501));
                dic.Add(ConstantTable.arr(7), StringTable.aro(25494));
                dic.Add(ConstantTable.arr(10), StringTable.aro(25479));
                dic.Add(ConstantTable.arr(20), StringTable.aro(25486));
                return dic;
            }
        }

        /// <summary>
        /// Keyed by the first four indices of the hold-timer sequence.
        /// </summary>
        public static Dictionary<int, string> SmartTimerValues
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25514));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25490));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25519));
                dic.Add(ConstantTable.arr(5), StringTable.aro(25488));
                return dic;
            }
        }

        /// <summary>
        /// Keyed by the first six indices of the hold-timer sequence.
        /// </summary>
        public static Dictionary<int, string> GraceTimerValues
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25535));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25506));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25512));
                dic.Add(ConstantTable.arr(5), StringTable.aro(25504));
                dic.Add(ConstantTable.arr(8), StringTable.aro(25511));
                dic.Add(ConstantTable.arr(7), StringTable.aro(25533));
                return dic;
            }
        }

        public static Dictionary<int, string> LightStatusValues
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25528));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25551));
                return dic;
            }
        }

        /// <summary>
        /// Gets the background levels.
        /// </summary>
        public static Dictionary<int, string> BackgroundLevels
        {
            get
            {
                var dic = new Dictionary<int, string>();
                // The arr(0) entry is the only label fetched from StringTable; every other label
                // here is a number produced by the loop below.
                dic.Add(ConstantTable.arr(0), StringTable.aro(25541));
                int i = ConstantTable.arr(2);

                // Walks from arr(2) up to and including arr(9) in steps of arr(2). The step must
                // be positive or the loop never ends, and no generated key may equal arr(0),
                // because Add would then throw.
                while (i <= ConstantTable.arr(9))
                {
                    // For key i the label is the decimal text of i multiplied by arr(13). The
                    // invariant culture keeps the text the same whatever the current thread's
                    // culture is.
                    dic.Add(i, (i * ConstantTable.arr(13)).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    i += ConstantTable.arr(2);
                }

                return dic;
            }
        }

        /// <summary>
        /// Repeats the hold-timer key indices in the same order, each paired with its own label.
        /// </summary>
        public static Dictionary<int, string> RetentionTimes
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25565));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25539));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25559));
                dic.Add(ConstantTable.arr(5), StringTable.aro(25566));
                dic.Add(ConstantTable.arr(8), StringTable.aro(25578));
                dic.Add(ConstantTable.arr(7), StringTable.aro(25563));
                dic.Add(ConstantTable.arr(10), StringTable.aro(25582));
                dic.Add(ConstantTable.arr(9), StringTable.aro(25554));
                return dic;
            }
        }

        /// <summary>
        /// Shares its three key indices with OccupancyModes and LightStatusValues' first two, but
        /// uses separate labels.
        /// </summary>
        public static Dictionary<int, string> LinkingOptions
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25577));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25584));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25593));
                return dic;
            }
        }

        /// <summary>
        /// Gets the occupancy modes.
        /// </summary>
        public static Dictionary<int, string> OccupancyModes
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25089));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25132));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25145));
                return dic;
            }
        }

        public static Dictionary<int, string> DaylightRegulationOffsets
        {
            get
            {
                var dic = new Dictionary<int, string>();
                dic.Add(ConstantTable.arr(0), StringTable.aro(25172));
                dic.Add(ConstantTable.arr(2), StringTable.aro(25177));
                dic.Add(ConstantTable.arr(4), StringTable.aro(25178));
                dic.Add(ConstantTable.arr(5), StringTable.aro(25152));
                dic.Add(ConstantTable.arr(8), StringTable.aro(25183));
                dic.Add(ConstantTable.arr(7), StringTable.aro(25170));
                dic.Add(ConstantTable.arr(10), StringTable.aro(25196));
                dic.Add(ConstantTable.arr(9), StringTable.aro(25169));
                return dic;
            }
        }
    }
}
