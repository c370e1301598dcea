/*
 * Decides whether a device write may go ahead with respect to the Owp feature, and ends with one
 * of the success, failure, retry, cancel or terminated outcomes. RunActivity picks one of two
 * paths from the configured password and the current communication type. With no password, it
 * starts communication initialization through the proxy, then reads the device's Owp feature state
 * through a master feature handler. Otherwise, it has a version-specific strategy verify the
 * password. Each path runs through event callbacks, and each handler unsubscribes itself before
 * deciding the result. Failures set LastExitCode and StepAndGuiMessage before InvokeDone,
 * FinishAsUnsuccessful or the user prompt.
 */
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using FeatureGenerics;
using FeatureOwp;
using FeaturesHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Security.Factory;
using SecurityInterface;
using Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Languages;
using Languages.Resources;
using static ActivitiesInterface.LoggableEventArgs;
using static Languages.Languages;
using static Utility.ApplicationProfile;

namespace Security.Activity
{
    public partial class HandleOwpActivity : ActivitiesInterface.Activity, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Holds the shared workflow state: the write device, configuration data, the communication
        /// manager, and the exit code and GUI message this activity writes back.
        /// </summary>
        private readonly IHandleOwpActivityContent _activityContent;

        /// <summary>
        /// Created only on the no-password path in RunActivity; it is kept so the completion
        /// handler can unsubscribe from it.
        /// </summary>
        private CommInitializationProxy _proxy;
        /// <summary>
        /// Built in OnSendOwpCommandActionDone_Event and kept until its ActionDone callback, so the
        /// same instance can be unsubscribed and have its facade events removed.
        /// </summary>
        private MasterFeatureHandlerBase _masterFeatureHandler;
        /// <summary>
        /// Owp feature info found on the device. Set before the master handler runs and read again
        /// when it finishes.
        /// </summary>
        private IFeatureInfo _owpFeatureInfo;
        /// <summary>
        /// Replaced by InitializeOwpFeatureDataHandlerScript before each communication
        /// initialization, cancelled by InitializeOwpCommunicationCanceled and disposed by Dispose.
        /// </summary>
        private CancellationTokenSource _cancellationSource;
        private CancellationToken _cancellationToken;

        #endregion

        #region Constructors

        /// <summary>
        /// waitForUserInput is passed to the base class; WaitForUserPrompt reads it back as
        /// WaitForUserInput to choose between prompting and failing straight away.
        /// </summary>
        public HandleOwpActivity(IHandleOwpActivityContent activityContent,
            bool waitForUserInput) :
            base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        #endregion

        #region Properties

        public override string Name => Strings.StringResource1;

        #endregion

        #region Public Interface

        /// <summary>
        /// Only the cancellation source is disposed here; it is null if the communication path
        /// never ran, hence the null-conditional call.
        /// </summary>
        public void Dispose()
        {
            _cancellationSource?.Dispose();
        }

        #endregion

        #region Internals

        /// <summary>
        /// Puts the workflow back on the first step, so a retried run starts from the overall
        /// status check.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleOwpActivityStep),
                HandleOwpActivityStep.DetermineOemWriteProtectionStatusOverall));
        }

        protected override void RunActivity()
        {
            // A missing OemWriteProtection object is treated the same as a null password.
            string owpPassword = _activityContent.OemWriteProtection?.Password;
            
            // The initialization path is taken when there is no password and either no configured
            // feature is Owp with no active communication, or the communication type is
            // DataHandler. For example, no password with DataHandler goes this way whatever the
            // config file holds, while any non-null password with comm type None goes to password
            // verification.
            if ((owpPassword == null
                 && _activityContent.ConvertedFeatureConfigFileData.All(f => f.FeatureId != FeatureSet.Owp.FeatureId)
                 && _activityContent.CommunicationManager.CurrentCommType == CommType.None)
                || (_activityContent.OemWriteProtection?.Password == null
                    && _activityContent.CommunicationManager.CurrentCommType == CommType.DataHandler))
            {
                _proxy = new CommInitializationProxy(_activityContent.CommunicationManager);
                // True when the write device itself reports the Owp feature.
                var featureNotInConfigFile = _activityContent.WriteDevice.Features
                    .Any(f => f.FeatureId == FeatureSet.Owp.FeatureId);
                
                // Initialization is started only if the device has Owp and the proxy says it is
                // needed; otherwise there is nothing to check, and the activity succeeds at once.
                if (featureNotInConfigFile
                    && _proxy.InitializationRequired(_activityContent.WriteDevice.Node))
                {
                    // The cancellation source must exist before initialization starts, because a
                    // cancel during it calls Cancel on that source.
                    InitializeOwpFeatureDataHandlerScript();

                    // The handler is subscribed before InitializeCommunication is called, so a
                    // completion raised during the call is not missed.
                    _proxy.CommInitializationDone += OnOwpCommunicationInitializationCompleted_Event;
                    _proxy.InitializeCommunication(_activityContent.WriteDevice.Node, ReadWriteStatus.Write, true);
                    return;
                }
                    
                InvokeDone(new SuccessPurpose());
                return;
            }

            // The password path needs the device's Owp settings, because their FeatureVersion
            // selects the strategy.
            IFeatureSettings oemWriteProtectionSupported = _activityContent.WriteDevice.Features.FirstOrDefault(f => f.FeatureId == FeatureSet.Owp.FeatureId);
            // A password was given but the device has no Owp feature. This is reported as a
            // user-level failure, and the user is asked to retry or cancel.
            if (oemWriteProtectionSupported == null)
            {
                _activityContent.LastExitCode = ExitCode.FailureByUser;
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(
                        Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands),
                        Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleOWPActivity_Failure));
                _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands));
                WaitForUserPrompt();
                return;
            }
            
            // The factory picks a strategy by feature version; its result comes back
            // asynchronously through PasswordVerified.
            OwpStrategy owpStrategy = OemProtectionStrategyFactory.GetOwpStrategy(
                _activityContent.CommunicationManager,
                oemWriteProtectionSupported.FeatureVersion,
                _activityContent.FeatureInfos);
            owpStrategy.PasswordVerified += OnOwpAction_Event;
            owpStrategy.VerifyPassword(_activityContent.OemWriteProtection?.Password,
                DataHandler,
                _activityContent.CommunicationManager,
                true,
                _activityContent.WriteDevice.Node);
        }

        /// <summary>
        /// Maps the strategy's status to an outcome. Only Success ends the activity at once.
        /// NotRequired, Fail and FatalError record an exit code and message, and then every
        /// non-Success status goes to the user prompt. A status outside those four reaches the
        /// prompt with the exit code unchanged.
        /// </summary>
        private void OnOwpAction_Event(object sender, OemProtectionEventArgs e)
        {
            if (e.Status == OemProtectionStatus.Success)
            {
                OnOwpPasswordVerified();
                return;
            }

            if (e.Status == OemProtectionStatus.NotRequired)
            {
                _activityContent.LastExitCode = ExitCode.Success;
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(
                        Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands),
                        Languages.Languages.PrefixWithErrorNumber(
                            ComponentStrings.FeaturesHandler_Activity_HandleOWPActivity_PasswordNotRequired));
                _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands));
            }
            else if (e.Status == OemProtectionStatus.Fail || e.Status == OemProtectionStatus.FatalError)
            {
                _activityContent.LastExitCode = ExitCode.FailureByUser;
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(
                        Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands),
                        Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleOWPActivity_Failure));
                _activityContent.SetCurrentStep(Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands));
            }

            WaitForUserPrompt();
        }

        /// <summary>
        /// Password verification succeeded, so the activity completes with no further device reads.
        /// </summary>
        private void OnOwpPasswordVerified()
        {
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Both subscriptions are removed first, so a second initialization cannot call this
        /// handler again.
        /// </summary>
        private void OnOwpCommunicationInitializationCompleted_Event(
            object sender,
            StatusEventArgs eventArgs)
        {
            _proxy.CommInitializationDone -= OnOwpCommunicationInitializationCompleted_Event;
            _activityContent.StorageChangedEvent -= InitializeOwpCommunicationCanceled;
            
            // A cancelled initialization is checked first and ends the activity as cancelled,
            // whatever the Result flag says.
            if (eventArgs.Cancelled)
            {
                InvokeDone(new CancelPurpose());
                return;
            }
            
            if (eventArgs.Result)
            {
                // The as-cast gives null for plain StatusEventArgs, and the null-conditional on
                // FeatureResult below then routes that case to success.
                OwpInitializeEventArgs args = eventArgs as OwpInitializeEventArgs;
                IFeatureFactory featureFactory = FeatureFactoryFactory.GetWorkflowFeatureFactory();
                List<IFeatureInfo> featuresInDevices =
                    featureFactory.InitializeFeatures(_activityContent.WriteDevice.Features, _activityContent.WriteDevice);
                // Maps each configured feature to its initialized device counterpart. Features the
                // device lacks become null entries, so the Exists check below must skip nulls.
                List<IFeatureInfo> configuredFeatures = _activityContent.ConvertedFeatureConfigFileData
                    .Select(feature => featuresInDevices.Find(f => f.Feature.FeatureId == feature.FeatureId))
                    .ToList();

                // The Owp state is read only if the device returned a feature script and at least
                // one configured feature is OEM write protectable; otherwise nothing needs
                // protecting, and the activity succeeds.
                if (args?.FeatureResult != null && configuredFeatures.Exists(f => f != null && f.IsOemWriteProtectable))
                {
                    OnSendOwpCommandActionDone_Event(args.FeatureResult);
                }
                else
                {
                    InvokeDone(new SuccessPurpose());
                }
                return;
            }
            
            // Initialization failed without being cancelled. This is recorded as a fatal error,
            // and the English text is logged before the activity finishes unsuccessfully.
            _activityContent.LastExitCode = ExitCode.FailureByFatalError;
            _activityContent.StepAndGuiMessage =
                new Tuple<string, string>(
                    Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands),
                    PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_HandleOWPActivity_Device_Owp_Initialization_Failed));
            
            InvokeLoggableEvent(
                GetEnglishResourceTextFromResource("Activity_HandleOwpActivity_Failed_To_Initialize_Communication"),
                Levels.Error);

            FinishAsUnsuccessful();
        }

        /// <summary>
        /// Uses the DataHandler feature factory to locate Owp on the device, loads the returned
        /// script into it, and starts a read through a new master handler. The outcome arrives at
        /// OnMasterFeatureActionDone_Event.
        /// </summary>
        private void OnSendOwpCommandActionDone_Event(CommLayerInterface.FeatureResult owp)
        {
            IFeatureFactory featureFactory = FeatureFactoryFactory.GetFeatureFactory(DataHandler);
            List<IFeatureInfo> featuresInDevices =
                featureFactory.InitializeFeatures(_activityContent.WriteDevice.Features, _activityContent.WriteDevice)
                    .ToList();

            _owpFeatureInfo = featuresInDevices.FirstOrDefault(f => f.Feature.FeatureId == FeatureSet.Owp.FeatureId);

            // No Owp feature info was produced for the device. The exit code is set to Success
            // with a not-enabled message, but the activity still finishes unsuccessfully.
            if (_owpFeatureInfo == null)
            {
                _activityContent.LastExitCode = ExitCode.Success;
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(
                        Enum.GetName(typeof(HandleOwpActivityStep), HandleOwpActivityStep.HandleOwpCommands),
                        PrefixWithErrorNumber(ComponentStrings
                            .FeaturesHandler_Activity_HandleOWPActivity_OWP_Is_Not_Enabled_In_Connected_Device));
                InvokeLoggableEvent(GetEnglishResourceTextFromResource("FeaturesHandler_Activity_HandleOWPActivity_OWP_Is_Not_Enabled_In_Connected_Device"),
                    Levels.Error);
                FinishAsUnsuccessful();
                return;
            }

            IFeaturesHandlerInitializers masterFeatureHandlerInitializers = new FeaturesHandlerInitializers();

            // The script from the initialization result must be loaded into the feature info
            // before the master handler reads it.
            masterFeatureHandlerInitializers.InitDataHandlerScript(
                _activityContent.WriteDevice,
                _owpFeatureInfo,
                owp.FeatureScript);
            _masterFeatureHandler = new MasterFeatureHandlerBase();
            _masterFeatureHandler.AddFeatureInfo(_owpFeatureInfo);
            _masterFeatureHandler.SetDataHandlerFacadeEvents(
                _owpFeatureInfo,
                null,
                null);
            // ActionDone is subscribed before HandleFeatureInfos starts, so the read result can
            // reach the handler.
            _masterFeatureHandler.ActionDone += OnMasterFeatureActionDone_Event;
            _masterFeatureHandler.HandleFeatureInfos(
                ReadWriteStatus.Read,
                true,
                true,
                true,
                true);
        }

        private void OnMasterFeatureActionDone_Event(
            object sender,
            MasterFeatureHandlerResultEventArgs masterFeatureHandlerResultEventArgs)
        {
            // The subscription and the facade events are both removed before any result is
            // decided, so this handler runs once per master handler.
            _masterFeatureHandler.ActionDone -= OnMasterFeatureActionDone_Event;

            _masterFeatureHandler.RemoveDataHandlerFacadeEvents(
                _owpFeatureInfo,
                null,
                null);

            // Writing is blocked when protection is active. For version 1.0 or lower, that means
            // FeatureEnabled is true. Above 1.0, it means CheckIfProtectedRead returns true. For
            // example, version 1.0 with FeatureEnabled true fails with a fatal error, while
            // version 1.0 with it false succeeds.
            if ((_owpFeatureInfo.ViewModel.FeatureVersion <= OwpFeature.OWP_VERSION_1_0 && _owpFeatureInfo.ViewModel.FeatureEnabled)
                || (_owpFeatureInfo.ViewModel.FeatureVersion > OwpFeature.OWP_VERSION_1_0 && CheckIfProtectedRead()))
            {
                _activityContent.LastExitCode = ExitCode.FailureByFatalError;
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(Enum.GetName(typeof(HandleOwpActivityStep),
                            HandleOwpActivityStep.HandleOwpCommands),
                        PrefixWithErrorNumber(
                            ComponentStrings.FeaturesHandler_Activity_HandleOWPActivity_Error));

                InvokeLoggableEvent(GetEnglishResourceTextFromResource("FeaturesHandler_Activity_AdminLogin_Device_Feature_Handling_Failed"),
                    Levels.Error);

                FinishAsUnsuccessful();
                return;
            }

            InvokeDone(new SuccessPurpose());
        }
        
        /// <summary>
        /// With user input enabled, this blocks until the interaction ends. Termination takes
        /// priority, then Cancel, and any other user action is treated as retry. Without user
        /// input, it ends as terminated or failed at once.
        /// </summary>
        private void WaitForUserPrompt()
        {
            var doneDisplayed = WaitForUserInput;
            if (doneDisplayed)
            {
                WaitForUserToCompleteInteraction();

                if (Terminating)
                {
                    InvokeDone(new TerminatedPurpose());
                    return;
                }

                if (_activityContent.UserAction == CustomUserAction.Cancel)
                {
                    InvokeDone(new CancelPurpose());
                }
                else
                {
                    InvokeDone(new RetryPurpose());
                }

                return;
            }

            InvokeDone(Terminating ? (IMessagePurpose)new TerminatedPurpose() : new FailurePurpose());
        }

        /// <summary>
        /// Cancellation is triggered only when the user's recorded action is Cancel; other storage
        /// changes are ignored.
        /// </summary>
        private void InitializeOwpCommunicationCanceled(object sender, EventArgs e)
        {
            if (_activityContent.UserAction == CustomUserAction.Cancel)
            {
                _cancellationSource.Cancel();
            }
        }

        /// <summary>
        /// Disposes any earlier source before replacing it, so repeated runs do not leave
        /// undisposed sources behind.
        /// </summary>
        private void InitializeOwpFeatureDataHandlerScript()
        {
            _cancellationSource?.Dispose();
            _cancellationSource = new CancellationTokenSource();
            _cancellationToken = _cancellationSource.Token;
        }
        
        #endregion
    }
}
