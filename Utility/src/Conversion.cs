namespace Utility
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Text;

    #endregion Using Directives

    /// <summary>
    ///     Provides methods for converting between differently represented data classifications.
    /// </summary>
    public static class Conversion
    {
        // ========================================================================
        // Public Methods
        // ========================================================================
        #region Public Methods

        /// <summary>
        ///     Attempts to parse the specified hex string.
        /// </summary>
        /// <param name="value">String value to be parsed.</param>
        /// <param name="result">If sucessful, resuling byte array.</param>
        /// <returns>
        ///     A value indicating whether the parse attempt succeeded.
        /// </returns>
        public static bool TryParseHexStringToByteArray(string value, out byte[] result)
        {
            // The out value is set first, so on failure the caller gets an empty array rather than
            // an unassigned one.
            result = new byte[0];
            if (value == null)
            {
                return false;
            }

            try
            {
                result = ParseHexStringToByteArray(value);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            return true;
        }

        public static byte[] ParseHexStringToByteArray(string value)
        {
            // An empty string is rejected outright instead of turning into an empty array; a null
            // value fails at this point or in Replace.
            if (value == string.Empty)
            {
                throw new ArgumentException(Strings.StringCannotBeEmpty);
            }

            // Characters matching this separator are stripped before the length check, so only the
            // remaining characters must form whole pairs.
            string hexString = value.Replace(EncodedStrings.Get(9328), string.Empty);
            // Each byte takes exactly two hex characters, so an odd count is rejected before any
            // parsing.
            if (hexString.Length % 2 != 0)
            {
                throw new ArgumentException(Strings.InvalidArrayLength);
            }

            byte[] byteArray = new byte[hexString.Length / 2];
            for (int i = 0; i < hexString.Length; i += 2)
            {
                try
                {
                    byteArray[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
                }
                catch (FormatException)
                {
                    // The framework message is replaced with this class's own message; the
                    // original exception is not kept as the inner one.
                    throw new FormatException(Strings.QuotedStringNotInHexadecimalFormat);
                }
            }

            return byteArray;
        }

        public static string ParseByteArrayToHexString(byte[] bytes)
        {
            StringBuilder output = new StringBuilder();
            for (int i = 0; i < bytes.Length; i += 1)
            {
                // Every byte adds the same number of characters, and no separators are added
                // between bytes.
                output.Append(bytes[i].ToString(EncodedStrings.Get(9341)));
            }

            return output.ToString();
        }

        /// <summary>
        ///     Converts the specified unsigned integer into a BCD representation.
        /// </summary>
        /// <param name="numberToConvert">Number to be converted.</param>
        /// <param name="paddingCharacter">Character with which to pad the output.</param>
        /// <returns>
        ///     BCD representation of the number.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <para><paramref name="paddingCharacter"/> was less than <c>0</c> or greater than <c>9</c></para>
        /// </exception>
        public static byte[] ConvertUnsignedLongToBcd(ulong numberToConvert, char paddingCharacter = '0')
        {
            // Only a decimal digit can be a padding nibble; anything else would not parse as one
            // digit below.
            if (((paddingCharacter < '0') || (paddingCharacter > '9')))
            {
                throw new ArgumentOutOfRangeException(EncodedStrings.Get(9338), EncodedStrings.Get(9322));
            }

            // The invariant culture keeps the digit text free of group separators, so each
            // character is one digit.
            string input = numberToConvert.ToString(CultureInfo.InvariantCulture);
            // BCD packs two digits per byte, so an odd digit count gets one leading padding digit:
            // 123 with '0' becomes "0123".
            if (!Calculation.IsEven(input.Length))
            {
                input = input.PadLeft(input.Length + 1, paddingCharacter);
            }

            // The digit string always has an even length here, so every byte gets both nibbles.
            byte[] output = new byte[input.Length / 2];
            for (int i = 0; i < input.Length / 2; i += 1)
            {
                char msn = input[i * 2];
                // The earlier digit of each pair goes in the high nibble: "0123" gives { 0x01,
                // 0x23 }.
                byte value = (byte)(byte.Parse(msn.ToString(CultureInfo.InvariantCulture)) << 4);
                char lsn = input[i * 2 + 1];
                value = (byte)(value | byte.Parse(lsn.ToString(CultureInfo.InvariantCulture)));
                output[i] = value;
            }

            return output;
        }

        /// <summary>
        ///     Converts the specified unsigned integer into a BCD representation while adding padding if
        ///     the number of bytes needed to pad the <paramref name="numberToConvert"/> exceeds that of
        ///     <paramref name="arrayLength"/>.
        /// </summary>
        /// <param name="numberToConvert">Number to be converted.</param>
        /// <param name="arrayLength">Length of the resulting byte array.</param>
        /// <param name="paddingCharacter">Character with which to pad the output.</param>
        /// <returns>
        ///     BCD representation of the number.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///     <para><paramref name="arrayLength"/> included 0 or resulted in the number being converted being out of the index range specified by <paramref name="arrayLength"/>.</para>
        ///     <para>-or-</para>
        ///     <para><paramref name="paddingCharacter"/> was less than 0 or greater than 9.</para>
        /// </exception>
        public static byte[] ConvertUnsignedLongToBcdWithLeftPadding(ulong numberToConvert, int arrayLength, char paddingCharacter = '0')
        {
            // Each BCD byte holds two decimal digits, so an array of 3 bytes can hold at most 6
            // digits.
            int arrayHexLength = arrayLength * 2;
            int numberToConvertLength = numberToConvert.ToString(CultureInfo.InvariantCulture).Length;
            // A number with more digits than the array can hold is rejected instead of being cut
            // short; 1234567 with arrayLength 3 throws.
            if (arrayHexLength < numberToConvertLength)
            {
                throw new ArgumentException(EncodedStrings.Get(10144));
            }

            byte[] outputBytes = ConvertUnsignedLongToBcd(numberToConvert, paddingCharacter);
            byte[] result = new byte[arrayLength];
            // Leading bytes that the number does not fill are padding; 1234 with arrayLength 4
            // gives 2 bytes of digits and 2 bytes of padding.
            int paddingLength = result.Length - outputBytes.Length;
            byte paddingValue = byte.Parse(paddingCharacter.ToString(CultureInfo.InvariantCulture));
            for (int i = 0; i < result.Length; i += 1)
            {
                if (i < paddingLength)
                {
                    // A padding byte repeats the padding digit in both nibbles, so padding '0'
                    // gives 0x00 and padding '9' gives 0x99.
                    result[i] = (byte)((paddingValue << 4) | paddingValue);
                }
                else
                {
                    // The digit bytes are right-aligned, so the number always ends at the last
                    // byte of the result.
                    result[i] = outputBytes[i - paddingLength];
                }
            }

            return result;
        }

        /// <summary>
        ///     Converts an unsigned short into a big-endian ordered byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>
        ///     Byte array of big-endian ordered bytes.
        /// </returns>
        public static byte[] ToBigEndianByteArray(this ushort value)
        {
            var bytes = new byte[2];
            // The high byte comes first: 0x1234 becomes { 0x12, 0x34 }.
            bytes[0] = (byte)(value >> 8);
            bytes[1] = (byte)value;
            return bytes;
        }

        /// <summary>
        ///     Converts an array of integers to a byte array.
        /// </summary>
        /// <param name="value">Values to convert.</param>
        /// <returns>
        ///     Byte array of values.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="value"/> is null</para>
        /// </exception>
        public static byte[] ToByteArray(this int[] value)
        {
            // Four bytes per int; the byte order is whatever the machine uses, unlike the
            // fixed-order methods in this class.
            byte[] bytes = new byte[value.Length * 4];
            // The count given to BlockCopy is in bytes, so it must be the full byte length, not
            // the element count.
            Buffer.BlockCopy(value, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        ///     Converts a short into a big-endian ordered byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>
        ///     Byte array of big-endian ordered bytes.
        /// </returns>
        public static byte[] ToBigEndianByteArray(this short value)
        {
            var bytes = new byte[2];
            bytes[1] = (byte)value;
            // The arithmetic shift keeps the sign, but the byte cast keeps only the low 8 bits, so
            // -2 becomes { 0xFF, 0xFE }.
            bytes[0] = (byte)(value >> 8);
            return bytes;
        }

        /// <summary>
        ///     Converts an unsigned short into a little-endian ordered byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>
        ///     Byte array of little-endian ordered bytes.
        /// </returns>
        public static byte[] ToLittleEndianByteArray(this ushort value)
        {
            var bytes = new byte[2];
            // The low byte comes first: 0x1234 becomes { 0x34, 0x12 }.
            bytes[0] = (byte)value;
            bytes[1] = (byte)(value >> 8);
            return bytes;
        }

        /// <summary>
        ///     Converts a short into a little-endian ordered byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>
        ///     Byte array of little-endian ordered bytes.
        /// </returns>
        public static byte[] ToLittleEndianByteArray(this short value)
        {
            var bytes = new byte[2];
            bytes[1] = (byte)(value >> 8);
            bytes[0] = (byte)value;
            return bytes;
        }

        /// <summary>
        ///     Converts an unsigned int into a big-endian ordered byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>
        ///     Byte array of big-endian ordered bytes.
        /// </returns>
        public static byte[] ToBigEndianByteArray(this uint value)
        {
            var bytes = new byte[4];
            // The most significant byte comes first: 0x01020304 becomes { 0x01, 0x02, 0x03, 0x04
            // }.
            bytes[0] = (byte)(value >> 24);
            bytes[1] = (byte)(value >> 16);
            bytes[2] = (byte)(value >> 8);
            bytes[3] = (byte)value;
            return bytes;
        }

        /// <summary>
        ///     Converts an unsigned int into a little-endian ordered byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>
        ///     Byte array of little-endian ordered bytes.
        /// </returns>
        public static byte[] ToLittleEndianByteArray(this uint value)
        {
            var bytes = new byte[4];
            // The least significant byte comes first: 0x01020304 becomes { 0x04, 0x03, 0x02, 0x01
            // }.
            bytes[0] = (byte)value;
            bytes[1] = (byte)(value >> 8);
            bytes[2] = (byte)(value >> 16);
            bytes[3] = (byte)(value >> 24);
            return bytes;
        }
        
        /// <summary>
        ///     Converts the current boolean into an integral type.
        /// </summary>
        /// <param name="value">Boolean value to convert.</param>
        /// <returns>
        ///     A byte representing the status of the boolean. <c>0</c> if false; <c>1</c> otherwise.
        /// </returns>
        public static byte ToByte(this bool value)
        {
            return value ? (byte)1 : (byte)0;
        }

        /// <summary>
        ///     Converts the big-endian ordered byte array into an unsigned integer.
        /// </summary>
        /// <param name="bigEndianBytes">Array of bytes to convert.</param>
        /// <returns>
        ///     Unsigned integer.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="bigEndianBytes"/> is null.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <para><paramref name="bigEndianBytes"/> is empty or has a <see cref="Array.Length"/> which is greater than <c>4</c>.</para>
        /// </exception>
        public static uint ToUInt(this byte[] bigEndianBytes)
        {
            // Only 1 to 4 bytes are accepted, since more would not fit a uint; a null array fails
            // here on Length before any check message is built.
            if (((bigEndianBytes.Length > 4) || (bigEndianBytes.Length == 0)))
            {
                throw new ArgumentOutOfRangeException(EncodedStrings.Get(10235), EncodedStrings.Get(10220));
            }

            uint value = 0;
            // The first byte is the most significant: for three bytes the shift starts at 16, so {
            // 0x01, 0x02, 0x03 } becomes 0x010203 = 66051.
            int shift = 8 * (bigEndianBytes.Length - 1);
            byte[] bytes = bigEndianBytes;
            for (int i = 0; i < bytes.Length; i++)
            {
                byte aByte = bytes[i];
                // Each byte lands in its own 8-bit slot, so adding cannot carry into the next
                // slot; with at most 4 bytes the shift stays between 0 and 24.
                value += ((uint)aByte) << (shift & 31);
                shift -= 8;
            }

            return value;
        }

        /// <summary>
        ///     Converts the big-endian ordered byte array into an unsigned short.
        /// </summary>
        /// <param name="bigEndianBytes">Byte array to convert.</param>
        /// <returns>
        ///     Unsigned shord.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="bigEndianBytes"/> is null.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <para><paramref name="bigEndianBytes"/> is empty or has a <see cref="Array.Length"/> greater than 2.</para>
        /// </exception>
        /// <remarks>
        ///     <para>This method is more performant than calling <see cref="ToUInt"/> and then converting that result into a short.</para>
        /// </remarks>
        public static ushort ToUShort(this byte[] bigEndianBytes)
        {
            if (((bigEndianBytes.Length > 2) || (bigEndianBytes.Length == 0)))
            {
                throw new ArgumentOutOfRangeException(EncodedStrings.Get(10037), EncodedStrings.Get(10022));
            }

            // The length check above keeps the value at most 0xFFFF, so the narrowing cast drops
            // no bits.
            return (ushort)bigEndianBytes.ToUInt();
        }

        /// <summary>
        ///     Converts the big-endian ordered byte array into an unsigned short.
        /// </summary>
        /// <param name="bigEndianBytes">Byte array to convert.</param>
        /// <returns>
        ///     Short.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="bigEndianBytes"/> is null.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <para><paramref name="bigEndianBytes"/> is empty or has a <see cref="Array.Length"/> greater than 2.</para>
        /// </exception>
        /// <remarks>
        ///     <para>This method is more performant than calling <see cref="ToUInt"/> and then converting that result into a short.</para>
        /// </remarks>
        public static short ToShort(this byte[] bigEndianBytes)
        {
            if (((bigEndianBytes.Length > 2) || (bigEndianBytes.Length == 0)))
            {
                throw new ArgumentOutOfRangeException(EncodedStrings.Get(10063), EncodedStrings.Get(10096));
            }

            // A two-byte value of 0x8000 or more has its top bit set, so the cast to short makes
            // it negative: { 0xFF, 0xFE } gives -2.
            return (short)bigEndianBytes.ToUInt();
        }
        #endregion Public Methods
    }
}
