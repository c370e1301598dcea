using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Utility;

namespace MultiOne
{
    internal class PasswordInputValidation
    {
        /// <summary>
        /// Parses the strings in the list to the byte collection
        /// </summary>
        /// <param name="strings">List of strings to be parsed as bytes</param>
        /// <param name="bytes">List of bytes output</param>
        /// <returns>false if one or more string is empty, or if one or more strings cannot be parsed as bytes</returns>
        public static bool TryParseStringsAsBytes(List<string> strings, List<byte> bytes)
        {
            // Rejects empty entries before parsing; a null entry would still reach TryParse and
            // fail there.
            if (strings.Any(p => p == string.Empty))
            {
                return false;
            }

            var error = false;

            // Keeps parsing after a failure, so bytes may already hold the valid values when false
            // is returned.
            foreach (var password in strings)
            {
                byte b;
                // Each entry must be 0 to 255; "256" or "-1" fails.
                if (byte.TryParse(password, out b))
                {
                    bytes.Add(b);
                }
                else
                {
                    error = true;
                }
            }

            if (error)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Makes sure that the input text is within the min and max values
        /// </summary>
        /// <param name="inputText">Input to be validated</param>
        /// <param name="minValue">Minimum value</param>
        /// <param name="maxValue">Maximum value</param>
        /// <returns>Validated text</returns>
        public static string ValidateInput(string inputText, int minValue, int maxValue)
        {
            // Null or empty input becomes empty, so an emptied field is not forced to a value.
            if (string.IsNullOrEmpty(inputText))
            {
                return string.Empty;
            }

            int newValue;
            // Text that is not a number comes back unchanged; a number is limited to the range,
            // for example "300" with 0 to 255 gives "255".
            if (int.TryParse(inputText, out newValue))
            {
                newValue = Validation.Clip(newValue, minValue, maxValue);
                inputText = newValue.ToString(CultureInfo.InvariantCulture);
            }

            return inputText;
        }
    }
}
