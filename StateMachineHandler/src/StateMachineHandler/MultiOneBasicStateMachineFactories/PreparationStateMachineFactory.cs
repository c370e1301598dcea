/*
 * Builds the state machine for the preparation flow, which prepares the system, then lets the user
 * choose an action, then stops. Each step is an activity registered under a string id, and the ids
 * set on each transition choose the next activity for success, failure or retry. Every activity
 * gets the same storage object and wait-for-user flag, so they share state through that storage.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using System.Collections.Generic;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    public class PreparationStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string CHOOSE_ACTION = "ChooseAction";
        protected const string FAIL_STOP = "FailStop";
        protected const string STOP = "Stop";

        /// <summary>
        /// The ignoreWarnings argument is not passed to any activity in this flow.
        /// </summary>
        public StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var stateMachine = new StateMachine();

            stateMachine.StartActivityId = PREPARE_SYSTEM;

            // A retry outcome from preparation runs the same activity again, so preparation
            // repeats until it reports success or failure.
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHOOSE_ACTION,
                OnFailure = FAIL_STOP,
                OnRetry = PREPARE_SYSTEM
            });

            // Choosing an action is the last working step: success goes to STOP, and failure goes
            // to FAIL_STOP, which uses the MultiOneBasic stop activity.
            stateMachine.AddTransition(CHOOSE_ACTION, new Transition(new ChooseActionActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = STOP,
                OnFailure = FAIL_STOP
            });

            stateMachine.AddTransition(STOP, new Transition(new WorkflowActivities.Generic.StopActivity(workflowStorage, waitForUserInput)));
            stateMachine.AddTransition(FAIL_STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));

            // STOP is both the only final activity and the shutdown activity.
            stateMachine.FinalActivitiesIds = new List<string>() { STOP };
            stateMachine.ShutdownActivityId = STOP;


            return stateMachine;
        }

        /// <summary>
        /// Left empty, so a machine built here is used as built.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput)
        { }
    }
}
