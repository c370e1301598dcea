using System.Linq;
using DeviceLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using Utility;
using CommLayer;
using Traceability;

/// <summary>
/// A traceability session that does nothing.
/// Provides null implementations for all the supported methods.
/// </summary>
internal class TraceabilityStubController : TraceabilitySessionBase
{
    #region Properties ----------------------------------

    /// <summary>
    /// Callers must handle a null form here, unlike the other controller, which returns an empty
    /// instance.
    /// </summary>
    internal override TraceabilityFormData FormData
    {
        get { return null; }
    }
    #endregion

    #region Methods ----------------------------------

    /// <summary>
    /// Opens a traceability session with a device.
    /// After a session was successfully opened a SessionStarted event will be received.
    /// </summary>
    /// <param name="commManager">The communication manager with a connection to the device.</param>
    /// <param name="node">The node with information about the device.</param>
    /// <param name="programmerType">The type of the programmer.</param>
    /// <param name="interfaceType">The type of the interface.</param>
    /// <param name="programmerVersion">The programmer version.</param>
    /// <param name="orderString">A string containing the user typed order.</param>
    /// <param name="verifySessionData">True to open the session in verify mode.</param>
    internal override void RunProgrammingSession(ICommunicationManager commManager, NetworkNode node,
        TraceabilityProgrammerType programmerType,
        TraceabilityInterfaceType interfaceType, SimpleVersion programmerVersion,
        string orderString, bool verifySessionData)
    {
        // Same mapping as the other controller: true selects Verify, false selects Program.
        TraceabilitySessionMode sessionMode = verifySessionData ?
            TraceabilitySessionMode.Verify : TraceabilitySessionMode.Program;

        // The connection, node, versions and order string are ignored; only the mode reaches the
        // event, and it is raised before this method returns.
        this.RaiseSessionStarted(sessionMode, false);
    }

    /// <summary>
    /// Start a flow to read a log message from a device.
    /// After the message is read a LogRead event will be received.
    /// </summary>
    /// <param name="commManager">The communication manager with a connection to the device.</param>
    /// <param name="node">The node with information about the device.</param>
    internal override void ReadTraceabilityLog(ICommunicationManager commManager, NetworkNode node)
    {
        // The log read always finishes at once with false and never contacts the device.
        this.RaiseTraceabilityLogRead(new TraceabilityEventArgs(false));
    }
    #endregion
}
