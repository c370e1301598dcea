using System.Collections.Generic;

namespace FeatureLcu2070
{
    /// <summary>
    /// Enable Lcu2070 default values
    /// </summary>
    public static class Lcu2070ViewModelDefaults
    {
        /// <summary>
        /// Dictionary of supported group setting values and corresponding names for use in dialogs
        /// </summary>
        public static Dictionary<byte, string> GroupSettings
        {
            // Each read builds a new dictionary, so a caller that changes it never affects another
            // caller.
            get
            {
                var groupSettings = new Dictionary<byte, string>
                {
                    {0, "0x0"},
                    {255, "0xFF"},
                    {33, "0x21"},
                    {132, "0x84"},
                    {66, "0x42"},
                    {231, "0xE7"}
                };
                return groupSettings;
            }
        }
    }
}
