using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using FeatureMultiConfigMode;

using Utility;

using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Represents a view for the multi config mode feature.
    /// </summary>
    internal class MultiConfigView : ViewBase
    {
        /// <summary>
        /// Represents the MultiConfigMode view model instance whitch is connected to this view.
        /// </summary>
        private readonly MultiConfigModeViewModel _viewModel;

        /// <summary>
        /// Represents the privileges for the current user and the current node
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Represents the control of the view
        /// </summary>
        private ZentevikMultiConfigModeControl _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiConfigView"/> class.
        /// </summary>
        /// <param name="viewModel">
        /// The view model for the view.
        /// </param>
        /// <param name="privileges">
        /// The previleges including the feature privileges.
        /// </param>
        internal MultiConfigView(MultiConfigModeViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();
            AddControls();
        }

        /// <summary>
        /// Disposes the view and its controls.
        /// </summary>
        /// <returns>true, if the view is disposed.</returns>
        protected override bool DisposeControls()
        {
            // Only the config-mode handler is attached in AddControls, so it is the only one
            // detached.
            if (_control != null)
            {
                _control.ChangedConfigMode -= ControlOnChangedConfigMode;
            }

            return true;
        }

        /// <summary>
        /// Puts nodes values to the corresponding control values in the view.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // Events are off while the combo box is refreshed, so showing the stored mode does not
            // raise ChangedConfigMode and write it back.
            _control.SuspentEvents();
            UpdateComboBoxes();
            _control.ResumeEvents();
        }

        /// <summary>
        /// Called when any data on view model has been changed and UI should be updated.
        /// Updates the appropriate control.
        /// </summary>
        /// <param name="sender">
        /// Object that triggered this event.
        /// </param>
        /// <param name="e">
        /// Contains PropertyChanged event data.
        /// </param>                          
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Updates are dropped until the window handle exists; Threading.ExecuteAction is given
            // this view so the update runs for the control's thread.
            if (Created)
            {
                Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
            }
        }

        /// <summary>
        /// Adds the necessary controls to the view.
        /// </summary>
        private void AddControls()
        {
            // The control is built only once; later calls return without adding a second one.
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikMultiConfigModeControl
                {
                    Dock = DockStyle.Top,
                };

            _control.ChangedConfigMode += ControlOnChangedConfigMode;
            Controls.Add(_control);

            _control.SuspentEvents();
            var configModes = new Dictionary<byte, string>();

            // Each availability flag is turned to text and parsed, so it must print as an integer
            // or int.Parse throws; only the value 1 offers that mode. Keys 0 to 8 are the mode
            // numbers, shown in brackets in each label.
            if (int.Parse(_viewModel.OneOf207.ToString()) == 1)
            {
                configModes.Add(0, "[0]: 1 x 207");
            }

            if (int.Parse(_viewModel.TwoOf207.ToString()) == 1)
            {
                configModes.Add(1, "[1]: 2 x 207");
            }

            if (int.Parse(_viewModel.ThreeOf207.ToString()) == 1)
            {
                configModes.Add(2, "[2]: 3 x 207");
            }

            if (int.Parse(_viewModel.FourOf207.ToString()) == 1)
            {
                configModes.Add(3, "[3]: 4 x 207");
            }

            if (int.Parse(_viewModel.OneOf209TC.ToString()) == 1)
            {
                configModes.Add(4, "[4]: 1 x 209(TC)");
            }

            if (int.Parse(_viewModel.TwoOf209TC.ToString()) == 1)
            {
                configModes.Add(5, "[5]: 2 x 209(TC)");
            }

            if (int.Parse(_viewModel.OneOf209RGBWAF.ToString()) == 1)
            {
                configModes.Add(6, "[6]: 1 x 209(RGBWAF)");
            }

            if (int.Parse(_viewModel.OneOf209RGBWAFPlusXY.ToString()) == 1)
            {
                configModes.Add(7, "[7]: 1 x 209(RGBWAF + xy)");
            }

            if (int.Parse(_viewModel.OneOf207PlusOneOf209TC.ToString()) == 1)
            {
                configModes.Add(8, "[8]: 1 x 207 + 1 x 209(Tc)");
            }

            // The mode list is given to the control, then the current mode is set, then the list
            // is given again with the same mode; this order is kept as written.
            _control.DimmingCurveConfigurations(configModes, _viewModel.ConfigurationMode.Value); 

            _control.ConfigurationMode = _viewModel.ConfigurationMode.Value; 

            _control.DimmingCurveConfigurations(configModes, _viewModel.ConfigurationMode.Value); 
  
            // Events resume before PutValuesInView, which suspends and resumes them again by
            // itself.
            _control.ResumeEvents();

            PutValuesInView();
            InitializePrivileges();
        }

        /// <summary>
        /// Initializes the privileges for the features.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.MultiConfigMode, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// Updates a single value on the view.
        /// </summary>
        /// <param name="e">PropertyChangedEventArgs with the ParameterName</param>
        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            // SetUpdateState marks this as a view-driven refresh for its whole span, ended before
            // InvokeViewUpdateCompleted is raised.
            SetUpdateState(true);
            _control.SuspentEvents();
            // Only a change of ConfigurationMode refreshes the control; other properties still
            // raise the update-completed signal.
            if (e.PropertyName == FeatureSet.MultiConfigMode.ConfigurationMode)
            {
                UpdateComboBoxes();
            }

            _control.ResumeEvents();
            SetUpdateState(false);

            InvokeViewUpdateCompleted();
        }

        /// <summary>
        /// Updates control based on corresponding ViewModel parameters.
        /// </summary>
        private void UpdateComboBoxes()
        {
            // The value is set before its border status and message, so the status shown belongs
            // to the mode now displayed.
            _control.ConfigurationMode = _viewModel.ConfigurationMode.Value;

            _control.ConfigModeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ConfigurationMode.Status);
            _control.ConfigModeStatusMessage = _viewModel.ConfigurationMode.StatusMessage;
        }

        /// <summary>
        /// Event that should be triggered at change of a ZentevikMultiConfigModeControl control.
        /// </summary>
        /// <param name="sender">The object which triggered ValueChanged event.</param>
        /// <param name="args">Event args.</param>
        private void ControlOnChangedConfigMode(object sender, EventArgs args)
        {
            _viewModel.ConfigurationMode.Value = _control.ConfigurationMode;
        }

        /// <summary>
        /// Initializes the component(s).
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.SuspendLayout();
            
            // MultiConfigView
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Margin = new Padding(0);
            Name = "MultiConfigView";
            Size = new System.Drawing.Size(109, 74);
            ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
