/*
 * Waits for a device read request, reusing the whole waiting behaviour of WaitForDeviceActivity
 * and changing only the reported step on reset.
 */
using System;
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using Languages;
using Languages.Resources;
using NetworkLayout;

namespace DevLayer.Activity
{
    public class WaitForDeviceToReadActivity : WaitForDeviceActivity
    {
        public WaitForDeviceToReadActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput) :
            base(activityContent, waitForUserInput)
        {
        }

        public override string Name => Strings.ResourceText23;

        protected override void ResetActivity()
        {
            ActivityContent.SetCurrentStep(Enum.GetName(typeof(WaitForDeviceActionActivityStep),
                WaitForDeviceActionActivityStep.AwaitReadRequest));
            // Resetting Canceling keeps a cancel from a previous run from stopping this wait
            // before it starts.
            Canceling = false;
            InitializeCommProxy();
        }
    }
}
