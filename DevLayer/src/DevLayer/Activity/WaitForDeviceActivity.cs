using System;
using System.Threading;
using static ActivitiesInterface.LoggableEventArgs;
using ActivitiesInterface;

namespace DevLayer.Activity
{
    /// <summary>
    /// The WaitForDeviceActivity waits for one device of given communication type.
    /// The purpose of waiting for the device is to enable it. It is an
    /// alternative to the Discovery activity. 
    /// </summary>
    public class WaitForDeviceActivity : WaitForDeviceActivityBase
    {
        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="WaitForDeviceActivity"/> class.
        /// </summary>
        /// <param name="activityContent">Contains a reference to all communication objects
        /// as well as settings</param>
        /// <param name="waitForUserInput">Determines if the Activity shall wait for user-input,
        /// before exiting. This will be True when used in production test and false when used
        /// in diagnosis</param>
        /// <param name="ignoreWarnings"></param>
        public WaitForDeviceActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput, bool ignoreWarnings)
            : base(activityContent, waitForUserInput, ignoreWarnings)
        {
            // Subscribes so that a user "give up" action in storage can set Canceling and end the
            // wait loop in RunActivity.
            ActivityContent.StorageChangedEvent += OnStorageChanged;
        }
        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="WaitForDeviceActivity"/> class.
        /// </summary>
        /// <param name="activityContent">Contains a reference to all communication objects
        /// as well as settings</param>
        /// <param name="waitForUserInput">Determines if the Activity shall wait for user-input,
        /// before exiting. This will be True when used in production test and false when used
        /// in diagnosis</param>
        public WaitForDeviceActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            // Same subscription as the other constructor, so either way of building the activity
            // can be cancelled by the user.
            ActivityContent.StorageChangedEvent += OnStorageChanged;
        }

        #region Implementation of Activity

        /// <summary>
        /// The activity´s name. 
        /// This is to be implemented by the using layer to return a common name for all instances  
        /// of a type of activity.  The name is used for identifying activity instances for the  
        /// user interface.  
        /// Please observe that this name must not be dependent on current activitySteps, or  
        /// anything like that. The name must be considered as a constant string. 
        /// </summary>
        public override string Name
        {
            get { return Strings.ResourceText21; }
        }

        /// <summary> <inheritdoc/> </summary>
        protected override void ResetActivity()
        {
            // The current step is set by its enum name, not its numeric value.
            ActivityContent.SetCurrentStep(Enum.GetName(typeof(WaitForDeviceActionActivityStep), WaitForDeviceActionActivityStep.StepWaitForUserInput));

            // Canceling is cleared on every reset, so a cancel from an earlier run does not end
            // the next run at once.
            Canceling = false;
            
            // The proxy must exist before RunActivity, because DevicePresent calls it with no null
            // check.
            InitializeCommProxy();
        }

        /// <summary>
        /// Runs the activity´s task.  
        /// </summary>
        protected override void RunActivity()
        {
            // Cleared before the wait, so a failure flag left by an earlier activity does not
            // carry into this run.
            ActivityContent.EarlierActivityFailed = false;

            NetworkLayout.NetworkNode networkNode = GetNetworkNode();

            // Wait for the device.
            while (!DevicePresent(networkNode) && !Terminating && !Canceling)
            {
                // Polls every millisecond until the device answers or the activity is terminated
                // or cancelled; with no device and no cancel it never returns.
                Thread.Sleep(1);
            }

            CommLayer.InterfaceProxy.NodePropertiesProxy nodePropertiesProxy = new CommLayer.InterfaceProxy.NodePropertiesProxy(ActivityContent.CommunicationManager);
            // The chip id is read even after a cancel or terminate, so it can be null or empty; it
            // is then not logged.
            string uniqueChipId = nodePropertiesProxy.GetUniqueChipId(networkNode);
            if (!string.IsNullOrEmpty(uniqueChipId))
            {
                InvokeLoggableEvent(string.Format(Strings.ResourceText18, uniqueChipId), Levels.Info, ActivitiesInterface.LoggableEventArgs.Type.Production);
            }

            // The base picks the done purpose from Terminating and Canceling, so a cancelled wait
            // still reports Cancel and not Success.
            base.RunActivity();
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Raised on any storage change; only the GiveUp user action cancels, and other changes are
        /// ignored.
        /// </summary>
        private void OnStorageChanged(object sender, EventArgs eventArgs)
        {
            if (ActivityContent.UserAction == UserAction.GiveUp)
            {
                Canceling = true;
            }
        }

        #endregion
    }
}
