/*
 * Holds the settings of a test feature as five byte parameters (execution state, test id, wireless
 * interface, channel, light level), all kept in the inherited Parameters dictionary and read
 * through typed accessors. The public constructor builds that dictionary, sets ranges and
 * defaults, and attaches the validation delegates. The private copy constructor and Copy carry
 * over the list and mask members, and rebuild ChannelList from the source's wireless interface
 * value instead of sharing it. After SubscribeEvents, a change to the wireless interface rebuilds
 * ChannelList while FireEvents is set.
 */
using FeatureGenerics.ViewModel;
using System.ComponentModel;
using System.Collections.Generic;
using FeatureGenerics.Validator.ViewModelValidator;
using Utility;

namespace FeatureFccRed
{
    public class FccRedViewModelData : FeatureViewModel
    {
        /// <summary>
        /// InitializeDefaults reads and writes through the accessors, which index Parameters, so
        /// InitializeParameterDictionary has to run first.
        /// </summary>
        internal FccRedViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            InitializeParameterDictionary();
            InitializeDefaults();
            ValidateModelDelegate = FccRedModelValidator.ValidateFccRedModel;
            CorrectModelDelegate = FccRedModelValidator.ValidateModel;
        }

        /// <summary>
        /// InitializeDefaults is not called here. The list and mask members are assigned by
        /// reference, so the clone and its source share the same List and Dictionary instances.
        /// </summary>
        private FccRedViewModelData(FccRedViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = FccRedModelValidator.ValidateFccRedModel;
            CorrectModelDelegate = FccRedModelValidator.ValidateModel;
            InitializeParameterDictionary();
            SupportedTestMaskIds = model.SupportedTestMaskIds;
            SupportedWirelessInterfaces = model.SupportedWirelessInterfaces;
            TestIdList = model.TestIdList;
            // This reads the source's interface value before base.Copy runs, so the channel list
            // follows the source's current interface.
            ChannelList = FccRedDefaults.GetInterfaceChannels(model.WirelessInterface.Value);
            WirelessInterfacesList = model.WirelessInterfacesList;
            // The base copy comes after this instance has built its own parameter dictionary.
            base.Copy(model);
        }

        public List<byte> SupportedTestMaskIds { get; set; } = new List<byte>();

        public List<int> TestIdList { get; set; } = new List<int>();

        /// <summary>
        /// Each accessor casts a dictionary entry. A missing key or an entry that is not a
        /// Parameter&lt;byte&gt; throws.
        /// </summary>
        public Parameter<byte> FrtExecutionState => (Parameter<byte>)Parameters[FeatureSet.FccRed.FRTExecutionState];

        public Parameter<byte> FrtTestId => (Parameter<byte>)Parameters[FeatureSet.FccRed.FRTTestId];

        public Dictionary<int, string> WirelessInterfacesList { get; set; } = FccRedDefaults.WirelessInterfaces;

        public Parameter<byte> WirelessInterface => (Parameter<byte>)Parameters[FeatureSet.FccRed.WirelessInterface];

        /// <summary>
        /// A bitmask of interfaces, where an interface with enum value n sets bit 1 &lt;&lt; n. For
        /// example, value 2 gives 4.
        /// </summary>
        public byte SupportedWirelessInterfaces { get; set; }

        public Parameter<byte> Channel => (Parameter<byte>)Parameters[FeatureSet.FccRed.Channel];

        public Dictionary<int, string> ChannelList { get; set; } = new Dictionary<int, string>();

        public Parameter<byte> LightLevel => (Parameter<byte>)Parameters[FeatureSet.FccRed.LightLevel];

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
            PropertyChanged += ViewModelDataPropertyChanged;
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
            PropertyChanged -= ViewModelDataPropertyChanged;
        }

        public override object Clone()
        {
            return new FccRedViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            // A null model also fails the pattern match, so null throws the same
            // ArgumentException.
            if (!(model is FccRedViewModelData localModel))
            {
                throw new System.ArgumentException("The passed model is not of type FccRedViewModelData");
            }
            base.Copy(model);
            // ChannelList is recomputed from the source's interface rather than copied, while the
            // other members below are shared by reference.
            ChannelList = FccRedDefaults.GetInterfaceChannels(localModel.WirelessInterface.Value);
            WirelessInterfacesList = localModel.WirelessInterfacesList;
            TestIdList = localModel.TestIdList;
            SupportedWirelessInterfaces = localModel.SupportedWirelessInterfaces;
            SupportedTestMaskIds = localModel.SupportedTestMaskIds;
            // Listeners are notified only after every member has been assigned.
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Unlike Copy, a null model or one of another type returns false instead of throwing.
            if (!(other is FccRedViewModelData otherModel))
            {
                return false;
            }

            return base.EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// This method is sealed because both constructors call it, so a derived class cannot
        /// override a method that runs during construction. Every entry starts with value 0.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    FeatureSet.FccRed.FRTExecutionState,
                    new Parameter<byte>(FeatureSet.FccRed.FRTExecutionState, Strings.FrtExecutionState, true, 0, false)
                },
                {
                    FeatureSet.FccRed.FRTTestId,
                    new Parameter<byte>(FeatureSet.FccRed.FRTTestId, Strings.FrtTestId, true, 0, false)
                },
                {
                    FeatureSet.FccRed.WirelessInterface,
                    new Parameter<byte>(FeatureSet.FccRed.WirelessInterface, Strings.FrtWirelessInterface, true, 0, false)
                },
                {
                    FeatureSet.FccRed.Channel,
                    new Parameter<byte>(FeatureSet.FccRed.Channel, Strings.FrtWirelessChannel, true, 0, false)
                },
                {
                    FeatureSet.FccRed.LightLevel,
                    new Parameter<byte>(FeatureSet.FccRed.LightLevel, Strings.FrtLightLevel, true, 0, false)
                }
            };
        }

        public void InitializeDefaults()
        {
            // The execution state ranges from TestNotRequested up to 1.
            FrtExecutionState.Max = 1;
            FrtExecutionState.Min = (byte)FeatureFccRed.FccRedExecutionState.TestNotRequested;
            FrtExecutionState.Value = (byte)FeatureFccRed.FccRedExecutionState.TestNotRequested;

            // The test id runs up to OptionalTestMask15, and its minimum and start value are taken
            // from the execution-state enum.
            FrtTestId.Max = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.FRTTestID.OptionalTestMask15;
            FrtTestId.Min = (byte)FeatureFccRed.FccRedExecutionState.TestNotRequested;
            FrtTestId.Value = (byte)FeatureFccRed.FccRedExecutionState.TestNotRequested;

            WirelessInterface.Max = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.WirelessInterface.ThreePointSixtyFiveGHz;
            WirelessInterface.Min = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.WirelessInterface.TwoPointFourGHz;
            WirelessInterface.Value = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.WirelessInterface.TwoPointFourGHz;

            // The channel range and default (channel 3 of 1–13) match the default 2.4 GHz
            // interface set just above.
            Channel.Max = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.TwoPointFourGHzChannel.Channel13;
            Channel.Min = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.TwoPointFourGHzChannel.Channel1;
            Channel.Value = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.TwoPointFourGHzChannel.Channel3;

            LightLevel.Max = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.LightLevel.LightLevelHigh;
            LightLevel.Min = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.LightLevel.LightLevelOff;
            LightLevel.Value = (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.LightLevel.LightLevelOff;

            // Only the 2.4 GHz interface bit is set by default, as a single-bit mask.
            SupportedWirelessInterfaces = 1 << (byte)Utility.FeatureSet.FccRed_SetFRTNetPerfTestParameters.WirelessInterface.TwoPointFourGHz;
        }

        private void ViewModelDataPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // While FireEvents is false, interface changes leave ChannelList untouched.
            if (FireEvents)
            {
                // Only a property name equal to the wireless interface parameter key triggers a
                // rebuild.
                if (args.PropertyName == FeatureSet.FccRed.WirelessInterface)
                {
                    // Apart from Clone and Copy, this handler is the only place the code shown
                    // fills ChannelList.
                    ChannelList = FccRedDefaults.GetInterfaceChannels(WirelessInterface.Value);
                }
            }
        }
    }
}
