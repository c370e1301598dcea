namespace Utility
{
    using System;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Class containint auxiliary validation methods.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Returns N, witch fits in Interval [min, max] and are as near N, as possible
        /// </summary>
        /// <param name="value">Checked value</param>
        /// <param name="min">Lower end of interval</param>
        /// <param name="max">Upper end of interval</param>
        /// <returns></returns>
        public static int Clip(int value, int min, int max)
        {
            // The check comes first because with min greater than max the nested Min/Max would
            // quietly return max instead of failing.
            if (min > max)
            {
                throw new ArgumentOutOfRangeException("min > max", "\"min\" can not be greater than \"max\" value");
            }

            // Max raises value to at least min, then Min caps it at max; for example Clip(12, 0,
            // 10) gives 10 and Clip(-3, 0, 10) gives 0.
            return Math.Min(max, Math.Max(min, value));
        }

        /// <summary>
        /// Returns N, witch fits in Interval [min, max] and are as near N, as possible
        /// </summary>
        /// <param name="value">Checked value</param>
        /// <param name="min">Lower end of interval</param>
        /// <param name="max">Upper end of interval</param>
        /// <returns></returns>
        public static decimal Clip(decimal value, decimal min, decimal max)
        {
            if (min > max)
            {
                throw new ArgumentOutOfRangeException("max < min", "Parameter \"min\" can't have greater value then \"max\"");
            }

            // Decimal clipping is exact, so a value equal to either bound comes back unchanged.
            return Math.Min(max, Math.Max(min, value));
        }

        /// <summary>
        /// Returns N, witch fits in Interval [min, max] and are as near N, as possible
        /// </summary>
        /// <param name="value">Checked value</param>
        /// <param name="min">Lower end of interval</param>
        /// <param name="max">Upper end of interval</param>
        /// <returns></returns>
        public static double Clip(double value, double min, double max)
        {
            if (min > max)
            {
                throw new ArgumentOutOfRangeException("min > max", "\"min\" can not be greater than \"max\" value");
            }

            // If value is NaN, Math.Max and Math.Min pass NaN through, so NaN is returned rather
            // than a bound.
            return Math.Min(max, Math.Max(min, value));
        }

        /// <summary>
        /// Tables are equal only when they have the same row and column counts and every row
        /// matches cell by cell in the same order; column names and types are not compared.
        /// </summary>
        public static bool DataTablesEqual(DataTable dataTable1, DataTable dataTable2)
        {
            // Counts are checked before the loop so that indexing dataTable2 by a row index from
            // dataTable1 stays in range.
            if (dataTable1.Rows.Count != dataTable2.Rows.Count)
            {
                return false;
            }

            if (dataTable1.Columns.Count != dataTable2.Columns.Count)
            {
                return false;
            }

            for (int rowIndex = 0; rowIndex < dataTable1.Rows.Count; rowIndex++)
            {
                // SequenceEqual uses each cell's Equals, so boxed values of different types, such
                // as an int 1 and a long 1, count as different.
                if (!dataTable1.Rows[rowIndex].ItemArray.SequenceEqual(dataTable2.Rows[rowIndex].ItemArray))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
