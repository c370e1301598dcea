using System;
using ActivitiesInterface;
using CommLayerInterface;
using DevLayer.Properties;
using NetworkLayout;
using System.Linq;

namespace DevLayer.Activity {
    /// <summary>
    /// This class is used in the basic read device workflow.
    /// This class handles events from the comm layer and uses the activity content
    /// to exchange data between workflow steps.
    /// </summary>
    public class BasicReadFinalizeNfcCommunicationActivity : FinalizeNfcCommunicationActivity {

        /// <summary>
        /// Constructor that takes an activity content and a flag whether the activity should not wait for user input.
        /// </summary>
        /// <param name="activityContent">This activity content object is used to transport data between multiple workflow steps</param>
        /// <param name="waitForUserInput">This flag is used to distinguish background activities from activities that
        /// require a human interaction</param>
        public BasicReadFinalizeNfcCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent,
                                                         bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
        }

        /// <summary>
        /// This method is called when the comm layer invokes the OnFinalizeCommunicationDone event.
        /// This method creates the response message for the currently active step to unblock the step execution in the
        /// workflow.
        /// </summary>
        /// <param name="eventArgs">Event arguments that include the event result</param>
        protected override void OnCommFinalizationDone(StatusEventArgs eventArgs)
        {
            // The cast yields null for other event types; the checks below then fall back to
            // eventArgs.Result alone.
            InitializeFinalizeStatusEventArgs finalizeStatusEventArgs = eventArgs as InitializeFinalizeStatusEventArgs;

            if (finalizeStatusEventArgs != null &&
                (finalizeStatusEventArgs.StatusResult.Equals(StatusResultValue.OK) ||
                 finalizeStatusEventArgs.MemoryBankIds != null && finalizeStatusEventArgs.MemoryBankIds.Any()))
            {
                // A reported memory bank fails the step even when the status is OK, so this check
                // must run before the success branch below.
                if (finalizeStatusEventArgs.MemoryBankIds != null && finalizeStatusEventArgs.MemoryBankIds.Any())
                {
                    // The bank identifiers are joined with ", " into the warning, for example "3,
                    // 7".
                    InvokeLoggableEvent(string.Format(Strings.ResourceText06, string.Join(", ", finalizeStatusEventArgs.MemoryBankIds)),
                                        LoggableEventArgs.Levels.Warning, LoggableEventArgs.Type.Communication);
                    FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.FINALIZING_COMMUNICATION, ExitCode.ExitNfcCommReadingFailed, StatusResultValue.InitializeFinalizeUnexpectedTransactionFinalize.ToString());
                    // Returning here keeps the success branch from also counting progress or
                    // recording the device.
                    return;
                }
            }

            // Either the generic result flag or an OK finalize status counts as a successful read.
            if (eventArgs.Result || finalizeStatusEventArgs != null && finalizeStatusEventArgs.StatusResult == StatusResultValue.OK) {

                // Without a write device there is no identifier to record, but progress still
                // advances.
                if (ActivityContent.WriteDevice != null)
                {
                    // The node info is cast to NodeInfo; any other type throws here.
                    string deviceIdentifier = ((NodeInfo)ActivityContent.WriteDevice.Node.NodeInfo).DeviceIdentifier;
                    ActivityContent.UniqueDeviceIds.Add(deviceIdentifier);
                }

                IInitializeFinalizeCommunicationActivityContent content = ActivityContent;
                // Progress is counted only on success, one step per finished device.
                content.BatchProgress += 1;

                // Raising done unblocks the waiting workflow step.
                InvokeDone(new SuccessPurpose());
            }
            else
            {
                // Any other outcome ends the step as a failed read.
                FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.FINALIZING_COMMUNICATION, ExitCode.ExitNfcCommReadingFailed, StatusResultValue.READ_NOT_OK.ToString());
            }

        }
    }
}
