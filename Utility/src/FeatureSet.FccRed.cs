namespace Utility
{
    public static partial class FeatureSet
    {
        /// <summary>
        /// Values of the parameters of the FCC RED "set FRT net performance test parameters"
        /// command, as the FccRed view model takes them for its limits and defaults.
        /// </summary>
        public static class FccRed_SetFRTNetPerfTestParameters
        {
            public enum FRTTestID : byte
            {
                OptionalTestMask15 = 15
            }

            /// <summary>
            /// Radio band; the same numbers as the FccRed feature's interface list (0 and 1).
            /// </summary>
            public enum WirelessInterface : byte
            {
                TwoPointFourGHz = 0,
                ThreePointSixtyFiveGHz = 1
            }

            /// <summary>
            /// Channels of the 2.4 GHz band, each numbered as its name says.
            /// </summary>
            public enum TwoPointFourGHzChannel : byte
            {
                Channel1 = 1,
                Channel3 = 3,
                Channel13 = 13
            }

            /// <summary>
            /// Light level during the test; the same range (0 to 100) as the FccRed feature's
            /// light level limits.
            /// </summary>
            public enum LightLevel : byte
            {
                LightLevelOff = 0,
                LightLevelHigh = 100
            }
        }
    }
}
