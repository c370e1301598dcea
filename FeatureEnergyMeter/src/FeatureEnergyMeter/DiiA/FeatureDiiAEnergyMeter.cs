using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureEnergyMeter.DiiA
{
    /// <summary>
    /// Plugin entry point for the DiiA energy features (active, apparent and load-side energy all
    /// share it). It hands out the DiiA scripts, view model and data handler the tool asks for.
    /// </summary>
    public class FeatureDiiAEnergyMeter : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DiiAEnergyMeter.FeatureId;

        #region Interface IFeaturePlugin

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The energy meter plug-in holds the DiiA scripts by their ids; any other id yields null.
            return new FeatureEnergyMeter().GetScript(scriptId, commManager, specialParametersObject);
        }

        /// <summary>
        /// The view model takes the id and name of the energy feature it shows; without them, those
        /// of FeatureSet.DiiAEnergyMeter.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
            => new DiiAEnergyViewModel(featureId ?? FeatureSet.DiiAEnergyMeter.FeatureId, readableName ?? FeatureSet.DiiAEnergyMeter.ShortName, featureVersion);

        /// <summary>
        /// The DiiA energy readings are read from the device only; nothing of the device properties
        /// goes into the view model.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        /// <summary>
        /// Expects the view model made by GetViewModel; DiiAEnergyHandler throws on any other type.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
            => new DiiAEnergyHandler(viewModel);

        #endregion
    }
}
