/*
 * Event arguments that pass one integer light level to event handlers.
 */
using System;

namespace FeatureDynadimmer
{
    public class DemoEventArgs : EventArgs
    {
        public int LightLevel { get; set; }
    }
}
