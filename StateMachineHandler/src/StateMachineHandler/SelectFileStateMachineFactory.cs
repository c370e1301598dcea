using System.Collections.Generic;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using ActivitiesExecutor;
using WorkflowActivities;
using FeaturesHandler.Activity;

namespace StateMachineHandler
{
    /// <summary>
    /// This factory builds a minimal machine that only lets the operator choose a feature file and
    /// then stops, with no device handling.
    /// </summary>
    class SelectFileStateMachineFactory : IAbstractStateMachineFactory
    {
        private const string PREPARE_SYSTEM = "PrepareSystem";
        private const string SELECT_FEATURE_FILE = "SelectFeatureFile";
        /// <summary>
        /// This id is "STOP", unlike "Stop" in the production factory. Ids are only looked up
        /// within one machine, so the two do not clash.
        /// </summary>
        private const string STOP = "STOP";

        /// <summary>
        /// Creates the state machine which a handler will use when processing a workflow.
        /// </summary>
        /// <param name="workflowStorage">A workflow storage that can be filled with content by activities during their execution.</param>
        /// <param name="waitForUserInput">Whether to skip time consuming actions that can be replaced otherwise.</param>
        /// <returns>A newly created state machine than can be started.</returns>
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var stateMachine = new StateMachine();

            stateMachine.AddTransition(PREPARE_SYSTEM,
                new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = SELECT_FEATURE_FILE,
                    OnFailure = STOP
                });

            // Both failure and cancel loop back to the picker, so this machine reaches STOP only
            // after a file has been opened successfully.
            stateMachine.AddTransition(SELECT_FEATURE_FILE,
                new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = STOP,
                    OnFailure = SELECT_FEATURE_FILE,
                    OnCancel = SELECT_FEATURE_FILE
                });

            stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));

            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string> { STOP };
            stateMachine.ShutdownActivityId = STOP;

            return stateMachine;
        }

        /// <summary>
        /// No mode-specific changes apply here. The machine is used exactly as GetStateMachine
        /// builds it.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {

        }
    }
}
