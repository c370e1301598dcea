/*
 * Acts as the working-hours feature plugin. It picks a script by script ID, builds a view model
 * for a given version, and wraps that view model in a data handler. The UI and the handler
 * therefore work on the same WorkingHours parameter.
 */
using System.Resources;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using Strings = FeatureWorkingHours.Strings;

namespace FeatureWorkingHours
{
  public class FeatureWorkingHours : IFeaturePlugin
  {
    #region Public Properties

    public string FeatureId
    {
      get { return FeatureSet.WorkingHours.FeatureId; }
    }

    #endregion

    #region Public Functions

    public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
    {
      switch (scriptId)
      {
      case ScriptIdStrings.FeatureWorkingHoursV1:
        return new WorkingHoursWriter(commManager);
      case ScriptIdStrings.FeatureWorkingHoursV2:
        return new WorkingMinutesWriter(commManager);
      case ScriptIdStrings.FeatureWorkingHoursV3:
        return new WorkingMinutesBankWriter(commManager);
      }

      // Any script ID other than the three known versions yields null, so callers must expect no
      // script.
      return null;
    }

    public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
    {
      // The featureId and readableName arguments are ignored: the ID and short name always come
      // from FeatureSet.WorkingHours, and only featureVersion is passed through.
      return new WorkingHoursViewModel(FeatureSet.WorkingHours.FeatureId, FeatureSet.WorkingHours.ShortName, featureVersion);
    }

    public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
    {
    }


    public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
    {
      // The as-cast hands null to the handler when viewModel is not a WorkingHoursViewModel.
      return new WorkingHoursDataHandler(viewModel as WorkingHoursViewModel);
    }

    #endregion
  }
}
