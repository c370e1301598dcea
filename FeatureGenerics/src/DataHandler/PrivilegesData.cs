/*
 * Four flags allowing or denying reads and writes of enabled state and of configuration; the type
 * is marked obsolete.
 */
using System;

namespace FeatureGenerics.DataHandler
{
    [Obsolete("We should handle the privileges different for the classes that now use this container")]
    public class PrivilegesData
    {
        public bool AllowEnabledRead { get; set; }
        public bool AllowEnabledWrite { get; set; }
        public bool AllowConfigurationRead { get; set; }
        public bool AllowConfigurationWrite { get; set; }
    }
}
