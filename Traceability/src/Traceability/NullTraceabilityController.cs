using System;
using System.Linq;
using DeviceLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using Utility;
using CommLayer;

namespace Traceability
{
    /// <summary>
    /// A traceability controller that does nothing.
    /// Provides null implementations for all the supported methods.
    /// </summary>
    public class NullTraceabilityController : ITraceabilityController
    {
        #region Public Events ----------------------------------

        /// <summary>Called when a session started.</summary>
        public event EventHandler<TraceabilitySessionEventArgs> SessionStarted;

        /// <summary>Called when a log read finished.</summary>
        public event EventHandler<TraceabilityEventArgs> LogRead;
        #endregion

        #region Public Properties ----------------------------------

        /// <summary>
        /// Each read returns a new, empty form instance, so changes made by a caller are never kept
        /// and two reads never return the same object.
        /// </summary>
        public TraceabilityFormData TraceabilityData
        {
            get { return new TraceabilityFormData(); }
        }
        #endregion

        #region Public Methods ----------------------------------

        /// <summary>
        /// Opens a traceability session with a device.
        /// After a session was successfully opened a SessionStarted event will be received.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="programmerType">The type of the programmer.</param>
        /// <param name="verifySessionData">True to open the session in verify mode.</param>
        public void StartSession(IDevice device, TraceabilityProgrammerType programmerType,
            bool verifySessionData)
        {
            // The event is raised synchronously, before StartSession returns, so handlers run on
            // the caller's thread and must not expect to be subscribed later or to run after the
            // call.
            this.OnSessionStartedEvent(verifySessionData);
        }

        /// <summary>
        /// Start a flow to read a log message from a device.
        /// After the message is read a LogRead event will be received.
        /// </summary>
        /// <param name="device">The device.</param>
        public void ReadTraceabilityLog(IDevice device)
        {
            // The false passed here is the only result a log read ever reports; handlers run
            // synchronously, before this method returns.
            this.OnLogReadEvent(new TraceabilityEventArgs(false));
        }
        #endregion

        #region Private Methods ----------------------------------

        /// <summary>
        /// Raised when the session is successfully opened. Invokes the event handlers.
        /// </summary>
        /// <param name="verifySessionData">True if the session is in verify mode.</param>
        private void OnSessionStartedEvent(bool verifySessionData)
        {
            // With no subscribers nothing is raised and the call has no other effect, so a session
            // start made before subscribing is lost.
            if (this.SessionStarted != null)
            {
                // verifySessionData maps directly to the mode: true gives Verify, false gives
                // Program.
                TraceabilitySessionMode sessionMode = verifySessionData ?
                    TraceabilitySessionMode.Verify : TraceabilitySessionMode.Program;

                // The second argument is always false for this controller, whatever the device or
                // programmer type.
                this.SessionStarted(this, new TraceabilitySessionEventArgs(sessionMode, false));
            }
        }

        /// <summary>
        /// raised when the Log is read. Invokes the event handlers.
        /// </summary>
        /// <param name="traceabilityEventArgs">TraceabilityEventArgs</param>
        private void OnLogReadEvent(TraceabilityEventArgs traceabilityEventArgs)
        {
            // Reading the field twice means a handler removed on another thread between the check
            // and the call could leave it null; calls are expected from one thread.
            if (this.LogRead != null)
            {
                this.LogRead(this, traceabilityEventArgs);
            }
        }
        #endregion
    }
}
