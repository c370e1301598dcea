namespace Utility
{
    /// <summary>
    /// Messages of the exceptions this part throws.
    /// </summary>
    internal static class Strings
    {
        internal static string StringCannotBeEmpty
        {
            get { return "String cannot be empty."; }
        }

        internal static string InvalidArrayLength
        {
            get { return "Invalid array length: the hexadecimal string must hold two characters per byte."; }
        }

        internal static string QuotedStringNotInHexadecimalFormat
        {
            get { return "The string is not in hexadecimal format."; }
        }

        internal static string ProxyPortMustNotBeNull
        {
            get { return "The proxy port must not be null when the proxy is enabled."; }
        }
    }
}
