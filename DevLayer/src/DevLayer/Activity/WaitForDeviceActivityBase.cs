using ActivitiesInterface;
using static ActivitiesInterface.LoggableEventArgs;
using CommLayer.InterfaceProxy;
using CommLayerInterface;

namespace DevLayer.Activity
{
    /// <summary>
    /// The WaitForDeviceActivity starts and waits for one device of given communication type.
    /// The purpose of waiting for the device is to enable it. It is an
    /// alternative to the Discovery activity. 
    /// </summary>
    public abstract class WaitForDeviceActivityBase : ActivitiesInterface.Activity
    {
        #region Constructors

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="activityContent">Contains a reference to all communication objects
        /// as well as settings</param>
        /// <param name="waitForUserInput">Determines if the Activity shall wait for user-input,
        /// before exiting. This will be True when used in production test and false when used
        /// in diagnosis</param>
        /// <param name="ignoreWarnings"></param>
        protected WaitForDeviceActivityBase(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput, bool ignoreWarnings)
            : base(activityContent, waitForUserInput, ignoreWarnings)
        {
            // Kept here with the narrower content type so derived classes can reach members such
            // as CommunicationManager and UserAction.
            ActivityContent = activityContent;
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="activityContent">Contains a reference to all communication objects
        /// as well as settings</param>
        /// <param name="waitForUserInput">Determines if the Activity shall wait for user-input,
        /// before exiting. This will be True when used in production test and false when used
        /// in diagnosis</param>
        protected WaitForDeviceActivityBase(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            ActivityContent = activityContent;
        }

        #endregion

        private CommInitializationProxy _comProxy;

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
            // A derived class may replace this name, as WaitForDeviceActivity does.
            get { return Strings.ResourceText22; }
        }

        /// <summary> <inheritdoc/> </summary>
        protected abstract override void ResetActivity();

        /// <summary>
        /// Runs the activity´s task.  
        /// </summary>
        protected override void RunActivity()
        {
            // Terminating is checked before Canceling, so when both are set the activity ends as
            // terminated.
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
            }
            else
            {
                if (Canceling)
                {
                    InvokeDone(new CancelPurpose());
                }
                else
                {
                    // Success is reported only when neither flag is set, which means the wait
                    // ended because the device answered.
                    InvokeDone(new SuccessPurpose());
                }
            }
        }

        #endregion

        /// <summary>
        /// Property for activity content
        /// </summary>
        protected IWaitForDeviceActivityBaseContent ActivityContent { get; set; }

        /// <summary>
        /// Tells the Activity that it is asked to exit (before reaching the minimum number of
        /// devices found).
        /// </summary>
        protected bool Canceling { get; set; }

        /// <summary>
        /// Initializes comm proxy
        /// </summary>
        protected void InitializeCommProxy()
        {
            // Built again on each reset, so it uses whatever CommunicationManager the content
            // holds at that time.
            _comProxy = new CommInitializationProxy(ActivityContent.CommunicationManager);
        }

        /// <summary>
        /// Get network node
        /// </summary>
        /// <returns>Network node</returns>
        protected NetworkLayout.NetworkNode GetNetworkNode()
        {
            // Only the root of the layout for the configured communication type is used, so a
            // single device is assumed.
            return ActivityContent.CommunicationManager.GetNetworkLayout(ActivityContent.CommunicationType).Root;
        }

        /// <summary>
        /// Checks if device is present
        /// </summary>
        /// <param name="node">Network node</param>
        /// <returns>True if present</returns>
        protected bool DevicePresent(NetworkLayout.NetworkNode node)
        {
            // The device counts as present when initialization needs no user action; both out
            // values are discarded.
            return !_comProxy.InitializationRequiresUserAction(node, out _, out _);
        }

    }
}
