/*
 * Shows a multi-channel current setting as one slider per channel, with per-channel limits,
 * overall sum limits, an enable flag and an active-channel count, and keeps it in step with
 * LanralinMultiChannelViewModel. PutValuesInView does a full fill at construction and when the
 * view model is replaced. Property-change notices update only the channel values or the channel
 * count. The control's events copy the count, the enabled flag and all slider values back.
 * Refreshes from the view model run through Threading.ExecuteAction once the view is Created, and
 * handlers are attached only after the first fill.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureLanralinMultiChannel;
using FeatureGenerics.ViewModel;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    internal class LanralinMultiChannelView : ViewBase
    {
        private readonly LanralinMultiChannelViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikLanralinMultiChannelControl _control;

        internal LanralinMultiChannelView(LanralinMultiChannelViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikLanralinMultiChannelControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();
            // Subscribing last means the initial fill and the privilege setup run with no handlers
            // attached.
            SubscribeEvents();
        }

        protected override bool DisposeControls()
        {
            // Undoes SubscribeEvents; the view model handler is detached even when the control is
            // null.
            _viewModel.FeatureEnabledChanged -= ViewModelOnFeatureEnabledChanged;

            if (_control != null)
            {
                _control.NumberOfActiveChannelsChanged -= NumberOfActiveChannelsChanged;
                _control.FeatureEnabledChanged -= EnabledCheckChanged;
                _control.SliderValueChanged -= OnSliderValueChanged;
            }
            return true;
        }

        protected override void OnViewModelReplaced(object sender, EventArgs eventArgs)
        {
            if (Created)
            {
                Threading.ExecuteAction(UpdateOnViewModelReplaced, this);
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // view has been created and all messages are supposed to be handled on the same thread.
            if (Created)
            {
                // The lambda captures the event arguments, so the deferred update still knows
                // which property changed.
                Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
            }
        }

        protected sealed override void PutValuesInView()
        {
            if (_control != null)
            {
                // Five lists, each with one entry per channel in Currents.Parameters order, so
                // index i in every list refers to the same channel.
                var minValues = new System.Collections.Generic.List<int>();
                var maxValues = new System.Collections.Generic.List<int>();
                var values = new System.Collections.Generic.List<int>();
                var valuesStatusMessage = new System.Collections.Generic.List<string>();
                var valuesStatus = new System.Collections.Generic.List<BorderStatus>();

                _viewModel.Currents.Parameters.ForEach(x =>
                {
                    minValues.Add(x.Channel.Min);
                    maxValues.Add(x.Channel.Max);
                    values.Add(x.Channel.Value);
                    valuesStatusMessage.Add(x.Channel.StatusMessage);
                    valuesStatus.Add(ViewUtility.ParameterStatusToBorderStatus(x.Channel.Status));
                });

                // All control writes are bracketed by SuspendEvents and ResumeEvents; here the
                // channel count limits are set after NumberOfActiveChannels, and the channel
                // values are set last.
                _control.SuspendEvents();
                _control.MinSumValue = _viewModel.SumMinValue;
                _control.MaxSumValue = _viewModel.SumMaxValue;
                _control.EnabledValue = _viewModel.FeatureEnabled;
                _control.EnableHide = _viewModel.EnableHide;
                _control.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
                // Limits are set before LanralinChannelValues, so the values are placed against the
                // current per-channel ranges.
                _control.SetSliderMinMax(minValues, maxValues);
                _control.SetStatusMessage(valuesStatusMessage);
                _control.SetBorderStatus(valuesStatus);
                _control.MinNumberOfChannels = _viewModel.MinNumberOfChannels;
                _control.MaxNumberOfChannels = _viewModel.MaxNumberOfChannels;
                _control.LanralinChannelValues = values;
                _control.ResumeEvents();
            }
        }

        private void UpdateOnViewModelReplaced()
        {
            SetUpdateState(true);
            _viewModel.SuspendEvents();
            PutValuesInView();
            _viewModel.ResumeEvents();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            // With a null argument or no control nothing happens, not even
            // InvokeViewUpdateCompleted; otherwise the completion notice is raised for every
            // property name, including names that change nothing here.
            if (e != null && _control != null)
            {
                SetUpdateState(true);
                _control.SuspendEvents();
                // The whole-list and single-channel notices both lead to the same per-channel
                // comparison.
                if (e.PropertyName == LanralinMultiChannelParameters.LanralinChannels ||
                    e.PropertyName == LanralinMultiChannelParameters.LanralinChannel)
                {
                    PutChannelsLanralinInControl();
                }
                else if (e.PropertyName == LanralinMultiChannelParameters.NumberOfActiveChannels)
                {
                    _control.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
                }
                _control.ResumeEvents();
                SetUpdateState(false);
                InvokeViewUpdateCompleted();
            }
        }

        private void ViewModelOnFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            if (_control != null)
            {
                _control.EnabledValue = _viewModel.FeatureEnabled;
            }
        }

        //Synchronize the view model values with the control, only where they differ, to avoid useless update events
        private void PutChannelsLanralinInControl()
        {
            // Example: view model values 10, 20, 30 against control values 10, 25, 30 write only
            // index 1. If the control's list is null, nothing is written. The loop needs the
            // control's list to have at least as many entries as Currents.Parameters.
            for (var i = 0; i < _viewModel.Currents.Parameters.Count; i++)
            {
                var value = _viewModel.Currents.Parameters[i].Channel.Value;

                if (_control.LanralinChannelValues != null && _control.LanralinChannelValues[i] != value)
                {
                    // The element is replaced inside the list returned by LanralinChannelValues;
                    // no new list is assigned.
                    _control.LanralinChannelValues[i] = value;
                }
            }
        }

        private void InitializePrivileges()
        {
            if (_control != null)
            {
                // The EnabledModify right sets EnablingAllowed and the ConfigurationModify right
                // sets ConfiguringAllowed, both read once here.
                _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.LanralinMultiChannel,
                    FeatureOperation.EnabledModify);
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.LanralinMultiChannel, FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>
        /// Copies the control's active-channel count into the view model parameter.
        /// </summary>
        private void NumberOfActiveChannelsChanged(object sender, EventArgs e)
        {
            _viewModel.NumberOfActiveChannels.Value = _control.NumberOfActiveChannels;
        }

        private void EnabledCheckChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.EnabledValue;
        }

        private void SubscribeEvents()
        {
            _viewModel.FeatureEnabledChanged += ViewModelOnFeatureEnabledChanged;
            _control.NumberOfActiveChannelsChanged += NumberOfActiveChannelsChanged;
            _control.SliderValueChanged += OnSliderValueChanged;
            _control.FeatureEnabledChanged += EnabledCheckChanged;
        }

        /// <summary>
        /// Copies every slider into the view model, not only the one that moved, with the view
        /// model's events suspended for the whole batch; the control's list must have at least as
        /// many entries as Currents.Parameters.
        /// </summary>
        private void OnSliderValueChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.SuspendEvents();
            for (var i = 0; i < _viewModel.Currents.Parameters.Count; i++)
            {
                _viewModel.Currents.Parameters[i].Channel.Value = _control.LanralinChannelValues[i];
            }
            _viewModel.ResumeEvents();
        }

        /// <summary>
        /// Layout setup: 6x13 font scaling and a 616x125 starting size, which the control added in
        /// the constructor fills.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // LanralinMultiChannelView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "LanralinMultiChannelView";
            Size = new Size(616, 125);
            ResumeLayout(false);
        }
    }
}
