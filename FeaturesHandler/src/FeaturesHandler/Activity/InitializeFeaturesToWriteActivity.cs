/*
 * Turns the values a user chose to write into feature settings, builds master feature handlers for
 * them against the read device's features, and initializes view models and data handlers for the
 * write device. On success the result is stored in the activity content. With nothing to write, it
 * reports a finish step and message and ends unsuccessfully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler.Activity
{
  public class InitializeFeaturesToWriteActivity : ActivitiesInterface.Activity
  {
    private readonly IInitializeFeaturesToWriteActivityContent _activityContent;

    #region constructor

    public InitializeFeaturesToWriteActivity(IInitializeFeaturesToWriteActivityContent activityContent,
      bool waitForUserInput) : base(activityContent, waitForUserInput)
    {
      _activityContent = activityContent;
    }

    #endregion //constructor


    #region Activity

    public override string Name => Strings.ResourceText07;

    /// <summary>
    /// Puts the content back at the InitializeFeaturesToWrite step, named by its enum text.
    /// </summary>
    protected override void ResetActivity()
    {
      _activityContent.SetCurrentStep(
        Enum.GetName(typeof(InitializeFeaturesToWriteStep), InitializeFeaturesToWriteStep.InitializeFeaturesToWrite));
    }

    protected override void RunActivity()
    {
      var featuresToWrite = new List<IFeatureSettings>();
      // An LANRALIN value maps to the Lanralin feature at version 1.
      if (_activityContent.LanralinValueToWrite != null)
      {
        featuresToWrite.Add(new FeatureSettings(FeatureSet.Lanralin.FeatureId, 1));
      }

      if (_activityContent.LightLevelToWrite != null)
      {
        featuresToWrite.Add(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, 1));
      }

      if (featuresToWrite.Any())
      {
        // Maps only the write device, whose handlers are built against the read device's features.
        var writeDeviceFeatures = new Dictionary<IDevice, LinkedList<IMasterFeatureHandler>>
        {
          {
            _activityContent.WriteDevice,
            FeatureSelection.BuildMasterFeatureHandlers(featuresToWrite, _activityContent.ReadDevice)
          }
        };

        foreach (var deviceFeatures in writeDeviceFeatures)
        {
          // Flattens every handler's feature infos into one list; the write device's node is
          // passed both as the device node and as the write node.
          _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(deviceFeatures.Key,
            deviceFeatures.Value.SelectMany(f => f.FeatureInfos).ToList(), deviceFeatures.Key.Node, _activityContent.WriteDevice.Node, null);
        }

        _activityContent.DeviceFeatures = writeDeviceFeatures;
        InvokeDone(new SuccessPurpose());
        // The return skips the unsuccessful path below.
        return;
      }

      // Reached only when neither value is set.
      _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(InitializeFeaturesToWriteStep), InitializeFeaturesToWriteStep.Finish), NumericConstants.atn(124).ToString());
      FinishAsUnsuccessful();
    }
    #endregion
  }
}
