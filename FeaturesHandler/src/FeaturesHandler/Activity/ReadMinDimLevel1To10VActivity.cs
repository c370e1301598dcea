/*
 * Reads the 1-10V minimum dim level from a connected device as one workflow step and stores it as
 * a light level on the activity content. When reading is enabled and the device lists the feature,
 * it builds the feature info through the factory, wires a master feature handler to it and starts
 * a read. The outcome then arrives through events. A replaced view model means the data arrived
 * and the activity succeeds. An error event or a non-success handler result ends it as
 * unsuccessful, with a reason code in the step-and-message tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using DataHandler;
using DataHandler.FeatureHandlerBase;
using DataHandler.FeatureHandlerFacade;
using DatabaseHandler.EcoFactoryLink;
using FeatureGenerics;
using FeatureGenerics.ViewModel.DimmingProfileWithoutFailsafeMode;
using FeatureMinDimLevel1To10V;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Languages;
using Utility;
using Utility.DimmingProfileWithoutFailsafeMode;
using FeatureSet = Utility.FeatureSet;

namespace FeaturesHandler.Activity
{
  public class ReadMinDimLevel1To10VActivity : ActivitiesInterface.Activity
  {
    private readonly IReadMinDimLevel1To10VActivityContent _activityContent;
    /// <summary>
    /// These three fields are set only once a read starts; they stay null when the activity is
    /// skipped or the device lacks the feature.
    /// </summary>
    private MinDimLevel1To10VViewModel _viewModel;
    private IFeatureInfo _minDimLevel1To10VFeatureInfo;
    private IMasterFeatureHandler _masterFeatureHandler;

    public ReadMinDimLevel1To10VActivity(
      IReadMinDimLevel1To10VActivityContent activityContent,
      bool waitForUserInput)
      : base(activityContent, waitForUserInput)
    {
      _activityContent = activityContent;
      // This is the default factory; the internal setter allows another factory to be assigned
      // before RunActivity.
      FeatureFactory = new WorkflowFeatureFactory();
    }

    public override string Name
    {
      get
      {
        return Strings.ResourceText14;
      }
    }

    internal IFeatureFactory FeatureFactory { get; set; }

    protected override void ResetActivity()
    {
      // Puts the step back to the initial read step so that a rerun starts from the beginning.
      _activityContent.SetCurrentStep(
      Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.Read1To10VMinDimLevel));
    }

    protected override void RunActivity()
    {
      // Reading is optional: when the content says not to read, the activity succeeds at once
      // without contacting the device.
      if (!_activityContent.ShouldReadMinDimLevel1To10V)
      {
        InvokeDone(new SuccessPurpose());
        return;
      }

      CreateAndSetViewModelAndHandlers();
    }

    private void CreateAndSetViewModelAndHandlers()
    {
      // The device's own feature list is checked first, so an unsupported product fails with its
      // own reason instead of a communication error.
      if (_activityContent.ReadDevice.Features.Exists(
          x =>
          x.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
      {
        List<IFeatureInfo> features =
          FeatureFactory.InitializeFeatures(
            _activityContent.ReadDevice.Features,
            _activityContent.ReadDevice).ToList();
        _minDimLevel1To10VFeatureInfo =
          features.Find(x => x.Feature.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
        // Only this one feature gets view models and data handlers, although the factory built
        // infos for every device feature.
        _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(
          _activityContent
            .ReadDevice,
          new List<IFeatureInfo> { _minDimLevel1To10VFeatureInfo },
          null);
        _masterFeatureHandler = new MasterFeatureHandlerBase();
        _masterFeatureHandler.AddFeatureInfo(_minDimLevel1To10VFeatureInfo);
        _viewModel = (MinDimLevel1To10VViewModel) _minDimLevel1To10VFeatureInfo.ViewModel;
        // All three handlers are attached before HandleFeatureInfos starts the read, so events
        // raised while the read runs reach them.
        _viewModel.ViewModelReplaced += FeatureReadDone;
        _masterFeatureHandler.ActionDone += HandlerActionDone;
        _masterFeatureHandler.SetDataHandlerFacadeEvents(
          _minDimLevel1To10VFeatureInfo,
          null,
          HandlerError);
        _masterFeatureHandler.HandleFeatureInfos(
          ReadWriteStatus.DoRead, true,
          true, false, false);
      }
      else
      {
        _activityContent.StepAndGuiMessage = new Tuple<string, string>(
          Enum.GetName(
            typeof(
              ReadMinDimLevel1To10VActivityStep),
            ReadMinDimLevel1To10VActivityStep.Read1To10VMinDimLevelFailed),
          UnsuccessfulReason.ProductDoesNotSupportMinDimLevelOneTo10V.ToString());
        FinishAsUnsuccessful();
      }
    }

    private void FeatureReadDone(object sender, EventArgs e)
    {
      // Unsubscribing first keeps a later replacement of the view model from running the success
      // path twice.
      _viewModel.ViewModelReplaced -= FeatureReadDone;
      var data = _viewModel.GetData<MinDimLevel1To10VViewModelData>();
      // The read value is passed on to later steps through ReadLightLevel on the content.
      _activityContent.ReadLightLevel = data.LightLevel.Value;
      _activityContent.SetCurrentStep(
        Enum.GetName(
          typeof(
            ReadMinDimLevel1To10VActivityStep),
          ReadMinDimLevel1To10VActivityStep.Read1To10VMinDimLevelSucceeded));
      InvokeDone(new SuccessPurpose());
    }

    private void HandlerError(object sender, ResultEventArgs e)
    {
      // Any error from the data handler facade is reported as a communication error, whatever its
      // details.
      _activityContent.StepAndGuiMessage = new Tuple<string, string>(
        Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.Read1To10VMinDimLevelFailed),
        UnsuccessfulReason.CommunicationError.ToString());
      FinishAsUnsuccessful();
    }

    private void HandlerActionDone(
      object sender,
      MasterFeatureHandlerResultEventArgs e)
    {
      // Both the action and error handlers are detached here, while ViewModelReplaced stays
      // attached until FeatureReadDone runs.
      _masterFeatureHandler.ActionDone -= HandlerActionDone;
      _masterFeatureHandler.RemoveDataHandlerFacadeEvents(_minDimLevel1To10VFeatureInfo, null, HandlerError);

      // With an empty result list nothing happens here, and the activity waits on the other
      // events.
      if (e.ResultEventArgs.Any())
      {
        var result = e.ResultEventArgs.First();
        switch (result.Success)
        {
            // Success needs no action here; completion comes from FeatureReadDone when the view
            // model is replaced.
            case Result.SuccessFailure.Success:
            {
                break;
              }
            // Only the first result is inspected, and any state other than success fails the
            // activity with a read-failed reason.
            default:
            {
              _activityContent.StepAndGuiMessage = new Tuple<string, string>(
                Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.Read1To10VMinDimLevelFailed),
                UnsuccessfulReason.ReadMinDimLevelOneTo10VFailed.ToString());
                FinishAsUnsuccessful();
                break;
              }
         }
      }
    }
  }
}
