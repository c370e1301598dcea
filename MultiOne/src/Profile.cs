using System;

namespace MultiOne
{
    /// <summary>
    /// Class to distribute profile for MultiOne
    /// and the plugins that use it.
    /// </summary>
    public static class Profile
    {
        /// <summary>
        /// Retrieves the current profile of the application.
        /// </summary>
        /// <returns>Enum value for the current profile.</returns>
        public static Utility.ApplicationProfile GetApplicationProfile()
        {
            // Always returns LightWeight here, so every caller sees that edition.
            return Utility.ApplicationProfile.LightWeight;
        }
    }
}
