/*
 * Chooses which state-machine builder a GUI run uses from the communication type, the last
 * execution result and the device configuration mode, and defines the identify-only builder that
 * the command-line factory also uses. WorkflowStateMachineFactory makes its choice once in the
 * constructor and passes both calls on to that builder. The identify-only builder chains
 * PrepareSystem, InitializeCommunication, Identify, LogDeviceProperties, FinalizeCommunication,
 * then Stop, and any failure goes to Stop.
 */
using System;
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;
using CommLayerInterface;
using DevLayer.Activity;
using Scheduler.Activity;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

namespace StateMachineHandler.WorkflowGuiStateMachineFactories
{
    public class WorkflowStateMachineFactory
    {    
        private readonly IAbstractStateMachineFactory _currentStateMachineFactory;

        /// <summary>
        /// The checks run in order and the first match wins. For example, Serial with
        /// ExecutionDone.Stop and mode None gives the select-file builder, while Serial with mode
        /// None and any other ExecutionDone value gives DeviceConfigurationStateModifier.
        /// </summary>
        public WorkflowStateMachineFactory(CommType commType, ExecutionDone executionDone, DeviceConfigurationMode deviceConfigurationMode)
        {
            // IP is excluded here so that an IP run always reaches its own builder below, whatever
            // its execution result.
            if ((executionDone == ExecutionDone.Identify || executionDone == ExecutionDone.Stop)
                && deviceConfigurationMode == DeviceConfigurationMode.None
                && commType != CommType.IP)
            {
                _currentStateMachineFactory = new SelectFileStateMachineFactory();
                return;
            }

            // Because IP returns here, the switch below only has to handle serial types.
            if (commType == CommType.IP)
            {
                _currentStateMachineFactory = new WorkflowStateMachineFactory2();
                return;
            }

            switch (commType)
            {
                case CommType.Serial:
                    if (deviceConfigurationMode == DeviceConfigurationMode.None)
                        _currentStateMachineFactory = new DeviceConfigurationStateModifier();
                    else
                        _currentStateMachineFactory = new global::WorkflowStateMachineFactory();
                    return;
                case CommType.VirtualSerial:
                    if (deviceConfigurationMode == DeviceConfigurationMode.None)
                        _currentStateMachineFactory = new ConfigurationStateMachineModifier();
                    else
                        _currentStateMachineFactory = new ProductionStateMachineFactory();
                    return;
                // Values other than Serial, VirtualSerial and IP end up here and throw
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(nameof(commType), Strings.LocalizedString);
            }
        }

        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            return _currentStateMachineFactory.GetStateMachine(workflowStorage, waitForUserInput, ignoreWarnings);
        }

        public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {
            _currentStateMachineFactory.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);
        }
    }
}

internal class IdentifyOnlyStateMachineFactory : StateMachineHandler.IAbstractStateMachineFactory
{
    private const string STOP = "Stop";
    private const string IDENTIFY = "Identify";
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";

    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        var stateMachine = new StateMachine();
        // Identify runs under the Engineering profile, and it is the only step in this machine
        // that receives ignoreWarnings.
        stateMachine.AddTransition(IDENTIFY, new Transition(new IdentifyDeviceActivity(workflowStorage,waitForUserInput,ignoreWarnings,ApplicationProfile.Engineering))
        {
            OnSuccess = LOG_DEVICE_PROPERTIES,
            OnFailure = STOP
        });

        stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = INITIALIZE_COMMUNICATION,
            OnFailure = STOP
        });

        // LogDeviceProperties is given a fixed true as its second argument instead of the caller's
        // waitForUserInput.
        stateMachine.AddTransition(LOG_DEVICE_PROPERTIES, new Transition(new LogDevicePropertiesActivity(workflowStorage, true))
        {
            OnSuccess = FINALIZE_COMMUNICATION,
            OnFailure = STOP
        });

        stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = IDENTIFY,
            OnFailure = STOP
        });

        // A failed close is routed to Stop as well.
        stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = STOP,
            OnFailure = STOP
        });

        // Stop is the only final state.
        stateMachine.FinalActivitiesIds = new List<string> { STOP };
        stateMachine.StartActivityId = PREPARE_SYSTEM;

        return stateMachine;
    }

    /// <summary>
    /// There are no optional steps, so this leaves the machine unchanged and a command-line
    /// identify-only run is never modified.
    /// </summary>
    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
    }
}
