using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

namespace AlveRia
{
    /// <summary>
    /// FeaturePlugin for the AlveRia Feature
    /// </summary>
    public class AlveRia : IFeaturePlugin
    {
        /// <summary>
        /// Returns Feature ID that determines a plug-in
        /// </summary>
        public string FeatureId => Utility.FeatureSet.Calveto.FeatureId;

        /// <summary>
        /// Gets scripts depending on <paramref name="scriptId" />
        /// </summary>
        /// <param name="scriptId">Script ID</param>
        /// <param name="commManager">Communication layer</param>
        /// <param name="specialParametersObject">Special parameters object is optional, contains JSON specific informations of feature</param>
        /// <returns>Script based by script ID</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // This script id is the only one recognized, and any other id yields null.
                case "9233_CALVETO_DefaultScript":
                    return new MemoryBankController(commManager);
            }

            return null;
        }

        /// <summary>
        /// Generates a new viewmodel.
        /// </summary>
        /// <param name="featureVersion">Version of the feature.</param>
        /// <param name="featureId">ID of the feature.</param>
        /// <param name="readableName">Readable name of the feature.</param>
        /// <param name="specialParametersObject">Special parameters object containing necessary objects for construction of viewmodel</param>
        /// <returns>Created instance of the viewmodel.</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored, and the id and short name
            // always come from the feature set.
            return new CALVETOViewModel(Utility.FeatureSet.Calveto.FeatureId, 
                                    Utility.FeatureSet.Calveto.ShortName,
                                    featureVersion);
        }

        /// <summary>
        /// Initializes the viewmodel by the properties of the device layer.
        /// </summary>
        /// <param name="properties">Properties object of the device layer.</param>
        /// <param name="viewModel">ViewModel which should be initialized.</param>
        /// <param name="readNode">
        ///     Node received from the reader.
        ///     Only passed when initializing from file or if the start is OperationState.InitializationDone.
        /// </param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            CALVETOViewModelInitializer.Initialize(properties, viewModel);
        }

        /// <summary>
        /// Gets the data handler belonging to the feature.
        /// </summary>
        /// <param name="viewModel">Viewmodel which should be handled.</param>
        /// <param name="featureSet">Feature Set</param>
        /// <param name="privilegesData">Privilages</param>
        /// <returns>Data handler.</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, Utility.IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // If viewModel is not an CALVETOViewModel, the handler receives null.
            return new CalvetoDataHandler(viewModel as CALVETOViewModel);
        }

        internal static class CALVETOViewModelInitializer
        {
            public static void Initialize(IDeviceProperties properties, FeatureViewModel model)
            {
                if (model == null)
                {
                    throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
                }

                // The type is checked before the cast so that a wrong model fails with a message
                // that names its feature id.
                if (!(model is CALVETOViewModelData calveto))
                {
                    throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
                }

                // When the properties do not implement IPropertiesCALVETO, null is passed on and the
                // model keeps its -1 markers.
                Initialize(properties as IPropertiesCALVETO, calveto);
            }

            private static void Initialize(IPropertiesCALVETO properties, CALVETOViewModelData model)
            {
                if (properties != null)
                {
                    // Each nullable property is applied independently, so a missing value leaves
                    // that field at its earlier setting, for example -1.
                    if (properties.CALVETOMaxPower != null)
                    {
                        model.CALVETOValue.Max = (int)properties.CALVETOMaxPower;
                    }

                    if (properties.CALVETOMinPower != null)
                    {
                        model.CALVETOValue.Min = (int)properties.CALVETOMinPower;
                    }

                    if (properties.CALVETODefaultValue != null)
                    {
                        // The default value is assigned after Min and Max without being checked
                        // against them.
                        model.CALVETOValue.Value = (int)properties.CALVETODefaultValue;
                    }
                }
            }
        }
    }
}
