/*
 * Builds the master feature handlers for writing features to a device. The read device's own
 * features and the requested ones are both initialized by the workflow feature factory, merged
 * without duplicates, flagged as selected when requested, and each wrapped in a handler. Before
 * that, AdjustFeatureSettings may merge two requested settings into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeaturesHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

internal static class FeatureSelection
{
  /// <summary>
  /// Two feature infos are equal when their feature ids match and, if both carry an extension, the
  /// extensions match too; a null extension on either side matches any extension.
  /// </summary>
  private class FeatureInfoComparer : IEqualityComparer<IFeatureInfo>
  {
    #region IEqualityComparer<IFeatureInfo>

    public bool Equals(IFeatureInfo x, IFeatureInfo y)
    {
      var b = x.FeatureSettings.FeatureId == y.FeatureSettings.FeatureId;
      if (b)
      {
        //if feature extended exists in both feature infos, need to compare extended id
        if (x.FeatureSettings.FeatureIdExtension != null 
            && y.FeatureSettings.FeatureIdExtension != null)
        {
          b = Equals(x.FeatureSettings.FeatureIdExtension, y.FeatureSettings.FeatureIdExtension);
        }
      }

      return b;
    }

    public int GetHashCode(IFeatureInfo obj)
    {
      // The hash uses only the id, since a null extension matches any extension.
      string id = string.Empty + obj.FeatureSettings.FeatureId;

      return id.GetHashCode();
    }

    #endregion
  }

  /// <summary>
  /// Reading features come first in the Union, so for a duplicate the readable info is kept and the
  /// requested one is dropped.
  /// </summary>
  public static LinkedList<IMasterFeatureHandler> BuildMasterFeatureHandlers(List<IFeatureSettings> featuresToWrite,
    IDevice readDevice)
  {
    var featureFactory = FeatureFactoryFactory.GetWorkflowFeatureFactory();
    var featuresAvailableForReading = featureFactory.InitializeFeatures(readDevice.Features, readDevice).ToList();
    var featuresForWriting = featureFactory.InitializeFeatures(featuresToWrite, readDevice);

    AdjustFeatureSettings(featuresToWrite);

    // Keeps only write features whose settings are still in featuresToWrite after
    // AdjustFeatureSettings, which may have removed some of them.
    var availableFeatures = featuresForWriting.Where(f => featuresToWrite.Contains(f.FeatureSettings)).ToList();

    var featureInfos =
      new List<IFeatureInfo>(featuresAvailableForReading.ToList().Union(availableFeatures, new FeatureInfoComparer())
        .ToList());

    var masterFeatureHandlers = new LinkedList<IMasterFeatureHandler>();

    foreach (var info in featureInfos)
    {
      // Unlike the comparer, a null extension here only matches another null extension.
      info.Selected = availableFeatures.Any(f => f.Feature.FeatureId == info.Feature.FeatureId && Equals(f.FeatureSettings.FeatureIdExtension, info.FeatureSettings.FeatureIdExtension));
      var masterFeatureHandler =
        MasterFeatureHandlerFactory.CreateMasterFeatureHandler(
          new List<IFeatureInfo> {info}, featureInfos);

      // The factory may return null for a feature, and such features get no handler.
      if (masterFeatureHandler != null)
      {
        masterFeatureHandlers.AddLast(masterFeatureHandler);
      }
    }
    return masterFeatureHandlers;
  }


  /// <summary>
  /// If the list holds an OccupancyDaylight setting at the minimum version and a FieldTaskTuning
  /// setting of version 1 or more, the first of each is removed and one FttOsdh setting at version
  /// 1 is added, changing the list in place.
  /// </summary>
  public static void AdjustFeatureSettings(List<IFeatureSettings> features)
  {
    var occupancyFeature = features.FirstOrDefault(f => f.FeatureId == FeatureSet.OccupancyDaylight.FeatureId && f.FeatureVersion >= NumericConstants.atn(3));
    var fieldTaskFeature = features.FirstOrDefault(f => f.FeatureId == FeatureSet.FieldTaskTuning.FeatureId && f.FeatureVersion >= 1);

    if (occupancyFeature != null && fieldTaskFeature != null)
    {
      features.Add(new FeatureSettings(FeatureSet.FttOsdh.FeatureId, 1));
      features.Remove(occupancyFeature);
      features.Remove(fieldTaskFeature);
    }
  }
}
