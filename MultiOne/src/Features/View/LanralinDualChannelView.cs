/*
 * Shows the per-channel values of a multi-channel feature in one slider control, together with the
 * summed limits, the enable flag and the number of active channels. The view model's
 * Currents.Parameters drives everything. Its channels are flattened into parallel lists for the
 * control, and slider changes are copied back channel by channel using the same index. Three
 * routes refresh the control: a full PutValuesInView when the view model is replaced, a targeted
 * update for channel or active-channel-count property changes, and FeatureEnabledChanged for the
 * enable flag. Handlers are attached only after the first fill and privilege setup.
 */
using LordeMex;
using LordeMex.Features;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureLanralinDualChannel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    internal class LanralinDualChannelView : ViewBase
    {
        private readonly LanralinDualChannelViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Readonly and created in the constructor, so it stays set for the view's lifetime.
        /// </summary>
        private readonly ZentevikLanralinMultiChannelControlV2 _control2;

        internal LanralinDualChannelView(LanralinDualChannelViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _privileges = privileges;

            _control2 = new ZentevikLanralinMultiChannelControlV2 { Dock = DockStyle.Fill };
            Controls.Add(_control2);

            // Values and privileges are applied before SubscribeEvents, so the initial fill cannot
            // call back into the view model.
            PutValuesInView();
            InitializePrivileges();
            SubscribeEvents();
        }

        protected override bool DisposeControls()
        {
            // Detaches the three handlers attached in SubscribeEvents.
            _viewModel.FeatureEnabledChanged -= ViewModelOnFeatureEnabledChanged;

            if (_control2 != null)
            {
                _control2.FeatureEnabledChanged -= EnabledCheckChanged;
                _control2.SliderValueChanged -= OnSliderValueChanged;
            }

            return true;
        }

        protected override void OnViewModelReplaced(object sender, EventArgs eventArgs)
        {
            if (Created)
            {
                Utility.Threading.ExecuteAction(UpdateOnViewModelReplaced, this);
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Created)
            {
                Utility.Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
            }
        }

        /// <summary>
        /// Per-channel lists are built in the order of Currents.Parameters, so index i in each list
        /// and in LanralinChannelValues refers to the same channel.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control2 == null)
            {
                return;
            }

            List<int> minValues = new List<int>();
            List<int> maxValues = new List<int>();
            List<int> values = new List<int>();
            List<string> valuesStatusMessage = new List<string>();
            List<BorderStatus> valuesStatus = new List<BorderStatus>();
            // With two channels having limits 0..100 and 0..80 and values 40 and 60, this yields
            // minValues [0, 0], maxValues [100, 80] and values [40, 60].
            _viewModel.Currents.Parameters.ForEach(x =>
            {
                minValues.Add(x.Channel.Min);
                maxValues.Add(x.Channel.Max);
                values.Add(x.Channel.Value);
                valuesStatusMessage.Add(x.Channel.StatusMessage);
                valuesStatus.Add(x.Channel.Status.ParameterStatusToBorderStatus());
            });

            _control2.SuspendEvents();
            _control2.MinSumValue = _viewModel.SumMinValue;
            _control2.MaxSumValue = _viewModel.SumMaxValue;
            _control2.EnabledValue = _viewModel.FeatureEnabled;
            _control2.EnableHide = _viewModel.EnableHide;
            _control2.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
            // Per-channel limits, messages and border statuses are applied before the values list
            // is assigned, and the channel-count bounds are applied last.
            _control2.SetSliderMinMax(minValues, maxValues);
            _control2.SetStatusMessage(valuesStatusMessage);
            _control2.SetBorderStatus(valuesStatus);
            _control2.LanralinChannelValues = values;
            _control2.MaxNumberOfChannels = _viewModel.MaxNumberOfChannels;
            _control2.MinNumberOfChannels = _viewModel.MinNumberOfChannels;
            _control2.ResumeEvents();
        }

        private void UpdateOnViewModelReplaced()
        {
            SetUpdateState(true);
            // This path suspends the view model's events, while PutValuesInView separately
            // suspends the control's own events.
            _viewModel.SuspendEvents();
            PutValuesInView();
            _viewModel.ResumeEvents();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            // A null argument or a missing control skips the whole update, including
            // InvokeViewUpdateCompleted.
            if (e is { } && _control2 != null)
            {
                SetUpdateState(true);
                _control2.SuspendEvents();
                // Both the plural and singular channel names trigger the same in-place refresh.
                // Any other property name only goes through the suspend, resume and completion
                // steps.
                if (e.PropertyName == LanralinDualChannelParameters.LanralinChannels ||
                    e.PropertyName == LanralinDualChannelParameters.LanralinChannel)
                {
                    PutChannelsLanralinInControl();
                }
                else if (e.PropertyName == LanralinDualChannelParameters.NumberOfActiveChannels)
                {
                    _control2.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
                }

                _control2.ResumeEvents();
                SetUpdateState(false);
                InvokeViewUpdateCompleted();
            }
        }

        private void ViewModelOnFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            if (_control2 is not null)
            {
                _control2.EnabledValue = _viewModel.FeatureEnabled;
            }
        }

        private void PutChannelsLanralinInControl()
        {
            for (var i = 0; i < _viewModel.Currents.Parameters.Count; i++)
            {
                var channelLanralin = _viewModel.Currents.Parameters[i].Channel.Value;
                // Writes only the entries that differ, into the existing list, instead of
                // replacing the whole list as PutValuesInView does. Index i of Currents.Parameters
                // and of the control's list refer to the same channel.
                if (_control2.LanralinChannelValues != null && _control2.LanralinChannelValues[i] != channelLanralin)
                {
                    _control2.LanralinChannelValues[i] = channelLanralin;
                }
            }
        }

        private void InitializePrivileges()
        {
            if (_control2 != null)
            {
                // Enable and configure rights are checked separately, with EnabledModify driving
                // EnablingAllowed and ConfigurationModify driving ConfiguringAllowed.
                _control2.EnablingAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.LanralinDualChannel,
                    FeatureOperation.EnabledModify);
                _control2.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.LanralinDualChannel,
                    FeatureOperation.ConfigurationModify);
            }
        }

        private void EnabledCheckChanged(object sender, EventArgs e)
        {
            // Pushes the control's enable switch into the view model; the reverse direction is
            // handled by ViewModelOnFeatureEnabledChanged.
            _viewModel.FeatureEnabled = _control2.EnabledValue;
        }

        private void SubscribeEvents()
        {
            _viewModel.FeatureEnabledChanged += ViewModelOnFeatureEnabledChanged;
            _control2.SliderValueChanged += OnSliderValueChanged;
            _control2.FeatureEnabledChanged += EnabledCheckChanged;
        }

        private void OnSliderValueChanged(object sender, EventArgs eventArgs)
        {
            // View model events are suspended while every channel is copied, so the assignments
            // are made as one batch. With slider values [40, 60], channel 0 gets 40 and channel 1
            // gets 60.
            _viewModel.SuspendEvents();
            for (var i = 0; i < _viewModel.Currents.Parameters.Count; i++)
            {
                _viewModel.Currents.Parameters[i].Channel.Value = _control2.LanralinChannelValues[i];
            }

            _viewModel.ResumeEvents();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "LanralinDualChannelView";
            Size = new System.Drawing.Size(616, 125);
            ResumeLayout(false);
        }
    }
}
