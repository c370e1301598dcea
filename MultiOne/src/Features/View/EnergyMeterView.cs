/*
 * Hosts a single docked energy meter control and keeps it in step with an energy meter view model.
 * Construction builds the control once and copies values, units and the configure privilege into
 * it. After that, every property change or view model replacement re-copies values and units. Data
 * flows back only for the reset flag, through the control's ResetStateChanged handler. Dispose
 * removes the same handlers.
 */
using System;
using System.Windows.Forms;
using FeaturesHandler.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
   internal partial class EnergyMeterView : UserControl
   {
      private readonly EnergyMeterViewModel _viewModel;
      private readonly IPrivilegesAdapter _privileges;
      /// <summary>
      /// Set by AddControls during construction; the update methods return early while it is still
      /// null.
      /// </summary>
      private ZentevikEnergyMeterControl _control;

      internal EnergyMeterView(EnergyMeterViewModel viewModel, IPrivilegesAdapter privileges)
      {
         _viewModel = viewModel;
         _privileges = privileges;
         InitializeComponent();
         AddControls();
         // Both events share one handler because either way values and units are re-read from the
         // view model; the privilege is not re-read.
         _viewModel.PropertyChanged += OnViewModelReplaced;
         _viewModel.ViewModelReplaced += OnViewModelReplaced;
      }

      protected override void Dispose(bool disposing)
      {
         if (_control != null)
         {
            _control.ResetStateChanged -= ResetEnabledChanged;
         }
         _viewModel.PropertyChanged -= OnViewModelReplaced;
         _viewModel.ViewModelReplaced -= OnViewModelReplaced;
         base.Dispose(disposing);
      }

      private void AddControls()
      {
         // On the first call _control is null, which Controls does not contain, so the control is
         // built exactly once.
         if (!Controls.Contains(_control))
         {
            _control = new ZentevikEnergyMeterControl();
            Controls.Add(_control);
            _control.Dock = DockStyle.Fill;
            PutValuesInView();
            UpdateEnergyConsumedUnits();
            InitializePrivileges();
            _control.ResetStateChanged += ResetEnabledChanged;
         }
      }

      private void OnViewModelReplaced(object sender, EventArgs eventArgs)
      {
         PutValuesInView();
         UpdateEnergyConsumedUnits();
      }

      private void InitializePrivileges()
      {
         _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.EnergyMeter, FeatureOperation.ConfigurationModify);
      }

      private void UpdateEnergyConsumedUnits()
      {
         if (_control != null)
         {
            _control.EnergyConsumedUnit = _viewModel.GetEnergyConsumedUnit();
            _control.EnergyConsumedTotalUnit = _viewModel.GetEnergyConsumedTotalUnit();
         }
      }

      private void PutValuesInView()
      {
         if (_control == null)
         {
            return;
         }
         _control.AutoResetEnergy = _viewModel.AutoResetEnergy;
         _control.ResetEnabled = _viewModel.ResetEnabled.Value;
         // Version 3 and above shows one decimal, while older versions round to a whole number:
         // 12.46 becomes "12.5" or "12".
         if (_viewModel.FeatureVersion >= 3)
         {
            _control.EnergyConsumed = _viewModel.Energy.Value.ToString("0.0");
         }
         else
         {
            _control.EnergyConsumed = _viewModel.Energy.Value.ToString("0");
         }
         _control.EnergyConsumedTotal = _viewModel.EnergyTotal.Value.ToString("0");
         // The power row is shown or hidden first, and its value is written only when present, so
         // a hidden row keeps its last text.
         _control.ShowActualPowerConsumption( _viewModel.HasActualPowerConsumption );
         if ( _viewModel.HasActualPowerConsumption )
         {
            _control.ActualPowerConsumption = _viewModel.ActualPowerConsumption.Value.ToString("0.0");
         }
      }

      private void ResetEnabledChanged(object sender, EventArgs e)
      {
         _viewModel.ResetEnabled.Value = _control.ResetEnabled;
      }
   }
}
