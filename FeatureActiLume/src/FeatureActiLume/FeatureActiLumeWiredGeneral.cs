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
    /// Plug-in of the wired ActiLume general settings (general and night mode values).
    /// </summary>
    public class FeatureActiLumeWiredGeneral : IFeaturePlugin
    {
        /// <inheritdoc />
        public string FeatureId => FeatureSet.ActiLumeWiredGeneral.FeatureId;

        /// <summary>
        /// The feature has one script, whatever script id the device gives.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            return new ActiLumeWiredFeatureScript(commManager);
        }

        /// <summary>
        /// The special parameters are the ids of the wired modes the device has.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ActiLumeWiredGeneralViewModel(FeatureSet.ActiLumeWiredGeneral.FeatureId, FeatureSet.ActiLumeWiredGeneral.ShortName,
                specialParametersObject as List<int>, featureVersion);
        }

        /// <inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DeviceViewModelBinder2.BindDeviceNode(properties, viewModel, readNode);
        }

        /// <inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ActiLumeWiredGeneralDataHandler(viewModel as ActiLumeWiredGeneralViewModel);
        }
    }
}
