/*
 * Decides whether the devices on the line are identical before a multi-device write. It fetches
 * and compares the physical devices only when CommissionAll, MultipleDeviceConfiguring and
 * WriteAndVerify are all set; otherwise it succeeds at once. A mismatch or an empty list is logged
 * in English at host level and passed to ProceedWithStep. That method records the step, exit code
 * and message, then picks the ending purpose based on termination and user input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using DeviceLayerInterface;
using Languages;
using Languages.Resources;

namespace DevLayer.Activity
{
    public class IdenticalDeviceComparisonActivity : ActivitiesInterface.Activity
    {
        private readonly IIdenticalDeviceComparisonActivityContent _activityContent;

        public IdenticalDeviceComparisonActivity(IIdenticalDeviceComparisonActivityContent activityContent,
            bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.ResourceText02; }
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(
                Enum.GetName(typeof (IdenticalDeviceComparisonActivityStep),
                    IdenticalDeviceComparisonActivityStep.Default));
        }

        protected override void RunActivity()
        {
            if (_activityContent.CommissionAll)
            {
                if (_activityContent.MultipleDeviceConfiguring)
                {
                    if (_activityContent.WriteAndVerify)
                    {
                        List<IDevice> physicalDevices = _activityContent.DevLayer.GetPhysicalDevices();

                        if (physicalDevices != null && physicalDevices.Count > 0)
                        {
                            // Every device is compared with the first one, so a single device
                            // matches itself and passes.
                            IDevice comparableDevice = physicalDevices[0];

                            // Both DisplayName and Version must be equal. For example, three
                            // devices with the same name where the third has a different Version
                            // fail and report DevicesNotTheSame.
                            if (physicalDevices.All(
                                x => x.DisplayName.Equals(comparableDevice.DisplayName) &&
                                     x.Version.Equals(comparableDevice.Version)))
                            {
                                InvokeDone(new SuccessPurpose());
                                // These returns keep control from reaching the final InvokeDone,
                                // which would end the activity a second time.
                                return;
                            }
                            else
                            {
                                InvokeLoggableEvent(
                                    Languages.Languages.GetEnglishResourceTextFromResource(
                                        "Devices on line are not the same!"), LoggableEventArgs.Levels.Host);

                                ProceedWithStep(IdenticalDeviceComparisonActivityStep.DevicesNotTheSame,
                                    ExitCode.ReportedError,
                                    Languages.Languages.PrefixWithErrorNumber(
                                        WorkflowStrings.IdenticalDeviceComparison_Activity_DevicesNotTheSame));
                                return;
                            }
                        }
                        else
                        {
                            InvokeLoggableEvent(
                                Languages.Languages.GetEnglishResourceTextFromResource(
                                    "Device on line not found!"), LoggableEventArgs.Levels.Host);

                            // A null list and a list with zero entries are both treated as no
                            // device found.
                            ProceedWithStep(IdenticalDeviceComparisonActivityStep.NoDeviceFound,
                                ExitCode.DeviceNotFound,
                                Languages.Languages.PrefixWithErrorNumber(
                                    ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound));
                            return;
                        }
                    }
                }
            }

            // Reached when any of the three flags is false, so the comparison is skipped and the
            // activity succeeds.
            InvokeDone(new SuccessPurpose());
        }

        private void ProceedWithStep(IdenticalDeviceComparisonActivityStep step, ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;

            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof (IdenticalDeviceComparisonActivityStep), step), logMessage);

            // With user input enabled, the activity waits here until the user has chosen an
            // action.
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }

            // Checked after the wait, so a termination that arrives while waiting takes precedence
            // over the user's choice.
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
            }
            else
            {
                if (WaitForUserInput)
                {
                    // Continue still ends the activity with a failure purpose; Retry and Cancel
                    // map to their matching purposes.
                    switch (_activityContent.UserAction)
                    {
                        case UserAction.Continue:
                            InvokeDone(new FailurePurpose());
                            break;
                        case UserAction.Retry:
                            InvokeDone(new RetryPurpose());
                            break;
                        case UserAction.Cancel:
                            InvokeDone(new CancelPurpose());
                            break;
                    }
                }
                else
                {
                    // Without user input, a mismatch or missing device always ends as a failure.
                    InvokeDone(new FailurePurpose());
                }
            }
        }

    }
}
