/*
 * Holds a start and stop level and a start and stop voltage as integers, with a copy constructor
 * and a field-by-field equality check.
 */
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class AmpDimValues
    {
        public AmpDimValues()
        {
        }

        /// <summary>
        /// Copies all four values into a new instance; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public AmpDimValues(AmpDimValues values)
        {
            StopVoltage = values.StopVoltage;
            StartLevel = values.StartLevel;
            StartVoltage = values.StartVoltage;
            StopLevel = values.StopLevel;
        }

        public int StopLevel { get; set; }

        public int StopVoltage { get; set; }

        public int StartLevel { get; set; }

        public int StartVoltage { get; set; }

        /// <summary>
        /// True only when all four properties match; neither argument may be null.
        /// </summary>
        public static bool IsEqual(AmpDimValues values1, AmpDimValues values2)
        {
            return values1.StopLevel == values2.StopLevel && values1.StopVoltage == values2.StopVoltage &&
                   values1.StartLevel == values2.StartLevel && values1.StartVoltage == values2.StartVoltage;
        }
    }
}
