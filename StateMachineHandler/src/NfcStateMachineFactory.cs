/*
 * Builds the NFC configuration workflow as a StateMachine whose states are string IDs, each mapped
 * to a Transition that wraps one activity and names the state to enter on success or failure.
 * Every activity is created with the same WorkflowStorage reference passed in by the caller. The
 * run starts at PrepareSystem and follows the OnSuccess chain to Stop, the only final state. Steps
 * up to HandleOemWriteProtection go straight to Stop when they fail. Steps from Traceability
 * through label export go first to a separate failure logging state, which then leads to Stop.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Security.Activity;
using StateMachineHandler;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

// ReSharper disable once CheckNamespace

/// <inheritdoc />
internal class NfcStateMachineFactory : IAbstractStateMachineFactory
{
    #region Constants

    /// <summary>
    /// Each constant is both the key given to AddTransition and a value used in OnSuccess or
    /// OnFailure. States are linked only by these string values, so a state's key and every
    /// reference to it must use the same constant.
    /// </summary>
    private const string PREPARE_SYSTEM = "PrepareSystem";

    private const string OPEN_FILE = "OpenFile";

    private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";

    private const string IDENTIFY_DEVICE = "IdentifyDevice";

    private const string CONVERT_FEATURE_DATA = "ConvertFeatureData";

    /// <summary>
    /// The string value is CheckIfFeaturesMatchFile, although the constant and the activity name
    /// the device. Search for that value when tracing this state by its ID.
    /// </summary>
    private const string CHECK_IF_DEVICE_MATCHES_FILE = "CheckIfFeaturesMatchFile";

    private const string HANDLE_OWP = "HandleOemWriteProtection";

    private const string SET_ACCESS_LEVEL = "SetAccessLevel";

    private const string TRACEABILITY = "Traceability";

    private const string WRITE_FEATURE_DATA = "WriteFeatureData";

    private const string VERIFY_FEATURE_DATA = "VerifyFeatureData";

    private const string RESET_ACCESS_LEVEL = "ResetAccessLevel";

    private const string FINALIZE_COMMUNICATION = "FinalizeCommunication";

    private const string STOP = "Stop";

    private const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";

    private const string READ_FEATURE_DATA = "ReadFeatureData";

    private const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";

    private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";

    /// <summary>
    /// This state sits on the success path between FinalizeCommunication and
    /// GenerateAndExportLabelData, and its failure goes to DataLoggingFail.
    /// </summary>
    private const string ECOFACTORYLINK = "ECOFactorylink";

    /// <summary>
    /// This state runs between Traceability and WriteFeatureData, so the flags are set before any
    /// feature data is written.
    /// </summary>
    private const string SET_FEATURE_WRITE_FLAGS = "SetFeatureWriteFlags";

    private const string DATA_LOGGING = "DataLogging";

    /// <summary>
    /// DataLoggingFail is kept apart from DATA_LOGGING so that failures reach a second
    /// DataLoggingActivity instance. From there the run goes straight to Stop and skips
    /// AssignConfigResult.
    /// </summary>
    private const string DATA_LOGGING_FAIL = "DataLoggingFail";

    private const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";

    private const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";

    #endregion

    #region IAbstractStateMachineFactory

    /// <inheritdoc />
    public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
    {
        // A new machine is built on every call, so each run gets its own activity instances bound
        // to the given storage.
        var stateMachine = new StateMachine();

        #region Normal sequence

        stateMachine.AddTransition(PREPARE_SYSTEM,
            new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
                { OnSuccess = OPEN_FILE, OnFailure = STOP });

        stateMachine.AddTransition(OPEN_FILE,
            new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
                { OnSuccess = INITIALIZE_COMMUNICATION, OnFailure = STOP });

        stateMachine.AddTransition(INITIALIZE_COMMUNICATION,
            new Transition(new InitializeNfcCommunicationActivity(workflowStorage, waitForUserInput))
                { OnSuccess = IDENTIFY_DEVICE, OnFailure = STOP });

        // ignoreWarnings is used only by this activity. The activity is also given
        // ApplicationProfile.BleApp.
        stateMachine.AddTransition(IDENTIFY_DEVICE,
            new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.BleApp))
                { OnSuccess = GET_DEVICE_PROPERTIES, OnFailure = STOP });

        // This activity and the next one take the result of the comparison ConstantLookup.kt(6) !=
        // 0 instead of waitForUserInput.
        stateMachine.AddTransition(GET_DEVICE_PROPERTIES,
            new Transition(new GetDevicePropertiesActivity(workflowStorage, ConstantLookup.kt(6) != 0))
                { OnSuccess = LOG_DEVICE_PROPERTIES, OnFailure = STOP });

        stateMachine.AddTransition(LOG_DEVICE_PROPERTIES,
            new Transition(new LogDevicePropertiesActivity(workflowStorage, ConstantLookup.kt(6) != 0))
                { OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE, OnFailure = STOP });

        // In this flow the file check follows property logging directly, with no step in between.
        stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE,
            new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
                { OnSuccess = CONVERT_FEATURE_DATA, OnFailure = STOP });

        stateMachine.AddTransition(CONVERT_FEATURE_DATA,
            new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
                { OnSuccess = VALIDATE_FEATURE_COMPLETENESS, OnFailure = STOP });

        stateMachine.AddTransition(VALIDATE_FEATURE_COMPLETENESS,
            new Transition(new FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
                { OnSuccess = HANDLE_OWP, OnFailure = STOP });

        stateMachine.AddTransition(HANDLE_OWP,
            new Transition(new HandleOwpActivity(workflowStorage, waitForUserInput))
                { OnSuccess = SET_ACCESS_LEVEL, OnFailure = STOP });

        stateMachine.AddTransition(SET_ACCESS_LEVEL,
            new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
                { OnSuccess = TRACEABILITY });

        // From this step onward, failures go to DATA_LOGGING_FAIL instead of STOP. Steps from
        // Traceability through GenerateAndExportLabelData therefore log data before the run ends,
        // while earlier failures end without logging.
        stateMachine.AddTransition(TRACEABILITY,
            new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
                { OnSuccess = SET_FEATURE_WRITE_FLAGS, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(SET_FEATURE_WRITE_FLAGS,
            new Transition(new SetFeatureWriteFlagsActivity(workflowStorage, waitForUserInput))
                { OnSuccess = WRITE_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(WRITE_FEATURE_DATA,
            new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
                { OnSuccess = VERIFY_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(VERIFY_FEATURE_DATA,
            new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
                { OnSuccess = READ_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(READ_FEATURE_DATA,
            new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
                { OnSuccess = RESET_ACCESS_LEVEL, OnFailure = DATA_LOGGING_FAIL });

        // On the success path, feature data is written, verified and read back before the access
        // level is reset. The access level reset comes before communication is finalized.
        stateMachine.AddTransition(RESET_ACCESS_LEVEL,
            new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
                { OnSuccess = FINALIZE_COMMUNICATION, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(FINALIZE_COMMUNICATION,
            new Transition(new FinalizeNfcCommunicationActivity(workflowStorage, waitForUserInput))
                { OnSuccess = ECOFACTORYLINK, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(ECOFACTORYLINK,
            new Transition(new EcoFactorylinkInputExporterActivity(workflowStorage, waitForUserInput))
                { OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA,
            new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
                { OnSuccess = ASSIGN_CONFIG_RESULT, OnFailure = DATA_LOGGING_FAIL });

        stateMachine.AddTransition(ASSIGN_CONFIG_RESULT,
            new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
                { OnSuccess = DATA_LOGGING });

        // Both exits lead to Stop, so a logging failure still ends the run at the final state.
        stateMachine.AddTransition(DATA_LOGGING,
            new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
                { OnSuccess = STOP, OnFailure = STOP });

        #endregion

        #region Error sequences

        // This state uses the same activity type as DATA_LOGGING under another ID. It is the
        // target of every failure from Traceability onward, and both of its exits lead to Stop.
        stateMachine.AddTransition(DATA_LOGGING_FAIL,
            new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
                { OnSuccess = STOP, OnFailure = STOP });

        #region Common

        // Stop has no OnSuccess or OnFailure target. Listing it in FinalActivitiesIds below marks
        // it as the place where the run ends.
        stateMachine.AddTransition(STOP,
            new Transition(new StopActivity(workflowStorage, waitForUserInput)));

        #endregion

        #endregion

        // The start ID must be one of the keys registered above, and PrepareSystem is the head of
        // the OnSuccess chain.
        stateMachine.StartActivityId = PREPARE_SYSTEM;

        stateMachine.FinalActivitiesIds = new List<string> { STOP };

        return stateMachine;
    }

    /// <inheritdoc />
    public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
    }

    #endregion
}
