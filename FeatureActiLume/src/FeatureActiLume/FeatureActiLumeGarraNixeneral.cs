using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureActiLume
{
    /// <summary>
    /// Plug-in of the wireless ActiLume general settings (general values and burn-in).
    /// </summary>
    public class FeatureActiLumeGarraNixeneral : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeGarraNixeneral.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeGarraNixeneralFeature(commManager);
        }

        /// <summary>
        /// The special parameters are the ids of the wireless modes the device has.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeGarraNixeneralViewModel(FeatureSet.ActiLumeGarraNixeneral.FeatureId, FeatureSet.ActiLumeGarraNixeneral.ShortName,
                specialParametersObject as List<int>, featureVersion);
        }

        /// <inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            ActiLumeViewModelBinder.ApplyToViewModel(properties, viewModel, readNode);
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeGarraNixeneralFileHandler(viewModel as ActiLumeGarraNixeneralViewModel);
        }
    }
}
