using CommLayerInterface;
using DeviceLayerInterface;
using FeatureEnergyMeter.DiiA;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureEnergyMeter.DiiA
{
    /// <summary>
    /// Data handler of the DiiA energy meter feature
    /// </summary>
    public class DiiAEnergyHandler : FeatureDataHandlerBase
    {
        /// <summary>
        /// Handles data sent from the script(TP) to the view model(UI) relevant to the feature type
        /// </summary>
        /// <param name="viewModel">Feature data context from the UI</param>
        public DiiAEnergyHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.DiiAEnergyMeter)
        {
            // Throws InvalidCastException if the view model is not a DiiAEnergyViewModel.
            DiiAEnergyMeterViewModel = (DiiAEnergyViewModel)viewModel;
        }

        /// <summary>
        /// Returns the DiiAEnergy View Model
        /// </summary>
        public DiiAEnergyViewModel DiiAEnergyMeterViewModel { get; }

        /// <summary>
        /// Queues the read of the feature values
        /// </summary>
        public override void ReadConfiguration()
        {
            EnergyMeterScriptBase diiAEnergyMeterScript = null;

            diiAEnergyMeterScript = Script as EnergyMeterScriptBase;

            // When the script is not an EnergyMeterScriptBase, nothing is queued and no read
            // happens.
            if (diiAEnergyMeterScript != null)
                ExecuteReadWriteFunction(() => diiAEnergyMeterScript.UpdateNode(ReadNode), FeatureSet.DiiAEnergyMeter.Values);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            // featureName is not checked, so every data notification replaces the view model's
            // values with the script's current list.
            if (Script is EnergyMeterScriptBase diiAEnergyMeterScript)
            {
                IList<EnergyMeterValue> energyMeterValues = diiAEnergyMeterScript.GetEnergyMeterValues();
                DiiAEnergyMeterViewModel.Values = energyMeterValues;
            }
        }
    }
}
