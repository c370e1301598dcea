using System;
using FeatureGenerics;

namespace FeatureActiLume
{
    /// <summary>
    /// Checks shared by the ActiLume scripts.
    /// </summary>
    internal static class FeatureActiLumeUtility
    {
        // No file gives the wireless sensor's limits below: they are the full range of the byte
        // the script writes.

        /// <summary>The highest application mode (daylight replication).</summary>
        internal const int APPLICATION_MODE_DAYLIGHT_REPLICATION = 255;

        /// <summary>The highest IR channel.</summary>
        internal const int MAXIMUM_IR_CHANNEL = 255;

        /// <summary>The lowest setpoint correction factor.</summary>
        internal const int MINIMUM_SETPOINT_VALUE = 0;

        /// <summary>The setpoint correction factor that disables the correction, the highest one.</summary>
        internal const int DISABLED_SETPOINT_VALUE = 255;

        /// <summary>
        /// Throws ArgumentException naming the value and its range when the value lies outside
        /// minimum..maximum (both allowed).
        /// </summary>
        internal static void ValidateValueIsWithinRange(string valueName, int value, int minimum, int maximum)
        {
            if (value < minimum || value > maximum)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, valueName,
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange_With_Range, minimum, maximum)));
            }
        }
    }
}
