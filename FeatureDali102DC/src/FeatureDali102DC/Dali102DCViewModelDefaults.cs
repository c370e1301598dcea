using System.Collections.Generic;

namespace FeatureDali102DC
{
    /// <summary>
    /// Supplies the fixed choice lists for the device's selection controls. Each getter builds a
    /// new dictionary, so callers may change their copy without touching other users.
    /// </summary>
    public static class Dali102DCViewModelDefaults
    {
        /// <summary>
        /// Returns a Dictionary of AllSelectConfigurations where the key is the corresponding int value and the value is the display string.
        /// <para>The Dictionary includes the configurations 0 to 15.</para>
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            get
            {
                // Keys run 0 to 15 with none missing, so every value a 4-bit field can hold has an
                // entry, even when its display text is empty.
                return new Dictionary<int, string>
                {
                    { 0, "No Color" },
                    { 1, "Yellow" },
                    { 2, "Blue" },
                    { 3, "Green" },
                    { 4, "Red" },
                    { 5, "White" },
                    { 6, "Blink White" },
                    { 7, "" },
                    { 8, "" },
                    { 9, "" },
                    { 10, "" },
                    { 11, "" },
                    { 12, "" },
                    { 13, "" },
                    { 14, "" },
                    { 15, "" }
                };
            }
        }

        /// <summary>
        /// Returns a Dictionary of AllSelectFadeRate configurations where the key is the corresponding int value and the value is the string representation.
        /// <para>The Dictionary includes the configurations 1 to 15.</para>
        /// </summary>
        public static Dictionary<int, string> FadeRateConfigurations
        {
            get
            {
                // Keys start at 1, not 0, so a lookup with 0 finds no entry and throws
                // KeyNotFoundException when using the indexer.
                return new Dictionary<int, string>
                {
                    { 1, "0.7" },
                    { 2, "1.0" },
                    { 3, "1.4" },
                    { 4, "2.0" },
                    { 5, "2.8" },
                    { 6, "4.0" },
                    { 7, "5.7" },
                    { 8, "8.0" },
                    { 9, "11.3" },
                    { 10, "16.0" },
                    { 11, "22.6" },
                    { 12, "32.0" },
                    { 13, "45.3" },
                    { 14, "64.0" },
                    { 15, "90.5" }
                };
            }
        }


        /// <summary>
        /// Returns a Dictionary of AllSelectExtendedFadeTimeMultiplier configurations where the key is the corresponding int value and the value is the string representation.
        /// <para>The Dictionary includes the configurations 0 to 4.</para>
        /// </summary>
        public static Dictionary<int, string> ExtendedFadeTimeMultiplierConfigurations
        {
            // The getter allocates a new dictionary on every read, so cache the result when
            // reading it repeatedly.
            get
            {
                // Only keys 0 to 4 exist. Any larger stored value has no display text here.
                return new Dictionary<int, string>
                {
                    { 0, "0.1" },
                    { 1, "" },
                    { 2, "Input" },
                    { 3, "10.0" },
                    { 4, "16.9" }
                };
            }
        }
    }
}
