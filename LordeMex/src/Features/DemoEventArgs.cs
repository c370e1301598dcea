using System;

namespace LordeMex.Features
{
    /// <summary>
    /// Carries the light level that the Dynadimmer graph's demo shows.
    /// </summary>
    public class DemoEventArgs : EventArgs
    {
        public int LightLevel { get; set; }
    }
}
