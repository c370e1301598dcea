/*
 * Shows and edits the auxiliary supply voltage of the view model in one control docked at the top.
 * The constructor builds the control once, loads the list of selectable voltages, pushes the
 * current value with its status, and then sets whether editing is allowed from the user's
 * privileges. Edits flow back through ChangedAuxSupplyVoltage into the view model's
 * AuxSupplyVoltage.Value. View model changes to AuxSupplyVoltage flow forward to the control
 * through Threading.ExecuteAction. Each push into the control is bracketed by SuspendEvent and
 * ResumeEvents.
 */
using LordeMex.Features;
using System;
using System.ComponentModel;
using System.Linq;
using FeatureAuxPowerSupply;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;
using Utility;
using Threading = Utility.Threading;

namespace MultiOne.Features.View
{
    internal class AuxPowerSupplyView : ViewBase
    {
        private readonly AuxPowerSupplyViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Created in AddControls and kept for the view's lifetime; the methods that can run
        /// without it return early on null.
        /// </summary>
        private ZentevikAuxPowerSupplyControl _control;

        internal AuxPowerSupplyView(AuxPowerSupplyViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        #region Override methods

        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                // Detaches the write-back handler attached in AddControls.
                _control.ChangedAuxSupplyVoltage -= ControlOnChangedAuxSupplyVoltage;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspendEvent();
            UpdateAuxSupplyVoltage();
            _control.ResumeEvents();
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Created)
            {
                // Runs only once the view is Created, and then the update is handed to
                // Threading.ExecuteAction together with this view instead of being run here
                // directly.
                Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
            }
        }

        #endregion

        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Only AuxSupplyVoltage changes are handled, and other property names are ignored. The
            // push is wrapped in SetUpdateState(true) and SetUpdateState(false), and
            // InvokeViewUpdateCompleted follows it.
            if (e.PropertyName == FeatureSet.AuxPowerSupply.AuxSupplyVoltage)
            {
                SetUpdateState(true);
                _control.SuspendEvent();
                UpdateAuxSupplyVoltage();
                _control.ResumeEvents();
                SetUpdateState(false);
                InvokeViewUpdateCompleted();
            }
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            // The change handler is attached before the first push, which is why PutValuesInView
            // suspends the control's events around its writes.
            _control = new ZentevikAuxPowerSupplyControl { Dock = System.Windows.Forms.DockStyle.Top };
            _control.ChangedAuxSupplyVoltage += ControlOnChangedAuxSupplyVoltage;

            Controls.Add(_control);
            // The order is voltage list first, then current value and status, and privileges last.
            Init();
            PutValuesInView();
            InitializePrivileges();
        }

        private void Init()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspendEvent();
            // ToList gives the control its own new list built from the view model's sequence.
            _control.AuxSupplyVoltageList = _viewModel.AuxSupplyVoltageList.ToList();
            _control.ResumeEvents();
        }

        private void UpdateAuxSupplyVoltage()
        {
            // Status is mapped to a border status before the message and the value are set.
            _control.AuxSupplyVoltageStatus = _viewModel.AuxSupplyVoltage.Status.ParameterStatusToBorderStatus();
            _control.AuxSupplyVoltageStatusMessage = _viewModel.AuxSupplyVoltage.StatusMessage;
            _control.AuxSupplyVoltage = _viewModel.AuxSupplyVoltage.Value;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.AuxPowerSupply,
                FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// Copies the control's current voltage into the view model whenever the control reports a
        /// change.
        /// </summary>
        private void ControlOnChangedAuxSupplyVoltage(object sender, EventArgs e)
        {
            _viewModel.AuxSupplyVoltage.Value = _control.AuxSupplyVoltage;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "AuxPowerSupplyView";
            ResumeLayout(false);
        }
    }
}
