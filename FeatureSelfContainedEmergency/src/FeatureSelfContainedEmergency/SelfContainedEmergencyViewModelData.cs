/*
 * Holds the self-contained emergency feature's settings as byte parameters that are stored in the
 * base Parameters dictionary under the key strings from SelfContainedParameters. The public
 * constructor builds that dictionary, hooks up the validator delegates and then sets each
 * parameter's range and starting value; Clone goes through a private copy constructor instead.
 * EqualsViewModelFromDevice compares against another model, and when the configuration is compared
 * it treats battery capacity apart from the other parameters. The battery type value picks which
 * capacity table GetBatteryCapacityOptions and GetBatteryCapacity use.
 */
using System;
using System.Collections.Generic;

using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureSelfContainedEmergency
{
    public class
    SelfContainedEmergencyViewModelData
    : FeatureViewModel
    {
        private const byte DURATION_TEST_INTERVAL_DEFAULT                   = 52;
        /// <summary>
        /// The fixed-mode intervals are the starting values that SetAccessModeProperties gives the
        /// function and duration test intervals, and the read-only properties below return them.
        /// </summary>
        private const byte DURATION_TEST_INTERVAL_FIXED_MODE                = 24;
        private const byte FUNCTION_TEST_INTERVAL_DEFAULT                   = 7;
        private const byte FUNCTION_TEST_INTERVAL_FIXED_MODE                = 28;
        /// <summary>
        /// Starting value for EmDurationTestAcceptTime, which InitializeParameterDictionary labels
        /// in minutes.
        /// </summary>
        private const byte DURATION_TEST_ACCEPTANCE_TIME_AUSTRALIA_DEFAULT  = 90;

        public
        SelfContainedEmergencyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
        : base(	featureId,
                readableName,
                featureVersion,
                featureIdExtension )
        {
            // This must run before SetAccessModeProperties, because every typed accessor indexes
            // Parameters by key, and a missing entry would throw.
            InitializeParameterDictionary();

            ValidateModelDelegate = SelfContainedEmergencyViewModelValidator.ValidateModel;
            CorrectModelDelegate = SelfContainedEmergencyViewModelValidator.CorrectModel;

            // Sets Min, Max and Value on every parameter and turns EnableManualSelection on.
            SetAccessModeProperties();	
        }


        /// <summary>
        /// Used only by Clone. It builds its own dictionary of new Parameter objects and then calls
        /// base.Copy. It does not call SetAccessModeProperties, so parameter state comes from the
        /// source model through base.Copy.
        /// </summary>
        private
        SelfContainedEmergencyViewModelData(SelfContainedEmergencyViewModelData model)
        : base(	model.FeatureId,
                model.ReadableName,
                model.FeatureVersion,
                model.FeatureIdExtension )
        {
            InitializeParameterDictionary();

            ValidateModelDelegate = SelfContainedEmergencyViewModelValidator.ValidateModel;
            CorrectModelDelegate = SelfContainedEmergencyViewModelValidator.CorrectModel;

            // base.Copy does not cover the three properties below. Unlike the public Copy
            // override, this path raises no InvokeViewModelChanged.
            base.Copy(model);
            EnableManualSelection = model.EnableManualSelection;
            BatteryTypeProperty = model.BatteryTypeProperty;
            BatteryTypeConfigurableProperty = model.BatteryTypeConfigurableProperty;
        }


        /// <summary>
        /// When true, EqualsViewModelFromDevice also compares EmBatteryCapacity. The flag is read
        /// on this instance, not on the other model.
        /// </summary>
        public bool		EnableManualSelection	{ get; set; }
        public byte     BatteryTypeProperty { get; set; }
        public bool     BatteryTypeConfigurableProperty { get; set; }
        public byte     DurationTestIntervalFixedMode   { get { return DURATION_TEST_INTERVAL_FIXED_MODE; } }
        public byte     FunctionTestIntervalFixedMode   { get { return FUNCTION_TEST_INTERVAL_FIXED_MODE; } }
        public byte     DurationTestAustraliaDefault    { get { return DURATION_TEST_ACCEPTANCE_TIME_AUSTRALIA_DEFAULT; } }
        
        /// <summary>
        /// Each accessor looks up its key and casts to Parameter&lt;byte&gt;. The accessors work
        /// only once InitializeParameterDictionary has filled Parameters.
        /// </summary>
        public Parameter<byte>	EmOutputPowerPct		{ get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmOutputPowerPct]); } }
        public Parameter<byte>	EmRegion				{ get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmRegion]); } }
        public Parameter<byte>	EmDurationTestAcceptTime{ get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmDurationTestAcceptTime]); } }
        public Parameter<byte>	EmSelfTestMode			{ get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmSelfTestMode]); } }
        public Parameter<byte>	EmFunctionTestInterval	{ get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmFunctionTestInterval]); } }
        public Parameter<byte>	EmDurationTestInterval	{ get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmDurationTestInterval]); } }
        public Parameter<byte>  EmBatteryType           { get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmBatteryType]); } }
        public Parameter<byte>	EmBatteryCapacity       { get { return (Parameter<byte>)(Parameters[SelfContainedParameters.EmBatteryCapacity]); } }

        #region FeatureViewModel implementation

        public override
        object
        Clone()
        {
            return ( new SelfContainedEmergencyViewModelData( this ) );
        }


        public override
        bool
        EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or another model type both fail the "as" cast and give false.
            SelfContainedEmergencyViewModelData otherData = other as SelfContainedEmergencyViewModelData;

            if ( otherData == null )
            {
                return false;
            }

            // The result starts true and each check is ANDed in, so every remaining check still
            // runs after one has failed.
            bool    isEqual = true;

            isEqual &= ( FeatureVersion == otherData.FeatureVersion );
            isEqual &= ( HasEnabled == otherData.HasEnabled );
            isEqual &= ( Parameters.Count == other.Parameters.Count );

            if (compareEnable)
            {
                isEqual &= (FeatureEnabled == otherData.FeatureEnabled);
            }
            // The other parameters are compared generically, but EmBatteryCapacity is left out of
            // that comparison and checked only under EnableManualSelection. For example, two
            // models whose capacity values differ still count as equal when EnableManualSelection
            // is false and all else matches.
            if (compareConfiguration)
            {
                isEqual &= (BatteryTypeProperty == otherData.BatteryTypeProperty);
                isEqual &= (BatteryTypeConfigurableProperty  == otherData.BatteryTypeConfigurableProperty);
                isEqual  &= ParametersAreEqualExcept(new List<string> {SelfContainedParameters.EmBatteryCapacity}, otherData);

                if (EnableManualSelection)
                {
                    isEqual &= (EmBatteryCapacity.Value == otherData.EmBatteryCapacity.Value);
                }
            }

            return (isEqual);
        }


        /// <summary>
        /// The explicit cast comes after base.Copy, so a model of another type throws
        /// InvalidCastException after the base state has already been copied.
        /// </summary>
        public override
        void
        Copy(FeatureViewModel model)
        {
            SelfContainedEmergencyViewModelData     dataModel;

            base.Copy(model);
            
            dataModel = (SelfContainedEmergencyViewModelData)model;
            BatteryTypeProperty = dataModel.BatteryTypeProperty;
            EnableManualSelection = dataModel.EnableManualSelection;
            BatteryTypeConfigurableProperty = dataModel.BatteryTypeConfigurableProperty;
            // Notifies listeners once, after all fields are copied, passing false.
            InvokeViewModelChanged(false);
        }
        #endregion

        /// <summary>
        /// Both constructors call this. Being sealed, it cannot be replaced by a subclass, so the
        /// parameter set is always these eight byte parameters.
        /// </summary>
        public sealed override
        void
        InitializeParameterDictionary()
        {
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();

            // Parameters is assigned the empty dictionary first. The Add calls below fill that
            // same object, and the Unit lookups read from it.
            Parameters = parameters;

            // Every parameter is built with identical extra arguments. Only the key differs.
            parameters.Add( SelfContainedParameters.EmOutputPowerPct          , new Parameter<byte>( SelfContainedParameters.EmOutputPowerPct           , "", true, 0xffff, false ) );
            parameters.Add( SelfContainedParameters.EmRegion                  , new Parameter<byte>( SelfContainedParameters.EmRegion                   , "", true, 0xffff, false ) );
            parameters.Add( SelfContainedParameters.EmDurationTestAcceptTime  , new Parameter<byte>( SelfContainedParameters.EmDurationTestAcceptTime   , "", true, 0xffff, false ) );
            parameters.Add( SelfContainedParameters.EmSelfTestMode            , new Parameter<byte>( SelfContainedParameters.EmSelfTestMode             , "", true, 0xffff, false ) );
            parameters.Add( SelfContainedParameters.EmFunctionTestInterval    , new Parameter<byte>( SelfContainedParameters.EmFunctionTestInterval     , "", true, 0xffff, false ) );
            parameters.Add( SelfContainedParameters.EmDurationTestInterval    , new Parameter<byte>( SelfContainedParameters.EmDurationTestInterval     , "", true, 0xffff, false ) );
            parameters.Add( SelfContainedParameters.EmBatteryCapacity         , new Parameter<byte>( SelfContainedParameters.EmBatteryCapacity          , "", true, 0xffff, false ) );
            parameters.Add( SelfContainedParameters.EmBatteryType             , new Parameter<byte>( SelfContainedParameters.EmBatteryType              , "", true, 0xffff, false ) );
            ((Parameter<byte>)(parameters[SelfContainedParameters.EmOutputPowerPct]))       .Unit = FeatureGenericStrings.ViewModel_Percentage;
            ((Parameter<byte>)(parameters[SelfContainedParameters.EmDurationTestAcceptTime])).Unit = FeatureGenericStrings.ViewModel_Minutes;
        }


        /// <summary>
        /// Returns the label for the current capacity value from the table for the current battery
        /// type. If the value is not a key in that table (for example, after the battery type has
        /// changed), it returns the label for the default capacity instead. That fallback needs the
        /// default key in every table, or the lookup throws.
        /// </summary>
        public
        string
        GetBatteryCapacity()
        {
            Dictionary<byte,string>     capacity = GetBatteryCapacityOptions();

            if (!capacity.ContainsKey(EmBatteryCapacity.Value))
            {
                return (capacity[SelfContainedEmergencyViewModelDefaults.BatteryCapacity]);
            }

            return capacity[EmBatteryCapacity.Value];
        }


        /// <summary>
        /// Casts the stored byte to BatteryType and picks its capacity table. Any value that is not
        /// Nimh, Nmc or Lfp gets the Nimh table, the same as Nimh itself.
        /// </summary>
        public
        Dictionary<byte,string>
        GetBatteryCapacityOptions()
        {
            Dictionary<byte,string> capacity;
            BatteryType             batteryType = (BatteryType)(EmBatteryType.Value);

            switch(batteryType)
            {
                case BatteryType.Nimh:
                    capacity = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNimhDefaults;
                    break;

                case BatteryType.Nmc:
                    capacity = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNmcDefaults;
                    break;

                case BatteryType.Lfp:
                    capacity = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForLfpDefaults;
                    break;

                default:
                    capacity = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNimhDefaults;
                    break;
            }

            return capacity;
        }


        #region private methods

        /// <summary>
        /// Only the public constructor calls this. It sets each range before its value, and most
        /// starting values come from SelfContainedEmergencyViewModelDefaults; the acceptance time
        /// and both test intervals use this class's constants.
        /// </summary>
        private
        void
        SetAccessModeProperties()
        {
            EmOutputPowerPct.Min             = SelfContainedEmergencyViewModelDefaults.PowerPercentDefault;
            EmOutputPowerPct.Max             = SelfContainedEmergencyViewModelDefaults.PowerPercentFixedMode;
            // Output power starts at its Max rather than at its Min.
            EmOutputPowerPct.Value           = SelfContainedEmergencyViewModelDefaults.PowerPercentFixedMode;

            EmRegion.Min                     = SelfContainedEmergencyViewModelDefaults.Region;
            EmRegion.Max                     = SelfContainedEmergencyViewModelDefaults.RegionFixedMode;
            EmRegion.Value                   = SelfContainedEmergencyViewModelDefaults.Region;

            EmDurationTestAcceptTime.Min     = SelfContainedEmergencyViewModelDefaults.DurationTestTimeMin;
            EmDurationTestAcceptTime.Max     = SelfContainedEmergencyViewModelDefaults.DurationTestTimeMax;
            EmDurationTestAcceptTime.Value   = DURATION_TEST_ACCEPTANCE_TIME_AUSTRALIA_DEFAULT;

            EmSelfTestMode.Min               = SelfContainedEmergencyViewModelDefaults.SelfTestModeMin;
            EmSelfTestMode.Max               = SelfContainedEmergencyViewModelDefaults.SelfTestModeMax;
            EmSelfTestMode.Value             = SelfContainedEmergencyViewModelDefaults.SelfTestMode;

            EmFunctionTestInterval.Min       = SelfContainedEmergencyViewModelDefaults.FunctionTestIntervalMin;
            EmFunctionTestInterval.Max       = SelfContainedEmergencyViewModelDefaults.FunctionTestIntervalMax;
            EmFunctionTestInterval.Value     = FUNCTION_TEST_INTERVAL_FIXED_MODE;

            EmDurationTestInterval.Min       = SelfContainedEmergencyViewModelDefaults.DurationTestIntervalMin;
            EmDurationTestInterval.Max       = SelfContainedEmergencyViewModelDefaults.DurationTestIntervalMax;
            EmDurationTestInterval.Value     = DURATION_TEST_INTERVAL_FIXED_MODE;

            EmBatteryCapacity.Min            = SelfContainedEmergencyViewModelDefaults.BatteryCapacityDefault;
            EmBatteryCapacity.Max            = SelfContainedEmergencyViewModelDefaults.BatteryCapacityMax;
            EmBatteryCapacity.Value          = SelfContainedEmergencyViewModelDefaults.BatteryCapacity;
            // Manual selection starts on, so a freshly built model compares battery capacity in
            // EqualsViewModelFromDevice.
            EnableManualSelection            = true;

            EmBatteryType.Min                = SelfContainedEmergencyViewModelDefaults.BatteryTypeDefault;
            EmBatteryType.Max                = SelfContainedEmergencyViewModelDefaults.BatteryTypeMax;
            EmBatteryType.Value              = SelfContainedEmergencyViewModelDefaults.BatteryType;
        }

        #endregion  // private methods


    }   // class SelfContainedEmergencyViewModelData
}
