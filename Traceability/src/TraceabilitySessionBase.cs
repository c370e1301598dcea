/*
 * Abstract base for traceability sessions: subclasses supply form data, run a programming session
 * and read the traceability log, while two protected helpers raise the status and log events for
 * subscribers. Each helper copies the event delegate into a local before the null check, so a
 * subscriber removed on another thread between the check and the call cannot lead to invoking
 * null.
 */
using System;
using CommLayer;
using DeviceLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using Traceability;
using Utility;

internal abstract class TraceabilitySessionBase
{
    internal event EventHandler<TraceabilitySessionEventArgs> SessionStatusChanged;

    internal event EventHandler<TraceabilityEventArgs> TraceabilityLogReceived;

    internal abstract TraceabilityFormData FormData { get; }

    internal abstract void RunProgrammingSession(
        ICommunicationManager commManager,
        NetworkNode node,
        TraceabilityProgrammerType programmerType,
        TraceabilityInterfaceType interfaceType,
        SimpleVersion programmerVersion,
        string orderString,
        bool verifySessionData);

    internal abstract void ReadTraceabilityLog(ICommunicationManager commManager, NetworkNode node);

    // http://stackoverflow.com/questions/786383/c-sharp-events-and-thread-safety
    protected void RaiseSessionStarted(TraceabilitySessionMode sessionMode, bool success)
    {
        EventHandler<TraceabilitySessionEventArgs> handler = SessionStatusChanged;

        if (handler == null)
        {
            // With no subscribers, the event args object is never constructed.
            return;
        }

        handler(this, new TraceabilitySessionEventArgs(sessionMode, success));
    }

    protected void RaiseTraceabilityLogRead(TraceabilityEventArgs traceabilityEventArgs)
    {
        EventHandler<TraceabilityEventArgs> handler = TraceabilityLogReceived;

        if (handler == null)
        {
            return;
        }

        handler(this, traceabilityEventArgs);
    }
}
