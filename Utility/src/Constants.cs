namespace Utility
{
    /// <summary>
    /// Values shared by several parts.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Reference temperature of the NTC beta model in kelvin (25 degrees Celsius).
        /// </summary>
        public const double Kelvin = 298.15;

        public const byte ByteMax = byte.MaxValue;

        public const string DataColumnFenraraResistance = "DataColumnFenraraResistance";

        public const string DataColumnFenraraBetaValue = "DataColumnFenraraBetaValue";

        /// <summary>
        /// Most characters one OWP password byte takes as decimal text (0..255).
        /// </summary>
        public const int Password_Length = 3;

        public const byte Zero = 0;

        /// <summary>
        /// Bits in one byte, e.g. of a test mask.
        /// </summary>
        public const int Bits = 8;

        /// <summary>
        /// Joins a device name and its version into one device key.
        /// </summary>
        public const string SPACE_OPERATOR = " ";

        /// <summary>
        /// Separator of the entries of a comma-separated list.
        /// </summary>
        public const string COMMA = ",";
    }
}
