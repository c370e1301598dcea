/*
 * Connects the start-up fade time feature to the plugin framework. It hands out the read, write
 * and flash-write scripts, builds the view model and fills it from device properties through
 * StartFadeUpTimeUpdater. It also wraps that model in a data handler.
 */
using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using CommLayerInterface;
using CommunicationLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureStartFadeUpTime
{
    public class FeatureStartFadeUpTime : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.StartUpFadeTime.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Each of the three known script ids maps to its own handler; any other id returns
            // null, so callers must check the result.
            if (scriptId == ScriptIds.Read)
                return new BankNineHandler(commManager);
            else if (scriptId == ScriptIds.Write)
                return new BankNineWriteHandler(commManager);
            else if (scriptId == ScriptIds.WriteToFlash)
                return new BankSevenHandler(commManager);
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
                                             string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are not used; the id and short name always
            // come from FeatureSet.StartUpFadeTime.
            return new AdjustableStartupTimeViewModel(FeatureSet.StartUpFadeTime.FeatureId,
                                                      FeatureSet.StartUpFadeTime.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            StartFadeUpTimeUpdater.UpdateViewModel(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast gives null when the model is not an AdjustableStartupTimeViewModel, and
            // that null is passed on to the handler.
            return new StartFadeUpTimeDataHandler(viewModel as AdjustableStartupTimeViewModel);
        }
    }
}
