using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MelriVo
{
    [ComVisible(false)]
    public static class Utilities
    {
        /// <summary>
        /// Returns a decimal string from a byte array read in reversed byte order.
        /// </summary>
        public static string ToDecimalString(this byte[] value)
        {
            return value.ToDecimal().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a decimal from a byte array read in reversed byte order.
        /// </summary>
        public static int ToDecimal(this byte[] value)
        {
            // The last array byte becomes the most significant, so {0x01, 0x02} yields 0x0201 =
            // 513. Only four bytes fit; earlier bytes shift out and a high byte of 0x80 or more
            // gives a negative result.
            int result = 0;
            var valueCopy = new byte[value.Length];

            Array.Copy(value, valueCopy, value.Length);
            // Reversing a copy keeps the caller's array unchanged.
            Array.Reverse(valueCopy);
            var count = valueCopy;
            var index = 0;

            while (index < count.Length)
            {
                var byteValue = count[index];
                result = (result << 8) + byteValue;
                index += 1;
            }

            return result;
        }

        /// <summary>
        /// Returns ascii string from a byte array.
        /// </summary>
        public static string ToAsciiString(this byte[] value)
        {
            var asciiString = new StringBuilder(string.Empty);
            var index = 0;
            var count = value.Length;
            var dataArray = value;

            while (index < count)
            {
                var values = dataArray[index];
                // Each byte maps straight to the char with the same code, so bytes above 0x7F
                // become Latin-1 characters, not '?'.
                asciiString.Append((char)values);
                index += 1;
            }

            return asciiString.ToString();
        }

        /// <summary>
        /// Returns the hex representation of a 'byte[]', prefixed with "0x",
        /// with the two-digit upper-case hexadecimal representation of each byte
        /// and no separators, based on endian.
        /// </summary>
        public static string ToHexString(this byte[] value)
        {
            var isLittleEndian = BitConverter.IsLittleEndian;
            string hexString;
            // On little-endian hosts the bytes are printed reversed, so {0x01, 0x02} gives
            // "0x0201"; on big-endian hosts the output follows array order.
            if (isLittleEndian)
            {
                var valueCopy = new byte[value.Length];                

                Array.Copy(value, valueCopy, value.Length);                
                Array.Reverse(valueCopy);
                hexString = BitConverter.ToString(valueCopy);
            }
            else
            {
                hexString = BitConverter.ToString(value);
            }

            hexString = hexString.Replace("-", string.Empty);
            hexString = "0x" + hexString;
            return hexString;
        }

        /// <summary>
        /// Returns a 'byte[]' from ascii string.
        /// </summary>
        public static byte[] AsciiToByteArray(this string value)
        {
            // Each char is truncated to its low eight bits, so characters above 0xFF lose their
            // high byte.
            return value.Select(x => (byte)x).ToArray();
        }

        /// <summary>
        /// Returns a 'byte[]' from hex string.
        /// </summary>
        public static byte[] HexToByteArray(this string value)
        {
            byte[] result;
            int index = 0;
            string str;
            // Every "0x" is removed, not just a leading one; an upper-case "0X" is left in and
            // fails to parse.
            str = value.Replace("0x", string.Empty);

            // An odd digit count makes the final Substring run past the end and throw.
            result = new byte[str.Length / 2];

            while (index < str.Length)
            {
                result[index / 2] = Convert.ToByte(str.Substring(index, 2), 16);
                index += 2;
            }

            return result;
        }
    }
}
