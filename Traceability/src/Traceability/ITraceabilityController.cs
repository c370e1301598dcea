using System;
using DeviceLayerInterface;

namespace Traceability
{
    /// <summary>
    /// Records a traceability session on a device and reports its outcome through SessionStarted.
    /// </summary>
    public interface ITraceabilityController
    {
        event EventHandler<TraceabilitySessionEventArgs> SessionStarted;

        /// <param name="device">The target device. null means single device mode.</param>
        void StartSession(IDevice device, TraceabilityProgrammerType programmerType, bool verifySessionData);
    }
}
