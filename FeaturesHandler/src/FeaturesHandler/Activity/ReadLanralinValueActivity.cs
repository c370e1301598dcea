/*
 * Reads one Lanralin value from a device and reports it, or an error step and message code,
 * through the activity content. When reading is requested and the read device has the Lanralin
 * feature, Init builds that feature's info and view model and hands it alone to a new master
 * feature handler for a read. The outcome arrives by event: a view-model replacement stores the
 * value and succeeds, while a failure report from the handler or data handler facade stores an
 * error step and message code and finishes unsuccessfully. If the device lacks the feature, the
 * activity finishes unsuccessfully without reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using FeatureLanralin;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Languages;
using Utility;

namespace FeaturesHandler.Activity
{
    public class ReadLanralinValueActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// Carries the inputs (the read flag and the read device) and receives the outputs (the
        /// value, the current step and the step/message pair).
        /// </summary>
        private readonly IReadLanralinValueActivityContent _activityContent;
        /// <summary>
        /// Assigned only in Init; stays null when the activity ends before a read starts.
        /// </summary>
        private LanralinViewModel _viewModel;
        private IFeatureInfo _lanralinFeatureInfo;

        private IMasterFeatureHandler _masterFeatureHandler;

        /// <summary>
        /// Sets the default factory; the internal setter allows another factory to be assigned
        /// before RunActivity calls Init.
        /// </summary>
        public ReadLanralinValueActivity(IReadLanralinValueActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;

            FeatureFactory = new WorkflowFeatureFactory();
        }

        public override string Name { get { return Strings.ResourceText09; } }



        internal IFeatureFactory FeatureFactory {get;set;}

        /// <summary>
        /// Resets the current step to the error step's name, the same step name the failure paths
        /// use.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadLanralinValueActivityStep), ReadLanralinValueActivityStep.SetMessageAboutError));
        }

        protected override void RunActivity()
        {
            // When no read is requested the activity succeeds at once, leaving the device
            // untouched and ReadLanralinValue unset.
            if (!_activityContent.ShouldReadLanralinValue)
            {
                InvokeDone(new SuccessPurpose());
                return;
            }

            Init();
        }

        private void Init()
        {
            // Without the Lanralin feature on the read device, nothing is initialised and the activity
            // ends with the no-feature message.
            if (_activityContent.ReadDevice.Features.Exists(x => x.FeatureId == FeatureSet.Lanralin.FeatureId))
            {
                var FeatureInfos = FeatureFactory.InitializeFeatures(_activityContent.ReadDevice.Features, _activityContent.ReadDevice).ToList();
                _lanralinFeatureInfo = FeatureInfos.Find(x => x.Feature.FeatureId == FeatureSet.Lanralin.FeatureId);

                _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(_activityContent.ReadDevice,
                    new List<IFeatureInfo>
                    {
                        _lanralinFeatureInfo
                    },
                    null);

                // A fresh handler that holds only the Lanralin feature, so the read below touches no
                // other feature.
                _masterFeatureHandler = new MasterFeatureHandlerBase();
                _masterFeatureHandler.AddFeatureInfo(_lanralinFeatureInfo);

                _viewModel = (LanralinViewModel)_lanralinFeatureInfo.ViewModel;
                // All subscriptions are made before HandleFeatureInfos starts the read, so a
                // result raised during that call is still received.
                _viewModel.ViewModelReplaced += _viewModel_ViewModelReplaced;

                _masterFeatureHandler.ActionDone += RequestDataCompleted;

                _masterFeatureHandler.SetDataHandlerFacadeEvents(_lanralinFeatureInfo, null, RequestDataCompleted);

                _masterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.Read, false, false, false, false);

                // Returning here keeps the success path from falling through to the no-feature
                // message.
                return;
            }

            // The step name and the message code are passed as strings; the code is the numeric
            // value of the ReadLanralinMessage member.
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadLanralinValueActivityStep), ReadLanralinValueActivityStep.SetMessageAboutError), ((int)ReadLanralinMessage.SetMessageNoLanralinFeatureAvailable).ToString());
            FinishAsUnsuccessful();
        }

        private void _viewModel_ViewModelReplaced(object sender, EventArgs e)
        {
            // Unsubscribing first means a later replacement cannot overwrite the stored value or
            // call InvokeDone a second time.
            _viewModel.ViewModelReplaced -= _viewModel_ViewModelReplaced;
            // The value comes from the view model's LanralinValue, and the current step is set to
            // SetReadValue.
            _activityContent.ReadLanralinValue = _viewModel.LanralinValue.Value;
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadLanralinValueActivityStep), ReadLanralinValueActivityStep.SetReadValue));
            InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// This overload ignores the contents of its arguments: any call stores the read-failed
        /// code and finishes unsuccessfully.
        /// </summary>
        private void RequestDataCompleted(object sender, ResultEventArgs e)
        {
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadLanralinValueActivityStep), ReadLanralinValueActivityStep.SetMessageAboutError), ((int)ReadLanralinMessage.SetMessageReadFailed).ToString());
            FinishAsUnsuccessful();
        }

        /// <summary>
        /// On completion both subscriptions are removed first, so a second report cannot finish the
        /// activity twice. Only a first result that is neither Cancel nor Success ends it unsuccessfully;
        /// an empty result list, Cancel or Success leaves the outcome to the view-model replacement.
        /// </summary>
        private void RequestDataCompleted(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            _masterFeatureHandler.ActionDone -= RequestDataCompleted;
            _masterFeatureHandler.RemoveDataHandlerFacadeEvents(_lanralinFeatureInfo, null, RequestDataCompleted);

            if (e.ResultEventArgs.Any())
            {
                // Only the first result is checked; for example, results of [Success, Error] leave
                // the activity running until the view model is replaced.
                var firstResult = e.ResultEventArgs.First().Success;
                bool flag = firstResult != MasterFeatureHandlerResult.Cancel && firstResult != MasterFeatureHandlerResult.Success;
                if (flag)
                {
                    IReadLanralinValueActivityContent readLanralinValueActivityContent = _activityContent;
                    string name = Enum.GetName(typeof(ReadLanralinValueActivityStep), ReadLanralinValueActivityStep.SetMessageAboutError);
                    // As in Init, the message code is the enum member's numeric value converted to
                    // a string.
                    int num = (int)ReadLanralinMessage.SetMessageReadFailed;
                    readLanralinValueActivityContent.StepAndGuiMessage = new Tuple<string, string>(name, num.ToString());
                    FinishAsUnsuccessful();
                }
            }
        }
    }
}
