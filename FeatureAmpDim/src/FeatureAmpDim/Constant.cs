namespace FeatureAmpDim
{
    /// <summary>
    /// Limits and level scale of the AMP DIM LED script. No file gives them: the limits are the full
    /// range of what the script writes (a level one byte, a voltage a 16-bit word, which it converts
    /// as a signed one), and the levels are written unscaled.
    /// </summary>
    internal static class Constant
    {
        internal const double GAIN = 1;
        internal const int START_LEVEL = 0;
        internal const int MAX_LEVEL = byte.MaxValue;
        internal const int MIN_LEVEL_VOLTAGE = 0;
        internal const int MAX_VOLTAGE = short.MaxValue;
        internal const int MIN_STOP_VOLTAGE = 0;
        internal const int MAX_STOP_VOLTAGE = short.MaxValue;
    }
}
