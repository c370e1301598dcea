/*
 * Event arguments that carry a single integer light level.
 */
using System;

namespace FeatureDynadimmerDualChannel
{
    public class DemoEventArgs : EventArgs
    {
        public int LightLevel
        { get; set; }
    }
}
