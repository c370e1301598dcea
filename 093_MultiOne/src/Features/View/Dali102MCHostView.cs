using System;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureDali102;
using FeatureDali102MC;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the multi-channel DALI 102 settings. It hosts one ZentevikDali102Control (the
    /// single-channel DALI 102 widget) per channel, in a tab each: three channels for feature
    /// version 3, four for any other version, as the summaries split them. The multi-channel
    /// controls that Dali102MCView.*.cs use are not in the LordeMex build, so this view stands in
    /// for those pieces. Channel 1 binds the view model's unsuffixed members, channels 2 to 4 the
    /// members ending in _2, _3 and _4 (the power-on level _MC_2 to _MC_4).
    /// </summary>
    internal class Dali102MCView : ViewBase
    {
        private readonly Dali102MCViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        private readonly ChannelBinding[] _channels;

        internal Dali102MCView(Dali102MCViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();

            _channels = new ChannelBinding[_viewModel.FeatureVersion == 3 ? 3 : 4];
            for (int i = 0; i < _channels.Length; i++)
            {
                _channels[i] = new ChannelBinding(_viewModel, i + 1);
                var page = new TabPage($"Channel {i + 1}") { AutoScroll = true };
                page.Controls.Add(_channels[i].Control);
                _tabs.TabPages.Add(page);
            }
            Controls.Add(_tabs);

            PutValuesInView();

            bool configuringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dali102MC, FeatureOperation.ConfigurationModify);
            foreach (var channel in _channels)
            {
                channel.Control.ConfiguringAllowed = configuringAllowed;
                channel.Attach();
            }
        }

        protected override bool DisposeControls()
        {
            foreach (var channel in _channels)
            {
                channel.Detach();
            }
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            foreach (var channel in _channels)
            {
                channel.PutValuesInView();
            }
        }

        /// <summary>
        /// Any change of the view model refreshes every channel; the events of the controls are
        /// held meanwhile, so the refresh does not feed back into the view model.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Created)
            {
                Threading.ExecuteAction(() =>
                {
                    SetUpdateState(true);
                    PutValuesInView();
                    SetUpdateState(false);
                    InvokeViewUpdateCompleted();
                }, this);
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "Dali102MCView";
            ResumeLayout(false);
        }

        /// <summary>
        /// Binds one ZentevikDali102Control to the members of one channel. The members are found by
        /// name, as the channels differ only in the suffix; scenes and groups also go by number,
        /// as the names of the control's events tell (nudScene0, chkGroup0, ...).
        /// </summary>
        private sealed class ChannelBinding
        {
            private readonly Dali102MCViewModel _viewModel;

            private readonly string _suffix;

            private readonly string _powerOnSuffix;

            internal ChannelBinding(Dali102MCViewModel viewModel, int channel)
            {
                _viewModel = viewModel;
                _suffix = channel == 1 ? string.Empty : $"_{channel}";
                _powerOnSuffix = channel == 1 ? string.Empty : $"_MC_{channel}";

                Control = new ZentevikDali102Control { Dock = DockStyle.Top };
                Control.SuspentEvents();
                Control.FadeTimeConfigurations(Dali102ViewModelDefaults.DefaultConfigurations);
                Control.FadeRateConfigurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                Control.ExtendedFadeTimeBaseConfigurations(Dali102ViewModelDefaults.DefaultConfigurations);
                Control.ExtendedFadeTimeMuliplierConfigurations(Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations);
                Control.ResumeEvents();
            }

            internal ZentevikDali102Control Control { get; }

            private Parameter<byte> PowerOnLevel => Byte("PowerOnLevel" + _powerOnSuffix);
            private Parameter<byte> SystemFailureLevel => Byte("SystemFailureLevel" + _suffix);
            private Parameter<byte> MinLevel => Byte("MinLevel" + _suffix);
            private Parameter<byte> MaxLevel => Byte("MaxLevel" + _suffix);
            private Parameter<byte> FadeTime => Byte("FadeTime" + _suffix);
            private Parameter<byte> FadeRate => Byte("FadeRate" + _suffix);
            private Parameter<byte> ExtendedFadeTimeBase => Byte("ExtendedFadeTimeBase" + _suffix);
            private Parameter<byte> ExtendedFadeTimeMultiplier => Byte("ExtendedFadeTimeMultiplier" + _suffix);
            private Parameter<byte> OperatingMode => Byte("OperatingMode" + _suffix);
            private Parameter<byte> ShortAddress => Byte("ShortAddress" + _suffix);

            private Parameter<byte> Scene(int number) => Byte($"Scene{number}{_suffix}");

            private Parameter<byte> Byte(string name) => (Parameter<byte>)Member(_viewModel, name);

            internal void Attach()
            {
                Control.ChangedPowerOnLevel += ChangedPowerOnLevel;
                Control.ChangedSystemFailureLevel += ChangedSystemFailureLevel;
                Control.ChangedMinLevel += ChangedMinLevel;
                Control.ChangedMaxLevel += ChangedMaxLevel;
                Control.ChangedFadeTime += ChangedFadeTime;
                Control.ChangedFadeRate += ChangedFadeRate;
                Control.ChangedExtendedFadeTimeBase += ChangedExtendedFadeTimeBase;
                Control.ChangedExtendedFadeTimeMultiplier += ChangedExtendedFadeTimeMultiplier;
                Control.ChangedOperatingMode += ChangedOperatingMode;
                Control.ChangedShortAddress += ChangedShortAddress;
                Control.ChangedScenes += ChangedScenes;
                Control.ChangedGearGroups += ChangedGearGroups;
            }

            internal void Detach()
            {
                Control.ChangedPowerOnLevel -= ChangedPowerOnLevel;
                Control.ChangedSystemFailureLevel -= ChangedSystemFailureLevel;
                Control.ChangedMinLevel -= ChangedMinLevel;
                Control.ChangedMaxLevel -= ChangedMaxLevel;
                Control.ChangedFadeTime -= ChangedFadeTime;
                Control.ChangedFadeRate -= ChangedFadeRate;
                Control.ChangedExtendedFadeTimeBase -= ChangedExtendedFadeTimeBase;
                Control.ChangedExtendedFadeTimeMultiplier -= ChangedExtendedFadeTimeMultiplier;
                Control.ChangedOperatingMode -= ChangedOperatingMode;
                Control.ChangedShortAddress -= ChangedShortAddress;
                Control.ChangedScenes -= ChangedScenes;
                Control.ChangedGearGroups -= ChangedGearGroups;
            }

            /// <summary>
            /// The limits go in before the values, so the control does not clip a value against an
            /// old range; the min and max levels also bound each other.
            /// </summary>
            internal void PutValuesInView()
            {
                Control.SuspentEvents();

                Control.PowerOnLevelMax = PowerOnLevel.Max;
                Control.PowerOnLevelMin = PowerOnLevel.Min;
                Control.PowerOnLevelStatus = PowerOnLevel.Status.ParameterStatusToBorderStatus();
                Control.PowerOnLevelStatusMessage = PowerOnLevel.StatusMessage;
                Control.PowerOnLevel = PowerOnLevel.Value;

                Control.SystemFailureLevelMax = SystemFailureLevel.Max;
                Control.SystemFailureLevelMin = SystemFailureLevel.Min;
                Control.SystemFailureLevelStatus = SystemFailureLevel.Status.ParameterStatusToBorderStatus();
                Control.SystemFailureLevelStatusMessage = SystemFailureLevel.StatusMessage;
                Control.SystemFailureLevel = SystemFailureLevel.Value;

                Control.MaxLevelMax = MaxLevel.Max;
                Control.MaxLevelMin = MaxLevel.Min;
                Control.MaxLevelStatus = MaxLevel.Status.ParameterStatusToBorderStatus();
                Control.MaxLevelStatusMessage = MaxLevel.StatusMessage;
                Control.MinLevelMax = MinLevel.Max;
                Control.MinLevelMin = MinLevel.Min;
                Control.MinLevelStatus = MinLevel.Status.ParameterStatusToBorderStatus();
                Control.MinLevelStatusMessage = MinLevel.StatusMessage;
                Control.MaxLevelMinInner = MinLevel.Value;
                Control.MinLevelMaxInner = MaxLevel.Value;
                Control.MaxLevel = MaxLevel.Value;
                Control.MinLevel = MinLevel.Value;

                Control.FadeTime = FadeTime.Value;
                Control.FadeTimeStatus = FadeTime.Status.ParameterStatusToBorderStatus();
                Control.FadeTimeStatusMessage = FadeTime.StatusMessage;
                Control.FadeRate = FadeRate.Value;
                Control.FadeRateStatus = FadeRate.Status.ParameterStatusToBorderStatus();
                Control.FadeRateStatusMessage = FadeRate.StatusMessage;
                Control.ExtendedFadeTimeBase = ExtendedFadeTimeBase.Value;
                Control.ExtendedFadeTimeBaseStatus = ExtendedFadeTimeBase.Status.ParameterStatusToBorderStatus();
                Control.ExtendedFadeTimeBaseStatusMessage = ExtendedFadeTimeBase.StatusMessage;
                Control.ExtendedFadeTimeMultiplier = ExtendedFadeTimeMultiplier.Value;
                Control.ExtendedFadeTimeMultiplierStatus = ExtendedFadeTimeMultiplier.Status.ParameterStatusToBorderStatus();
                Control.ExtendedFadeTimeMultiplierStatusMessage = ExtendedFadeTimeMultiplier.StatusMessage;

                Control.OperatingMode = OperatingMode.Value;
                Control.OperatingModeMax = OperatingMode.Max;
                Control.OperatingModeStatus = OperatingMode.Status.ParameterStatusToBorderStatus();
                Control.OperatingModeStatusMessage = OperatingMode.StatusMessage;
                Control.ShortAddress = ShortAddress.Value;
                Control.ShortAddressMax = ShortAddress.Max;
                Control.ShortAddressStatus = ShortAddress.Status.ParameterStatusToBorderStatus();
                Control.ShortAddressStatusMessage = ShortAddress.StatusMessage;

                Control.GroupStatus = ((ParameterStatus)Member(_viewModel, "GearGroupsStatus" + _suffix.TrimStart('_'))).ParameterStatusToBorderStatus();
                Control.GroupStatusMessage = (string)Member(_viewModel, "GearGroupsStatusMessage" + _suffix.TrimStart('_'));
                Control.InitializeSceneDefaults(Scene(0).Max, Scene(0).Min);
                Control.ScenesStatus = _viewModel.SceneParameterStatus().ParameterStatusToBorderStatus();
                Control.ScenesStatusMessage = _viewModel.SceneStatusMessage();
                for (int i = 0; i < 16; i++)
                {
                    SetMember(Control, $"Group{i}", Member(_viewModel, $"GearGroup{i}{_suffix}"));
                    SetMember(Control, $"Scene{i}", Scene(i).Value);
                }

                Control.ResumeEvents();
            }

            private void ChangedPowerOnLevel(object sender, EventArgs e) => PowerOnLevel.Value = (byte)Control.PowerOnLevel;
            private void ChangedSystemFailureLevel(object sender, EventArgs e) => SystemFailureLevel.Value = (byte)Control.SystemFailureLevel;
            private void ChangedMinLevel(object sender, EventArgs e) => MinLevel.Value = (byte)Control.MinLevel;
            private void ChangedMaxLevel(object sender, EventArgs e) => MaxLevel.Value = (byte)Control.MaxLevel;
            private void ChangedFadeTime(object sender, EventArgs e) => FadeTime.Value = (byte)Control.FadeTime;
            private void ChangedFadeRate(object sender, EventArgs e) => FadeRate.Value = (byte)Control.FadeRate;
            private void ChangedExtendedFadeTimeBase(object sender, EventArgs e) => ExtendedFadeTimeBase.Value = (byte)Control.ExtendedFadeTimeBase;
            private void ChangedExtendedFadeTimeMultiplier(object sender, EventArgs e) => ExtendedFadeTimeMultiplier.Value = (byte)Control.ExtendedFadeTimeMultiplier;
            private void ChangedOperatingMode(object sender, EventArgs e) => OperatingMode.Value = Control.OperatingMode;
            private void ChangedShortAddress(object sender, EventArgs e) => ShortAddress.Value = Control.ShortAddress;

            /// <summary>
            /// The event names the changed field, e.g. nudScene3 for scene 3.
            /// </summary>
            private void ChangedScenes(object sender, PropertyEventArgs e)
            {
                if (e.Name.StartsWith("nudScene") && int.TryParse(e.Name.Substring("nudScene".Length), out int number))
                {
                    Scene(number).Value = (byte)Member(Control, $"Scene{number}");
                }
            }

            /// <summary>
            /// The event names the changed box, e.g. chkGroup3 for group 3.
            /// </summary>
            private void ChangedGearGroups(object sender, PropertyEventArgs e)
            {
                if (e.Name.StartsWith("chkGroup") && int.TryParse(e.Name.Substring("chkGroup".Length), out int number))
                {
                    SetMember(_viewModel, $"GearGroup{number}{_suffix}", Member(Control, $"Group{number}"));
                }
            }

            private static object Member(object owner, string name) => owner.GetType().GetProperty(name).GetValue(owner);

            private static void SetMember(object owner, string name, object value) => owner.GetType().GetProperty(name).SetValue(owner, value);
        }
    }
}
