/*
 * Writes pending feature data to a device and reports the outcome as an activity result.
 * RunActivity checks that the first device entry in the activity content has at least one feature
 * that is either on the read device or software-only, then WriteFeatureData hooks events on every
 * handler and starts the first handler in that entry's linked list. Each handler is recorded in
 * _currentFeatureHandler before it handles its features. Finish unhooks the same events and maps
 * _results to an exit code, a step name and either success or failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using FeaturesHandler.MasterFeatureHandler;
using DeviceLayerInterface;
using Languages;
using FeatureGenerics;
using ResultEventArgsSuccess = FeatureGenerics.Success;

namespace FeaturesHandler.Activity
{
    public partial class WriteFeatureDataActivity : ActivitiesInterface.Activity
    {
        private readonly IWriteFeatureDataActivityContent _activityContent;
        /// <summary>
        /// Node of the handler that is running now, kept as a linked-list node so its position in
        /// the chain is known, not just the handler.
        /// </summary>
        private LinkedListNode<IMasterFeatureHandler> _currentFeatureHandler;
        /// <summary>
        /// Outcomes judged by Finish; while null, Finish counts the run as successful.
        /// </summary>
        private List<ResultEventArgs> _results;

        public WriteFeatureDataActivity(IWriteFeatureDataActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        #region Public stuff

        public override string Name
        {
            get { return Strings.ResourceText25; }
        }

        #endregion Public stuff

        #region Protected stuff

        protected override void ResetActivity()
        {
            // The step is stored as its enum name, which is the same form
            // FinishActivityWithErrorMessage writes into StepAndGuiMessage.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(WriteFeatureDataActivityStep), (int)WriteFeatureDataActivityStep.Start));
        }

        protected override void RunActivity()
        {
            // With no device entries the activity still ends through the unsuccessful path, but
            // with exit code NoError rather than an error code.
            if (!_activityContent.DeviceFeatures.Any())
            {
                _activityContent.LastExitCode = ExitCode.NoError;
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource("No_logic_devices_with_pending_features_exits"), LoggableEventArgs.Levels.Error);
                FinishActivityWithErrorMessage(WriteFeatureDataActivityStep.Start, ExitCode.NoError, NumericConstants.atn(104).ToString());
            }
            else
            {
                var data = _activityContent.DeviceFeatures.First();
                // Only the first device entry is checked; one selectable feature among all its
                // handlers is enough to start writing.
                if (data.Value.SelectMany(df => df.FeatureInfos).Any(f => SelectFeature(f)))
                {
                    WriteFeatureData();
                }
                else
                {
                    _activityContent.LastExitCode = ExitCode.FeatureNotPopulatedWithData;
                    InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource("No_logic_devices_with_pending_features_exits"), LoggableEventArgs.Levels.Error);
                    FinishActivityWithErrorMessage(WriteFeatureDataActivityStep.Start, ExitCode.FeatureNotPopulatedWithData, NumericConstants.atn(153).ToString());
                }
            }
        }

        private void masterFeatureHandler_OnSendMessage(object sender, ResultEventArgs resultEventArgs)
        {
            InvokeLoggableEvent(string.Format( Strings.ResourceText23,
                resultEventArgs.Message,resultEventArgs.CommunicationAction, resultEventArgs.FeatureName), LoggableEventArgs.Levels.Debug);
        }

        #endregion Protected stuff

        #region Private stuff

        #region Write feature data methods

        private void WriteFeatureData()
        {
            // Starting a new list each run keeps features from an earlier run out of
            // FeaturesWrittenToDevice.
            _activityContent.FeaturesWrittenToDevice = new List<IFeatureInfo>();
            var deviceSettingsList = _activityContent.DeviceFeatures.First();
            foreach (var featureHandler in deviceSettingsList.Value)
            {
                foreach (var featureInfo in featureHandler.FeatureInfos)
                {
                    SubscribeToEvents(featureHandler, featureInfo);
                }
            }
            var value = _activityContent.DeviceFeatures.First();
            var current = value.Value.First;
            // An entry whose handler list is empty skips straight to Finish, which reports success
            // while _results is null.
            if (current != null)
            {
                NextFeatureHandlerHandleFeatures(current);
                return;
            }
            Finish();
        }

        private void SubscribeToEvents(IMasterFeatureHandler masterFeatureHandler, IFeatureInfo featureInfo)
        {
            // This method is called once per feature info, so one handler can be reached several
            // times; removing before adding keeps ActionDone subscribed only once.
            masterFeatureHandler.ActionDone -= masterFeatureHandler_ActionDone;
            masterFeatureHandler.ActionDone += masterFeatureHandler_ActionDone;
            masterFeatureHandler.SetDataHandlerFacadeEvents(featureInfo, null, dataHandlerFacade_ErrorMessage);
        }

        private void NextFeatureHandlerHandleFeatures(LinkedListNode<IMasterFeatureHandler> featureHandler)
        {
            var featureId = StringLookup.atk(13321);
            // Only selected features that are not software-only go into the log text, each
            // formatted from its feature id and id extension.
            var value = featureHandler.Value.FeatureInfos.Where(f => !f.IsSoftwareOnlyFeature && f.Selected).Select(f => string.Format(StringLookup.atk(14329), f.Feature.FeatureId, f.FeatureSettings.FeatureIdExtension));
            var featureList = string.Join(featureId, value.ToArray());

            if (!string.IsNullOrEmpty(featureList))
            {
                // One specific joined result is swapped for another lookup string before logging.
                if (featureList == StringLookup.atk(13322))
                {
                    featureList = StringLookup.atk(13336);
                }

                InvokeLoggableEvent(string.Format(StringLookup.atk(14312), featureList), LoggableEventArgs.Levels.Debug);

                // Every feature info of the handler is recorded and hooked, including unselected
                // and software-only ones, but only when the log list above was not empty.
                foreach (var featureInfo in featureHandler.Value.FeatureInfos)
                {
                    _activityContent.FeaturesWrittenToDevice.Add(featureInfo);
                    featureInfo.DataHandlerFacade.ErrorMessage += masterFeatureHandler_OnSendMessage;
                }
            }

            _currentFeatureHandler = featureHandler;
            // The handler is set as current before HandleFeatureInfos is called, so anything
            // triggered by that call sees this node.
            _currentFeatureHandler.Value.HandleFeatureInfos(ReadWriteStatus.Validating, false, _activityContent.WriteAndVerify, false, true);
        }

        #endregion Write feature data methods

        #region Finish method

        private void Finish()
        {
            var deviceSettingsList = _activityContent.DeviceFeatures.First();
            foreach (var featureHandler in deviceSettingsList.Value)
            {
                foreach (var featureInfo in featureHandler.FeatureInfos)
                {
                    if (featureInfo.DataHandlerFacade != null)
                    {
                        // The guard is needed because feature infos of a handler that never logged
                        // a feature list were not hooked and may lack a facade.
                        featureInfo.DataHandlerFacade.ErrorMessage -= masterFeatureHandler_OnSendMessage;
                    }
                }
                featureHandler.ActionDone -= masterFeatureHandler_ActionDone;
            }
            InvokeLoggableEvent(Strings.ResourceText24, LoggableEventArgs.Levels.Debug);
            // Any Failure, Cancelled or NotSet outcome sets the failure exit code; an empty or
            // null _results keeps NoError.
            if (_results != null && (_results.Any(r => r.Success == ResultEventArgsSuccess.Failure) || _results.Any(r => r.Success == ResultEventArgsSuccess.Cancelled) || _results.Any(r => r.Success == ResultEventArgsSuccess.NotSet)))
            {
                _activityContent.LastExitCode = ExitCode.DidNotManageToWriteFeaturesToDevice;
            }
            else
            {
                _activityContent.LastExitCode = ExitCode.NoError;
            }
            // Cancellation is checked before failure, so with outcomes Success, Cancelled("x") and
            // Failure the activity fails at Write_feature_information with message "x"; an empty
            // cancel message falls back to a numeric lookup.
            if (_results != null && _results.Any(r => r.Success == ResultEventArgsSuccess.Cancelled))
            {
                var reasonForCancelMessage = _results.First(r => r.Success == ResultEventArgsSuccess.Cancelled).Message;
                FinishActivityWithErrorMessage(WriteFeatureDataActivityStep.Write_feature_information, ExitCode.DidNotManageToWriteFeaturesToDevice,string.IsNullOrEmpty( reasonForCancelMessage) ? NumericConstants.atn(154).ToString(): reasonForCancelMessage);
                return;
            }
            if (_results != null && (_results.Any(r => r.Success == ResultEventArgsSuccess.Failure) || _results.Any(r => r.Success == ResultEventArgsSuccess.NotSet)))
            {
                // Failure or NotSet without any cancellation is reported under the Activate step.
                FinishActivityWithErrorMessage(WriteFeatureDataActivityStep.Activate, ExitCode.DidNotManageToWriteFeaturesToDevice, NumericConstants.atn(155).ToString());
                return;
            }

            FinishSuccessfully();
        }

        private void dataHandlerFacade_ErrorMessage(object sender, ResultEventArgs e)
        {
            InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
        }

        private void FinishSuccessfully()
        {
            InvokeDone(new SuccessPurpose());
        }

        private void FinishActivityWithErrorMessage(WriteFeatureDataActivityStep step, ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;
            // The GUI tuple pairs the step's enum name with the message passed in, which may be a
            // numeric lookup turned into text.
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(WriteFeatureDataActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }

        #endregion Finish method
    

        private bool SelectFeature(IFeatureInfo x)
        {
            // A feature counts when the read device reports its id and extension; otherwise it
            // counts only when it is software-only and needs no device support.
            if (_activityContent.ReadDevice.HasFeature(x.FeatureSettings.FeatureId, x.FeatureSettings.FeatureIdExtension))
            {
                return true;
            }
            return x.IsSoftwareOnlyFeature;
        }

        #endregion Private stuff
    }
}
