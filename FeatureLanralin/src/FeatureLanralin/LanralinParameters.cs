namespace FeatureLanralin
{
    /// <summary>
    /// Collection of all read only Lanralin feature parameters.
    /// </summary>
    public static class LanralinParameters
    {
        /// <summary>
        /// Gets the Lanralin value.
        /// </summary>
        public static string LanralinValue
        {
            // The key string is a fixed literal, so every caller sees the same value on every
            // read.
            get
            {
                return "LanralinValue";
            }
        }
    }
}
