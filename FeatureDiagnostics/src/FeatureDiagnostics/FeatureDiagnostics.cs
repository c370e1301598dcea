namespace FeatureDiagnostics
{
    using CommLayer;

    using DeviceLayerInterface;

    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;

    using NetworkLayout;

    using Utility;

    public class FeatureDiagnostics : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        #region Implemented Interfaces

        #region IFeaturePlugin

        /// <summary>
        /// Gets the featureId.
        /// </summary>
        public string FeatureId { get { return FeatureSet.Diagnostics.FeatureId; } }

        #endregion
        #endregion

        #region Methods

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
        public FeatureGenerics.Scripts.FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Ids that contain the generic script postfix are handled only by GetLedScript and
            // never reach the exact matches below. A null scriptId throws here.
            if (scriptId.Contains(FeatureGenerics.Scripts.FeatureScript.ScriptIdPostFix))
            {
                return GetLedScript(scriptId, commManager);
            }

            // Exact id matches choose the LED, motor controller or emergency script. Any unknown
            // id returns null.
            if (scriptId == DiagnosticsPlugin.DriverScriptId)
            {
                return new DiagnosticsLedScriptV1(commManager);
            }

            if (scriptId == DiagnosticsPlugin.DriverScriptId50)
            {
                return new DiagnosticsMotorControllerScriptV1(commManager);
            }

            if (scriptId == DiagnosticsPlugin.DriverScriptId60)
            {
                return new DiagnosticsEmergencyScriptV1(commManager);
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
            // The view model is created without a Specification, so it stays at its default value
            // and the default formatter applies.
            return new DiagnosticsViewModel(featureId, readableName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // The view model must be a DiagnosticsViewModel, otherwise the loader throws.
            DiagnosticsViewModelLoader.LoadViewModel(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The cast gives null for other view model types, but viewModel.FeatureVersion is
            // still read from the original argument.
            return new DiagnosticsLedDataHandler(viewModel as DiagnosticsViewModel, viewModel.FeatureVersion);
        }

        /// <summary>
        /// Checks run in this order: the plugin postfix, then the Sp1 group-only postfix, then the
        /// exact Subset3 and Subset4 ids. An id that contains both postfixes is handled by the
        /// first check.
        /// </summary>
        private static DiagnosticsScript GetLedScript(string scriptId, ICommunicationManager commManager)
        {
            if (scriptId.Contains(DiagnosticsPlugin.ScriptIdPostFix))
            {
                return GetLedScriptFromPostFix(scriptId, commManager);
            }

            if (scriptId.Contains(global::FeatureDiagnostics.LedSp1.DiagnosticsSp1GroupOnlyLuminaire.ScriptIdPostFix))
            {
                return GetLedSp1GroupOnlyScriptFromPostFix(scriptId, commManager);
            }

            if (scriptId == DiagnosticsPlugin.DriverScriptIdSubset3)
            {
                return new DiagnosticsLedSubset3ScriptV1(commManager);
            }

            if (scriptId == DiagnosticsPlugin.DriverScriptIdSubset4)
            {
                return new DiagnosticsLedSubset4ScriptV1(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets the diagnostics script from the postfix
        /// </summary>
        /// <param name="scriptId">
        /// The script id.
        /// </param>
        /// <param name="commManager">
        /// The comm layer.
        /// </param>
        /// <returns>
        /// A DiagnosticsScript or null.
        /// </returns>
        private static DiagnosticsScript GetLedScriptFromPostFix(string scriptId, ICommunicationManager commManager)
        {
            // Each script version has its own id. Only exact matches return a script, anything
            // else returns null.
            if (scriptId == DiagnosticsPlugin.DriverScriptIdSubset1)
            {
                return new DiagnosticsLedSubset1ScriptV1(commManager);
            }

            if (scriptId == DiagnosticsPlugin.DriverScriptIdSubset1V2)
            {
                return new DiagnosticsLedSubset1ScriptV2(commManager);
            }

            if (scriptId == DiagnosticsPlugin.DriverScriptIdSubset1V3)
            {
                return new DiagnosticsLedSubset1ScriptV3(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets the led Sp1 group only diagnostics script from the postfix
        /// </summary>
        /// <param name="scriptId">
        /// The script id.
        /// </param>
        /// <param name="commManager">
        /// The comm layer.
        /// </param>
        /// <returns>
        /// A DiagnosticsScript or null.
        /// </returns>
        private static DiagnosticsScript GetLedSp1GroupOnlyScriptFromPostFix(string scriptId, ICommunicationManager commManager)
        {
            // Only the two Subset2 ids are recognised here. Other ids with this postfix return
            // null.
            if (scriptId == global::FeatureDiagnostics.LedSp1.DiagnosticsPluginSp1GroupOnlyLuminaire.DriverScriptIdSubset2)
            {
                return new DiagnosticsLedSubset2ScriptV1(commManager);
            }

            if (scriptId == global::FeatureDiagnostics.LedSp1.DiagnosticsPluginSp1GroupOnlyLuminaire.DriverScriptIdSubset2V2)
            {
                return new DiagnosticsLedSubset2ScriptV2(commManager);
            }

            return null;
        }

        #endregion
    }
}
