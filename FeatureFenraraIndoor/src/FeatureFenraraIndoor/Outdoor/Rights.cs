namespace FeatureFenraraIndoor.Outdoor
{
    /// <summary>
    /// Mask handed to an outdoor parameter; no file gives the member's value, so it counts from 0.
    /// </summary>
    internal static class Rights
    {
        internal const ulong Realtime = 0;
    }
}
