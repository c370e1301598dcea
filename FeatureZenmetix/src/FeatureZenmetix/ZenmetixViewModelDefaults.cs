namespace FeatureZenmetix
{
    using System.Collections.Generic;

    /// <summary>
    /// ZenmetixViewModelDefaults class for zenmetix feature
    /// </summary>
    public static class ZenmetixViewModelDefaults
    {
        /// <summary>
        /// Gets list of modes
        /// </summary>
        public static Dictionary<int, string> Modes
        {
            get
            {
                // A new dictionary is built on every access, so callers can modify the result
                // without changing the defaults, and each access allocates.
                var modes = new Dictionary<int, string>();
                // Insertion order matters: the default mode is the first key, 1.
                modes.Add(1, "On/OFF");
                modes.Add(0, "Mode DC");
                return modes;
            }
        }
    }
}
