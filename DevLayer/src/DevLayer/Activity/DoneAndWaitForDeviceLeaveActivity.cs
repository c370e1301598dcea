/*
 * Keeps the activity running until a finished device is no longer detected. RunActivity logs the
 * node's chip ID, then polls presence through a retry helper, sleeping between rounds, until the
 * device stops answering or the run is terminated or cancelled. A storage-change handler sets
 * Canceling when the user picks Cancel, and the polling loop reads that flag on its next pass.
 */
using System;
using System.Threading;
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using Languages;
using Languages.Resources;
using NetworkLayout;

namespace DevLayer.Activity
{
    public class DoneAndWaitForDeviceLeaveActivity : WaitForDeviceActivityBase
    {
        public DoneAndWaitForDeviceLeaveActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput) :
            base(activityContent, waitForUserInput)
        {
            // Binds the (object, EventArgs) overload, which is the only code here that sets
            // Canceling to true.
            activityContent.StorageChangedEvent += ActivityContent_StorageChangedEvent;
        }

        public override string Name => Strings.ResourceText03;

        protected override void ResetActivity()
        {
            ActivityContent.SetCurrentStep(Enum.GetName(typeof(WaitForDeviceActionActivityStep),
                WaitForDeviceActionActivityStep.AwaitWriteRequestOrSignOut));
            // Cleared so that a cancel left over from an earlier run does not end the next wait at
            // once.
            Canceling = false;
            InitializeCommProxy();
        }

        protected override void RunActivity()
        {
            var node = GetNetworkNode();
            var proxy = new NodePropertiesProxy(ActivityContent.CommunicationManager);
            var uniqueChipId = proxy.GetUniqueChipId(node);

            if (!string.IsNullOrEmpty(uniqueChipId))
            {
                InvokeLoggableEvent(string.Format(Strings.ResourceText19, uniqueChipId), LoggableEventArgs.Levels.Trace, LoggableEventArgs.Type.Invisible);
            }

            // Wait for as long as the device is still present
            while (ActivityContent_StorageChangedEvent(node)
                   && !Terminating
                   && !Canceling)
            {
                Thread.Sleep(ThreadSleepTime);
            }

            base.RunActivity();
        }
        
        /// <summary>
        /// Returns true as soon as one DevicePresent check succeeds, and false only after every
        /// check fails. The timer grows by ReadRetryDelay per pass and stops at ReadRetryCountMax,
        /// so a delay of 100 with a maximum of 300 checks at most three times.
        /// </summary>
        private bool ActivityContent_StorageChangedEvent(NetworkNode node)
        {
            var notificationSent = false;
            var timer = 0;
            while (!notificationSent
                    && timer < ReadRetryCountMax)
            {
                notificationSent = DevicePresent(node);
                if (!notificationSent)
                {
                    Thread.Sleep(ReadRetryDelay);
                }
                timer += ReadRetryDelay;
            }

            return notificationSent;
        }

        private void ActivityContent_StorageChangedEvent(object sender, EventArgs eventArgs)
        {
            if (ActivityContent.UserAction == DeviceAction.Cancel)
            {
                Canceling = true;
            }
        }
    }
}
