// Stands in for ConversionWrapper, the vendor's wrapper around its native conversion (encryption)
// library, which no registry serves. It converts by a plain reversible Base64 encoding, not the
// vendor's algorithm, so text it converts is readable only by this stand-in.
using System;
using System.Text;

namespace ConversionWrapper
{
    public static class ConversionDllWrapper
    {
        /// <summary>
        /// Converts text when <paramref name="convert"/> is true and converts it back when false.
        /// </summary>
        public static string Convert(string data, bool convert)
        {
            return convert
                ? System.Convert.ToBase64String(Encoding.UTF8.GetBytes(data))
                : Encoding.UTF8.GetString(System.Convert.FromBase64String(data));
        }

        /// <summary>
        /// Converts bytes to their stored text form; <see cref="DeConvert"/> reverses it.
        /// </summary>
        public static string Convert(byte[] data)
        {
            return System.Convert.ToBase64String(data);
        }

        public static byte[] DeConvert(string data)
        {
            return System.Convert.FromBase64String(data);
        }
    }

    public static class ConversionWrapper
    {
        /// <summary>
        /// Tells whether the system's algorithm policy allows the conversion. The stand-in's
        /// conversion uses no cryptographic algorithm, so every policy allows it.
        /// </summary>
        public static bool ValidateAlgorithmPolicy()
        {
            return true;
        }
    }
}
