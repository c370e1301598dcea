using System;
using System.Linq;

namespace Utility
{
    /// <summary>
    ///     Various utility methods used on different targeted systems.
    /// </summary>
    public static class Calculation
    {
        /// <summary>
        ///     Converts temperature <paramref name="temp" /> to resistance <paramref name="r" /> by <paramref
        ///         name="betaValue" />,
        ///     <paramref
        ///         name="resistanceValue" /> <c>and</c> <paramref name="seriesResistor" />.
        /// </summary>
        /// <param name="temp">The temperature to convert.</param>
        /// <param name="betaValue">The beta value of the resistor.</param>
        /// <param name="resistanceValue">The resistance value of the resistor.</param>
        /// <param name="seriesResistor">The series value of the resistor.</param>
        /// <returns>The numeric value-precision resistance.</returns>
        public static double TemperatureToResistanceDouble(double temp, int betaValue, int resistanceValue, int seriesResistor = 0)
        {
            // Celsius input is shifted to kelvin here; Constants.Kelvin is the reference
            // temperature in the same unit.
            var kelvin = temp + 273.15;
            // Beta model R = R0 * e^(B * (1/T - 1/T0)), with the series resistor added on top of
            // the thermistor value.
            return (resistanceValue * Math.Pow(Math.E, betaValue * (1 / kelvin - 1 / Constants.Kelvin))) + seriesResistor;
        }

        /// <summary>
        ///     Converts resistance <paramref name="r" /> to temperature by
        ///     <paramref name="betaValue" />, <paramref name="resistanceValue" />
        ///     <c>and</c>
        ///     <paramref name="seriesResistor" />.
        /// </summary>
        /// <param name="r">The resistance to convert.</param>
        /// <param name="betaValue">The beta value of the resistor.</param>
        /// <param name="resistanceValue">The resistance value of the resistor.</param>
        /// <param name="seriesResistor">The series value of the resistor.</param>
        /// <returns>The numeric value-precision temperature.</returns>
        public static double ResistanceToTemperatureDouble(double r, int betaValue, int resistanceValue, int seriesResistor = 0)
        {
            // The series resistor is removed first; if r is not larger than it, the log below
            // yields NaN or negative infinity.
            var rFinal = r - seriesResistor;
            var kelvin = Math.Log(rFinal / resistanceValue, Math.E);

            // Inverse of the beta model: 1/T = ln(R/R0)/B + 1/T0, then converted back to Celsius.
            return 1 / ((kelvin / betaValue) + (1 / Constants.Kelvin)) - 273.15;
        }

        /// <summary>
        ///     Converts temperature <paramref name="temp" /> to resistance <paramref name="r" /> by <paramref
        ///         name="betaValue" />,
        ///     <paramref
        ///         name="resistanceValue" /> <c>and</c> <paramref name="seriesResistor" />.
        /// </summary>
        /// <param name="temp">The temperature to convert.</param>
        /// <param name="betaValue">The beta value of the resistor.</param>
        /// <param name="resistanceValue">The resistance value of the resistor.</param>
        /// <param name="seriesResistor">The series value of the resistor.</param>
        /// <returns>The ceiling-algorithmic resistance.</returns>
        public static int TemperatureToResistance(double temp, int betaValue, int resistanceValue, int seriesResistor = 0)
        {
            // Rounds toward positive infinity, so 1000.2 becomes 1001, not 1000.
            return (int)Math.Ceiling(TemperatureToResistanceDouble(temp, betaValue, resistanceValue, seriesResistor));
        }
        
        /// <summary>
        ///     Converts resistance <paramref name="r" /> to temperature by
        ///     <paramref name="betaValue" />, <paramref name="resistanceValue" />
        ///     <c>and</c>
        ///     <paramref name="seriesResistor" />.
        /// </summary>
        /// <param name="r">The resistance to convert.</param>
        /// <param name="betaValue">The beta value of the resistor.</param>
        /// <param name="resistanceValue">The resistance value of the resistor.</param>
        /// <param name="seriesResistor">The series value of the resistor.</param>
        /// <returns>The ceiling-algorithmic temperature.</returns>
        public static int ResistanceToTemperature(double r, int betaValue, int resistanceValue, int seriesResistor = 0)
        {
            // Ceiling also applies to negative temperatures: -3.7 becomes -3.
            return (int)Math.Ceiling(ResistanceToTemperatureDouble(r, betaValue, resistanceValue, seriesResistor));
        }

        /// <summary>
        ///     Calculates checksum of <paramref name="array" />'s <see cref="byte" />s by concatenating <paramref name="extendedData" />
        ///     <see cref="byte" />s and subtracting them all.
        /// </summary>
        /// <param name="array">Collection of bytes to calculate</param>
        /// <param name="extendedData">Additional bytes concatenated with checksum calculation</param>
        /// <returns>Algorithmic checksum of <paramref name="array" /> and <paramref name="extendedData" /></returns>
        public static byte CalculateCheckSum(byte[] array, params byte[] extendedData)
        {
            // The extra bytes are summed after the array; a null array throws here.
            var lstBytes = array.Concat(extendedData).ToList();
            byte checkSum = 0;
            // Byte arithmetic wraps, so the result is the two's-complement of the sum: bytes 0x01
            // and 0x02 give 0xFD.
            lstBytes.ForEach(x => checkSum -= x);
            return checkSum;
        }

        /// <summary>
        ///     Calculates CRC of <paramref name="data" />'s <see cref="byte" />s.
        /// </summary>
        /// <param name="data">The collection of bytes to calculate CRC value.</param>
        /// <returns>A total number of <see cref="data" />'s <see cref="byte" />s by applying bitwise XOR operation.</returns>
        public static ushort CalculateFluoCrc(byte[] data)
        {
            // Data bits are shifted in at the bottom while the top bit decides the 0x1021
            // feedback, so no zero padding is appended.
            ushort result = 0xFFFF;
            for (var i = 0; i < data.Length; i++)
            {
                var octet = data[i];
                ushort carry;
                for (var j = 0; j < 8; j++)
                {
                    carry = result;
                    result <<= 1;
                    // The most significant bit of the octet is fed in first.
                    if ((octet & 0x80) != 0)
                        result |= 1;

                    if ((carry & 0x8000) != 0)
                        result ^= 0x1021;

                    octet <<= 1;
                }
            }
            return result;
        }

        /// <summary>
        ///     Calculates CRC of <paramref name="data" />'s <see cref="byte" />s.
        /// </summary>
        /// <param name="data">The collection of bytes to calculate CRC value.</param>
        /// <returns>A total number of <see cref="data" />'s <see cref="byte" />s by applying bitwise XOR operation.</returns>
        public static byte Calculate8BitPolynomialCrc(byte[] data)
        {
            byte result = 0x00;
            for (var i = 0; i < data.Length; i++)
            {
                var octet = data[i];
                for (var j = 0; j < 8; j++)
                {
                    // Reflected form: the least significant bit is processed first and 0x8C is the
                    // bit-reversed polynomial.
                    if (((result ^ octet) & 0x01) != 0)
                        result = (byte)((result >> 1) ^ 0x8C);
                    else
                        result >>= 1;
                    octet >>= 1;
                }
            }
            return result;
        }

        /// <summary>
        ///     Calculates CRC of <paramref name="data" />'s <see cref="byte" />s with first bit of output inversed.
        /// </summary>
        /// <param name="data">The collection of bytes to calculate CRC value.</param>
        /// <returns>A total number of <see cref="data" />'s <see cref="byte" />s by applying bitwise XOR operation.</returns>
        public static byte Calculate8BitPolynomialCrcWithInversedOutput(byte[] data)
        {
            // All eight bits are inverted, not only the first; an empty input gives 0xFF.
            return (byte)~Calculate8BitPolynomialCrc(data);
        }
        
        /// <summary>
        ///     Calculates CRC of <paramref name="data" />'s <see cref="byte" />s.
        /// </summary>
        /// <param name="data">The collection of bytes to calculate CRC value.</param>
        /// <returns>A total sum of <see cref="data" />'s <see cref="byte" />s.</returns>
        public static ushort Calculate16BitAdditiveCrc(byte[] data)
        {
            ushort result = 0x00;
            for (var i = 0; i < data.Length; i++)
            {
                var octet = data[i];
                // The cast wraps modulo 65536, so large inputs silently overflow.
                result = (ushort)(result + octet);
            }
            return result;
        }

        /// <summary>
        ///     Calculates CRC of <paramref name="data" />'s <see cref="byte" />s.
        /// </summary>
        /// <param name="data">The collection of bytes to calculate CRC value.</param>
        /// <returns>A total number of <see cref="data" />'s <see cref="byte" />s by applying bitwise XOR operation.</returns>
        public static ushort Calculate16BitCrc(byte[] data)
        {
            ushort result = 0x0000;
            for (var i = 0; i < data.Length; i++)
            {
                var octet = data[i];
                for (var j = 0; j < 8; j++)
                {
                    // Reflected 16-bit CRC with polynomial 0xA001 and zero initial value; empty
                    // input returns 0.
                    if (((result ^ octet) & 0x01) != 0)
                        result = (ushort)((result >> 1) ^ 0xA001);
                    else
                        result >>= 1;
                    octet >>= 1;
                }
            }
            return result;
        }

        /// <summary>
        ///     Calculates CRC of <paramref name="data" />'s <see cref="byte" />s.
        /// </summary>
        /// <param name="data">The collection of bytes to calculate CRC value.</param>
        /// <returns>A total number of <see cref="data" />'s <see cref="byte" />s by applying bitwise XOR operation.</returns>
        public static ushort CalculateCrc16Ccitt(byte[] data)
        {
            ushort crc = 0xFFFF;
            // The lookup table is rebuilt on every call; it depends only on the polynomial, not on
            // the data.
            var table = new ushort[256];
            ushort temp;
            ushort pivot;

            for (var i = 0; i < table.Length; ++i)
            {
                temp = 0;
                pivot = (ushort)(i << 8);
                for (var j = 0; j < 8; ++j)
                {
                    // Each entry is the CRC of the high byte i shifted through the 0x1021
                    // polynomial, most significant bit first.
                    if (((temp ^ pivot) & 0x8000) != 0)
                        temp = (ushort)((temp << 1) ^ 0x1021);
                    else
                        temp <<= 1;
                    pivot <<= 1;
                }
                table[i] = temp;
            }

            for (var i = 0; i < data.Length; ++i)
            {
                // Table-driven step: the top byte of the CRC combined with the next data byte
                // selects the entry.
                crc = (ushort)((crc << 8) ^ table[(crc >> 8) ^ (0xFF & data[i])]);
            }
            return crc;
        }

        /// <summary>
        ///     Determines whether <paramref name="number" /> is even by number.
        /// </summary>
        /// <param name="number">The integer to detect whether it's <b>even</b></param>
        /// <returns><c>true</c> when number is even, <c>false</c> otherwise.</returns>
        public static bool IsEven(int number)
        {
            // Negative odd numbers give remainder -1, which is still correctly reported as not
            // even.
            return number % 2 == 0;
        }

        /// <summary>
        ///     Determines whether a specific bit is <b>1</b> by its <paramref name="position" /> and a specific
        ///     <paramref name="b" />.
        /// </summary>
        /// <param name="position">The position of the bit in <paramref name="b" /> to use as a pivot evaluation point.</param>
        /// <param name="b">The byte to use as a pivot data.</param>
        /// <returns><c>true</c> when specific bit is <b>1</b> and <c>false</c> otherwise.</returns>
        public static bool IsBitSet(int position, byte b)
        {
            // Only the low five bits of position are used, so 32 wraps to 0; positions 8 to 31
            // always return false for a byte.
            return ((uint)(b & (1 << (position & 0x1F))) > 0U);
        }

        /// <summary>
        ///     Calculates the solar midnight, the point halfway between sunset and the next sunrise, of
        ///     the night that begins on the date of <paramref name="midnight" />, as clock time of the
        ///     given time zone (NOAA's approximation of the sun's declination and equation of time).
        /// </summary>
        /// <param name="latitude">Degrees, north positive.</param>
        /// <param name="longitude">Degrees, east positive.</param>
        /// <param name="timeZone">Hours from UTC.</param>
        /// <param name="midnight">In: a date of the night's evening; out: the solar midnight.</param>
        /// <param name="daylightSaving">True to add the hour of daylight saving time.</param>
        /// <returns><c>false</c> when the sun does not set or does not rise on that day.</returns>
        public static bool CalculateMidpoint(decimal latitude, decimal longitude, decimal timeZone, ref DateTime midnight, bool daylightSaving)
        {
            var date = midnight.Date;
            var gamma = 2 * Math.PI / 365 * (date.DayOfYear - 1);
            var equationOfTime = 229.18 * (0.000075 + 0.001868 * Math.Cos(gamma) - 0.032077 * Math.Sin(gamma)
                                           - 0.014615 * Math.Cos(2 * gamma) - 0.040849 * Math.Sin(2 * gamma));
            var declination = 0.006918 - 0.399912 * Math.Cos(gamma) + 0.070257 * Math.Sin(gamma) - 0.006758 * Math.Cos(2 * gamma)
                              + 0.000907 * Math.Sin(2 * gamma) - 0.002697 * Math.Cos(3 * gamma) + 0.00148 * Math.Sin(3 * gamma);
            var latitudeRadians = (double)latitude * Math.PI / 180;
            var cosHourAngle = Math.Cos(90.833 * Math.PI / 180) / (Math.Cos(latitudeRadians) * Math.Cos(declination))
                               - Math.Tan(latitudeRadians) * Math.Tan(declination);
            if (cosHourAngle < -1 || cosHourAngle > 1)
            {
                return false;
            }

            var minutes = 24 * 60 - 4 * (double)longitude - equationOfTime + 60 * (double)timeZone + (daylightSaving ? 60 : 0);
            midnight = date.AddMinutes(minutes);
            return true;
        }
    }
}
