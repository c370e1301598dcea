/*
 * Builds the state machine for the start action: a single chain of activities that prepares the
 * system, waits for a device, opens NFC communication, identifies the device, sets up and writes
 * feature data, verifies it, then closes communication and loops back to wait for the next device.
 * Every activity gets the same workflowStorage instance and waitForUserInput flag, so later steps
 * can read what earlier steps stored there. A failure in any step goes to Stop. Stop is the only
 * final activity and also the shutdown activity.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using System;
using Traceability.Activity;
using Utility;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using Security.Activity;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    /// <summary>
    /// Each call to GetStateMachine creates a new StateMachine with its own activity objects, so
    /// machines built from separate calls share nothing but the storage passed in.
    /// </summary>
    public class StartActionStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        /// <summary>
        /// These ids are the keys passed to AddTransition, and every OnSuccess, OnFailure, OnCancel
        /// and OnRetry target must match one of them. They are protected, so derived factories can
        /// refer to the same states.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_START = "WaitForDeviceToStart";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string INITIALIZE_FEATURES_TO_WRITE = "InitializeFeaturesToWrite";
        protected const string CREATE_LANRALIN_FEATURE = "CreateLanralinFeature";
        protected const string HANDLE_OWP = "HandleOemWriteProtection";
        protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
        protected const string TRACEABILITY = "Traceability";
        protected const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
        protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
        protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
        protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string DONE_AND_WAIT_FOR_DEVICE_TO_START = "DoneAndWaitForDeviceToStart";
        protected const string STOP = "Stop";
        /// <summary>
        /// Every OnCancel target uses this property while OnFailure uses STOP directly; both
        /// currently resolve to the Stop state.
        /// </summary>
        private static string cancelOrFinalStep => STOP;

        /// <summary>
        /// ignoreWarnings is used only by the identify step, while waitForUserInput goes to every
        /// activity.
        /// </summary>
        public StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var stateMachine = new StateMachine();
            // Sets the step and GUI message to Identify with an empty text before any activity
            // runs, so the storage already holds a step name when the machine starts.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), Step.Identify), string.Empty);
            // Only the preparation step defines OnRetry, which runs PrepareSystem again. It has no
            // OnCancel target.
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnFailure = STOP,
                OnRetry = PREPARE_SYSTEM
            });
            stateMachine.AddTransition(WAIT_FOR_DEVICE_TO_START, new Transition(new WaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY_DEVICE,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            // Besides the shared arguments, this step receives ignoreWarnings and
            // ApplicationProfile.FeatureLockReader.
            stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.FeatureLockReader))
            {
                OnSuccess = INITIALIZE_FEATURES_TO_WRITE,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            
            stateMachine.AddTransition(INITIALIZE_FEATURES_TO_WRITE, new Transition(new InitializeFeaturesToWriteActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CREATE_LANRALIN_FEATURE,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(CREATE_LANRALIN_FEATURE, new Transition(new CreateLanralinFeatureActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = HANDLE_OWP,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(HANDLE_OWP, new Transition(new HandleOwpSimplifiedWorkflowActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_ACCESS_LEVEL,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            // The access level is set before traceability and the feature writes, and it is reset
            // only after verification. A failure or cancel between these steps goes straight to
            // Stop and skips ResetAccessLevel.
            stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = TRACEABILITY,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_FEATURE_WRITE_FLAGS,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS, new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WRITE_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = cancelOrFinalStep
            });
            // Writing runs only after SetFeatureWriteFlags succeeds, and VerifyFeatureData runs
            // only after the write succeeds.
            stateMachine.AddTransition(WRITE_FEATURE_DATA, new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VERIFY_FEATURE_DATA,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_ACCESS_LEVEL,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_WAIT_FOR_DEVICE_TO_START,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            // On success the chain returns to WaitForDeviceToStart rather than PrepareSystem. Each
            // further device repeats the steps from waiting through finalizing without preparing
            // the system again.
            stateMachine.AddTransition(DONE_AND_WAIT_FOR_DEVICE_TO_START, new Transition(new DoneAndWaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnCancel = cancelOrFinalStep,
                OnFailure = STOP
            });
            // Stop has no outgoing targets, so the chain ends here.
            stateMachine.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));
            // Execution starts at PrepareSystem. Stop is listed as the only final id and is also
            // used as the shutdown activity.
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string> { STOP };
            stateMachine.ShutdownActivityId = STOP;

            return stateMachine;
        }

        /// <summary>
        /// Leaves the given state machine unchanged.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneBasicStorage workflowStorage, bool waitForUserInput)
        {
        }
    }
}
