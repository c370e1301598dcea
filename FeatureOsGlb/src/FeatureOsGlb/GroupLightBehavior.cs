namespace FeatureOsGlb
{
    /// <summary>
    /// How the lights of a group behave; no file gives the member values, so they count from 0.
    /// </summary>
    public enum GroupLightBehavior : byte
    {
        FlashAndColors,
        SteadyAndColors
    }
}
