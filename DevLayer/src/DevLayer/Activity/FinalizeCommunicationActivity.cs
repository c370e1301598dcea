/*
 * Completes communication finalization for a write. When the base class reports that the proxy
 * finished successfully, it records the written device's identifier as the sole unique id,
 * advances batch progress and ends with success. A failed finalization ends with a configuration
 * exit code and a prefixed error message.
 */
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

namespace DevLayer.Activity
{
    public class FinalizeCommunicationActivity : FinalizeCommunicationActivityBase
    {
        public FinalizeCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent,
            bool waitForUserInput)
            : base(activityContent, waitForUserInput) { }

        protected override void OnCommFinalizationDone(StatusEventArgs eventArgs)
        {
            if (eventArgs.Result)
            {
                // Set device id if device is found
                IDevice device = ActivityContent.WriteDevice;
                if (device != null)
                {
                    string deviceIdentifier = ActivityContent.WriteDevice.Node.NodeInfo.DeviceIdentifier;
                    // Clearing before adding leaves exactly one entry, the identifier of the
                    // device just written.
                    ActivityContent.UniqueDeviceIds.Clear();
                    ActivityContent.UniqueDeviceIds.Add(deviceIdentifier);
                }

                // Runs only after a proxy finalization, because the base class finishes directly
                // when none is required, so only this path counts toward batch progress.
                ActivityContent.BatchProgress = ActivityContent.BatchProgress + 1;
                InvokeDone(new SuccessPurpose());
            }
            else
            {
                FinishAsUnsuccessful(
                    InitializeFinalizeCommunicationActivityStep.FinalizeCommunicationFailed,
                    ExitCode.Configuration,
                    Languages.Languages.PrefixWithErrorNumber(
                        Languages.Resources.ComponentStrings.
                            DeviceLayer_Activity_FinalizeCommunicationActivity_Failed));
            }
        }
    }
}
