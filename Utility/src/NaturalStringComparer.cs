/*
 * Orders strings case-insensitively so that digit runs compare by numeric value. Each lowercased
 * string is split into text and digit pieces, which are compared pairwise.
 */
namespace Utility
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// String comparer for sorting paths that are similar to file system ordering.
    /// </summary>
    public class NaturalStringComparer : IComparer<string>
    {
        /// <summary>
        /// The capture group makes Split keep each digit run as its own element between the text
        /// pieces.
        /// </summary>
        private static readonly Regex _re = new Regex(@"(\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Compares two strings
        /// </summary>
        /// <param name="x">first string</param>
        /// <param name="y">second string</param>
        /// <returns>Integer representing comparison result</returns>
        public int Compare(string x, string y)
        {
            x = string.IsNullOrEmpty(x) ? string.Empty : x.ToLower(CultureInfo.InvariantCulture);
            y = string.IsNullOrEmpty(y) ? string.Empty : y.ToLower(CultureInfo.InvariantCulture);

            int result = string.Compare(x, 0, y, 0, Math.Min(x.Length, y.Length), StringComparison.Ordinal);
            if (result == 0)
            {
                // One string is a prefix of the other, so the shorter sorts first: "file" before
                // "file2".
                return x.Length == y.Length ? 0 : x.Length > y.Length ? 1 : -1;
            }

            string[] xSplit = _re.Split(x);
            string[] ySplit = _re.Split(y);
            // For example, "a2" and "a10" split into "a","2","" and "a","10","". Then 2 < 10 gives
            // -1, although the ordinal result was positive.
            for (int i = 0; i < xSplit.Length && i < ySplit.Length; i++)
            {
                int cmp = CompareParts(xSplit[i], ySplit[i]);
                if (cmp != 0)
                {
                    return cmp;
                }
            }

            // All paired pieces tied, so the ordinal prefix result decides.
            return result;
        }

        private static int CompareParts(string x, string y)
        {
            if (int.TryParse(x, out var xInt) && int.TryParse(y, out var yInt))
            {
                return xInt.CompareTo(yInt);
            }

            // Digit runs too large for int fail TryParse and fall back to ordinal order.
            return string.Compare(x, y, StringComparison.Ordinal);
        }
    }
}
