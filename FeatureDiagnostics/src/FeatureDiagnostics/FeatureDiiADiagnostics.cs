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
    /// Class that represents the feature diagnostics.
    /// </summary>
    public class FeatureDiiADiagnostics : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        #region Implemented Interfaces

        #region IFeaturePlugin

        public string FeatureId 
        {
            get
            {
                return FeatureSet.DiiADiagnostics.FeatureId;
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
            // Two ids map to the control gear script and the light source script. Every other id
            // returns null, and a null scriptId also ends in null.
            if (scriptId == DiagnosticsDiiAPlugin.DiagnosticsScriptId)
            {
                return new ControlGearDiagnosticsHandler(commManager);
            }

            if (scriptId == DiagnosticsDiiAPlugin.DiagnosticsScriptId2)
            {
                return new LightSourceDiagnostics(commManager);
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
            // Specification is set to DiiA so that the formatter factory selects the DiiA
            // formatter for this model.
            var viewModel = new DiagnosticsViewModel(featureId, readableName, featureVersion)
                                {
                                    Specification = DiagnosticsValueSpecification.DiiA
                                };
            return viewModel;
        }

        /// <summary>
        /// No values are loaded from the device properties here, so the view model keeps the values
        /// it was created with.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null, but its FeatureVersion is
            // still read.
            return new DiiADiagnosticsDataHandler(viewModel as DiagnosticsViewModel, viewModel.FeatureVersion);
        }

        #endregion

        #endregion
    }
}
