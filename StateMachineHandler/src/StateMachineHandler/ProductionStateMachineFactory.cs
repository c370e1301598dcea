/*
 * Builds the production workflow as a graph of named states, each wrapping one activity and
 * mapping its outcomes (success, failure, cancel, skip, retry, batch success) to the id of the
 * next state. GetStateMachine wires the full chain: system preparation and file opening, batch
 * setup, device detection and identification, feature conversion and checks, access and write-flag
 * setup, writing, verifying, reading back, export, labels, printing and data logging. It then
 * loops back to wait for the next device, or to OPEN_FILE when a batch completes.
 * ModifyStateMachine must run afterwards on the same machine, because it reroutes and removes
 * states that GetStateMachine added, by customer mode and configuration mode, and sets the
 * culture. All activities share the one WorkflowStorage passed in.
 */
using System.Collections.Generic;
using System.Globalization;
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Security.Activity;
using Traceability.Activity;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;
using ApplicationProfile = Utility.ApplicationProfile;
using ConfigureBatchActivity = WorkflowActivities.Workflow.ConfigureBatchActivity;

namespace StateMachineHandler
{
    partial class ProductionStateMachineFactory : IAbstractStateMachineFactory
    {
        /// <summary>
        /// Keys under which states are registered with AddTransition and named as transition
        /// targets; the string values serve only as identifiers.
        /// </summary>
        protected const string PREPARE_SYSTEM = "PrepareSystem";
        protected const string OPEN_FILE = "OpenFile";
        protected const string ENTER_BATCH_SIZE = "EnterBatchSize";
        protected const string INITIALIZE_COMMUNICATION = "InitializeCommunication";
        protected const string WAIT_FOR_DEVICE_PRESENT = "WaitForDevicePresent";
        protected const string IDENTIFY_DEVICE = "IdentifyDevice";
        protected const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
        protected const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
        protected const string HANDLE_OWP = "HandleOemWriteProtection";
        protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
        protected const string TRACEABILITY = "Traceability";
        protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
        protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
        protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
        protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
        protected const string ADD_SPECIFIC_LABEL_DATA = "AddSpecificLabelData";
        protected const string DONE_AND_WAIT_FOR_DEVICE_LEAVE = "DoneAndWaitForDeviceLeave";
        protected const string STOP = "Stop";
        protected const string BATCH_COMPLETED_GUARD = "BatchCompletedGuard";
        protected const string FINISH_BATCH = "FinishBatch";
        protected const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
        protected const string READ_FEATURE_DATA = "ReadFeatureData";
        protected const string ECOFACTORYLINK = "ECOFactorylink";
        protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
        protected const string UNIQUE_ID_CHECK = "UniqueIdCheck";
        protected const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";
        protected const string DATA_LOGGING = "DataLogging";
        /// <summary>
        /// Logging state that cancels route to once a device has been identified, from
        /// GET_DEVICE_PROPERTIES onward; after it, control goes to EndActivityId.
        /// </summary>
        protected const string DATA_LOGGING_FAIL_ON_CANCEL = "DataLoggingFailOnCancel";

        /// <summary>
        /// Logging state for skip outcomes: it leads to DONE_AND_WAIT_FOR_DEVICE_LEAVE instead of
        /// the batch guard, so a skipped device is logged and then waited out. Its string value
        /// differs from the constant name; only the value is used as the key.
        /// </summary>
        protected const string DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE = "DataLoggingFailWaitForDeviceLeave";
        /// <summary>
        /// Target of cancels before identification and of DATA_LOGGING_FAIL_ON_CANCEL. With this
        /// default, a cancel after identification runs DATA_LOGGING_FAIL_ON_CANCEL, then
        /// DATA_LOGGING, then BATCH_COMPLETED_GUARD. A subclass can override it to send those paths
        /// elsewhere.
        /// </summary>
        protected virtual string EndActivityId => DATA_LOGGING;

        protected const string PRINTING = "Printing";
        protected const string GENERATE_LABEL_IMAGE = "GenerateLabelData";
        protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
        protected const string VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE = "ValidateDirectPrinterAfterOpenFile";
        protected const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";
        protected const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";

        /// <summary>
        /// Creates the state machine which a handler will use when processing a workflow.
        /// </summary>
        /// <param name="workflowStorage">A workflow storage that can be filled with content by activities during their execution.</param>
        /// <param name="waitForUserInput">Whether to skip time consuming actions that can be replaced otherwise.</param>
        /// <param name="ignoreWarnings">Whether to ignore warning dialogs.</param>
        /// <returns>A newly created state machine than can be started.</returns>
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            // Every state gets its own new activity instance, so the three DataLoggingActivity
            // states and the two ValidateDirectPrinterActivity states do not share objects. States
            // are linked by id string, and several targets are registered later in this method
            // than the states that name them.
            var stateMachine = new StateMachine();

            stateMachine.AddTransition(PREPARE_SYSTEM,
                new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = OPEN_FILE,
                    OnFailure = STOP
                });

            // Re-entered from FINISH_BATCH after each completed batch. Its success target is the
            // printer check, which ModifyStateMachine bypasses outside Manual mode.
            stateMachine.AddTransition(OPEN_FILE,
                new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                    OnFailure = STOP,
                    OnCancel = EndActivityId
                });

            // Skip also continues to batch configuration, so the printer check can be passed over
            // without stopping; retry repeats this state.
            stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = ConfigureBatchActivity.ActivityId_Enter,
                    OnFailure = STOP,
                    OnCancel = EndActivityId,
                    OnSkip = ConfigureBatchActivity.ActivityId_Enter,
                    OnRetry = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
                });

            // The id comes from ConfigureBatchActivity rather than a local constant, and
            // ModifyStateMachine reroutes OPEN_FILE to the same id. No failure target is set;
            // retry repeats the configuration.
            stateMachine.AddTransition(ConfigureBatchActivity.ActivityId_Enter,
                new Transition(new ConfigureBatchActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_DEVICE_PRESENT,
                    OnCancel = EndActivityId,
                    OnRetry = ConfigureBatchActivity.ActivityId_Enter,
                });

            // Loop point for every device: DONE_AND_WAIT_FOR_DEVICE_LEAVE returns here, and
            // device-related retries from later states restart here so the device is detected and
            // checked again.
            stateMachine.AddTransition(WAIT_FOR_DEVICE_PRESENT,
                new Transition(new WaitForDeviceActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = INITIALIZE_COMMUNICATION,
                    OnCancel = EndActivityId
                });

            // Retry goes back to device detection rather than repeating only the communication
            // setup.
            stateMachine.AddTransition(INITIALIZE_COMMUNICATION,
                new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = IDENTIFY_DEVICE,
                    OnCancel = EndActivityId,
                    OnFailure = STOP,
                    OnRetry = WAIT_FOR_DEVICE_PRESENT
                });

            // The only activity given ignoreWarnings, together with
            // ApplicationProfile.FeatureHandler.
            stateMachine.AddTransition(IDENTIFY_DEVICE,
                new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.FeatureHandler))
                {
                    OnSuccess = GET_DEVICE_PROPERTIES,
                    OnFailure = STOP,
                    OnCancel = EndActivityId,
                    OnRetry = WAIT_FOR_DEVICE_PRESENT
                });

            // Passes true rather than waitForUserInput as the second argument. From this state on,
            // cancel goes through DATA_LOGGING_FAIL_ON_CANCEL instead of straight to
            // EndActivityId, so a cancel after identification is logged first.
            stateMachine.AddTransition(GET_DEVICE_PROPERTIES, new Transition(new GetDevicePropertiesActivity(workflowStorage, true))
            {
                OnSuccess = UNIQUE_ID_CHECK,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL
            });
            stateMachine.AddTransition(UNIQUE_ID_CHECK, new Transition(new UniqueIdCheckActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE,
                OnFailure = STOP,
                OnRetry = WAIT_FOR_DEVICE_PRESENT,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL
            });

            stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE,
                new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = CONVERT_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnRetry = WAIT_FOR_DEVICE_PRESENT
                });
            // Skip is treated like success; retry repeats the logging.
            stateMachine.AddTransition(DATA_LOGGING_FAIL_ON_CANCEL, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = EndActivityId,
                OnSkip = EndActivityId,
                OnRetry = DATA_LOGGING_FAIL_ON_CANCEL,
            });

            // Success and skip both lead to waiting for the device to leave, so this path ends the
            // current device without reaching BATCH_COMPLETED_GUARD.
            stateMachine.AddTransition(DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
                OnSkip = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE
            });

            // Reached from VALIDATE_FEATURE_COMPLETENESS; retry restarts at device detection.
            stateMachine.AddTransition(HANDLE_OWP,
                new Transition(new HandleOwpActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = SET_ACCESS_LEVEL,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnRetry = WAIT_FOR_DEVICE_PRESENT,
                    OnFailure = STOP
                });

            // Whatever is set here is followed, after READ_FEATURE_DATA, by RESET_ACCESS_LEVEL,
            // which has only a success target.
            stateMachine.AddTransition(SET_ACCESS_LEVEL,
                new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = TRACEABILITY,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL
                });

            // Reached only through BATCH_COMPLETED_GUARD's batch-success outcome; returning to
            // OPEN_FILE starts the next batch with a new file.
            stateMachine.AddTransition(FINISH_BATCH,
                new Transition(new FinishBatchActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = OPEN_FILE
                });

            // STOP has no outgoing targets; it is set below as both the final and the shutdown
            // state.
            stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));


            // From here on, skip jumps to DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE, so a skipped device
            // is only logged and released, bypassing writing, export, labels and printing.
            stateMachine.AddTransition(TRACEABILITY,
                new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = SET_FEATURE_WRITE_FLAGS,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = TRACEABILITY
                });

            stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS,
                new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = WRITE_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = SET_FEATURE_WRITE_FLAGS
                });

            // Retry returns to INITIALIZE_COMMUNICATION rather than to device detection; success
            // continues with the ECOFACTORYLINK export.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION,
                new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = ECOFACTORYLINK,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = INITIALIZE_COMMUNICATION
                });

            stateMachine.AddTransition(ECOFACTORYLINK,
                new Transition(new EcoFactorylinkInputExporterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA,
                    OnRetry = ECOFACTORYLINK,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE
                });

            // The completeness check sits between conversion and HANDLE_OWP; retry restarts at
            // device detection.
            stateMachine.AddTransition(CONVERT_FEATURE_DATA,
                new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VALIDATE_FEATURE_COMPLETENESS,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnFailure = STOP,
                    OnRetry = WAIT_FOR_DEVICE_PRESENT
                });

            stateMachine.AddTransition(VALIDATE_FEATURE_COMPLETENESS, new Transition(new FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = HANDLE_OWP,
                OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                OnFailure = STOP
            });

            // Writing and verifying retry from WAIT_FOR_DEVICE_PRESENT, so a retry runs
            // identification and all checks again before the next write; READ_FEATURE_DATA retries
            // only itself.
            stateMachine.AddTransition(WRITE_FEATURE_DATA,
                new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VERIFY_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = WAIT_FOR_DEVICE_PRESENT
                });
            stateMachine.AddTransition(VERIFY_FEATURE_DATA,
                new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = READ_FEATURE_DATA,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = WAIT_FOR_DEVICE_PRESENT
                });

            stateMachine.AddTransition(READ_FEATURE_DATA,
                new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = RESET_ACCESS_LEVEL,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = READ_FEATURE_DATA
                });

            // Only a success target is set, leading to FINALIZE_COMMUNICATION.
            stateMachine.AddTransition(RESET_ACCESS_LEVEL,
                new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = FINALIZE_COMMUNICATION
                });

            // Same activity type as VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE but a separate state.
            // Here, skip abandons the device through DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE instead of
            // continuing. Removed outside Manual mode.
            stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = PRINTING,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                });
            // Reached after PRINTING, or directly from GENERATE_AND_EXPORT_LABEL_DATA or
            // ADD_SPECIFIC_LABEL_DATA once ModifyStateMachine reroutes them; its only target is
            // DATA_LOGGING.
            stateMachine.AddTransition(ASSIGN_CONFIG_RESULT,
                new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = DATA_LOGGING,
                });
            stateMachine.AddTransition(PRINTING,
                new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = ASSIGN_CONFIG_RESULT,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = PRINTING,
                });
            // As built, success goes to the label image. ModifyStateMachine redirects it to
            // ADD_SPECIFIC_LABEL_DATA in customer mode, or to ASSIGN_CONFIG_RESULT outside Manual
            // mode.
            stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA,
                new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = GENERATE_LABEL_IMAGE,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                    OnRetry = GENERATE_AND_EXPORT_LABEL_DATA,
                });

            // Unlike its neighbours, it has no skip target. Removed outside Manual mode.
            stateMachine.AddTransition(GENERATE_LABEL_IMAGE,
                new Transition(new WorkflowGenerateLabelImageActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_FAIL_ON_CANCEL,
                    OnRetry = GENERATE_LABEL_IMAGE,
                 });

            // Normal end of a device: success goes to the batch guard and skip to
            // DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE.
            stateMachine.AddTransition(DATA_LOGGING, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = BATCH_COMPLETED_GUARD,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE_LEAVE,
                OnRetry = DATA_LOGGING
            });

            // Two success outcomes: OnSuccess continues with the next device through
            // DONE_AND_WAIT_FOR_DEVICE_LEAVE, while OnBatchSuccess ends the batch through
            // FINISH_BATCH and back to OPEN_FILE.
            stateMachine.AddTransition(BATCH_COMPLETED_GUARD,
                new Transition(new BatchCompleteGuardActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = DONE_AND_WAIT_FOR_DEVICE_LEAVE,
                    OnBatchSuccess = FINISH_BATCH
                });

            // Success returns to WAIT_FOR_DEVICE_PRESENT, closing the per-device loop.
            stateMachine.AddTransition(DONE_AND_WAIT_FOR_DEVICE_LEAVE,
                new Transition(new DoneAndWaitForDeviceLeaveActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = WAIT_FOR_DEVICE_PRESENT,
                    OnCancel = EndActivityId
                });

            // PREPARE_SYSTEM runs first; STOP is the only final state and also the state used for
            // shutdown.
            stateMachine.StartActivityId = PREPARE_SYSTEM;
            stateMachine.FinalActivitiesIds = new List<string> { STOP };
            stateMachine.ShutdownActivityId = STOP;

            return stateMachine;
        }

        /// <summary>
        /// Adjusts the state machine to the customer mode and the configuration mode. Called after GetStateMachine.
        /// </summary>
        /// <param name="stateMachine">A state machine for the handler that may be adjusted.</param>
        /// <param name="workflowStorage">A workflow storage that can be filled with content by activities during their execution.</param>
        /// <param name="waitForUserInput">Whether to skip time consuming actions that can be replaced otherwise.</param>
        public virtual void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {
            // Customer mode and configuration mode together pick one of three routes after
            // GENERATE_AND_EXPORT_LABEL_DATA.
            bool isCustomerMode = IsCustomerMode(workflowStorage);

            if (isCustomerMode)
            {
                // Customer mode inserts ADD_SPECIFIC_LABEL_DATA after export. In Manual mode its
                // success continues to GENERATE_LABEL_IMAGE; in any other mode it goes to
                // ASSIGN_CONFIG_RESULT, because GENERATE_LABEL_IMAGE is removed below for those
                // modes.
                stateMachine.AddTransition(ADD_SPECIFIC_LABEL_DATA, new Transition(new AddSpecificLabelDataActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = workflowStorage.ConfigurationMode == DeviceConfigurationMode.Manual ? GENERATE_LABEL_IMAGE : ASSIGN_CONFIG_RESULT,
                    OnCancel = EndActivityId,
                });
                // Redirecting export's success is what makes the new state reachable; without it,
                // ADD_SPECIFIC_LABEL_DATA would be registered but never entered.
                stateMachine.ModifyTransition(GENERATE_AND_EXPORT_LABEL_DATA, TransitionType.Success, ADD_SPECIFIC_LABEL_DATA);
            }
            else if (workflowStorage.ConfigurationMode != DeviceConfigurationMode.Manual)
            {
                // Without customer mode and outside Manual mode, export leads straight to
                // ASSIGN_CONFIG_RESULT, bypassing label image, printer check and printing. In
                // Manual mode the original target, GENERATE_LABEL_IMAGE, is kept.
                stateMachine.ModifyTransition(GENERATE_AND_EXPORT_LABEL_DATA, TransitionType.Success, ASSIGN_CONFIG_RESULT);
            }

            if (workflowStorage.ConfigurationMode != DeviceConfigurationMode.Manual)
            {
                // OPEN_FILE is rerouted before the removals so that it does not point at the
                // removed printer check. After these steps, no success target still names a
                // removed state: export and ADD_SPECIFIC_LABEL_DATA were redirected above, and the
                // pre-printing check was reached only from GENERATE_LABEL_IMAGE.
                stateMachine.ModifyTransition(OPEN_FILE, TransitionType.Success, ConfigureBatchActivity.ActivityId_Enter);
                stateMachine.RemoveActivity(GENERATE_LABEL_IMAGE);
                stateMachine.RemoveActivity(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE);
                stateMachine.RemoveActivity(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING);
            }

            // A null or empty SelectedLanguage gives the invariant culture. Otherwise
            // CreateSpecificCulture maps the name to a specific culture; for example, a neutral
            // "de" becomes "de-DE".
            stateMachine.CurrentCultureInfo = string.IsNullOrEmpty(workflowStorage.SelectedLanguage) ? CultureInfo.InvariantCulture : CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage);
        }
    }
}
