namespace FeatureDiagnostics
{
    using CommLayer;

    using DeviceLayerInterface;

    using global::FeatureDiagnostics.DiiA;

    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;

    using NetworkLayout;

    using Utility;

    /// <summary>
    /// Class that represents the luminaire maintenance for diiA.
    /// </summary>
    public class FeatureDiiADiagnosticsLuminaireMaintenance : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        #region Implemented Interfaces

        #region IFeaturePlugin

        public string FeatureId 
        {
            get
            {
                return FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId;
            }
        }

        /// <summary>
        /// Gets the Script related to this feature.
        /// </summary>
        /// <param name="scriptId">
        /// The scriptId of the script to be found.
        /// </param>
        /// <param name="commManager">
        /// The comm Manager.
        /// </param>
        /// <returns>
        /// A script matching the parameters.
        /// </returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Equals is called on scriptId, so a null id throws instead of returning null.
            if (scriptId.Equals(DiagnosticsDiiALuminaireMaintenancePlugin.DriverScriptId))
            {
                return new LuminaireMemoryAccess(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets a new ViewModel.
        /// </summary>
        /// <returns>
        /// A new VM.
        /// </returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored. The model always takes the id
            // and short name of the luminaire maintenance feature.
            return new DiiADiagnosticsLuminaireMaintenanceViewModel(FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId, FeatureSet.DiiADiagnosticsLuminaireMaintenance.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The view model is passed on as the general type without a cast.
            return new LuminaireMaintenanceDataHandler(viewModel);
        }

        #endregion

        #endregion
    }
}
