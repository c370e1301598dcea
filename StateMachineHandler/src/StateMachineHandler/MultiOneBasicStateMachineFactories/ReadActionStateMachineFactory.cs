/*
 * Builds the state machine that reads a value from a device over NFC. It prepares the system,
 * waits for a device, opens communication, identifies the device, reads its properties and the
 * value, closes communication and stops. Every failure and cancel route goes straight to STOP, so
 * STOP is the single exit. While wiring the transitions, the factory also writes into the shared
 * storage: it sets the step message, sets ReadLanralinValue and adds a property name to request.
 * These writes happen during construction, so the activities find the storage already set up when
 * they run.
 */
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using System;
using System.Collections.Generic;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace StateMachineHandler.MultiOneBasicStateMachineFactories
{
    public class ReadActionStateMachineFactory : IMultiOneBasicStateMachineFactory
    {
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_READ = "WaitForDeviceToRead";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        protected const string READ_LANRALIN_VALUE = "ReadLanralinValue";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string STOP = "Stop";

        private static string STEP_NAME { get { return nameof(Step.ReadLanralin); } }

        /// <summary>
        /// ignoreWarnings reaches only the identify activity. All other activities get just the
        /// storage and the wait flag.
        /// </summary>
        public StateMachine GetStateMachine(MultiOneBasicStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            StateMachine stateMachine = new StateMachine();
            stateMachine.StartActivityId = PREPARE_SYSTEM;

            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_READ,
                OnFailure = STOP,
                OnRetry = PREPARE_SYSTEM
            });
            // The storage is set up while the machine is being built, before any activity runs.
            // The step name shown to the user is ReadLanralin, with an empty message.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), Step.ReadLanralin), string.Empty);

            stateMachine.AddTransition(WAIT_FOR_DEVICE_TO_READ, new Transition(new WaitForDeviceToReadActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnCancel = STOP,
                OnFailure = STOP
            });
            // ReadLanralinValue is set to true several times during construction. Since nothing runs
            // between these assignments, only the final value (true) is seen by the activities.
            workflowStorage.ReadLanralinValue = true;

            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY_DEVICE,
                OnCancel = STOP,
                OnFailure = STOP
            });

            // Identification sets no cancel route. Its failure ends the run at STOP before any
            // property is read.
            stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings))
            {
                OnSuccess = GET_DEVICE_PROPERTIES,
                OnFailure = STOP
            });

            stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(new GetDevicePropertiesActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = READ_LANRALIN_VALUE,
                OnFailure = STOP
            });
            // Adds the IPL id to the property names held in the shared storage. That storage is
            // the object handed to the get-properties activity registered just above.
            workflowStorage.DevicePropertyNames.Add(DeviceProperties.DeviceOpenSourceIplId);
            workflowStorage.ReadLanralinValue = true;

            stateMachine.AddTransition(READ_LANRALIN_VALUE, new Transition(new ReadLanralinValueActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnFailure = STOP
            });
            workflowStorage.ReadLanralinValue = true;

            // Both success and failure of finalizing lead to STOP, so the outcome here does not
            // change where the machine ends.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new BasicReadFinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = STOP,
                OnFailure = STOP
            });
            workflowStorage.ReadLanralinValue = true;

            // The MultiOneBasic stop activity is the only stop registered. STOP is both the final
            // and the shutdown activity.
            stateMachine.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));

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
