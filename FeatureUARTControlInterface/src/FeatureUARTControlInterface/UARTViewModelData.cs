/*
 * Defines the UART feature's view model: a set of named parameters for the active channel count,
 * control protocol, Modbus and DALI switches, failure timeout, slave address and six per-channel
 * containers. The constructor first builds the parameter dictionary, then fills in limits and
 * defaults, then hooks validation and normalization to UARTModelValidator. The typed accessor
 * properties all look up that one dictionary, so they only work after
 * InitializeParameterDictionary has run. Each channel container holds a single UARTChannels, which
 * groups five sub-parameters, sums up their validity and status, and re-raises any change they
 * report as a change of its own.
 */
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureUARTControlInterface
{
    public class UARTViewModelData : FeatureViewModel
    {
        #region UARTParameters
        /// <summary>
        /// Names shared by UARTChannels, used both as each sub-parameter's name and as its key in
        /// the channel's dictionary, so the two stay in step.
        /// </summary>
        public static class UARTParameters
        {
            public static string PoweronLevel => "Poweron Level";

            public static string SystemFailureLevel => "System Fail Level";

            public static string ChannelAddress => "Channel Address";

            public static string PoweronLevelDoNothing => "Poweron Level Do Nothing";

            public static string SystemFailureLevelDoNothing => "System Fail Level Do Nothing";
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Bounds and defaults for the channel count: 1 to 6 channels, starting at 2.
        /// </summary>
        private const Int32 MIN_NUMBER_CHANNELS_SUPPORTED = 1;
        private const Int32 MAX_NUMBER_CHANNELS_SUPPORTED = 6;
        private const Int32 DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS = 2;
        private const Int32 DEFAULT_MIN_VALUE = 0x0;
        /// <summary>
        /// 0x64 is 100, so each channel's power-on and system failure levels range from 0 to 100
        /// and start at 100.
        /// </summary>
        private const Int32 DEFAULT_MAX_VALUE = 0x64;
        private const Int32 CHANNEL_ADDRESS_MAX_VALUE = 65535;
        /// <summary>
        /// Order matters: the typed accessors used by SetDefaultValues index the dictionary, so it
        /// must exist first, and the delegates are set once the model is filled.
        /// </summary>
        public UARTViewModelData(String featureId, String readableName, Int32 featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;

            InitializeParameterDictionary();
            SetDefaultValues();

            ValidateModelDelegate = UARTModelValidator.ValidateModel;
            CorrectModelDelegate = UARTModelValidator.NormalizeModel;
        }
        #endregion
        /// <summary>
        /// Used only by Clone. It builds an empty dictionary and lets base.Copy fill it from the
        /// source, so SetDefaultValues is not run and the values come from the model being cloned.
        /// </summary>
        private UARTViewModelData(UARTViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Set here as well, because this path skips the public constructor, and without them a
            // clone would not validate or normalize the same way.
            ValidateModelDelegate = UARTModelValidator.ValidateModel;
            CorrectModelDelegate = UARTModelValidator.NormalizeModel;

            InitializeParameterDictionary();
            base.Copy(model);
        }
        #region Properties
        /// <summary>
        /// Forwards to the limit of NumberOfActiveChannels rather than keeping a field, so setting
        /// it changes the range that parameter is checked against. The default is 6.
        /// </summary>
        public int MaxNumberOfChannels
        {
            get
            {
                return NumberOfActiveChannels.Max;
            }
            set
            {
                NumberOfActiveChannels.Max = value;
            }
        }
        /// <summary>
        /// Forwards to the lower limit of NumberOfActiveChannels; the default is 1.
        /// </summary>
        public int MinNumberOfChannels
        {
            get
            {
                return NumberOfActiveChannels.Min;
            }
            set
            {
                NumberOfActiveChannels.Min = value;
            }
        }
        #endregion
        #region Parameters
        /// <summary>
        /// Each accessor casts a dictionary entry to its typed form. The key and generic type must
        /// match what InitializeParameterDictionary stores, or the lookup or cast throws at the
        /// first access.
        /// </summary>
        public Parameter<int> NumberOfActiveChannels => (Parameter<int>)this.Parameters[Utility.FeatureSet.UART.NumberOfActiveChannels];   
        public Parameter<int> ControlProtocol => (Parameter<int>)this.Parameters[Utility.FeatureSet.UART.ControlProtocol];
        public Parameter<int> UniDirectionalModbus => (Parameter<int>)this.Parameters[Utility.FeatureSet.UART.UniDirectionalModbus];
        public Parameter<int> BidirectionalModbus => (Parameter<int>)this.Parameters[Utility.FeatureSet.UART.BidirectionalModbus];
        public Parameter<int> DALIOverUART => (Parameter<int>)this.Parameters[Utility.FeatureSet.UART.DALIOverUART];
        public Parameter<string> FailureDetectionTimeout => (Parameter<string>)this.Parameters[Utility.FeatureSet.UART.FailureDetectionTimeout];
        public Parameter<string> SlaveAddress => (Parameter<string>)this.Parameters[Utility.FeatureSet.UART.SlaveAddress];
        public ContainerParameter<UARTChannels> ChannelOneSettings => (ContainerParameter<UARTChannels>)this.Parameters[Utility.FeatureSet.UART.ChannelOneSettings];
        public ContainerParameter<UARTChannels> ChannelTwoSettings => (ContainerParameter<UARTChannels>)this.Parameters[Utility.FeatureSet.UART.ChannelTwoSettings];
        public ContainerParameter<UARTChannels> ChannelThreeSettings => (ContainerParameter<UARTChannels>)this.Parameters[Utility.FeatureSet.UART.ChannelThreeSettings];
        public ContainerParameter<UARTChannels> ChannelFourSettings => (ContainerParameter<UARTChannels>)this.Parameters[Utility.FeatureSet.UART.ChannelFourSettings];
        public ContainerParameter<UARTChannels> ChannelFiveSettings => (ContainerParameter<UARTChannels>)this.Parameters[Utility.FeatureSet.UART.ChannelFiveSettings];
        public ContainerParameter<UARTChannels> ChannelSixSettings => (ContainerParameter<UARTChannels>)this.Parameters[Utility.FeatureSet.UART.ChannelSixSettings];
        #endregion
        #region Methods
        /// <summary>
        /// Returns a new model built by the private copy constructor, so the copy gets its own
        /// dictionary rather than sharing this one.
        /// </summary>
        public override object Clone()
        {
            return new UARTViewModelData(this);
        }

        /// <summary>
        /// Rejects any model that is not a UARTViewModelData by throwing ArgumentException, which
        /// covers null as well. Otherwise it copies through the base class and then raises the
        /// view-model-changed notification with false.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var data = model as UARTViewModelData;

            if (data == null)
            {
                throw new ArgumentException("Length, Format and Response Terminator cannot be null for UART Configuration.");
            }

            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Returns false for null or for a model of another type, and otherwise compares through
        /// EqualsWithParams using the caller's enable and configuration flags.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as UARTViewModelData;

            if (model == null)
            {
                return false;
            }

            return EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed, so the calls from both constructors always run this body. It replaces the whole
        /// dictionary, giving thirteen entries: five int parameters, two string parameters and six
        /// channel containers, each keyed by its feature-set name.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>
            {
                [Utility.FeatureSet.UART.NumberOfActiveChannels] = new Parameter<int>(Utility.FeatureSet.UART.NumberOfActiveChannels, string.Empty, true, (UInt64)ParameterMaxMinType.None, false),
                [Utility.FeatureSet.UART.ControlProtocol] = new Parameter<int>(Utility.FeatureSet.UART.ControlProtocol, string.Empty, true, (UInt64)ParameterMaxMinType.None, false),
                [Utility.FeatureSet.UART.UniDirectionalModbus] = new Parameter<int>(Utility.FeatureSet.UART.UniDirectionalModbus, string.Empty, true, (UInt64)ParameterMaxMinType.None, false),
                [Utility.FeatureSet.UART.BidirectionalModbus] = new Parameter<int>(Utility.FeatureSet.UART.BidirectionalModbus, string.Empty, true, (UInt64)ParameterMaxMinType.None, false),
                [Utility.FeatureSet.UART.DALIOverUART] = new Parameter<int>(Utility.FeatureSet.UART.DALIOverUART, string.Empty, true, (UInt64)ParameterMaxMinType.None, false),
                [Utility.FeatureSet.UART.FailureDetectionTimeout] = new Parameter<string>(Utility.FeatureSet.UART.FailureDetectionTimeout, string.Empty, true, (UInt64)ParameterMaxMinType.None, false),
                [Utility.FeatureSet.UART.SlaveAddress] = new Parameter<string>(Utility.FeatureSet.UART.SlaveAddress, string.Empty, true, (UInt64)ParameterMaxMinType.None, false),
                [Utility.FeatureSet.UART.ChannelOneSettings ] = new ContainerParameter<UARTChannels>(Utility.FeatureSet.UART.ChannelOneSettings, string.Empty),
                [Utility.FeatureSet.UART.ChannelTwoSettings] = new ContainerParameter<UARTChannels>(Utility.FeatureSet.UART.ChannelTwoSettings, string.Empty),
                [Utility.FeatureSet.UART.ChannelThreeSettings] = new ContainerParameter<UARTChannels>(Utility.FeatureSet.UART.ChannelThreeSettings, string.Empty),
                [Utility.FeatureSet.UART.ChannelFourSettings] = new ContainerParameter<UARTChannels>(Utility.FeatureSet.UART.ChannelFourSettings, string.Empty),
                [Utility.FeatureSet.UART.ChannelFiveSettings] = new ContainerParameter<UARTChannels>(Utility.FeatureSet.UART.ChannelFiveSettings, string.Empty),
                [Utility.FeatureSet.UART.ChannelSixSettings] = new ContainerParameter<UARTChannels>(Utility.FeatureSet.UART.ChannelSixSettings, string.Empty),
            };
        }

        /// <summary>
        /// Applies limits and starting values. It is called only from the public constructor, after
        /// the dictionary exists.
        /// </summary>
        private void SetDefaultValues()
        {
            NumberOfActiveChannels.Min = MIN_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Max = MAX_NUMBER_CHANNELS_SUPPORTED;
            NumberOfActiveChannels.Value = DEFAULT_MAX_NUMBER_ACTIVE_CHANNELS;

            // Three protocol choices, 0 to 2.
            ControlProtocol.Max = 2;
            ControlProtocol.Min = 0;

            // Only the upper limit of 1 is set for these three switches; their lower limit and
            // value are left as the parameter gives them.
            UniDirectionalModbus.Max = 1;
            BidirectionalModbus.Max = 1;
            DALIOverUART.Max = 1;

            // These string parameters take their limits from resource lookups. Value starts equal
            // to Min, so the default is the low end of each range.
            FailureDetectionTimeout.Max = ResourceLookup.md(5818);
            FailureDetectionTimeout.Min = ResourceLookup.md(5796);
            FailureDetectionTimeout.Value = ResourceLookup.md(5796);

            SlaveAddress.Max = ResourceLookup.md(5822);
            SlaveAddress.Min = ResourceLookup.md(5796);
            SlaveAddress.Value = ResourceLookup.md(5796);

            // Walks index 0 to 5 and uses the switch to pick the matching container, adding one
            // UARTChannels to each. For example, index 3 fills ChannelFourSettings with levels
            // from 0 to 100 at 100 and a channel address from ValueLookup.mg(19).
            for (int channel = 0; channel < MAX_NUMBER_CHANNELS_SUPPORTED; channel++)
            {
                switch (channel)
                {
                    case 0:
                        ChannelOneSettings.Parameters.Add(new UARTChannels(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MAX_VALUE, ValueLookup.mg(22)));
                        break;
                    case 1:
                        ChannelTwoSettings.Parameters.Add(new UARTChannels(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MAX_VALUE, ValueLookup.mg(23)));
                        break;
                    case 2:
                        ChannelThreeSettings.Parameters.Add(new UARTChannels(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MAX_VALUE, ValueLookup.mg(24)));
                        break;
                    case 3:
                        ChannelFourSettings.Parameters.Add(new UARTChannels(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MAX_VALUE, ValueLookup.mg(19)));
                        break;
                    case 4:
                        ChannelFiveSettings.Parameters.Add(new UARTChannels(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MAX_VALUE, ValueLookup.mg(25)));
                        break;
                    case 5:
                        ChannelSixSettings.Parameters.Add(new UARTChannels(DEFAULT_MIN_VALUE, DEFAULT_MAX_VALUE, DEFAULT_MAX_VALUE, ValueLookup.mg(26)));
                        break;
                }
            }
        }

        #endregion
        /// <summary>
        /// The container parameter stores multiple sub parameters and is made in a subclass
        /// to provide this method that can be called in the constructor  to add the 
        /// individual parameters if need be. This isn't necessarily best practice, but
        /// provides a quick setup and shouldn't adversely impact GUI code since the sub parameters
        /// are accessed in a container parameter style in the GUI anyway. 
        /// Some other extensions to containers may be needed in this regard. 
        /// </summary>
        public class UARTChannels : Parameter
        {
            private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
            private readonly Parameter<int> _poweronLevel = new Parameter<int>(UARTParameters.PoweronLevel, string.Empty, true, (UInt64)ParameterMaxMinType.None, false);
            private readonly Parameter<int> _systemFailureLevel = new Parameter<int>(UARTParameters.SystemFailureLevel, string.Empty, true, (UInt64)ParameterMaxMinType.None, false);
            private readonly Parameter<int> _channelAddress = new Parameter<int>(UARTParameters.ChannelAddress, string.Empty, true, (UInt64)ParameterMaxMinType.None, false);
            private readonly Parameter<bool> _poweronLevelDoNothing = new Parameter<bool>(UARTParameters.PoweronLevelDoNothing, string.Empty, true, (UInt64)ParameterMaxMinType.None, false);
            private readonly Parameter<bool> _systemFailureLevelDoNothing = new Parameter<bool>(UARTParameters.SystemFailureLevelDoNothing, string.Empty, true, (UInt64)ParameterMaxMinType.None, false);

            #region Constructors
            /// <summary>
            /// Fills the dictionary before setting limits and attaching handlers, because
            /// AttachParameterHandlers and every aggregate method below go through the dictionary.
            /// minValue is the lower limit of both levels and of the channel address; the address's
            /// upper limit is fixed at 65535, whatever maxValue is.
            /// </summary>
            public UARTChannels(int minValue, int maxValue, int value, int channelAddress)
                : base(Strings.qb, string.Empty)
            {
                _parameters.Add(UARTParameters.PoweronLevel, _poweronLevel);
                _parameters.Add(UARTParameters.SystemFailureLevel, _systemFailureLevel);
                _parameters.Add(UARTParameters.ChannelAddress, _channelAddress);
                _parameters.Add(UARTParameters.PoweronLevelDoNothing, _poweronLevelDoNothing);
                _parameters.Add(UARTParameters.SystemFailureLevelDoNothing, _systemFailureLevelDoNothing);

                _poweronLevel.Min = minValue;
                _poweronLevel.Max = maxValue;
                _poweronLevel.Value = value;

                _systemFailureLevel.Min = minValue;
                _systemFailureLevel.Max = maxValue;
                _systemFailureLevel.Value = value;

                _channelAddress.Min = minValue;
                _channelAddress.Max = CHANNEL_ADDRESS_MAX_VALUE;
                _channelAddress.Value = channelAddress;

                // Only the upper limit is set on the two flags.
                _poweronLevelDoNothing.Max = true;
                _systemFailureLevelDoNothing.Max = true;

                AttachParameterHandlers();
            }

            /// <summary>
            /// Replaces the field-initialized sub-parameters with clones of the source's. It copies
            /// status and message directly, so the copy keeps the source's validation state without
            /// validating again. Handlers are attached to the new sub-parameters, so a change on
            /// the copy raises the copy's own event.
            /// </summary>
            public UARTChannels(UARTChannels other)
                : base(other.Name, other.ReadableName)
            {
                // The dictionary is still empty at this point, so no handler is removed.
                DetachParameterHandlers();

                _poweronLevel = (Parameter<int>)other.PoweronLevel.Clone();
                _systemFailureLevel = (Parameter<int>)other.SystemFailureLevel.Clone();
                _channelAddress = (Parameter<int>)other.ChannelAddress.Clone();
                _poweronLevelDoNothing = (Parameter<bool>)other._poweronLevelDoNothing.Clone();
                _systemFailureLevelDoNothing = (Parameter<bool>)other._systemFailureLevelDoNothing.Clone();

                _status = other.Status;
                _message = other.StatusMessage;

                // Registered under the same five keys as the main constructor, which Equals
                // depends on when it indexes another channel's dictionary.
                _parameters.Add(UARTParameters.PoweronLevel, _poweronLevel);
                _parameters.Add(UARTParameters.SystemFailureLevel, _systemFailureLevel);
                _parameters.Add(UARTParameters.ChannelAddress, _channelAddress);
                _parameters.Add(UARTParameters.PoweronLevelDoNothing, _poweronLevelDoNothing);
                _parameters.Add(UARTParameters.SystemFailureLevelDoNothing, _systemFailureLevelDoNothing);

                AttachParameterHandlers();
            }

            #endregion

            #region Properties
            public Parameter<int> PoweronLevel => _poweronLevel;

            public Parameter<int> SystemFailureLevel => _systemFailureLevel;

            public Parameter<int> ChannelAddress => _channelAddress;

            public Parameter<bool> PoweronLevelDoNothing => _poweronLevelDoNothing;

            public Parameter<bool> SystemFailureLevelDoNothing => _systemFailureLevelDoNothing;

            /// <summary>
            /// Internal, so that Equals can read another instance's sub-parameters by key.
            /// </summary>
            internal Dictionary<string, Parameter> ParameterDictionary => _parameters;

            #endregion

            #region Methods


            /// <summary>
            /// ANDs the validity of all five sub-parameters. &amp;= does not short-circuit, so
            /// every sub-parameter's IsValid is read even after one fails.
            /// </summary>
            public override bool IsValid
            {
                get
                {
                    bool isValid = true;
                    foreach (var param in _parameters.Values)
                    {
                        isValid &= param.IsValid;
                    }

                    return isValid;
                }
            }

            public override object Clone()
            {
                return new UARTChannels(this);
            }

            /// <summary>
            /// Clips each sub-parameter to its own range, then rebuilds this container's status and
            /// message from all five, so the container reports the outcome of its children.
            /// </summary>
            public override void Clip()
            {
                foreach (var param in _parameters.Values)
                {
                    param.Clip();
                }

                this._status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList<Parameter>(), ref this._message);
            }

            /// <summary>
            /// Same pattern as Clip: it validates each child first, then combines their statuses
            /// into _status and _message.
            /// </summary>
            public override void Validate()
            {
                foreach (var param in _parameters.Values)
                {
                    param.Validate();
                }

                this._status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList<Parameter>(), ref this._message);
            }

            /// <summary>
            /// Emits one item named by ReadableName, with one serialized entry per sub-parameter in
            /// the order the dictionary enumerates them.
            /// </summary>
            public override SerializedFeatureItemData Serialize()
            {
                SerializedFeatureItemData data = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);

                foreach (var param in _parameters.Values)
                {
                    data.ItemValues.Add(param.Serialize());
                }

                return data;
            }

            /// <summary>
            /// Silently ignores null or a parameter of another type, unlike the outer model's Copy,
            /// which throws. Each sub-parameter copies from its counterpart, so this instance's
            /// handlers stay attached.
            /// </summary>
            public override void Copy(Parameter other)
            {
                var data = other as UARTChannels;

                if (data == null)
                {
                    return;
                }

                PoweronLevel.Copy(data.PoweronLevel);
                SystemFailureLevel.Copy(data.SystemFailureLevel);
                ChannelAddress.Copy(data.ChannelAddress);
                PoweronLevelDoNothing.Copy(data.PoweronLevelDoNothing);
                SystemFailureLevelDoNothing.Copy(data.SystemFailureLevelDoNothing);
            }

            /// <summary>
            /// The other channel is built with the same five keys, so the dictionary lookup below
            /// finds every key. The result is decided by all five sub-parameters.
            /// </summary>
            public override bool Equals(Parameter other)
            {
                // Returns false for null or a different parameter type before any dictionary
                // lookup.
                var data = other as UARTChannels;

                if (data == null)
                {
                    return false;
                }

                bool isEqual = true;
                foreach (var pair in _parameters)
                {
                    isEqual &= pair.Value.Equals(data.ParameterDictionary[pair.Key]);
                }

                // Power-on and system failure levels are also checked directly and return false
                // early; the final result still needs the accumulated flag and an equal channel
                // address.
                if (!PoweronLevel.Equals(data.PoweronLevel))
                {
                    return false;
                }

                if (!SystemFailureLevel.Equals(data.SystemFailureLevel))
                {
                    return false;
                }

                return isEqual && ChannelAddress.Equals(data.ChannelAddress);
            }

            /// <summary>
            /// Ignores which sub-parameter changed and what changed, and raises one container-level
            /// change with the property name from ValueLookup.mg(6).
            /// </summary>
            private void OnSubParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
            {
                InvokeParameterChanged((ParameterChangedEventArgs.PropertyName)ValueLookup.mg(6));
            }

            /// <summary>
            /// Subscribes to every sub-parameter in the dictionary, so only sub-parameters
            /// registered before this call forward their changes.
            /// </summary>
            private void AttachParameterHandlers()
            {
                foreach (var param in _parameters.Values)
                {
                    param.ParameterChanged += OnSubParameterChanged;
                }
            }

            /// <summary>
            /// Removes the same handler from each sub-parameter currently in the dictionary; it has
            /// no effect on ones that were never subscribed.
            /// </summary>
            private void DetachParameterHandlers()
            {
                foreach (var param in _parameters.Values)
                {
                    param.ParameterChanged -= OnSubParameterChanged;
                }
            }

            #endregion

        }
    }

    
}
