/*
 * Shows a read-only energy meter summary in designer-built labels: consumed energy, total energy
 * and, when available, actual power, each as text with a unit. The group box title comes from the
 * view model's readable name. Property changes refresh the values, and feature-enabled changes
 * refresh the Yes/No text. A replaced view model refreshes both, in that order. Every label write
 * goes through Threading.ExecuteAction with this control.
 */
using System;
using System.Windows.Forms;
using FeatureEnergyMeter;
using FeaturesHandler.ViewModel;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
   internal partial class EnergyMeterSummary : UserControl
   {
      private readonly EnergyMeterViewModel _viewModel;

      internal EnergyMeterSummary(EnergyMeterViewModel model)
      {
         _viewModel = model;
         InitializeComponent();
         energyMeterGroupBox.Text = _viewModel.ReadableName;
         _viewModel.ViewModelReplaced += EmergencyViewModelReplaced;
         _viewModel.PropertyChanged += ViewModelPropertyChanged;
         _viewModel.FeatureEnabledChanged += EmergencyViewModelFeatureEnabledChanged;
         // InitEnabled and InitValues both write consumedValueLabel, and running InitValues second
         // leaves the energy text there.
         InitEnabled();
         InitValues();
      }

      protected override void Dispose(bool disposing)
      {
         _viewModel.ViewModelReplaced -= EmergencyViewModelReplaced;
         _viewModel.PropertyChanged -= ViewModelPropertyChanged;
         _viewModel.FeatureEnabledChanged -= EmergencyViewModelFeatureEnabledChanged;
         base.Dispose(disposing);
      }

      private void InitValues()
      {
         string energyConsumed;

         // Version 3 and above keeps one decimal and older versions round to whole units; the
         // string is built before the lambdas, giving for example "12.5" followed by the unit.
         if (_viewModel.FeatureVersion >= 3)
         {
            energyConsumed = _viewModel.Energy.Value.ToString("0.0");
         }
         else
         {
            energyConsumed = _viewModel.Energy.Value.ToString("0");
         }

         Threading.ExecuteAction(() => consumedValueLabel.Text = string.Format("{0} {1}", energyConsumed, _viewModel.GetEnergyConsumedUnit()), this);
         Threading.ExecuteAction(() => totalConsumedValueLabel.Text = string.Format("{0} {1}", _viewModel.EnergyTotal.Value.ToString("0"), _viewModel.GetEnergyConsumedTotalUnit()), this);
         if (_viewModel.HasActualPowerConsumption)
         {
            Threading.ExecuteAction(() => actualValueLabel.Text = string.Format("{0} {1}", _viewModel.ActualPowerConsumption.Value.ToString("0.0"), SummaryStrings.Watt), this);
         }
         // Visibility is set on every refresh, so both power labels hide again if the view model
         // stops reporting actual power.
         Threading.ExecuteAction(() => actualLabel.Visible = _viewModel.HasActualPowerConsumption, this);
         Threading.ExecuteAction(() => actualValueLabel.Visible = _viewModel.HasActualPowerConsumption, this);
      }

      private void InitEnabled()
      {
         string enabledText = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;

         // Only the consumed value label is touched here; the other labels keep their last values.
         Threading.ExecuteAction(() => consumedValueLabel.Text = enabledText, this);
      }

      private void EmergencyViewModelFeatureEnabledChanged(object sender, EventArgs e)
      {
         InitEnabled();
      }

      private void EmergencyViewModelReplaced(object sender, EventArgs e)
      {
         InitEnabled();
         InitValues();
      }

      private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
      {
         InitValues();
      }
   }
}
