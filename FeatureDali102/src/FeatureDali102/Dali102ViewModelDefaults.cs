using System.Collections.Generic;

namespace FeatureDali102
{
    /// <summary>
    /// Supplies the fixed choice lists for the fade selection controls, within the ranges the view
    /// model gives the fade parameters. Each getter builds a new dictionary.
    /// </summary>
    public static class Dali102ViewModelDefaults
    {
        /// <summary>
        /// Configurations 0 to 15, shown as their number; fade time and extended fade time base
        /// share this list.
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            get
            {
                var configurations = new Dictionary<int, string>();
                for (int i = 0; i <= 15; i++)
                {
                    configurations.Add(i, i.ToString());
                }
                return configurations;
            }
        }

        /// <summary>
        /// Fade rate configurations 1 to 15, in steps per second.
        /// </summary>
        public static Dictionary<int, string> FadeRateConfigurations
        {
            get
            {
                return new Dictionary<int, string>
                {
                    { 1, "358" },
                    { 2, "253" },
                    { 3, "179" },
                    { 4, "127" },
                    { 5, "89.4" },
                    { 6, "63.3" },
                    { 7, "44.7" },
                    { 8, "31.6" },
                    { 9, "22.4" },
                    { 10, "15.8" },
                    { 11, "11.2" },
                    { 12, "7.9" },
                    { 13, "5.6" },
                    { 14, "4.0" },
                    { 15, "2.8" }
                };
            }
        }

        /// <summary>
        /// Extended fade time multiplier configurations 0 to 4.
        /// </summary>
        public static Dictionary<int, string> ExtendedFadeTimeMultiplierConfigurations
        {
            get
            {
                return new Dictionary<int, string>
                {
                    { 0, "0 ms" },
                    { 1, "100 ms" },
                    { 2, "1 s" },
                    { 3, "10 s" },
                    { 4, "1 min" }
                };
            }
        }
    }
}
