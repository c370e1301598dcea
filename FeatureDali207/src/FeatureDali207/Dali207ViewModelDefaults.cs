using System.Collections.Generic;
using System.Linq;

namespace FeatureDali207
{
    /// <summary>
    /// The choices of the two combo boxes of the DALI 207 screen, by the value written to the
    /// device. Builds new dictionaries on each read, so callers can change the result without
    /// affecting others.
    /// </summary>
    public static class Dali207ViewModelDefaults
    {
        /// <summary>
        /// The fast fade times 0 to 27, each shown as its number.
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            get { return Enumerable.Range(0, 28).ToDictionary(i => i, i => i.ToString()); }
        }

        /// <summary>
        /// The DALI dimming curves: 0 the standard logarithmic curve, 1 the linear curve.
        /// </summary>
        public static Dictionary<int, string> DimmingCurveConfigurations
        {
            get
            {
                var config = new Dictionary<int, string>();

                config.Add(0, "Logarithmic");
                config.Add(1, "Linear");

                return config;
            }
        }
    }
}
