using Utility;

namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Script ids of the self-contained emergency plug-in (written anew: no file holds it).
    /// </summary>
    internal static class SelfContainedEmergencyScriptIds
    {
        /// <summary>
        /// No file gives the id; it is the feature id, as for the other plug-ins whose script ids no file gives.
        /// </summary>
        internal static string UpdateSelfContainedEmergencyPrivileges => FeatureSet.SelfContainedEmergency.FeatureId;
    }
}
