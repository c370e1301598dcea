/*
 * Runs traceability sessions and traceability log reads on a device through the communication
 * manager, and reports each outcome as an event. Each public call first checks whether the device
 * supports traceability. If it does not, the call raises its completion event at once. Otherwise
 * it resolves the network node, creates a fresh strategy from the factory, and attaches a handler
 * that detaches itself and re-raises the result. It then starts the operation. Because the
 * strategy field is replaced on every supported call, TraceabilityData reflects the latest session
 * or log read.
 */
using System;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using Utility;

namespace Traceability
{
    public class TraceabilityController : ITraceabilityController
    {
        #region Event Handlers

        public event EventHandler<TraceabilitySessionEventArgs> SessionStarted;
        public event EventHandler<TraceabilityEventArgs> LogRead;

        #endregion

        private readonly ICommunicationManager _commManager;
        private TraceabilitySessionBase _traceabilityStrategy;
        private readonly LicenseComponentBase _privilegesAdapter;

        public TraceabilityController(ICommunicationManager commManager)
        {
            _commManager = commManager;
            _privilegesAdapter = new PrivilegesManager();
        }

        /// <summary>
        /// Gets the traceability data that was last read from the device.
        /// </summary>
        public TraceabilityFormData TraceabilityData
        {
            // Requires that StartSession or ReadTraceabilityLog has first got past the support
            // check; until then the strategy field is null.
            get { return _traceabilityStrategy.FormData; }
        }

        /// <summary>
        /// Starts a traceability session.
        /// </summary>
        /// <param name="device">The target device. null means single device mode.</param>
        /// <param name="verifySessionData">Is session data verification required for <paramref name="programmerType"/> and this session type.</param>
        public void StartSession(IDevice device, TraceabilityProgrammerType programmerType, bool verifySessionData)
        {
            // An unsupported device still reports success: the event fires with success true and a
            // mode taken from verifySessionData, and the device is never contacted.
            if (!GetSupportsTraceability(device))
            {
                OnSessionStarted((verifySessionData ? TraceabilitySessionMode.VerifySessionData : TraceabilitySessionMode.None), true);
                return;
            }
            
            NetworkNode node = GetNetworkNode(device);

            SimpleVersion applicationVersion = AssemblyInfo.GetApplicationVersionSimple();
            // Throws ArgumentException for an unmapped comm type before any strategy is created,
            // so the previous strategy stays in place.
            TraceabilityInterfaceType interfaceType = GetInterfaceType(_commManager.CurrentCommType);
            string applicationKeyControlNumber = string.Empty;

            // The new instance replaces the field, so the handlers below and TraceabilityData all
            // refer to it.
            _traceabilityStrategy = ProgrammerFactory.Create(_commManager);
            // Subscribing before the run means a status change raised during RunProgrammingSession
            // is still caught.
            _traceabilityStrategy.SessionStatusChanged += SetSessionResult;
            _traceabilityStrategy.RunProgrammingSession(_commManager, node, programmerType, interfaceType, applicationVersion, applicationKeyControlNumber, verifySessionData);
        }

        /// <summary>
        /// Starts reading the traceability log from the target device.
        /// </summary>
        /// <param name="device">The target device. null means single device mode.</param>
        public void ReadTraceabilityLog(IDevice device)
        {
            if (!GetSupportsTraceability(device))
            {
                // Unlike StartSession, an unsupported device here produces a failed result.
                OnLogRead(new TraceabilityEventArgs(false));
                return;
            }

            NetworkNode node = GetNetworkNode(device);

            _traceabilityStrategy = ProgrammerFactory.Create(_commManager);
            // The delegate resolves to the two-argument OnLogRead overload, which matches the
            // event's handler signature.
            _traceabilityStrategy.TraceabilityLogReceived += OnLogRead;
            _traceabilityStrategy.ReadTraceabilityLog(_commManager, node);
        }

        /// <summary>
        /// Gets whether the <paramref name="device"/> supports traceability/session data.
        /// </summary>
        private bool GetSupportsTraceability(IDevice device)
        {
            // A null device means single-device mode, which is treated as supported. For a real
            // device, a missing property value counts as unsupported.
            return device == null ? true : device.DeviceProperties.SupportsZentevikTraceability.GetValueOrDefault();
        }

        private NetworkNode GetNetworkNode(IDevice device)
        {
            // In single-device mode, the node is the one selected in the network layout for the
            // current comm type.
            return device == null ? _commManager.GetNetworkLayout(_commManager.CurrentCommType).SelectedNode : device.Node;
        }

        private void SetSessionResult(object sender, TraceabilitySessionEventArgs eventArgs)
        {
            // Detaching first makes this a one-shot handler, so later status changes are not
            // forwarded again.
            _traceabilityStrategy.SessionStatusChanged -= SetSessionResult;
            OnSessionStarted(eventArgs.SessionMode, eventArgs.Success);
        }

        private void OnLogRead(object sender, TraceabilityEventArgs traceabilityEventArgs)
        {
            _traceabilityStrategy.TraceabilityLogReceived -= OnLogRead;
            OnLogRead(traceabilityEventArgs);
        }

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void OnSessionStarted(TraceabilitySessionMode sessionMode, bool success)
        {
            if (SessionStarted == null)
            {
                return;
            }

            SessionStarted(this, new TraceabilitySessionEventArgs(sessionMode, success));
        }

        private void OnLogRead(TraceabilityEventArgs traceabilityEventArgs)
        {
            if (LogRead == null)
            {
                return;
            }

            LogRead(this, traceabilityEventArgs);
        }

        /// <summary>
        /// Both Invalid and View map to None. Any value not listed throws.
        /// </summary>
        private TraceabilityInterfaceType GetInterfaceType(CommType commType)
        {
            switch (commType)
            {
                case CommType.Internet:
                    return TraceabilityInterfaceType.Internet;
                case CommType.SerialPort:
                    return TraceabilityInterfaceType.Rs232;
                case CommType.USB:
                    return TraceabilityInterfaceType.Usb;
                case CommType.Bootloader:
                    return TraceabilityInterfaceType.BootloaderComm;
                case CommType.Wireless:
                    return TraceabilityInterfaceType.Wireless;
                case CommType.Invalid:
                    return TraceabilityInterfaceType.None;
                case CommType.View:
                    return TraceabilityInterfaceType.None;
                case CommType.Interpreter:
                    return TraceabilityInterfaceType.DataInterpreter;
                default:
                    throw new ArgumentException();
            }
        }
    }
}
