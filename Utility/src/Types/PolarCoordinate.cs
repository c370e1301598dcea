/*
 * Holds an angle as degrees, minutes and seconds, and converts it to decimal degrees.
 */
namespace Utility.Types
{
    using System;

    public class PolarCoordinate
    {
        public PolarCoordinate(decimal degrees, decimal minutes, decimal seconds)
        {
            Degrees = degrees;
            Minutes = minutes;
            Seconds = seconds;
        }

        public decimal Degrees { get; set; }

        public decimal Minutes { get; set; }

        public decimal Seconds { get; set; }

        public decimal ToSingleDecimal()
        {
            // Minutes and seconds must not be negative; the sign comes from Degrees alone.
            if (Minutes < 0){

                throw new InvalidOperationException(cg.pw(18160));
            }

            if (Seconds < 0){

                throw new InvalidOperationException(cg.pw(17942));
            }

            // For negative degrees, minutes and seconds move the value further from zero: -10, 30,
            // 0 gives -10 - 0.5 = -10.5.
            if (Degrees < 0){

                return Degrees - Minutes / 60 - Seconds / 3600;
            }

            return Degrees + Minutes / 60 + Seconds / 3600;
        }
    }
}
