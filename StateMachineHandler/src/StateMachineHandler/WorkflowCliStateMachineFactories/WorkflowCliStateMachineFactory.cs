/*
 * Chooses, from the settings in a WorkflowStorage, which state-machine builder a command-line run
 * uses, and defines the builder for scheduled runs. CliStateMachineFactory makes the choice once
 * in its constructor and then passes GetStateMachine and ModifyStateMachine calls on to that
 * builder. The scheduler builder links steps by string ids into one chain: PrepareSystem,
 * InitializeCommunication, Traceability, LoadSchedule, CheckSchedule, ExecuteSchedule,
 * FinalizeCommunication, then Stop. Any failure jumps to Stop. ModifyStateMachine acts on a
 * machine that already holds these steps, so it has to follow GetStateMachine.
 */
using System.Collections.Generic;
using System.ComponentModel;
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

namespace StateMachineHandler.WorkflowCliStateMachineFactories
{
    /// <summary>
    /// The builder is fixed at construction, so changing the storage's flags afterwards does not
    /// switch to another builder.
    /// </summary>
    public class CliStateMachineFactory
    {
        private readonly IAbstractStateMachineFactory _currentStateMachineFactory;

        public CliStateMachineFactory(WorkflowStorage workflowStorage)
        {
            // IdentifyOnly is checked before the communication type and overrides it: with
            // IdentifyOnly set and Serial selected, the identify-only builder is still used.
            if (workflowStorage.IdentifyOnly)
            {
                _currentStateMachineFactory = new IdentifyOnlyStateMachineFactory();
                return;
            }

            var commType = workflowStorage.CommunicationType;

            switch (commType)
            {
                case CommType.Serial:
                    // On Serial, a null or empty scheduler file location gives the Dali
                    // command-line builder, and any non-empty path gives the scheduler builder.
                    if (string.IsNullOrEmpty(workflowStorage.SchedulerFileLocation))
                        _currentStateMachineFactory = new DaliCliStateMachineFactory();
                    else
                        _currentStateMachineFactory = new SchedulerStateMachineFactory();
                    return;
                case CommType.VirtualSerial:
                    _currentStateMachineFactory = new NfcStateMachineFactory();
                    return;
                // Any other communication type, such as IP, throws here, so outside identify-only
                // mode this path accepts only Serial and VirtualSerial.
                default:
                    throw new InvalidEnumArgumentException(Strings.LocalizedString, (int)workflowStorage.CommunicationType, typeof(CommType));
            }
        }
        
        /// <summary>
        /// The storage passed here is handed to the activities and can differ from the one used to
        /// pick the builder.
        /// </summary>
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

/// <summary>
/// Steps are registered in a different order from the one they run in. The run order comes from
/// following the OnSuccess links, starting at StartActivityId.
/// </summary>
internal class SchedulerStateMachineFactory : StateMachineHandler.IAbstractStateMachineFactory
{
    /// <summary>
    /// These ids are the keys that the OnSuccess and OnFailure targets refer to, so a target must
    /// match a registered id exactly.
    /// </summary>
    private const string PREPARE_SYSTEM = "PrepareSystem";
    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
    private const string TRACEABILITY = "Traceability";
    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    private const string STOP = "Stop";
    private const string EXECUTE_SCHEDULE = "ExecuteSchedule";
    private const string DALI_FACTORY_NEW = "DaliFactoryNew";
    private const string LOAD_SCHEDULE = "LoadSchedule";
    private const string CHECK_SCHEDULE = "CheckSchedule";

    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        var stateMachine = new StateMachine();
        stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = LOAD_SCHEDULE,
            OnFailure = STOP
        });

        stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = INITIALIZE_COMMUNICATION,
            OnFailure = STOP
        });

        // Stop has no outgoing links, so it is the step where every path ends.
        stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = STOP,
            OnFailure = STOP
        });

        stateMachine.AddTransition(LOAD_SCHEDULE, new Transition(new LoadScheduleFileActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = CHECK_SCHEDULE,
            OnFailure = STOP
        });

        stateMachine.AddTransition(CHECK_SCHEDULE, new Transition(new CheckSchedulerActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = EXECUTE_SCHEDULE,
            OnFailure = STOP
        });

        stateMachine.AddTransition(EXECUTE_SCHEDULE, new Transition(new ExecuteScheduleActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = FINALIZE_COMMUNICATION,
            OnFailure = STOP
        });

        stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = TRACEABILITY,
            OnFailure = STOP
        });

        // Stop is the only final state; a failed close is routed to Stop as well.
        stateMachine.FinalActivitiesIds = new List<string> { STOP };

        // Execution begins with PrepareSystem even though Traceability was registered first.
        stateMachine.StartActivityId = PREPARE_SYSTEM;

        return stateMachine;
    }

    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // When DaliFactoryNew is false, the machine is left exactly as GetStateMachine built it.
        if (!workflowStorage.DaliFactoryNew) return;

        // The new step continues into the existing traceability step, so the chain becomes
        // InitializeCommunication, DaliFactoryNew, Traceability.
        stateMachine.AddTransition(DALI_FACTORY_NEW, new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = TRACEABILITY,
            OnFailure = STOP
        });
        // Redirects only the success link of InitializeCommunication; its failure still goes to Stop. The step
        // must be added before it is linked to.
        stateMachine.ModifyTransition(INITIALIZE_COMMUNICATION, TransitionType.OnSuccess, DALI_FACTORY_NEW);
    }
}
