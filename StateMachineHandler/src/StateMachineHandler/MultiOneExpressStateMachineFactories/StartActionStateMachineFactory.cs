/*
 * Builds the express start flow as a loop that handles one device per pass. After a single system
 * preparation, each pass waits for a device and opens NFC communication. It then identifies the
 * device and builds the features to write (the lanralin and minimum dim level features). Next it
 * handles OEM write protection, raises the access level, records traceability, writes, verifies
 * and resets the access level. Finally it closes communication, generates a label image, selects
 * and validates a printer, prints, and waits for the next device. Failures route to STOP and
 * cancels to FAILURESTOP; both run the same stop activity type and both are final.
 */
using ActivitiesExecutor;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Security.Activity;
using System;
using System.Collections.Generic;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.MultiOneBasic;
using WorkflowActivities.MultiOneExpress;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using IMultiOneExpressStateMachineFactory = StateMachineHandler.MultiOneExpressStateMachineFactories.IMultiOneExpressStateMachineFactory;

namespace StateMachineHandler.MultiOneExpressStateMachineFactories
{
    public class StartActionStateMachineFactory : IMultiOneExpressStateMachineFactory
    {
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string WAIT_FOR_DEVICE_TO_START = "WaitForDeviceToStart";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string INITIALIZE_FEATURES_TO_WRITE = "InitializeFeaturesToWrite";
        protected const string CREATE_LANRALIN_FEATURE = "CreateLanralinFeature";
        protected const string CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE = "CreateMinDimLevel1ToTenVFeature";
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
        /// These ids form the label-printing tail of each pass, which runs after communication with
        /// the device is finalized.
        /// </summary>
        protected const string GENERATE_LABEL_IMAGE = "GenerateLabelImage";
        protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
        protected const string PRINTING = "Printing";
        protected const string SELECT_DEFAULT_PRINTER = "SelectDefaultPrinter";
        /// <summary>
        /// The value is the string "FAILURESTOP", and every cancel routes here. A stop activity is
        /// registered under this id, and it is a final activity of this machine.
        /// </summary>
        private static string FAILURESTOP => nameof(FAILURESTOP);

        /// <summary>
        /// ignoreWarnings reaches only the identify activity, which also receives the MultiOne
        /// application profile.
        /// </summary>
        public StateMachine GetStateMachine(MultiOneExpressStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            var stateMachine = new StateMachine();

            stateMachine.StartActivityId = PREPARE_SYSTEM;

            // Sets the step name to ReadLanralin at build time, the same as in the read flow, even
            // though this flow writes settings.
            workflowStorage.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(Step), Step.ReadLanralin), string.Empty);

            // Preparation runs once per run, because the loop returns to WAIT_FOR_DEVICE_TO_START
            // and not here. A retry outcome reruns preparation itself.
            stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareBasicSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnFailure = STOP,
                OnRetry = PREPARE_SYSTEM
            });

            // This is the head of the per-device loop. DONE_AND_WAIT_FOR_DEVICE_TO_START returns
            // here on success.
            stateMachine.AddTransition(WAIT_FOR_DEVICE_TO_START, new Transition(new WaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = INITIALIZE_COMMUNICATION,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(INITIALIZE_COMMUNICATION, new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = IDENTIFY_DEVICE,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // This transition is registered ahead of identification but is entered only from other
            // transitions' ids. Those are success of GENERATE_LABEL_IMAGE and retry of
            // VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING. Registration order therefore does not set
            // when it runs.
            stateMachine.AddTransition(SELECT_DEFAULT_PRINTER, new Transition(new SelectDefaultPrinterActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(IDENTIFY_DEVICE, new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.MultiOne))
            {
                OnSuccess = INITIALIZE_FEATURES_TO_WRITE,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // Feature setup comes before write protection and access level. The feature set is
            // initialized first, then the two specific features are created into it.
            stateMachine.AddTransition(INITIALIZE_FEATURES_TO_WRITE, new Transition(new InitializeFeaturesToWriteActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CREATE_LANRALIN_FEATURE,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(CREATE_LANRALIN_FEATURE, new Transition(new CreateLanralinFeatureActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(CREATE_MIN_DIM_LEVEL_ONE_TO_TEN_VOLT_FEATURE, new Transition(new CreateMinDimLevel1To10VFeatureActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = HANDLE_OWP,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // From this step until RESET_ACCESS_LEVEL, the failure and cancel routes go straight
            // to a stop id and do not pass through the access-level reset.
            stateMachine.AddTransition(HANDLE_OWP, new Transition(new HandleOwpSimplifiedWorkflowActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_ACCESS_LEVEL,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = TRACEABILITY,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SET_FEATURE_WRITE_FLAGS,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // The write flags are set before WRITE_FEATURE_DATA, and the data is verified right
            // after the write succeeds.
            stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS, new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WRITE_FEATURE_DATA,
                OnFailure = STOP,
                OnCancel = FAILURESTOP

            });

            stateMachine.AddTransition(WRITE_FEATURE_DATA, new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = VERIFY_FEATURE_DATA,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(VERIFY_FEATURE_DATA, new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_ACCESS_LEVEL,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // The access level is reset only after verification succeeds, and before communication
            // is finalized.
            stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // Label generation and printing are chained after finalizing, so a device-side failure
            // stops the pass before any label is made.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = GENERATE_LABEL_IMAGE,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(GENERATE_LABEL_IMAGE, new Transition(new ExpressGenerateLabelImageActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = SELECT_DEFAULT_PRINTER,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // A retry outcome sends control back to printer selection, which routes here again on
            // success. Selection and validation therefore alternate until validation succeeds,
            // fails or is cancelled.
            stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING, new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = PRINTING,
                OnCancel = FAILURESTOP,
                OnRetry = SELECT_DEFAULT_PRINTER,
                OnFailure = STOP
            });

            stateMachine.AddTransition(PRINTING, new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_WAIT_FOR_DEVICE_TO_START,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            // Success restarts the loop at WAIT_FOR_DEVICE_TO_START for the next device. Within
            // this chain, a final id is reached only through a failure or cancel route.
            stateMachine.AddTransition(DONE_AND_WAIT_FOR_DEVICE_TO_START, new Transition(new DoneAndWaitForDeviceToStartActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = WAIT_FOR_DEVICE_TO_START,
                OnCancel = FAILURESTOP,
                OnFailure = STOP
            });

            stateMachine.AddTransition(STOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));
            // Each stop id gets its own instance of the same stop activity type. The two ids
            // differ only in which outcomes route to them.
            stateMachine.AddTransition(FAILURESTOP, new Transition(new MultiOneBasicStopActivity(workflowStorage, waitForUserInput)));

            // Both stop ids are final, while STOP alone is named as the shutdown activity.
            stateMachine.FinalActivitiesIds = new List<string>() { STOP, FAILURESTOP };
            stateMachine.ShutdownActivityId = STOP;


            return stateMachine;
        }

        /// <summary>
        /// Left empty, so a machine built here is used as built.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, MultiOneExpressStorage workflowStorage, bool waitForUserInput) { }
    }
}
