/*
 * Reads feature data from a device, one master feature handler at a time, and turns the outcome
 * into an exit code and a step/message for the activity content. RunActivity checks the features,
 * queues every handler of the first DeviceFeatures entry in a linked list, prepares view models
 * and error logging, and then starts the first handler. Each handler reports completion through
 * ActionDone, and the chain moves on through ReadNextFeatureHandler until the last node.
 * CheckResults then removes the event subscriptions and finishes with success or a FatalError
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeaturesHandler.MasterFeatureHandler;
using Languages;
using Languages.Resources;
using Utility;
using Lang = Languages.Languages;
using TaskExecutionStatus = FeatureGenerics.Success;

namespace FeaturesHandler.Activity
{
    public partial class ReadFeatureDataActivity : ActivitiesInterface.Activity
    {
        private readonly IReadFeatureDataActivityContent _activityContent;
        private readonly LinkedList<IMasterFeatureHandler> _featuresToRead = new LinkedList<IMasterFeatureHandler>();
        /// <summary>
        /// The node being read now; ReadNextFeatureHandler takes its Next, so this must be set
        /// before that method runs.
        /// </summary>
        private LinkedListNode<IMasterFeatureHandler> _currentFeatureHandler;
        private List<ResultEventArgs> _results;

        public ReadFeatureDataActivity(IReadFeatureDataActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.ResourceText12;

        protected override void ResetActivity()
        {
            // The step is stored as the enum member's name string, not as the enum value.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadFeatureDataActivityStep),
                ReadFeatureDataActivityStep.Other));
        }
        protected override void RunActivity()
        {
            // A null collection throws here and sets no exit code, unlike the empty case below,
            // which finishes as FatalError.
            if (_activityContent.DeviceFeatures == null) throw new NullReferenceException();
            if (!_activityContent.DeviceFeatures.Any())
            {
                _activityContent.LastExitCode = ExitCode.FatalError;
                InvokeLoggableEvent(Lang.GetEnglishResourceTextFromResource("Read feature data failed: No features"), LoggableEventArgs.Levels.Error);
                FinishActivity(ReadFeatureDataActivityStep.Other, ExitCode.FatalError,
                    Lang.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead));
                return;
            }

            // Only the first entry of DeviceFeatures is used; any further entries are ignored
            // throughout the activity.
            var keyValuePair = _activityContent.DeviceFeatures.First();
            var featureHandlers = keyValuePair.Value;

            // FilterFeatureInfo only gates the run: if no feature info matches the device or is
            // software-only, the activity ends with WarningAlternative. When at least one matches,
            // every handler is queued, matching or not.
            if (!featureHandlers.SelectMany(featureHandler => featureHandler.FeatureInfos).Any(FilterFeatureInfo))
            {
                _activityContent.LastExitCode = ExitCode.WarningAlternative;
                InvokeLoggableEvent(Lang.GetEnglishResourceTextFromResource("Read feature data failed: No features"), LoggableEventArgs.Levels.Error);
                FinishActivity(ReadFeatureDataActivityStep.Other, ExitCode.WarningAlternative,
                    Lang.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead));
                return;
            }

            // Cleared so that running the activity again does not queue handlers twice.
            _featuresToRead.Clear();

            keyValuePair = _activityContent.DeviceFeatures.First();
            var enumerator = keyValuePair.Value.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var featureHandler = enumerator.Current;
                _featuresToRead.AddLast(featureHandler);
            }

            // With no handlers queued, CheckResults sees an empty list and finishes successfully.
            if (!_featuresToRead.Any())
            {
                _results = new List<ResultEventArgs>();
                CheckResults();
                return;
            }
            // This prepares view models and subscribes error logging; it must run before reading
            // so data handler errors raised during the read are logged.
            PrepareFeaturesToRead();
            ReadNextFeature();
        }

        private void PrepareFeaturesToRead()
        {
            var featureSettings = new List<string>();
            foreach (
                var featureInfo in _featuresToRead.SelectMany(featureHandler => featureHandler.FeatureInfos))
            {
                // This changes the shared FeatureSettings object itself, so the replaced id is
                // what gets logged and what later lookups compare against.
                if (featureInfo.FeatureSettings.FeatureId == "#EF0011")
                    featureInfo.FeatureSettings.FeatureId = "#EF0022";

                featureSettings.Add($"{featureInfo.FeatureSettings.FeatureId}: {featureInfo.FeatureSettings.FeatureVersion}");
            }

            // Logs something like "Features read from device D: A: 1, B: 2", with one id and
            // version per feature info.
            InvokeLoggableEvent($"Features read from device {_activityContent.ReadDevice}: {string.Join(", ", featureSettings.ToArray())}", LoggableEventArgs.Levels.Info);

            //Initializes all view models and data handlers
            _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(_activityContent.ReadDevice,
                _featuresToRead.SelectMany(featureHandler => featureHandler.FeatureInfos.Where(fi => !fi.IsWrittenToDevice)).ToList(), null);

            //For each feature in the feature config file, subscribes to its data handler error messages
            foreach (var feature in _activityContent.FeatureConfigFileData.Features)
            {
                var featureSettings1 = new FeatureSettings(feature.FeatureId, feature.FeatureVersion, feature.FeatureIdExtension);
                // SingleOrDefault throws if two feature infos have equal settings. If none match,
                // the result is null and the ?. check below skips it.
                var featureInfo = _featuresToRead.SelectMany(featureHandler => featureHandler.FeatureInfos).SingleOrDefault(x => x.FeatureSettings.Equals(featureSettings1));
                if (featureInfo?.DataHandlerFacade != null)
                    featureInfo.DataHandlerFacade.ErrorMessage += ResultMessage;
            }
        }

        private void ResultMessage(object sender, ResultEventArgs resultEventArgs)
        {
            // The resource text gets the message, the communication action and the feature name,
            // in that order, as format arguments.
            InvokeLoggableEvent(string.Format(Strings.ResourceText11, resultEventArgs.Message, resultEventArgs.CommunicationAction, resultEventArgs.FeatureName), LoggableEventArgs.Levels.Info);
        }

        private void ReadNextFeature()
        {
            // This first wires events on every queued handler and only then starts the first one.
            foreach (var masterFeatureHandler in _featuresToRead)
            {
                foreach (var featureInfo in masterFeatureHandler.FeatureInfos)
                {
                    StopHandlingFeatureInfo(masterFeatureHandler, featureInfo);
                }
            }
            // If the list were empty, CheckResults would finish the activity straight away.
            InvokeLoggableEvent(Strings.ResourceText13, LoggableEventArgs.Levels.Info);
            var featureHandler = _featuresToRead.First;
            if (featureHandler != null)
                HandleFeatureInfos(featureHandler);
            else
                CheckResults();
        }

        private void StopHandlingFeatureInfo(IMasterFeatureHandler masterFeatureHandler, IFeatureInfo featureInfo)
        {
            // Removing before adding keeps exactly one ActionDone subscription, even though this
            // runs once per feature info of the same handler. Otherwise FeatureHandlerTaskDone
            // would fire several times per completion.
            masterFeatureHandler.ActionDone -= FeatureHandlerTaskDone;
            masterFeatureHandler.ActionDone += FeatureHandlerTaskDone;
            // No handler is given for the first event slot, so only read errors are hooked here;
            // they are logged through FeatureInfoReadError.
            masterFeatureHandler.SetDataHandlerFacadeEvents(featureInfo, null, FeatureInfoReadError);
        }

        private void HandleFeatureInfos(LinkedListNode<IMasterFeatureHandler> featureHandler)
        {
            _currentFeatureHandler = featureHandler;
            // The read is started here, and the handler reports back through ActionDone.
            _currentFeatureHandler.Value.HandleFeatureInfos(ReadWriteStatus.Read, false, false, true, true);
        }

        private void ReadNextFeatureHandler()
        {
            var nextFeatureHandler = _currentFeatureHandler.Next;
            if (nextFeatureHandler != null)
            {
                HandleFeatureInfos(nextFeatureHandler);
            }
            else
            {
                // After the last node, the results are evaluated.
                CheckResults();
            }
        }

        private void CheckResults()
        {
            // Unsubscribes the same first-entry handlers that were queued, so a later event does
            // not reach a finished activity.
            var keyValuePair = _activityContent.DeviceFeatures.First();
            foreach (var featureHandler in keyValuePair.Value)
            {
                foreach (var featureInfo in featureHandler.FeatureInfos)
                {
                    if (featureInfo.DataHandlerFacade != null)
                        featureInfo.DataHandlerFacade.ErrorMessage -= ResultMessage;
                }
                featureHandler.ActionDone -= FeatureHandlerTaskDone;
            }

            // _results holds what the handlers reported through ActionDone; with null or an empty
            // list the exit code is Success.
            _activityContent.LastExitCode = _results != null && (_results.Any(r => r.Success == TaskExecutionStatus.Stopped) || _results.Any(r => r.Success == TaskExecutionStatus.Fatal) || _results.Any(r => r.Success == TaskExecutionStatus.Failed)) ? ExitCode.FatalError : ExitCode.Success;
            // Failed takes precedence over Stopped and Fatal, and the message of the first Failed
            // result is shown. For example, results [Fatal, Failed("timeout")] finish with
            // "timeout"; an empty Failed message falls back to the generic read-failure text.
            if (_results != null && _results.Any(r => r.Success == TaskExecutionStatus.Failed))
            {
                var resultMessage = _results.First(r => r.Success == TaskExecutionStatus.Failed).Message;
                FinishActivity(ReadFeatureDataActivityStep.FeaturesReadFromDevice, ExitCode.FatalError, string.IsNullOrEmpty(resultMessage) ? Lang.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure) : resultMessage);
                return;
            }
            // Stopped or Fatal results always get the generic read-failure text, since their own
            // messages are not used.
            if (_results != null && (_results.Any(r => r.Success == TaskExecutionStatus.Stopped) || _results.Any(r => r.Success == TaskExecutionStatus.Fatal)))
            {
                FinishActivity(ReadFeatureDataActivityStep.FeaturesReadFromDevice, ExitCode.FatalError, Lang.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure));
                return;
            }
            FinishSuccessfully();
        }

        #region Event handling
        private void FeatureInfoReadError(object sender, ResultEventArgs e)
        {
            InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
        }
        #endregion

        private void FinishSuccessfully()
        {
            InvokeDone(new SuccessPurpose());
        }

        private void FinishActivity(ReadFeatureDataActivityStep step, ExitCode code, string logMessage)
        {
            // Sets LastExitCode again, so the code passed in here is the one that stays.
            _activityContent.LastExitCode = code;
            // The GUI receives a pair of the step's name and the message text.
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadFeatureDataActivityStep), step), logMessage);
            FinishAsUnsuccessful();
        }

        private bool FilterFeatureInfo(IFeatureInfo x)
        {
            // A feature counts when the device reports its id and extension, or when it needs no
            // device support because it is software-only.
            return _activityContent.ReadDevice.HasFeature(x.FeatureSettings.FeatureId, x.FeatureSettings.FeatureIdExtension) || x.IsSoftwareOnlyFeature;
        }
    }
}
