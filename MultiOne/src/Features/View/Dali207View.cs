/*
 * Connects one control for fast fade time and dimming curve to a view model in both directions.
 * Construction creates the control, loads its option lists, copies the current values and statuses
 * into it, and sets whether editing is allowed. Later view-model property changes go through
 * Threading.ExecuteAction and refresh the control. User edits raise control events, and their
 * handlers write the chosen value back as a byte. Each write from the view into the control sits
 * between SuspentEvents and ResumeEvents calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using Utility;
using ViewModelData = FeatureDali207.Dali207ViewModelData;
using ZentevikControl = LordeMex.Features.ZentevikDali207Control;

namespace MultiOne.Features.View
{
    internal class Dali207View : ViewBase
    {
        /// <summary>
        /// Queried only in InitializePrivileges to decide whether the control may be edited.
        /// </summary>
        private readonly PrivilegesWrapper.IPrivilegesAdapter _privileges;
        private readonly FeatureDali207.Dali207ViewModel _viewModel;
        /// <summary>
        /// Stays null until AddControls runs, which is why several methods check it first.
        /// </summary>
        private ZentevikControl _control;

        internal Dali207View(FeatureDali207.Dali207ViewModel viewModel, PrivilegesWrapper.IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            // AddControls also pushes the initial values and privileges, so the view is filled
            // when the constructor returns.
            AddControls();
        }

        /// <summary>
        /// Detaching both handlers removes the control's references to this view; the method
        /// returns true even when no control was ever created.
        /// </summary>
        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.ChangedFastFadeTime -= ControlOnChangedFastFadeTime;
                _control.ChangedDimmingCurve -= ControlOnChangedDimmingCurve;
            }
            return true;
        }

        private void AddControls()
        {
            // Prevents a second control and a second pair of handler subscriptions if this runs
            // again.
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikControl { Dock = DockStyle.Top };

            _control.ChangedFastFadeTime += ControlOnChangedFastFadeTime;
            _control.ChangedDimmingCurve += ControlOnChangedDimmingCurve;

            Controls.Add(_control);

            // The option lists are loaded with events suspended and before any value is pushed
            // into the control.
            _control.SuspentEvents();
            _control.FadeTimeConfigurations(FeatureDali207.Dali207ViewModelDefaults.DefaultConfigurations);
            _control.DimmingCurveConfigurations(FeatureDali207.Dali207ViewModelDefaults.DimmingCurveConfigurations);
            _control.ResumeEvents();

            PutValuesInView();
            InitializePrivileges();
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }
            // Editing is enabled only when ConfigurationModify is allowed on the Dali207 feature.
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(PrivilegesWrapper.Feature.Dali207, PrivilegesWrapper.FeatureOperation.ConfigurationModify);
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspentEvents();
            UpdateComboBoxes();
            _control.ResumeEvents();
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications that arrive before the handle exists are ignored; construction has
            // already shown the values.
            if (Created == false)
            {
                return;
            }

            Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
        }

        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The update state brackets the refresh, and completion is signalled for every
            // notification, even when nothing was refreshed.
            SetUpdateState(true);

            _control.SuspentEvents();

            // Any other property name leaves the control untouched.
            if (e.PropertyName == FeatureSet.Dali207.FastFadeTime || e.PropertyName == FeatureSet.Dali207.DimmingCurve)
            {
                UpdateComboBoxes();
            }

            _control.ResumeEvents();

            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        /// <summary>
        /// Sets value, border status and message for both parameters; callers must ensure _control
        /// is not null.
        /// </summary>
        private void UpdateComboBoxes()
        {
            _control.FastFadeTime = _viewModel.FastFadeTime.Value;
            _control.FastFadeTimeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FastFadeTime.Status);
            _control.FadeTimeStatusMessage = _viewModel.FastFadeTime.StatusMessage;

            _control.DimmingCurve = _viewModel.DimmingCurve.Value;
            _control.DimmingCurveStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.DimmingCurve.Status);
            _control.DimmingCurveStatusMessage = _viewModel.DimmingCurve.StatusMessage;
        }

        private void ControlOnChangedFastFadeTime(object sender, EventArgs args)
        {
            _viewModel.FastFadeTime.Value = (byte)_control.FastFadeTime;
        }

        private void ControlOnChangedDimmingCurve(object sender, EventArgs args)
        {
            _viewModel.DimmingCurve.Value = (byte)_control.DimmingCurve;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.SuspendLayout();
            // Dali207View
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Dali207View";
            this.Size = new System.Drawing.Size(109, 74);
            this.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
