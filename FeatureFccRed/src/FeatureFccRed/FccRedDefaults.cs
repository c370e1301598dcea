/*
 * Holds the FccRed constants and lookup tables that map interface, test and dimming codes to
 * display strings, together with the channel choices for each wireless interface. The two channel
 * dictionaries are built once from the inclusive min and max constants, and GetInterfaceChannels
 * chooses between them by interface code.
 */
using System.Collections.Generic;

namespace FeatureFccRed
{
    public static class FccRedDefaults
    {
        public const byte INTERFACE_ZIGBEE = 0;
        public const byte INTERFACE_BLE = 1;
        public const int ZIGBEE_CHANNEL_MIN = 11;
        public const int ZIGBEE_CHANNEL_MAX = 26;
        public const int BLE_CHANNEL_MIN = 0;
        public const int BLE_CHANNEL_MAX = 39;
        public const int LIGHT_LEVEL_MIN = 0;
        public const int LIGHT_LEVEL_MAX = 100;

        public static readonly Dictionary<int, string> WirelessInterfaces = new Dictionary<int, string>
        {
            { INTERFACE_ZIGBEE, Strings.ResourceStringEighteen},
            { INTERFACE_BLE, Strings.ResourceStringOne}
        };

        public static readonly Dictionary<int, string> SupportedTests = new Dictionary<int, string>
        {
            { 1, Strings.ResourceStringNine },
            { 3, Strings.ResourceStringFourteen },
            { 4, Strings.ResourceStringEleven },
            { 5, Strings.ResourceStringTen },
            { 6, Strings.ResourceStringThirteen },
            { 2, Strings.ResourceStringTwelve }
        };

        public static readonly Dictionary<int, string> DimmingLevelConfiguration = new Dictionary<int, string>
        {
            { 0, "Set value of dimming level (0 to 100%)" },
            { 1, "Get present value of dimming level" },
            { 7, "Set value of dimming level (0 to 100%)" },
            { 8, "Get present value of dimming level" },
        };

        /// <summary>
        /// Zigbee channels 11 to 26 give 16 entries and BLE channels 0 to 39 give 40; the same two
        /// instances are handed out on every lookup.
        /// </summary>
        public static Dictionary<int, string> ZIGBEE_CHANNEL_LIST { get; } = GetChannelRange(ZIGBEE_CHANNEL_MIN, ZIGBEE_CHANNEL_MAX);

        public static Dictionary<int, string> BLE_CHANNEL_LIST { get; } = GetChannelRange(BLE_CHANNEL_MIN, BLE_CHANNEL_MAX);

        /// <summary>
        /// Code 0 gives the Zigbee list and 1 the BLE list; any other code gets a new one-entry
        /// dictionary whose key 0 maps to the not-supported text.
        /// </summary>
        public static Dictionary<int, string> GetInterfaceChannels(byte selectedInterface) => selectedInterface == INTERFACE_ZIGBEE
                                                                                                  ? ZIGBEE_CHANNEL_LIST
                                                                                                  : selectedInterface == INTERFACE_BLE
                                                                                                      ? BLE_CHANNEL_LIST
                                                                                                      : new Dictionary<int, string> {{0, Strings.CHANNEL_NOT_SUPPORTED}};

        #region Private Methods
        /// <summary>
        /// Both ends are inclusive and each key maps to its own decimal text, so (11, 26) yields 16
        /// entries, from 11 mapped to "11" up to 26 mapped to "26".
        /// </summary>
        private static Dictionary<int, string> GetChannelRange(int start, int end)
        {
            var range = new Dictionary<int, string>(end - start);

            for (var counter = start; counter <= end; counter++)
                range.Add(counter, $"{counter}");

            return range;
        }
        #endregion
    }
}
