using System.Collections.Generic;

namespace FeatureSrBridgeRelaySwitchedOutput
{
    /// <summary>
    /// Provides the feature's configuration defaults.
    /// </summary>
    public static class SrBridgeRelaySwitchedOutputViewModelDefaults
    {
        /// <summary>
        /// The known relay behaviours by the value written to the driver; the keys are the ones the
        /// view model's range comment names (0, 1 and 4). Builds a new dictionary on each read, so
        /// callers can change the result without affecting others.
        /// </summary>
        public static Dictionary<byte, string> RelayBehavior
        {
            get
            {
                var behaviors = new Dictionary<byte, string>();

                behaviors.Add(0, "Behavior 0");
                behaviors.Add(1, "Behavior 1");
                behaviors.Add(4, "Behavior 4");

                return behaviors;
            }
        }
    }
}
