/*
 * Builds the DALI CLI configuration workflow as a StateMachine of string-ID states, each mapped to
 * a Transition with success and failure targets. Every activity is created with the same
 * WorkflowStorage reference. The run starts at PrepareSystem and ends at Stop. Compared with the
 * NFC flow, this flow adds an identical-device comparison before the file check, a short address
 * reset and DaliFactoryNew after read-back, and a CityTouch client serialization step after
 * successful data logging. The order of the AddTransition calls here differs from the run order,
 * which follows only the OnSuccess and OnFailure IDs.
 */
using System.Collections.Generic;
using ActivitiesExecutor;
using ActivitiesInterface;
using DevLayer.Activity;
using FeaturesHandler.Activity;
using Scheduler.MachineState;
using Security.Activity;
using Traceability.Activity;
using Utility;
using WorkflowActivities;
using WorkflowActivities.Generic;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;

namespace StateMachineHandler.WorkflowCliStateMachineFactories
{
    /// <inheritdoc />
    public class DaliCliStateMachineFactory : IAbstractStateMachineFactory
    {
        #region Constants

        /// <summary>
        /// Each constant is used both as the key given to AddTransition and as a target in
        /// OnSuccess or OnFailure. The states are linked only by these string values.
        /// </summary>
        private const string PREPARE_SYSTEM = "PrepareSystem";

        private const string OPEN_FILE = "OpenFile";

        private const string INITIALIZE_COMMUNICATION = "InitializeCommunication";

        private const string IDENTIFY_DEVICE = "IdentifyDevice";

        private const string CONVERT_FEATURE_DATA = "ConvertFeatureData";

        /// <summary>
        /// The string value is CheckIfFeaturesMatchFile, which does not match the constant's name.
        /// Use that value when tracing this state by its ID.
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

        /// <summary>
        /// This state runs between READ_FEATURE_DATA and DALI_FACTORY_NEW, and its failure goes to
        /// DATA_LOGGING_FAIL.
        /// </summary>
        private const string RESET_SHORTADDRESS = "ResetShortAddress";

        /// <summary>
        /// After this step the run goes back to RESET_ACCESS_LEVEL, so both DALI-specific steps run
        /// before the access level is reset.
        /// </summary>
        private const string DALI_FACTORY_NEW = "DaliFactoryNew";

        private const string GENERATE_AND_EXPORT_LABEL_DATA = "GenerateAndExportLabelData";

        private const string READ_FEATURE_DATA = "ReadFeatureData";

        /// <summary>
        /// The name of the Citytouch client view model data serialization activity.
        /// </summary>
        private const string CTC_SERIALIZE_VIEWMODELS_ACTIVITY = "CityTouchClientSerializeViewModelData";

        private const string GET_DEVICE_PROPERTIES = "GetDeviceProperties";

        private const string LOG_DEVICE_PROPERTIES = "LogDeviceProperties";

        private const string DATA_LOGGING = "DataLogging";

        private const string DATA_LOGGING_FAIL = "DataLoggingFail";

        /// <summary>
        /// This comparison runs right after device properties are logged and before the file check.
        /// If it fails, the run goes to Stop without logging.
        /// </summary>
        private const string IDENTICAL_DEVICE_COMPARISON = "IdenticalDeviceComparison";

        private const string ASSIGN_CONFIG_RESULT = "AssignConfigResult";

        private const string VALIDATE_FEATURE_COMPLETENESS = "ValidateFeatureCompleteness";

        #endregion

        #region IAbstractStateMachineFactory

        /// <inheritdoc />
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            // A new machine is built on every call, so each run gets its own activity instances
            // bound to the given storage.
            var stateMachine = new StateMachine();

            stateMachine.AddTransition(PREPARE_SYSTEM,
                new Transition(new PrepareSystemActivity(workflowStorage, waitForUserInput))
                    {OnSuccess = OPEN_FILE, OnFailure = STOP});

            stateMachine.AddTransition(OPEN_FILE,
                new Transition(new OpenFileActivity(workflowStorage, waitForUserInput))
                    {OnSuccess = INITIALIZE_COMMUNICATION, OnFailure = STOP});

            // The generic communication activities are used here and at FINALIZE_COMMUNICATION.
            stateMachine.AddTransition(INITIALIZE_COMMUNICATION,
                new Transition(new InitializeCommunicationActivity(workflowStorage, waitForUserInput))
                    {OnSuccess = IDENTIFY_DEVICE, OnFailure = STOP});

            // ignoreWarnings is used only by this activity. The activity is also given
            // ApplicationProfile.BleApp.
            stateMachine.AddTransition(IDENTIFY_DEVICE,
                new Transition(new IdentifyDeviceActivity(workflowStorage, waitForUserInput, ignoreWarnings, ApplicationProfile.BleApp))
                    {OnSuccess = GET_DEVICE_PROPERTIES, OnFailure = STOP});

            // This activity and the next one take the result of ConstantLookup.kt(6) != 0 instead
            // of waitForUserInput.
            stateMachine.AddTransition(GET_DEVICE_PROPERTIES,
                new Transition(new GetDevicePropertiesActivity(workflowStorage, ConstantLookup.kt(6) != 0))
                    { OnSuccess = LOG_DEVICE_PROPERTIES, OnFailure = STOP });

            stateMachine.AddTransition(LOG_DEVICE_PROPERTIES,
                new Transition(new LogDevicePropertiesActivity(workflowStorage, ConstantLookup.kt(6) != 0))
                    { OnSuccess = IDENTICAL_DEVICE_COMPARISON, OnFailure = STOP });

            stateMachine.AddTransition(IDENTICAL_DEVICE_COMPARISON,
                new Transition(new IdenticalDeviceComparisonActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = CHECK_IF_DEVICE_MATCHES_FILE, OnFailure = STOP });

            stateMachine.AddTransition(CHECK_IF_DEVICE_MATCHES_FILE,
                new Transition(new CheckIfDeviceMatchesFileActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = CONVERT_FEATURE_DATA, OnFailure = STOP });

            stateMachine.AddTransition(CONVERT_FEATURE_DATA,
                new Transition(new ConvertFeatureDataActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = VALIDATE_FEATURE_COMPLETENESS, OnFailure = STOP });
            
            stateMachine.AddTransition(VALIDATE_FEATURE_COMPLETENESS,
                new Transition(new FeatureCompletenessValidationActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = HANDLE_OWP, OnFailure = STOP });

            // This state is registered out of run order. It is reached only as the failure target
            // of the steps from Traceability onward, and both of its exits end at Stop.
            stateMachine.AddTransition(DATA_LOGGING_FAIL,
                new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = STOP, OnFailure = STOP });

            stateMachine.AddTransition(HANDLE_OWP,
                new Transition(new HandleOwpActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = SET_ACCESS_LEVEL, OnFailure = STOP });

            stateMachine.AddTransition(SET_ACCESS_LEVEL,
                new Transition(new SetAccessLevelActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = TRACEABILITY });

            // In this flow, Traceability success goes straight to WriteFeatureData. From this step
            // onward, failures are routed through DATA_LOGGING_FAIL instead of STOP.
            stateMachine.AddTransition(TRACEABILITY,
                new Transition(new TraceabilityActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = WRITE_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(WRITE_FEATURE_DATA,
                new Transition(new WriteFeatureDataActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = VERIFY_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(VERIFY_FEATURE_DATA,
                new Transition(new VerifyFeatureDataActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = READ_FEATURE_DATA, OnFailure = DATA_LOGGING_FAIL });

            // Success leads to RESET_SHORTADDRESS, which is registered further down. The run order
            // is read back, reset short address, DaliFactoryNew, reset access level, then finalize
            // communication.
            stateMachine.AddTransition(READ_FEATURE_DATA,
                new Transition(new ReadFeatureDataActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = RESET_SHORTADDRESS, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(RESET_ACCESS_LEVEL,
                new Transition(new ResetAccessLevelActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = FINALIZE_COMMUNICATION, OnFailure = DATA_LOGGING_FAIL });

            // After communication is finalized, label data is generated and exported. The
            // configuration result is then assigned before data logging.
            stateMachine.AddTransition(FINALIZE_COMMUNICATION,
                new Transition(new FinalizeCommunicationActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = GENERATE_AND_EXPORT_LABEL_DATA, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(RESET_SHORTADDRESS,
                new Transition(new ResetShortAddressActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = DALI_FACTORY_NEW, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(DALI_FACTORY_NEW,
                new Transition(new DaliFactoryNewActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = RESET_ACCESS_LEVEL, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(GENERATE_AND_EXPORT_LABEL_DATA,
                new Transition(new GenerateAndExportLabelDataActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = ASSIGN_CONFIG_RESULT, OnFailure = DATA_LOGGING_FAIL });

            stateMachine.AddTransition(ASSIGN_CONFIG_RESULT,
                new Transition(new AssignConfigurationResultActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = DATA_LOGGING });

            // Only a successful logging step leads to the CityTouch serialization. A logging
            // failure, and the DATA_LOGGING_FAIL path, both end at Stop without that step.
            stateMachine.AddTransition(DATA_LOGGING,
                new Transition(new DataLoggingActivity(workflowStorage, waitForUserInput))
                    { OnSuccess = CTC_SERIALIZE_VIEWMODELS_ACTIVITY, OnFailure = STOP });

            // Both exits lead to Stop, so a serialization failure does not change where the run
            // ends.
            stateMachine.AddTransition(CTC_SERIALIZE_VIEWMODELS_ACTIVITY,
                new Transition(new CityTouchClientSerializeViewmodelsActivity(workflowStorage,
                    waitForUserInput))
                    { OnSuccess = STOP, OnFailure = STOP });

            // Stop has no outgoing targets. FinalActivitiesIds below marks it as the end of the
            // run.
            stateMachine.AddTransition(STOP,
                new Transition(new StopActivity(workflowStorage, waitForUserInput)));

            // The start ID must be one of the registered keys. PrepareSystem is the head of the
            // OnSuccess chain, whatever order the states were added in.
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
}
