/*
 * Plugin entry point for the energy-meter feature: it maps script IDs to script objects and builds
 * the view model and data handler. GetScript picks a script by ID. GetViewModel always creates an
 * EnergyMeterViewModel under the EnergyMeter ID and short name. InitializeViewModel hands the view
 * model to ViewModelInitializer.Parse. GetDataHandler wraps the view model in an
 * EnergyMeterFeature.
 */
using FeatureEnergyMeter.DiiA;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using CommLayer;

    namespace FeatureEnergyMeter
    {
       
        public class FeatureEnergyMeter : IFeaturePlugin
        {
            
            public string FeatureId => FeatureSet.EnergyMeter.FeatureId;

            #region Interface IFeaturePlugin

            public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
            {
                // Each case is a guarded pattern tested in order, so the first matching ID wins;
                // specialParametersObject is not used, and every script gets the same commManager.
                switch (scriptId)
                {
                    case string id when id == FeatureSet.DiiAActiveEnergy.ActiveEnergyId: return new ActiveEnergyScript(commManager);
                    case string id when id == FeatureSet.DiiAApparentEnergy.ApparentEnergyId: return new ApparentEnergyScript(commManager);
                    case string id when id == FeatureSet.DiiAEnergyMeter.DiiAEnergyMeterId: return new DiiAEnergyMeterScript(commManager);
                    case string id when id == FeatureSet.DiiAReactiveEnergy.ReactiveEnergyId: return new ReactiveEnergyReading(commManager);
                    // An unknown ID yields null rather than an exception; a null scriptId also
                    // lands here, because the string patterns do not match null.
                    default: return null;
                }
            }

            /// <summary>
            /// featureId, readableName and specialParametersObject are ignored; only featureVersion
            /// changes the result.
            /// </summary>
            public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
                => new EnergyMeterViewModel(FeatureSet.EnergyMeter.FeatureId, FeatureSet.EnergyMeter.ShortName, featureVersion);

            /// <summary>
            /// Called by the application to initialize the ViewModel created by <see cref="GetViewModel(int, string, string, object)"/>.
            /// </summary>
            /// <param name="properties">Contains information about a device.</param>
            /// <param name="viewModel">The view model to initialize with data (Data Context).</param>
            /// <param name="readNode">The network node to read from, if any.</param>
            public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
                => ViewModelInitializer.Parse(properties, viewModel);

            /// <summary>
            /// The as cast passes null on when viewModel is not an EnergyMeterViewModel, while the
            /// version is read from viewModel directly.
            /// </summary>
            public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
                => new EnergyMeterFeature(viewModel as EnergyMeterViewModel, viewModel.FeatureVersion);

            #endregion
        }
    }
