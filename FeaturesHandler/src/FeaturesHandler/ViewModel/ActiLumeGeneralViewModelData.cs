using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModelDefaults;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;
using System.Linq;
using Languages;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// The data of the ActiLume general view model.
    /// </summary>
    public class ActiLumeGeneralViewModelData : FeatureViewModelWithFullFunctionality
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeGeneralViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">The view model ID.</param>
        /// <param name="readableName">The view model name.</param>
        /// <param name="fullFunctionality">The view model full functionality.</param>
        /// <param name="featureVersion">The view model version.</param>
        /// <param name="featureIdExtension">The view model extended ID.</param>
        public ActiLumeGeneralViewModelData(string featureId, string readableName, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Enabled.
            HasEnabled = false;

            // Full functionality.
            FullFunctionality = fullFunctionality;

            // Parameters.
            InitializeParameterDictionary();

            // General.
            var modes = ActiLumeGeneralViewModelDefaults.Modes;
            // Each parameter's range is taken from the smallest and largest key of its defaults
            // table, so a new key outside the current span widens the range. Gaps between keys are
            // not excluded by Min and Max. Min() throws on an empty table, so every table must
            // hold at least one entry.
            var configurations = ActiLumeGeneralViewModelDefaults.Configurations;
            var regions = ActiLumeGeneralViewModelDefaults.Regions;
            var occupancyModes = ActiLumeGeneralViewModelDefaults.OccupancyModes;
            var fadeTimes = ActiLumeGeneralViewModelDefaults.FadeTimes;
            var irChannels = ActiLumeGeneralViewModelDefaults.IrChannels;

            // Region.
            (Parameters[ParameterNames.RegionKey] as Parameter<int>).Min = regions.Keys.Min();
            (Parameters[ParameterNames.RegionKey] as Parameter<int>).Max = regions.Keys.Max();

            // Mode.
            (Parameters[ParameterNames.Mode] as Parameter<int>).Min = modes.Keys.Min();
            (Parameters[ParameterNames.Mode] as Parameter<int>).Max = modes.Keys.Max();

            // Calibrated setpoint.
            (Parameters[ParameterNames.CalibratedSetpoint] as Parameter<int>).Min = ActiLumeGeneralViewModelDefaults.MinCalibratedSetpoint;
            (Parameters[ParameterNames.CalibratedSetpoint] as Parameter<int>).Max = ActiLumeGeneralViewModelDefaults.MaxCalibratedSetpoint;

            // Configuration.
            (Parameters[ParameterNames.Configuration] as Parameter<int>).Min = configurations.Keys.Min();
            (Parameters[ParameterNames.Configuration] as Parameter<int>).Max = configurations.Keys.Max();

            // Occupancy sharing.
            (Parameters[ParameterNames.OccupancySharing] as Parameter<int>).Min = occupancyModes.Keys.Min();
            (Parameters[ParameterNames.OccupancySharing] as Parameter<int>).Max = occupancyModes.Keys.Max();

            // Fade time.
            (Parameters[ParameterNames.FadeTime] as Parameter<int>).Min = fadeTimes.Keys.Min();
            (Parameters[ParameterNames.FadeTime] as Parameter<int>).Max = fadeTimes.Keys.Max();

            // IR channel.
            (Parameters[ParameterNames.IrChannel] as Parameter<int>).Min = irChannels.Keys.Min();
            (Parameters[ParameterNames.IrChannel] as Parameter<int>).Max = irChannels.Keys.Max();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="model">A model needs to be copied</param>
        protected ActiLumeGeneralViewModelData(ActiLumeGeneralViewModelData model)
           : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Full functionality.
            FullFunctionality = model.FullFunctionality;
            // Parameters.
            InitializeParameterDictionary();
            // Copy.
            base.Copy(model);
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Gets the region.
        /// </summary>
        public Parameter<int> Region
        {
            // The cast gives null rather than throwing when the entry is of another type. Each key
            // must therefore map to a Parameter<int> in InitializeParameterDictionary.
            get { return (Parameters[ParameterNames.RegionKey] as Parameter<int>); }
        }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        public Parameter<int> Mode
        {
            get { return (Parameters[ParameterNames.Mode] as Parameter<int>); }
        }

        /// <summary>
        /// Gets the calibrated setpoint.
        /// </summary>
        public Parameter<int> CalibratedSetpoint
        {
            get { return (Parameters[ParameterNames.CalibratedSetpoint] as Parameter<int>); }
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        public Parameter<int> Configuration
        {
            get { return (Parameters[ParameterNames.Configuration] as Parameter<int>); }
        }

        /// <summary>
        /// Gets the send Hvac messages.
        /// </summary>
        public Parameter<bool> SendHvacMessages
        {
            // SendHvacMessages, BurnIn and WalkTest are Parameter<bool> and get no Min or Max in
            // the constructor.
            get { return (Parameters[ParameterNames.SendHvacMessages] as Parameter<bool>); }
        }

        /// <summary>
        /// Gets the occupancy sharing.
        /// </summary>
        public Parameter<int> OccupancySharing
        {
            get { return (Parameters[ParameterNames.OccupancySharing] as Parameter<int>); }
        }

        /// <summary>
        /// Gets the fade time.
        /// </summary>
        public Parameter<int> FadeTime
        {
            get { return (Parameters[ParameterNames.FadeTime] as Parameter<int>); }
        }

        /// <summary>
        /// Gets the IR channel.
        /// </summary>
        public Parameter<int> IrChannel
        {
            get { return (Parameters[ParameterNames.IrChannel] as Parameter<int>); }
        }

        /// <summary>
        /// Gets the burn in.
        /// </summary>
        public Parameter<bool> BurnIn
        {
            get { return (Parameters[ParameterNames.BurnIn] as Parameter<bool>); }
        }
        /// <summary>
        /// Gets the walk test.
        /// </summary>
        public Parameter<bool> WalkTest
        {
            get { return (Parameters[ParameterNames.WalkTest] as Parameter<bool>); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// <see cref="System.ICloneable.Clone"/>
        /// </summary>
        /// <returns><see cref="object" /></returns>
        public override object Clone()
        {
            // The copy constructor builds a fresh parameter dictionary and then copies the values
            // into it, so the clone shares no Parameter objects with this instance.
            return new ActiLumeGeneralViewModelData(this);
        }

        /// <summary>
        /// Determines whether [equals view model from device] [the specified other].
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="compareEnable">if set to <c>true</c> [compare enable].</param>
        /// <param name="compareConfiguration">if set to <c>true</c> [compare configuration].</param>
        /// <returns>
        ///   <c>true</c> if [equals view model from device] [the specified other]; otherwise, <c>false</c>.
        /// </returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Initialization.
            var retVal = true;
            // Any other type, or null, makes the models unequal at once. This happens before any
            // field is compared.
            var model = other as ActiLumeGeneralViewModelData;

            // Check param.
            if (model == null)
            {
                return false;
            }

            // Compare.
            retVal &= (HasEnabled == model.HasEnabled);

            // The enable state is compared only on request, so models that differ only in
            // FeatureEnabled can still count as equal.
            if (compareEnable)
            {
                retVal &= (FeatureEnabled == model.FeatureEnabled);
            }

            retVal &= (FullFunctionality == model.FullFunctionality);
            retVal &= (FeatureVersion == model.FeatureVersion);

            // With compareConfiguration false, only the flags and the version decide equality.
            // None of the ten settings are compared then.
            if (compareConfiguration)
            {
                retVal &= Region.Equals(model.Region);
                retVal &= Configuration.Equals(model.Configuration);
                retVal &= IrChannel.Equals(model.IrChannel);
                retVal &= CalibratedSetpoint.Equals(model.CalibratedSetpoint);
                retVal &= Mode.Equals(model.Mode);
                retVal &= OccupancySharing.Equals(model.OccupancySharing);
                retVal &= WalkTest.Equals(model.WalkTest);
                retVal &= BurnIn.Equals(model.BurnIn);
                retVal &= SendHvacMessages.Equals(model.SendHvacMessages);

                // FadeTime counts only when this instance has full functionality. The
                // FullFunctionality check above has already made both sides agree, so the
                // comparison is the same from either side.
                if (FullFunctionality)
                {
                    retVal &= FadeTime.Equals(model.FadeTime);
                }
            }

            return retVal;
        }

        /// <summary>
        /// When overridden in a derived class, copies the model.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Check param.
            var data = model as ActiLumeGeneralViewModelData;

            // Copying from another model type fails loudly instead of leaving this instance half
            // overwritten.
            if (data == null)
            {
                throw new System.ArgumentException("The model is invalid.");
            }

            // Copy.
            FullFunctionality = data.FullFunctionality;
            // FullFunctionality is set before base.Copy runs. Listeners raised by
            // InvokeViewModelChanged then see the new flag together with the new values.
            base.Copy(data);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var model = other as ActiLumeGeneralViewModelData;
            // A null or foreign model gives null through ?., and null never equals a bool, so the
            // result is false.
            var retVal = (FullFunctionality == model?.FullFunctionality);

            return retVal;
        }

        /// <summary>
        /// Initializes the parameters dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // A new dictionary replaces the old one, and every Parameter object is new. Min and
            // Max must therefore be set after each call, as the constructor does. The copy
            // constructor does not set them here and relies on base.Copy instead.
            Parameters = new System.Collections.Generic.Dictionary<string, Parameter>()
            {
                { ParameterNames.RegionKey, new Parameter<int>(ParameterNames.RegionKey, StringsViewModel.Region) },
                { ParameterNames.Mode, new Parameter<int>(ParameterNames.Mode, StringsViewModel.Mode) },
                { ParameterNames.CalibratedSetpoint, new Parameter<int>(ParameterNames.CalibratedSetpoint, StringsViewModel.CalibratedSetpoint) { Unit = StringsViewModel.CalibratedSetpointUnit } },
                { ParameterNames.Configuration, new Parameter<int>(ParameterNames.Configuration, StringsViewModel.Configuration) },
                { ParameterNames.SendHvacMessages, new Parameter<bool>(ParameterNames.SendHvacMessages, StringsViewModel.SendHvacMessages) },
                { ParameterNames.OccupancySharing, new Parameter<int>(ParameterNames.OccupancySharing, StringsViewModel.OccupancySharing) },
                { ParameterNames.FadeTime, new Parameter<int>(ParameterNames.FadeTime, StringsViewModel.FadeTime) { Unit = StringsViewModel.FadeTimeUnit } },
                { ParameterNames.IrChannel, new Parameter<int>(ParameterNames.IrChannel, StringsViewModel.IrChannel) },
                { ParameterNames.BurnIn, new Parameter<bool>(ParameterNames.BurnIn, StringsViewModel.BurnIn) },
                { ParameterNames.WalkTest, new Parameter<bool>(ParameterNames.WalkTest, StringsViewModel.Walktest) },
            };
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Set value for all controls from device specific defaults.
        /// </summary>
        /// <param name="value">The device specific defaults.</param>
        internal void SetValuesFromDeviceSpecificDefaults(IActiLumeGeneralDeviceSpecificDefaults value)
        {
            // Every setting is overwritten from the defaults, including FadeTime when
            // FullFunctionality is false. No range check is visible here, so values outside Min
            // and Max are whatever Parameter.Value does with them.
            Mode.Value = value.Mode;
            Configuration.Value = value.Configuration;
            SendHvacMessages.Value = value.SendHvacMessages;
            Region.Value = value.Region;
            OccupancySharing.Value = value.OccupancySharing;
            FadeTime.Value = value.FadeTime;
            IrChannel.Value = value.IrChannel;
            CalibratedSetpoint.Value = value.CalibratedSetpoint;
            BurnIn.Value = value.BurnIn;
            WalkTest.Value = value.WalkTest;
        }
        #endregion

        #region Parameter names

        /// <summary>
        /// The keys of the parameters.
        /// </summary>
        private static class ParameterNames
        {
            /// <summary>
            /// The key string is the property name produced by nameof, so RegionKey is stored under
            /// "RegionKey", not "Region". Renaming a property changes its dictionary key.
            /// </summary>
            public static string RegionKey
            {
                get { return nameof(RegionKey); }
            }

            public static string Mode
            {
                get { return nameof(Mode); }
            }

            public static string CalibratedSetpoint
            {
                get { return nameof(CalibratedSetpoint); }
            }

            public static string Configuration
            {
                get { return nameof(Configuration); }
            }

            public static string SendHvacMessages
            {
                get { return nameof(SendHvacMessages); }
            }

            public static string OccupancySharing
            {
                get { return nameof(OccupancySharing); }
            }

            public static string FadeTime
            {
                get { return nameof(FadeTime); }
            }

            public static string IrChannel
            {
                get { return nameof(IrChannel); }
            }

            public static string BurnIn
            {
                get { return nameof(BurnIn); }
            }

            public static string WalkTest
            {
                get { return nameof(WalkTest); }
            }
        }
        #endregion
    }
}
