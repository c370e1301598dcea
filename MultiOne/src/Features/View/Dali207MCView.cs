using FeatureDali207MC;
using FeatureGenerics.ViewModel;
using Feature_DALI_Lifesense_Rail.View;
using LordeMex.Features;
using PrivilegesWrapper;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Only one of _controlMC and _controlMC4 is ever created. Version_3_MC83_TC uses the
    /// three-channel control and every other version uses the four-channel one. Every method here
    /// repeats that same version test to pick the live control.
    /// </summary>
    internal class Dali207MCView : ViewBase
    {
        #region Instance Fields

        /// <summary>
        /// FeatureVersion is read again on every call without being cached. It must not change
        /// after construction, or the branches would reach for a control that was never created and
        /// is still null.
        /// </summary>
        private readonly Dali207MCViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;
        private ZentevikDali207MCControl _controlMC;
        private ZentevikDali207MC4CControl _controlMC4;

        #endregion

        #region Contructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="privileges"></param>
        internal Dali207MCView(Dali207MCViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            // The controls must be added after InitializeComponent so that they are docked inside
            // the fully set up view.
            InitializeComponent();
            AddControls();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// This method should implement clean up any user controls which are added to the tab
        /// </summary>
        /// <returns></returns>
        protected override bool DisposeControls()
        {
            // Handlers are detached from the same control that AddControls chose with this same
            // version test. This removes the event references that would otherwise keep the view
            // reachable from the control.
            if (_viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC)
            {
                // The control is null if AddControls has not run or returned early, so
                // unsubscribing is skipped in that case.
                if (_controlMC != null)
                {
                    _controlMC.ChangedFastFadeTime -= ControlOnChangedFastFadeTime;
                    _controlMC.ChangedDimmingCurve -= ControlOnChangedDimmingCurve;

                    _controlMC.ChangedFastFadeTime2 -= ControlOnChangedFastFadeTime2;
                    _controlMC.ChangedDimmingCurve2 -= ControlOnChangedDimmingCurve2;

                    _controlMC.ChangedFastFadeTimeMC3 -= ControlOnChangedFastFadeTime3;
                    _controlMC.ChangedDimmingCurveMC3 -= ControlOnChangedDimmingCurve3;
                }
            }
            else
            {
                if (_controlMC4 != null)
                {
                    _controlMC4.ChangedFastFadeTime -= ControlOnChangedFastFadeTime;
                    _controlMC4.ChangedDimmingCurve -= ControlOnChangedDimmingCurve;

                    _controlMC4.ChangedFastFadeTime2 -= ControlOnChangedFastFadeTime2;
                    _controlMC4.ChangedDimmingCurve2 -= ControlOnChangedDimmingCurve2;

                    _controlMC4.ChangedFastFadeTimeMC3 -= ControlOnChangedFastFadeTime3;
                    _controlMC4.ChangedDimmingCurveMC3 -= ControlOnChangedDimmingCurve3;

                    // Only the four-channel control raises the channel 4 events, so their handlers
                    // are detached only here.
                    _controlMC4.ChangedFastFadeTimeMC4 -= ControlOnChangedFastFadeTime4;
                    _controlMC4.ChangedDimmingCurveMC4 -= ControlOnChangedDimmingCurve4;
                }
            }


            return true;
        }

        /// <summary>
        /// Adds the Control elements to the view
        /// </summary>
        private void AddControls()
        {
            // Feature UI has two versions basically they are same expect the radio buttons counts (Version_3_MC83_TC), this fact is useful to decide
            // either to show FastFadeTimeControl3 (showing DimmingCurveConfigurations3) and FastFadeTimeConfigurations3 meaning 3rd radio buttons.
            if (_viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC)
            {
                // To avoid adding the same controls multiple times only added them once.
                if (Controls.Contains(_controlMC))
                {
                    // An early return here also skips PutValuesInView and InitializePrivileges,
                    // because a control that is already present was refreshed when it was first
                    // added.
                    return;
                }

                // This control is built only once per view. Handlers are attached before the
                // control is added, so edits are caught from the moment it exists.
                _controlMC = new ZentevikDali207MCControl(_viewModel.FeatureVersion) { Dock = DockStyle.Top };

                _controlMC.ChangedFastFadeTime += ControlOnChangedFastFadeTime;
                _controlMC.ChangedDimmingCurve += ControlOnChangedDimmingCurve;


                _controlMC.ChangedFastFadeTime2 += ControlOnChangedFastFadeTime2;
                _controlMC.ChangedDimmingCurve2 += ControlOnChangedDimmingCurve2;

                _controlMC.ChangedFastFadeTimeMC3 += ControlOnChangedFastFadeTime3;
                _controlMC.ChangedDimmingCurveMC3 += ControlOnChangedDimmingCurve3;

                Controls.Add(_controlMC);

                // Events are suspended while the option lists are filled, so populating them does
                // not fire the change handlers and overwrite the model with the first list entry.
                _controlMC.SuspentEvents();
                _controlMC.FadeTimeConfigurations(Dali207MCViewModelDefaults.DefaultConfigurations);
                _controlMC.DimmingCurveConfigurations(Dali207MCViewModelDefaults.DimmingCurveConfigurations);
                _controlMC.ResumeEvents();
            }
            else
            {
                if (Controls.Contains(_controlMC4))
                {
                    return;
                }

                _controlMC4 = new ZentevikDali207MC4CControl(_viewModel.FeatureVersion) { Dock = DockStyle.Top };

                _controlMC4.ChangedFastFadeTime += ControlOnChangedFastFadeTime;
                _controlMC4.ChangedDimmingCurve += ControlOnChangedDimmingCurve;

                _controlMC4.ChangedFastFadeTime2 += ControlOnChangedFastFadeTime2;
                _controlMC4.ChangedDimmingCurve2 += ControlOnChangedDimmingCurve2;

                _controlMC4.ChangedFastFadeTimeMC3 += ControlOnChangedFastFadeTime3;
                _controlMC4.ChangedDimmingCurveMC3 += ControlOnChangedDimmingCurve3;

                _controlMC4.ChangedFastFadeTimeMC4 += ControlOnChangedFastFadeTime4;
                _controlMC4.ChangedDimmingCurveMC4 += ControlOnChangedDimmingCurve4;

                Controls.Add(_controlMC4);

                _controlMC4.SuspentEvents();
                _controlMC4.FadeTimeConfigurations(Dali207MCViewModelDefaults.DefaultConfigurations);
                _controlMC4.DimmingCurveConfigurations(Dali207MCViewModelDefaults.DimmingCurveConfigurations);
                _controlMC4.ResumeEvents();
            }

            // Values are pushed into the view before privileges are applied, so the controls show
            // the model state whatever their editing permission is.
            PutValuesInView();
            InitializePrivileges();
        }

        /// <summary>
        /// Initializes the privileges
        /// </summary>
        private void InitializePrivileges()
        {
            // Feature UI has two versions basically they are same expect the radio buttons counts (Version_3_MC83_TC), this fact is useful to decide
            // either to show FastFadeTimeControl3 (showing DimmingCurveConfigurations3) and FastFadeTimeConfigurations3 meaning 3rd radio buttons.
            if (_viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC)
            {
                if (_controlMC == null)
                {
                    return;
                }
                // Editing is enabled only when the user may modify the Dali207MC configuration.
                // Otherwise the control shows values read-only.
                _controlMC.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dali207MC, FeatureOperation.ConfigurationModify);
            }
            else
            {
                if (_controlMC4 == null)
                {
                    return;
                }
                _controlMC4.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dali207MC, FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>
        /// This method gets the data from viewmodel, fills the combo boxes accordingly
        /// </summary>
        protected override sealed void PutValuesInView()
        {
            // Feature UI has two versions basically they are same expect the radio buttons counts (Version_3_MC83_TC), this fact is useful to decide
            // either to show FastFadeTimeControl3 (showing DimmingCurveConfigurations3) and FastFadeTimeConfigurations3 meaning 3rd radio buttons.
            if (_viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC)
            {
                if (_controlMC == null)
                {
                    return;
                }
                // Events are suspended so that writing model values into the control does not echo
                // back through the change handlers into the model.
                _controlMC.SuspentEvents();
                UpdateComboBoxes();
                _controlMC.ResumeEvents();
            }
            else
            {
                if (_controlMC4 == null)
                {
                    return;
                }
                _controlMC4.SuspentEvents();
                UpdateComboBoxes();
                _controlMC4.ResumeEvents();
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Update the view and enables or disables the controls
        /// </summary>
        /// <param name="sender">Object which has raised the event</param>
        /// <param name="e">Property changed event args</param>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Nothing is updated before the window handle exists. The model change is then picked
            // up by PutValuesInView or a later notification.
            if (Created)
            {
                // Model notifications may come from a worker thread, so the update is marshalled
                // onto this control's thread.
                Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
            }
        }

        /// <summary>
        /// Update the view and enables or disables the controls
        /// </summary>
        /// <param name="e"></param>
        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The update state brackets the refresh, so that code watching it can tell
            // model-driven changes apart from user edits.
            SetUpdateState(true);
            // Feature UI has two versions basically they are same expect the radio buttons counts (Version_3_MC83_TC), this fact is useful to decide
            // either to show FastFadeTimeControl3 (showing DimmingCurveConfigurations3) and FastFadeTimeConfigurations3 meaning 3rd radio buttons.
            if (_viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC)
            {
                // This dereferences the control without a null check, so it assumes AddControls
                // has already built the control for this version.
                _controlMC.SuspentEvents();
                // Only fast fade time and dimming curve properties trigger a refresh. Any other
                // property name just ends the update and raises the completed notification.
                if (e.PropertyName == FeatureSet.Dali207MC.Channel1FastFadeTimeMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel1DimmingCurveMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel2FastFadeTimeMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel2DimmingCurveMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel3FastFadeTimeMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel3DimmingCurveMC)
                {
                    UpdateComboBoxes();
                }
                _controlMC.ResumeEvents();
            }
            else
            {
                _controlMC4.SuspentEvents();

                // The four-channel list adds the channel 4 properties, which the version-3 branch
                // leaves out.
                if (e.PropertyName == FeatureSet.Dali207MC.Channel1FastFadeTimeMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel1DimmingCurveMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel2FastFadeTimeMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel2DimmingCurveMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel3FastFadeTimeMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel3DimmingCurveMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel4FastFadeTimeMC
                    || e.PropertyName == FeatureSet.Dali207MC.Channel4DimmingCurveMC)
                {
                    UpdateComboBoxes();
                }
                _controlMC4.ResumeEvents();
            }

            SetUpdateState(false);
            // Completion is raised even when no property matched, so listeners are always released
            // after each notification.
            InvokeViewUpdateCompleted();
        }

        /// <summary>
        /// This method updates the dali configurations to the control associated with
        /// </summary>
        private void UpdateComboBoxes()
        {
            // Feature UI has two versions basically they are same expect the radio buttons counts (Version_3_MC83_TC), this fact is useful to decide
            // either to show FastFadeTimeControl3 (showing DimmingCurveConfigurations3) and FastFadeTimeConfigurations3 meaning 3rd radio buttons.
            if (_viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC)
            {
                // Each parameter pushes its value, a border status mapped from the parameter
                // status, and the status message, so the control can flag invalid or changed
                // values.
                _controlMC.FastFadeTime = _viewModel.FastFadeTime.Value;
                _controlMC.FastFadeTimeStatus = _viewModel.FastFadeTime.Status.ParameterStatusToBorderStatus();
                _controlMC.FadeTimeStatusMessage = _viewModel.FastFadeTime.StatusMessage;

                _controlMC.DimmingCurve = _viewModel.DimmingCurve.Value;
                _controlMC.DimmingCurveStatus = _viewModel.DimmingCurve.Status.ParameterStatusToBorderStatus();
                _controlMC.DimmingCurveStatusMessage = _viewModel.DimmingCurve.StatusMessage;

                _controlMC.FastFadeTime2 = _viewModel.FastFadeTime2.Value;
                _controlMC.FastFadeTimeStatus2 = _viewModel.FastFadeTime2.Status.ParameterStatusToBorderStatus();
                _controlMC.FadeTimeStatusMessage2 = _viewModel.FastFadeTime2.StatusMessage;

                _controlMC.DimmingCurve2 = _viewModel.DimmingCurve2.Value;
                _controlMC.DimmingCurveStatus2 = _viewModel.DimmingCurve2.Status.ParameterStatusToBorderStatus();
                _controlMC.DimmingCurveStatusMessage2 = _viewModel.DimmingCurve2.StatusMessage;

                _controlMC.FastFadeTime3 = _viewModel.FastFadeTime3.Value;
                _controlMC.FastFadeTimeStatus3 = _viewModel.FastFadeTime3.Status.ParameterStatusToBorderStatus();
                // The third channel's messages go to properties with the MC2 suffix on the
                // control. Keep these pairings unchanged unless the control's own names are
                // changed too.
                _controlMC.FadeTimeStatusMessageMC2 = _viewModel.FastFadeTime3.StatusMessage;

                _controlMC.DimmingCurve3 = _viewModel.DimmingCurve3.Value;
                _controlMC.DimmingCurveStatus3 = _viewModel.DimmingCurve3.Status.ParameterStatusToBorderStatus();
                _controlMC.DimmingCurveStatusMessageMC2 = _viewModel.DimmingCurve3.StatusMessage;


            }
            else
            {

                _controlMC4.FastFadeTime = _viewModel.FastFadeTime.Value;
                _controlMC4.FastFadeTimeStatus = _viewModel.FastFadeTime.Status.ParameterStatusToBorderStatus();
                _controlMC4.FadeTimeStatusMessage = _viewModel.FastFadeTime.StatusMessage;

                _controlMC4.DimmingCurve = _viewModel.DimmingCurve.Value;
                _controlMC4.DimmingCurveStatus = _viewModel.DimmingCurve.Status.ParameterStatusToBorderStatus();
                _controlMC4.DimmingCurveStatusMessage = _viewModel.DimmingCurve.StatusMessage;

                _controlMC4.FastFadeTime2 = _viewModel.FastFadeTime2.Value;
                _controlMC4.FastFadeTimeStatus2 = _viewModel.FastFadeTime2.Status.ParameterStatusToBorderStatus();
                _controlMC4.FadeTimeStatusMessage2 = _viewModel.FastFadeTime2.StatusMessage;

                _controlMC4.DimmingCurve2 = _viewModel.DimmingCurve2.Value;
                _controlMC4.DimmingCurveStatus2 = _viewModel.DimmingCurve2.Status.ParameterStatusToBorderStatus();
                _controlMC4.DimmingCurveStatusMessage2 = _viewModel.DimmingCurve2.StatusMessage;

                _controlMC4.FastFadeTime3 = _viewModel.FastFadeTime3.Value;
                _controlMC4.FastFadeTimeStatus3 = _viewModel.FastFadeTime3.Status.ParameterStatusToBorderStatus();
                _controlMC4.FadeTimeStatusMessageMC2 = _viewModel.FastFadeTime3.StatusMessage;

                _controlMC4.DimmingCurve3 = _viewModel.DimmingCurve3.Value;
                _controlMC4.DimmingCurveStatus3 = _viewModel.DimmingCurve3.Status.ParameterStatusToBorderStatus();
                _controlMC4.DimmingCurveStatusMessageMC2 = _viewModel.DimmingCurve3.StatusMessage;

                _controlMC4.FastFadeTime4 = _viewModel.FastFadeTime4.Value;
                _controlMC4.FastFadeTimeStatus4 = _viewModel.FastFadeTime4.Status.ParameterStatusToBorderStatus();
                _controlMC4.FadeTimeStatusMessageMC4 = _viewModel.FastFadeTime4.StatusMessage;

                _controlMC4.DimmingCurve4 = _viewModel.DimmingCurve4.Value;
                _controlMC4.DimmingCurveStatus4 = _viewModel.DimmingCurve4.Status.ParameterStatusToBorderStatus();
                _controlMC4.DimmingCurveStatusMessageMC4 = _viewModel.DimmingCurve4.StatusMessage;
            }
        }

        /// <summary>
        /// Fast fade time has changed via the control. Update viewmodel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedFastFadeTime(object sender, System.EventArgs args)
        {
            // The control value is cast to byte to fit the model parameter, so only values 0 to
            // 255 survive unchanged. For example, 256 would be stored as 0.
            _viewModel.FastFadeTime.Value = _viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC
                ? (byte)_controlMC.FastFadeTime
                : (byte)_controlMC4.FastFadeTime;
        }

        /// <summary>
        /// Dimming curve has changed via the control. Update viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedDimmingCurve(object sender, EventArgs args)
        {
            _viewModel.DimmingCurve.Value = _viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC
                ? (byte)_controlMC.DimmingCurve
                : (byte)_controlMC4.DimmingCurve;
        }

        /// <summary>
        /// Fast fade time has changed via the control. Update viewmodel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedFastFadeTime2(object sender, System.EventArgs args)
        {
            _viewModel.FastFadeTime2.Value = _viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC
                ? (byte)_controlMC.FastFadeTime2
                : (byte)_controlMC4.FastFadeTime2;
        }

        /// <summary>
        /// Dimming curve has changed via the control. Update viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedDimmingCurve2(object sender, EventArgs args)
        {
            _viewModel.DimmingCurve2.Value = _viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC
                ? (byte)_controlMC.DimmingCurve2
                : (byte)_controlMC4.DimmingCurve2;
        }

        /// <summary>
        /// Fast fade time has changed via the control. Update viewmodel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedFastFadeTime3(object sender, System.EventArgs args)
        {
            _viewModel.FastFadeTime3.Value = _viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC
                ? (byte)_controlMC.FastFadeTime3
                : (byte)_controlMC4.FastFadeTime3;
        }

        /// <summary>
        /// Dimming curve has changed via the control. Update viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedDimmingCurve3(object sender, EventArgs args)
        {
            _viewModel.DimmingCurve3.Value = _viewModel.FeatureVersion == (byte)Feature_Version_Enum.Version_3_MC83_TC
                ? (byte)_controlMC.DimmingCurve3
                : (byte)_controlMC4.DimmingCurve3;
        }

        /// <summary>
        /// Fast fade time has changed via the control. Update viewmodel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedFastFadeTime4(object sender, System.EventArgs args)
        {
            // Only the four-channel control is raised for channel 4, so _controlMC4 is read
            // without a version check.
            _viewModel.FastFadeTime4.Value = (byte)_controlMC4.FastFadeTime4;
        }

        /// <summary>
        /// Dimming curve has changed via the control. Update viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ControlOnChangedDimmingCurve4(object sender, EventArgs args)
        {
            _viewModel.DimmingCurve4.Value = (byte)_controlMC4.DimmingCurve4;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Dali207MCView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "Dali207MCView";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
