namespace MultiOne.Properties
{
    /// <summary>
    /// Captions the summaries take by name. The program ships no resource entry for them, so each
    /// text is the one its name gives.
    /// </summary>
    internal static class StringResource
    {
        /// <summary>
        /// Caption of the multi-channel DALI 102 summary.
        /// </summary>
        internal static string MULTI_INSTANCE_DALI102MC => "DALI 102 multi channel";
    }
}
