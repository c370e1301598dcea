namespace FeatureTouchAndDim
{
    public sealed partial class TouchAndDimViewModel
    {
        /// <summary>
        /// Colour temperature marks the power-on CCT read uses (written anew: no file holds them).
        /// No file gives their values; each is the minimum of the value, 0.
        /// </summary>
        public static class ColorTemp
        {
            public const int MinCCT = 0;
            public const int IgnoreMinCCT = 0;
        }
    }
}
