using ActivitiesInterface;
using DevLayer.Properties;

namespace DevLayer.Activity {

    /// <summary>
    /// Waits for the next device to start rather than for the current one to leave.
    /// </summary>
    public class DoneAndWaitForDeviceToStartActivity : DoneAndWaitForDeviceLeaveActivity {

        public DoneAndWaitForDeviceToStartActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
        }

        /// <summary>
        /// Each activity needs to have a proper name in user selected language.
        /// This name will be used on result page so user can get the info on what test was performed.
        /// </summary>
        public override string Name
        {
            get
            {
                // The name is looked up per call, so it follows the current resource culture.
                return Strings.ResourceText04;
            }
        }

        protected override void ResetActivity()
        {
            // Resetting returns the step to WAIT_FOR_CLEANING before cancellation is cleared and
            // the proxy is set up again.
            ActivityContent.SetCurrentStep(nameof(WaitForDeviceActionActivityStep.WAIT_FOR_CLEANING));
            Canceling = false;
            InitializeCommProxy();
        }

    }

}
