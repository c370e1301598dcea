using System;
using FeatureGenerics;

namespace FeatureActiLume
{
    /// <summary>
    /// Checks shared by the ActiLume scripts.
    /// </summary>
    internal static class FeatureActiLumeUtility
    {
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
