/*
 * Reads the minimum dim level from a device's MinDimLevel feature and stores it in the activity
 * content. RunActivity goes straight to success when reading is not requested. Otherwise it builds
 * feature infos with a feature factory, wires a master feature handler and the feature's view
 * model to callbacks, and starts a read. Success arrives when the view model is replaced. A data
 * handler error or an unsuccessful handler result ends the activity as unsuccessful.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CommLayerInterface;
using FeaturesHandler.FeatureFactories;
using Languages;
using FeatureMinDimLevel;
using FeaturesHandler.MasterFeatureHandler;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeaturesHandler.Activity
{
    public class ReadMinDimLevelActivity : ActivitiesInterface.Activity
    {
        private readonly IReadMinDimLevelActivityContent _activityContent;
        private MinDimLevelViewModel _viewModel;
        private IFeatureInfo _minDimLevelFeatureInfo;
        private IMasterFeatureHandler _masterFeatureHandler;

        public ReadMinDimLevelActivity(IReadMinDimLevelActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
            FeatureFactory = new WorkflowFeatureFactory();
        }

        public override string Name => Strings.activityNameReadMinDimLevel;

        /// <summary>
        /// Defaults to a WorkflowFeatureFactory set in the constructor; because it is settable, it
        /// can be swapped before the activity runs.
        /// </summary>
        internal IFeatureFactory FeatureFactory { get; set; }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadMinDimLevelActivityStep), ReadMinDimLevelActivityStep.ReadMinDimLevel));
        }

        protected override void RunActivity()
        {
            if (!_activityContent.ShouldReadMinDimLevel)
            {
                InvokeDone(new ActivitiesInterface.SuccessPurpose());
                return;
            }
            InitReadMinDimLevel();
        }

        private void InitReadMinDimLevel()
        {
            if (!_activityContent.ReadDevice.Features.Exists(x => x.FeatureId == FeatureSet.MinDimLevel.FeatureId))
            {
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(
                        Enum.GetName(typeof(ReadMinDimLevelActivityStep),
                            ReadMinDimLevelActivityStep.ReadMinDimLevelError),
                        Strings.errorTextCommonNotSupported);

                FinishAsUnsuccessful();
                return;
            }

            // All features of the read device are initialized, then only the MinDimLevel info is
            // kept. The cast below expects its view model to be a MinDimLevelViewModel and throws
            // otherwise.
            var features = FeatureFactory.InitializeFeatures(_activityContent.ReadDevice.Features, _activityContent.ReadDevice).ToList();
            _minDimLevelFeatureInfo = features.Find(f => f.Feature.FeatureId == FeatureSet.MinDimLevel.FeatureId);

            _viewModel = (MinDimLevelViewModel)_minDimLevelFeatureInfo.ViewModel;
            _masterFeatureHandler = new MasterFeatureHandlerBase();
            // Handlers are attached before HandleFeatureInfos starts the read, so events raised
            // during that call already reach them.
            _masterFeatureHandler.ActionDone += OnReadFeaturesDone;
            _viewModel.ViewModelReplaced += OnReadMinDimLevelDone;
            _masterFeatureHandler.SetDataHandlerFacadeEvents(_minDimLevelFeatureInfo, null, OnReadMinDimLevelError);
            _masterFeatureHandler.AddFeatureInfo(_minDimLevelFeatureInfo);
            _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(_activityContent.ReadDevice, new List<IFeatureInfo> { _minDimLevelFeatureInfo });
            _masterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.Reading, false, false, true, true);
        }

        /// <summary>
        /// Completion is signalled by the view model being replaced, not by the handler's
        /// ActionDone. The handler detaches first, so a later replacement does not finish the
        /// activity twice.
        /// </summary>
        private void OnReadMinDimLevelDone(object sender, EventArgs e)
        {
            _viewModel.ViewModelReplaced -= OnReadMinDimLevelDone;

            _activityContent.ReadMinDimLevel = _viewModel.MinDimLevelValue.Value;
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadMinDimLevelActivityStep), ReadMinDimLevelActivityStep.ReadingMinDimLevelDone));
            InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }

        /// <summary>
        /// Any data handler error ends the activity with a reading-communication message. This
        /// handler is removed once the master handler reports completion.
        /// </summary>
        private void OnReadMinDimLevelError(object sender, ResultEventArgs e)
        {
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadMinDimLevelActivityStep), ReadMinDimLevelActivityStep.ReadMinDimLevelError),
                Strings.errorTextCommonReadingCommunication);
            FinishAsUnsuccessful();
        }

        /// <summary>
        /// Runs when the master handler finishes and removes both subscriptions it made. Only
        /// failure is acted on here: when the first result's Success is anything but true, the
        /// activity fails with a cancelled-by-user message. An empty result list or a success
        /// leaves completion to OnReadMinDimLevelDone.
        /// </summary>
        private void OnReadFeaturesDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            _masterFeatureHandler.ActionDone -= OnReadFeaturesDone;
            _masterFeatureHandler.RemoveDataHandlerFacadeEvents(_minDimLevelFeatureInfo, null, OnReadMinDimLevelError);

            if (e.ResultEventArgs.Any() && e.ResultEventArgs.First().Success != true)
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadMinDimLevelActivityStep), ReadMinDimLevelActivityStep.ReadMinDimLevelError),
                    Strings.cancelByUser);
                FinishAsUnsuccessful();
            }
        }
    }

    /// <summary>
    /// ReadingMinDimLevelDone is set only on success, after the level read has been stored.
    /// </summary>
    public enum ReadMinDimLevelActivityStep
    {
        ReadMinDimLevel,
        ReadMinDimLevelError,
        ReadingMinDimLevelDone,
    }
}
