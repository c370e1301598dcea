/*
 * Builds the workflow's state machine as a graph of named activities, each joined to its next
 * activity by outcome (success, failure, cancel, skip, retry, batch success), and then reshapes
 * that graph to fit the current workflow settings. GetStateMachine wires the full default graph,
 * starting at PREPARE_SYSTEM and ending at STOP, with every per-device step present.
 * ModifyStateMachine must then run on that graph: it inserts optional steps, repoints transitions
 * and removes states according to the WorkflowStorage settings, and it sets the culture. Every
 * activity gets the same WorkflowStorage instance, which is the state they share. Cancel outcomes
 * go through a data-logging state to CancelActivityId, and skip outcomes go through another
 * data-logging state back to waiting for a device.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Scheduler.Activity;
using Security.Activity;
using StateMachineHandler;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

internal partial class WorkflowStateMachineFactory : IAbstractStateMachineFactory
{
    /// <summary>
    /// These string values, not the constant names, are the state IDs that AddTransition,
    /// ModifyTransition and RemoveActivity use as keys. Some values differ from their constant
    /// names, for example GENERATE_LABEL_IMAGE holds "GenerateLabelData", so search by value when
    /// matching IDs.
    /// </summary>
    protected const string PREPARE_SYSTEM = "PrepareSystem";
    protected const string OPEN_FILE = "OpenFile";
    protected const string ENTER_BATCH_SIZE = "EnterBatchSize";
    protected const string INITIALIZE_FIRST_TIME_COMMUNICATION = "InitializeFirstTimeCommunication";
    protected const string INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME = "InitializeCommunicationAfterFirstTime";
    protected const string WAIT_FOR_CONNECTED_DEVICE = "WaitForConnectedDevice";
    protected const string IDENTIFY_DEVICE = "IdentifyDevice";
    protected const string CONVERT_FEATURE_DATA = "ConvertFeatureData";
    protected const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";
    protected const string HANDLE_OWP = "HandleOemWriteProtection";
    protected const string SET_ACCESS_LEVEL = "SetAccessLevel";
    protected const string TRACEABILITY = "Traceability";
    protected const string WRITE_FEATURE_DATA = "WriteFeatureData";
    protected const string VERIFY_FEATURE_DATA = "VerifyFeatureData";
    protected const string EXECUTE_SCHEDULE = "ExecuteSchedule";
    protected const string RESET_ACCESS_LEVEL = "ResetAccessLevel";
    protected const string FINALIZE_COMMUNICATION = "FinalizeCommunication";
    protected const string ADD_SPECIFIC_LABEL_DATA = "AddSpecificLabelData";
    protected const string DONE_AND_CONNECT_NEXT_DEVICE = "DoneAndConnectNextDevice";
    protected const string STOP = "Stop";
    protected const string RESET_SHORTADDRESS = "ResetShortAddress";
    protected const string DALI_FACTORY_NEW = "DaliFactoryNew";
    protected const string BATCH_COMPLETED_GUARD = "BatchCompletedGuard";
    protected const string FINISH_BATCH = "FinishBatch";
    protected const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";
    protected const string READ_FEATURE_DATA = "ReadFeatureData";
    protected const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";
    protected const string CHECK_DEVICE_PRESENT = "CheckDevicePresent";
    protected const string DATA_LOGGING = "DataLogging";
    protected const string DATA_LOGGING_WAIT_FOR_DEVICE = "DataLoggingWaitForDevice";
    protected const string DATA_LOGGING_ON_CANCEL = "DataLoggingCancel";
    protected const string PRINTING = "Printing";
    protected const string IDENTICAL_DEVICE_COMPARISON = "IdenticalDeviceComparison";
    protected const string LOAD_SCHEDULE = "LoadSchedule";
    protected const string CHECK_SCHEDULE = "CheckSchedule";
    protected const string GENERATE_LABEL_IMAGE = "GenerateLabelData";
    protected const string VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING = "ValidateDirectPrinterBeforePrinting";
    protected const string VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE = "ValidateDirectPrinterAfterOpenFile";
    protected const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";
    protected const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";

    /// <summary>
    /// Where cancel outcomes end up, by default OPEN_FILE. It is read while each Transition is
    /// built, so an override in a derived factory changes every cancel target in the graph at once.
    /// </summary>
    protected virtual string CancelActivityId
    {
        get
        {
            return OPEN_FILE;
        }
    }

    /// <summary>
    /// Wires every state with its default targets. The default chain is prepare, open file, printer
    /// check, schedule, batch size, then for each device: wait, initialize, identify, properties,
    /// comparison, file match, convert, completeness, OWP, access level, traceability, write,
    /// verify, read, short-address reset, factory new, reset access level, finalize, label data,
    /// label image, printer check, print, result, logging and the batch guard.
    /// </summary>
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        StateMachine stateMachine = new StateMachine();

        #region States

        // After printing, the configuration result is assigned and then logged. This state maps
        // only success.
        stateMachine.AddTransition(ASSIGN_CONFIG_RESULT, new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DATA_LOGGING
            });

        // STOP has no outgoing transitions. It is the final and shutdown state, so every failure
        // mapped to it ends the run.
        stateMachine.AddTransition(STOP, new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        // This is the normal end-of-device log. Success moves on to the batch guard. Skip still
        // passes through DATA_LOGGING_WAIT_FOR_DEVICE, which goes back to waiting for a device
        // instead of checking the batch.
        stateMachine.AddTransition(DATA_LOGGING, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = BATCH_COMPLETED_GUARD,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                OnRetry = DATA_LOGGING
            });

        // The default success target, WRITE_FEATURE_DATA, may be repointed to
        // ADD_SPECIFIC_LABEL_DATA in ModifyStateMachine.
        stateMachine.AddTransition(TRACEABILITY, new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = WRITE_FEATURE_DATA,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
            OnRetry = TRACEABILITY
        });


        // Retry does not repeat this step. It restarts the per-device pass at
        // WAIT_FOR_CONNECTED_DEVICE, so the device is initialized and checked again before write
        // protection is handled.
        stateMachine.AddTransition(HANDLE_OWP, new Transition(new HandleOwpActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = SET_ACCESS_LEVEL,
            OnCancel = DATA_LOGGING_ON_CANCEL,
            OnFailure = STOP,
            OnRetry = WAIT_FOR_CONNECTED_DEVICE
        });

        // Only success and cancel are mapped here, with no failure, skip or retry target.
        stateMachine.AddTransition(SET_ACCESS_LEVEL, new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = TRACEABILITY,
            OnCancel = DATA_LOGGING_ON_CANCEL
        });

        // Unlike the label data step before it, this state maps no skip target.
        stateMachine.AddTransition(GENERATE_LABEL_IMAGE, new Transition(new WorkflowGenerateLabelImageActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_ON_CANCEL,
            OnRetry = GENERATE_LABEL_IMAGE
        });

        stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA, new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = GENERATE_LABEL_IMAGE,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
            OnRetry = GENERATE_AND_EXPORT_LABEL_DATA
        });

        // With the default CancelActivityId, cancelling here leads back to OPEN_FILE itself. No
        // device is in progress yet, so cancel goes straight to the target without a logging step.
        stateMachine.AddTransition(OPEN_FILE, new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE,
            OnFailure = STOP,
            OnCancel = CancelActivityId
        });

        // Reached from CHECK_SCHEDULE by default, or from EXECUTE_SCHEDULE once ModifyStateMachine
        // inserts it. The batch has not started, so cancel skips data logging.
        stateMachine.AddTransition(ENTER_BATCH_SIZE, new Transition(new ConfigureBatchActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = WAIT_FOR_CONNECTED_DEVICE,
            OnCancel = CancelActivityId,
            OnRetry = ENTER_BATCH_SIZE
        });

        // Verification follows. If verification asks for a retry, the flow returns to
        // CONVERT_FEATURE_DATA and not to this state.
        stateMachine.AddTransition(WRITE_FEATURE_DATA, new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = VERIFY_FEATURE_DATA,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
            OnRetry = WRITE_FEATURE_DATA
        });

        // This is the only activity that receives ignoreWarnings. It also gets the ReferenceSetup
        // profile.
        stateMachine.AddTransition(IDENTIFY_DEVICE,
                                   new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.ReferenceSetup))
                                       {
                                           OnSuccess = GET_DEVICE_PROPERTIES,
                                           OnFailure = STOP,
                                           OnCancel = CancelActivityId,
                                           OnRetry = IDENTIFY_DEVICE
                                       });

        // This activity is built without waitForUserInput and maps no retry or skip target.
        stateMachine.AddTransition(GET_DEVICE_PROPERTIES,
            new Transition(new GetDevicePropertiesActivity(workflowStorage, ApplicationProfile.ReferenceSetup == ApplicationProfile.ReferenceSetup))
                {
                    OnSuccess = IDENTICAL_DEVICE_COMPARISON,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnFailure = STOP,
                });

        // Retry sends the flow back to WAIT_FOR_CONNECTED_DEVICE, as the file-match and conversion
        // steps below also do.
        stateMachine.AddTransition(IDENTICAL_DEVICE_COMPARISON,
            new Transition(new IdenticalDeviceComparisonActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnFailure = STOP,
                OnRetry = WAIT_FOR_CONNECTED_DEVICE
            });


        // On success the feature data is converted. Retry waits for a device again, so the
        // operator can swap a device that does not match the file.
        stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE,
                                   new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
                                       {
                                           OnSuccess = CONVERT_FEATURE_DATA,
                                           OnFailure = STOP,
                                           OnCancel = DATA_LOGGING_ON_CANCEL,
                                           OnRetry = WAIT_FOR_CONNECTED_DEVICE
                                       });

        // Conversion runs after identification and matching. VERIFY_FEATURE_DATA's retry returns
        // here, so failed data is converted again and written again.
        stateMachine.AddTransition(CONVERT_FEATURE_DATA,
                                   new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
                                   {
                                       OnSuccess = VALIDATE_FEATURE_COMPLETENESS,
                                       OnCancel = DATA_LOGGING_ON_CANCEL,
                                       OnFailure = STOP,
                                       OnRetry = WAIT_FOR_CONNECTED_DEVICE
                                   });

        // Completeness is checked before any write access is set up. This state has no retry
        // target.
        stateMachine.AddTransition(VALIDATE_FEATURE_COMPLETENESS,
                                   new Transition(new FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
                                   {
                                       OnSuccess = HANDLE_OWP,
                                       OnCancel = DATA_LOGGING_ON_CANCEL,
                                       OnFailure = STOP,
                                   });

        // The same activity type is registered under two IDs. This instance runs before any device
        // is handled, so cancel goes straight to CancelActivityId without logging.
        stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE, new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = LOAD_SCHEDULE,
            OnFailure = STOP,
            OnCancel = CancelActivityId,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
            OnRetry = VALIDATE_DIRECT_PRINTER_AFTER_OPEN_FILE
        });

        // This second printer check runs just before printing, while a device is in progress, so
        // cancel is logged first through DATA_LOGGING_ON_CANCEL.
        stateMachine.AddTransition(VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING, new Transition(new ValidateDirectPrinterActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = PRINTING,
            OnFailure = STOP,
            OnCancel = DATA_LOGGING_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
            OnRetry = VALIDATE_DIRECT_PRINTER_BEFORE_PRINTING
        });

        // After a successful print the result is assigned, then the device is logged and the batch
        // guard decides what comes next.
        stateMachine.AddTransition(PRINTING,
                                   new Transition(new PrintingActivity(workflowStorage, waitForUserInput))
                                       {
                                           OnSuccess = ASSIGN_CONFIG_RESULT,
                                           OnFailure = STOP,
                                           OnCancel = DATA_LOGGING_ON_CANCEL,
                                           OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                                           OnRetry = PRINTING
                                       });

        // Retry rewinds to CONVERT_FEATURE_DATA, so the flow passes again through completeness,
        // OWP, access level, traceability and write before it verifies again. In non-reference
        // modes, success is repointed to RESET_ACCESS_LEVEL.
        stateMachine.AddTransition(VERIFY_FEATURE_DATA,
                                   new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
                                       {
                                           OnSuccess = READ_FEATURE_DATA,
                                           OnFailure = STOP,
                                           OnCancel = DATA_LOGGING_ON_CANCEL,
                                           OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                                           OnRetry = CONVERT_FEATURE_DATA
                                       });

        // In reference device mode this reads the device's data after verification.
        // ModifyStateMachine removes this state in every other mode.
        stateMachine.AddTransition(READ_FEATURE_DATA,
                                   new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
                                       {
                                           OnSuccess = RESET_SHORTADDRESS,
                                           OnFailure = STOP,
                                           OnCancel = DATA_LOGGING_ON_CANCEL,
                                           OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                                           OnRetry = READ_FEATURE_DATA
                                       });

        // Retry goes back to first-time initialization and identifies the device again.
        // ModifyStateMachine may repoint it to INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME when
        // identification runs only for the first device.
        stateMachine.AddTransition(FINALIZE_COMMUNICATION, new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA,
            OnCancel = DATA_LOGGING_ON_CANCEL,
            OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
            OnRetry = INITIALIZE_FIRST_TIME_COMMUNICATION
        });

        // This state has two success outcomes. OnSuccess continues with the next device in the
        // batch, and OnBatchSuccess ends the batch through FINISH_BATCH.
        stateMachine.AddTransition(BATCH_COMPLETED_GUARD, new Transition(new BatchCompleteGuardActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = DONE_AND_CONNECT_NEXT_DEVICE,
            OnBatchSuccess = FINISH_BATCH
        });

        // After a batch the flow returns to OPEN_FILE, so file, printer, schedule and batch size
        // are set up again for the next batch.
        stateMachine.AddTransition(FINISH_BATCH, new Transition(new FinishBatchActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = OPEN_FILE,
        });

        // By default the next device goes through full initialization and identification.
        // ModifyStateMachine repoints this success target depending on IdentifyAlways,
        // CheckDevicePresent and data logging.
        stateMachine.AddTransition(DONE_AND_CONNECT_NEXT_DEVICE, new Transition(new DoneAndConnectNextDeviceActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = INITIALIZE_FIRST_TIME_COMMUNICATION,
            OnCancel = CancelActivityId
        });

        // This is a second DataLoggingActivity under its own ID, so cancelled devices are logged
        // too. Success and skip both end at CancelActivityId.
        stateMachine.AddTransition(DATA_LOGGING_ON_CANCEL, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = CancelActivityId,
            OnSkip = CancelActivityId,
            OnRetry = DATA_LOGGING_ON_CANCEL
        });

        // A third logging instance. After a skip it logs the device and then always waits for the
        // next one, whether logging succeeds or is skipped.
        stateMachine.AddTransition(DATA_LOGGING_WAIT_FOR_DEVICE, new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = WAIT_FOR_CONNECTED_DEVICE,
            OnSkip = WAIT_FOR_CONNECTED_DEVICE,
            OnRetry = DATA_LOGGING_WAIT_FOR_DEVICE
        });

        // This is the start state. Preparation failure stops the run before any file is opened.
        stateMachine.AddTransition(PREPARE_SYSTEM, new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = OPEN_FILE,
                OnFailure = STOP
            });

        // This is reached only in reference device mode, from READ_FEATURE_DATA.
        stateMachine.AddTransition(RESET_SHORTADDRESS, new Transition(new ResetShortAddressActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = DALI_FACTORY_NEW,
                OnFailure = STOP,
                OnCancel = DATA_LOGGING_ON_CANCEL,
                OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                OnRetry = RESET_SHORTADDRESS
            });

        // This state maps only success and failure.
        stateMachine.AddTransition(DALI_FACTORY_NEW, new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = RESET_ACCESS_LEVEL,
                OnFailure = STOP
            });

        // Schedule loading follows the printer check. Cancel returns directly to CancelActivityId
        // because no device is in progress.
        stateMachine.AddTransition(LOAD_SCHEDULE, new Transition(new LoadScheduleFileActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = CHECK_SCHEDULE,
                OnFailure = STOP,
                OnCancel = CancelActivityId
            });

        // By default success goes straight to batch size. ModifyStateMachine inserts
        // EXECUTE_SCHEDULE here when a scheduler file location is set.
        stateMachine.AddTransition(CHECK_SCHEDULE, new Transition(new CheckSchedulerActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = ENTER_BATCH_SIZE,
                OnFailure = STOP,
                OnCancel = CancelActivityId
            });

        // This is the shared re-entry point for skips and for retries that restart a device. Only
        // success and cancel are mapped.
        stateMachine.AddTransition(WAIT_FOR_CONNECTED_DEVICE, new Transition(new WaitForConnectedDeviceActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = INITIALIZE_FIRST_TIME_COMMUNICATION,
            OnCancel = CancelActivityId
        });

        // First-time initialization always leads to identification. The after-first-time variant
        // added in ModifyStateMachine leads straight to HANDLE_OWP.
        stateMachine.AddTransition(INITIALIZE_FIRST_TIME_COMMUNICATION, new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
        {
            OnSuccess = IDENTIFY_DEVICE,
            OnCancel = CancelActivityId,
            OnFailure = STOP,
        });

        // This state maps only success.
        stateMachine.AddTransition(RESET_ACCESS_LEVEL, new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = FINALIZE_COMMUNICATION
            });

        stateMachine.StartActivityId = PREPARE_SYSTEM;
        // STOP is the only final ID and also the shutdown ID below, so every path that ends the
        // machine goes through StopActivity.
        stateMachine.FinalActivitiesIds = new List<string> { STOP };

        #endregion

        #region End States

        stateMachine.ShutdownActivityId = STOP; // Activity ID of final step.

        #endregion
        return stateMachine;
    }

    /// <summary>
    /// Must run on a graph built by GetStateMachine, since it repoints and removes IDs registered
    /// there. Its blocks run in order, and the data-logging block near the end undoes shortcuts
    /// that earlier blocks add. Reordering them changes the resulting graph.
    /// </summary>
    public virtual void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // Either the scheduler file location or the single-shot one being non-empty is enough to
        // add schedule execution.
        if (!string.IsNullOrEmpty(workflowStorage.SchedulerFileLocation) || !string.IsNullOrEmpty(workflowStorage.SingleShotSchedulerFileLocation))
        {
            stateMachine.AddTransition(EXECUTE_SCHEDULE, new Transition(new ExecuteScheduleActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = ENTER_BATCH_SIZE,
                    OnFailure = STOP,
                    OnCancel = DATA_LOGGING_ON_CANCEL,
                    OnSkip = DATA_LOGGING_WAIT_FOR_DEVICE,
                    OnRetry = EXECUTE_SCHEDULE
                });
            // Repointing CHECK_SCHEDULE puts EXECUTE_SCHEDULE between the schedule check and batch
            // size, giving CHECK_SCHEDULE, EXECUTE_SCHEDULE, ENTER_BATCH_SIZE.
            stateMachine.ModifyTransition(CHECK_SCHEDULE, TransitionType.Success, EXECUTE_SCHEDULE);
        }

        if (!workflowStorage.WorkflowConfiguration.IdentifyAlways) // Device identification is skipped after the first device
        {
            // Without a presence check, the following devices use a separate init state that skips
            // identification and all matching steps.
            if (!workflowStorage.WorkflowConfiguration.CheckDevicePresent)
            {
                // This is the same activity type as first-time initialization, but success jumps
                // to HANDLE_OWP. Identify, properties, comparison, file match, conversion and
                // completeness are bypassed, and their results from the first device are reused
                // through WorkflowStorage.
                stateMachine.AddTransition(INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME, new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
                {
                    OnSuccess = HANDLE_OWP,
                    OnCancel = CancelActivityId,
                    OnFailure = STOP,
                });
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.Success, INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME);
                // A finalize retry also takes the shortcut, so it does not identify the device
                // again.
                stateMachine.ModifyTransition(FINALIZE_COMMUNICATION, TransitionType.Retry, INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME);
            }
        }

        if (workflowStorage.WorkflowConfiguration.CheckDevicePresent)
        {
            if (!workflowStorage.WorkflowConfiguration.IdentifyAlways)
            {
                // The presence-polling shortcut is added only when IdentifyAlways and
                // WriteAndVerify are both false.
                if (!workflowStorage.WorkflowConfiguration.WriteAndVerify)
                {
                    // Failure and retry both loop back to this state, so it keeps checking until a
                    // device is present or the operator cancels. It then continues to
                    // identification.
                    stateMachine.AddTransition(CHECK_DEVICE_PRESENT, new Transition(new CheckIfDevicePresentActivity(workflowStorage, waitForUserInput))
                                {
                                    OnSuccess = IDENTIFY_DEVICE,
                                    OnCancel = CancelActivityId,
                                    OnFailure = CHECK_DEVICE_PRESENT,
                                    OnRetry = CHECK_DEVICE_PRESENT
                                });
                    stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.Success, CHECK_DEVICE_PRESENT);
                }
            }
        }

        // When the check returns true, ADD_SPECIFIC_LABEL_DATA is inserted after traceability.
        if (IsSpecificLabelDataRequired(workflowStorage))
        {
            stateMachine.AddTransition(ADD_SPECIFIC_LABEL_DATA, new Transition(new AddSpecificLabelDataActivity(workflowStorage, waitForUserInput))
            {
                OnSuccess = workflowStorage.ConfigurationMode == ConfigurationMode.ReferenceDevice ? READ_FEATURE_DATA : WRITE_FEATURE_DATA,
                OnCancel = CancelActivityId
            });
            stateMachine.ModifyTransition(TRACEABILITY, TransitionType.Success, ADD_SPECIFIC_LABEL_DATA);
        }
        else if (workflowStorage.ConfigurationMode != ConfigurationMode.ReferenceDevice)
            stateMachine.ModifyTransition(TRACEABILITY, TransitionType.Success, WRITE_FEATURE_DATA);

        // Reading, short address reset and factory new are kept only in reference device mode, and
        // are removed from the graph in every other mode, where verification leads straight to
        // resetting the access level.
        if (workflowStorage.ConfigurationMode != ConfigurationMode.ReferenceDevice)
        {
            stateMachine.ModifyTransition(BATCH_COMPLETED_GUARD, TransitionType.Success, DONE_AND_CONNECT_NEXT_DEVICE);
            // Verification is repointed away from READ_FEATURE_DATA before the three
            // reference-only states are removed.
            stateMachine.ModifyTransition(VERIFY_FEATURE_DATA, TransitionType.Success, RESET_ACCESS_LEVEL);
            stateMachine.RemoveActivity(READ_FEATURE_DATA);
            stateMachine.RemoveActivity(RESET_SHORTADDRESS);
            stateMachine.RemoveActivity(DALI_FACTORY_NEW);

            // With identification on every device, the next device goes back through first-time
            // initialization and identification.
            if (workflowStorage.WorkflowConfiguration.IdentifyAlways)
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.Success, INITIALIZE_FIRST_TIME_COMMUNICATION);
        }

        // Reading device properties for data logging requires the device to be identified again.
        if (workflowStorage.DataLoggingEnabled && workflowStorage.DataLoggingReadDevicePropertiesEnabled && !workflowStorage.WorkflowConfiguration.IdentifyAlways)
        {
            // Reading properties needs a full identification, so this block undoes the shortcut
            // added earlier. The presence-check state is removed, and the next device goes back to
            // first-time initialization.
            if (workflowStorage.WorkflowConfiguration.CheckDevicePresent)
            {
                stateMachine.RemoveActivity(CHECK_DEVICE_PRESENT);
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.Success, INITIALIZE_FIRST_TIME_COMMUNICATION);
            }
            else
            {
                // Removes the after-first-time shortcut and points both the next-device path and
                // the finalize retry back to full first-time initialization.
                stateMachine.RemoveActivity(INITIALIZE_COMMUNICATION_AFTER_FIRST_TIME);
                stateMachine.ModifyTransition(DONE_AND_CONNECT_NEXT_DEVICE, TransitionType.Success, INITIALIZE_FIRST_TIME_COMMUNICATION);
                stateMachine.ModifyTransition(FINALIZE_COMMUNICATION, TransitionType.Retry, INITIALIZE_FIRST_TIME_COMMUNICATION);
            }
        }

        // An empty or null SelectedLanguage uses InvariantCulture. Otherwise CreateSpecificCulture
        // builds a culture from the name, and it throws CultureNotFoundException if the name is
        // not recognized.
        stateMachine.CurrentCultureInfo = !string.IsNullOrEmpty(workflowStorage.SelectedLanguage) ? System.Globalization.CultureInfo.CreateSpecificCulture(workflowStorage.SelectedLanguage) : System.Globalization.CultureInfo.InvariantCulture;
    }
}
