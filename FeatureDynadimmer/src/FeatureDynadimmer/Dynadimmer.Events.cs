/*
 * Raises DemoPowerLevelChanged with the current DemoLightLevel whenever OnDemoPowerLevelChanged
 * runs.
 */
using System;

namespace FeatureDynadimmer
{
    public partial class DynadimmerViewModel
    {
        public event EventHandler<DemoEventArgs> DemoPowerLevelChanged;

        private void OnDemoPowerLevelChanged()
        {
            // Reading the event into a local first means it is checked and invoked as one value.
            var handler = DemoPowerLevelChanged;
            handler?.Invoke(this, new DemoEventArgs { LightLevel = DemoLightLevel });
        }
    }
}
