/*
 * Holds the settings of one wireless operating mode, selected by an integer mode, as a dictionary
 * of named parameters: hold timer, prolong timer with an infinity flag, light status, background
 * level, calibrated setpoint, retention time and one group of occupancy data. The public
 * constructor builds the dictionary and then seeds values and ranges from
 * ActiLumeWirelessModeViewModelDefaults. Assigning DeviceSpecificDefaults afterwards overwrites
 * those values with the ones supplied for the stored mode. Clone and Copy move the mode and
 * retention flag across before base.Copy transfers the parameters. The equality methods treat an
 * infinite prolong timer as matching whatever counter value the other side holds.
 */
using System;
using FeatureGenerics.ViewModel;
using System.Linq;
using Languages.ViewModel;
using FeaturesHandler.ViewModelDefaults;
using FeaturesHandler.ViewModelDefaults.DeviceSpecificDefaults;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// ActiLume wireless mode data.
    /// </summary>
    public class ActiLumeWirelessModeViewModelData : FeatureViewModel
    {
        #region Private Members

        /// <summary>
        /// Sizes the group container in InitializeParameterDictionary and bounds the loop in the
        /// DeviceSpecificDefaults setter; both use it, so GroupData.Parameters[i] always exists for
        /// every index the setter reaches.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 1;

        /// <summary>
        /// Chooses which device-specific values the DeviceSpecificDefaults setter reads; it is
        /// written only by the constructors and Copy.
        /// </summary>
        private int _mode;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActiLumeWirelessModeViewModelData(string featureId, string readableName, int mode, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _mode = mode;
            // With the default featureVersion of 1 there is no retention time; version 2 or higher
            // turns it on. The retention parameter is created either way, and only its range
            // depends on this flag.
            HasRetentionTime = featureVersion > 1;
            // HasEnabled is compared in EqualsViewModelFromDevice, so a mismatch here makes two
            // models unequal.
            HasEnabled = false;
            // Has to run before the casts below, which index Parameters by key and would fail on
            // an empty dictionary; each cast must match the type registered for that key.
            InitializeParameterDictionary();
            ((Parameter<int>)Parameters[ParameterGroups.STRING_HOLD_TIMER]).Value = ActiLumeWirelessModeViewModelDefaults.MinHoldTimer;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_HOLD_TIMER]).Min = ActiLumeWirelessModeViewModelDefaults.MinHoldTimer;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_HOLD_TIMER]).Max = ActiLumeWirelessModeViewModelDefaults.MaxHoldTimer;
            ((Parameter<bool>)Parameters[ParameterGroups.STRING_PROLONG_TIMER_INFINITY]).Value = false;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_PROLONG_TIMER]).Value = 0;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_PROLONG_TIMER]).Min = ActiLumeWirelessModeViewModelDefaults.MinProlongTimer;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_PROLONG_TIMER]).Max = ActiLumeWirelessModeViewModelDefaults.MaxProlongTimer;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_LIGHT_STATUS]).Value = ActiLumeWirelessModeViewModelDefaults.LightStatusValues.Keys.Min();
            ((Parameter<int>)Parameters[ParameterGroups.STRING_LIGHT_STATUS]).Min = ActiLumeWirelessModeViewModelDefaults.LightStatusValues.Keys.Min();
            ((Parameter<int>)Parameters[ParameterGroups.STRING_LIGHT_STATUS]).Max = ActiLumeWirelessModeViewModelDefaults.LightStatusValues.Keys.Max();
            ((Parameter<int>)Parameters[ParameterGroups.STRING_BACKGROUND_LEVEL]).Value = ActiLumeWirelessModeViewModelDefaults.MinBackgroundLevel;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_BACKGROUND_LEVEL]).Min = ActiLumeWirelessModeViewModelDefaults.MinBackgroundLevel;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_BACKGROUND_LEVEL]).Max = ActiLumeWirelessModeViewModelDefaults.MaxBackgroundLevel;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_CALIBRATED_SETPOINT]).Value = ActiLumeWirelessModeViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_CALIBRATED_SETPOINT]).Min = ActiLumeWirelessModeViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>)Parameters[ParameterGroups.STRING_CALIBRATED_SETPOINT]).Max = ActiLumeWirelessModeViewModelDefaults.MaxCalibratedSetpoint;
            // For version-1 features the retention parameter keeps no range from here, and no
            // value is seeded for it in either case.
            if (HasRetentionTime)
            {
                ((Parameter<int>)Parameters[ParameterGroups.STRING_RETENTION_TIME]).Min = ActiLumeWirelessModeViewModelDefaults.RetentionTime.Keys.Min();
                ((Parameter<int>)Parameters[ParameterGroups.STRING_RETENTION_TIME]).Max = ActiLumeWirelessModeViewModelDefaults.RetentionTime.Keys.Max();
            }
        }

        /// <summary>
        /// Used by Clone; it builds fresh parameter objects first, then base.Copy fills them from
        /// the source model.
        /// </summary>
        private ActiLumeWirelessModeViewModelData(ActiLumeWirelessModeViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _mode = model.Mode;
            HasRetentionTime = model.HasRetentionTime;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #endregion

        #region Properties

        /// <summary>
        /// DeviceSpecificDefaults.
        /// </summary>
        public IActiLumeWirelessModeDeviceSpecificDefaults DeviceSpecificDefaults
        {
            // Write-only, and a null value fails at the first call. A prolong timer of 0 means
            // infinite: GetProlongTimer returning 0 stores 0 with the infinity flag true, while
            // returning 30 stores 30 with the flag false.
            set
            {
                HoldTimer.Value = value.GetHoldTimer(_mode);
                int prolongTimer = value.GetProlongTimer(_mode);
                if (prolongTimer == 0)
                {
                    ((Parameter<int>)Parameters[ParameterGroups.STRING_PROLONG_TIMER]).Value = 0;
                    ((Parameter<bool>)Parameters[ParameterGroups.STRING_PROLONG_TIMER_INFINITY]).Value = true;
                }
                else
                {
                    ((Parameter<bool>)Parameters[ParameterGroups.STRING_PROLONG_TIMER_INFINITY]).Value = false;
                    ((Parameter<int>)Parameters[ParameterGroups.STRING_PROLONG_TIMER]).Value = prolongTimer;
                }
                LightStatus.Value = value.GetLightStatus(_mode);
                ProlongTimeBackgroundLevel.Value = value.GetBackgroundLevel(_mode);
                CalibratedSetpoint.Value = value.GetCalibratedSetpoint(_mode);
                // Version-1 features skip retention time, so GetRetentionTime is never asked for
                // them.
                if (HasRetentionTime)
                    RetentionTime.Value = value.GetRetentionTime(_mode);
                // One occupancy mode per group, fetched with the group index; with
                // NUMBER_OF_GROUPS at 1 only index 0 is read.
                for (int i = 0; i < NUMBER_OF_GROUPS; i++)
                    GroupData.Parameters[i].OccupancyMode.Value = value.GetOccupancyMode(_mode, i);
            }
        }

        /// <summary>
        /// Get or set mode.
        /// </summary>
        public int Mode
        {
            // There is no setter; the mode changes only through Copy.
            get
            {
                return _mode;
            }
        }

        /// <summary>
        /// Determines whether feature has retention time.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has retention time;
        /// otherwise, <c>false</c>.
        /// </value>
        public bool HasRetentionTime { get; set; }

        /// <summary>
        /// Get or set HoldTimer.
        /// </summary>
        public Parameter<int> HoldTimer
        {
            get
            {
                // Like the other parameter properties, the keyed lookup throws if the key is
                // absent, and the as cast yields null if the entry has a different parameter type.
                return (Parameters[ParameterGroups.STRING_HOLD_TIMER] as Parameter<int>);
            }
        }

        /// <summary>
        /// Get or set ProlongTimer.
        /// </summary>
        public Parameter<int> ProlongTimer
        {
            get
            {
                return (Parameters[ParameterGroups.STRING_PROLONG_TIMER] as Parameter<int>);
            }
        }

        /// <summary>
        /// Get or set LightStatus.
        /// </summary>
        public Parameter<int> LightStatus
        {
            get
            {
                return (Parameters[ParameterGroups.STRING_LIGHT_STATUS] as Parameter<int>);
            }
        }

        /// <summary>
        /// Get or set ProlongTimeBackgroundLevel.
        /// </summary>
        public Parameter<int> ProlongTimeBackgroundLevel
        {
            get
            {
                return (Parameters[ParameterGroups.STRING_BACKGROUND_LEVEL] as Parameter<int>);
            }
        }

        /// <summary>
        /// Get or set ProlongTimeInfinity.
        /// </summary>
        public Parameter<bool> ProlongTimeInfinite
        {
            get
            {
                return (Parameters[ParameterGroups.STRING_PROLONG_TIMER_INFINITY] as Parameter<bool>);
            }
        }

        /// <summary>
        /// Get or set CalibratedSetpoint.
        /// </summary>
        public Parameter<int> CalibratedSetpoint
        {
            get
            {
                return (Parameters[ParameterGroups.STRING_CALIBRATED_SETPOINT] as Parameter<int>);
            }
        }

        /// <summary>
        /// Get or set RetentionTime.
        /// </summary>
        public Parameter<int> RetentionTime
        {
            get
            {
                // The entry exists even when HasRetentionTime is false, so callers should check
                // that flag before treating this value as meaningful.
                return (Parameters[ParameterGroups.STRING_RETENTION_TIME] as Parameter<int>);
            }
        }

        /// <summary>
        /// Get or set GroupData.
        /// </summary>
        public ContainerParameter<ActiLumeWirelessModeGroupData> GroupData
        {
            get
            {
                return (Parameters[ParameterGroups.STRING_GROUP_DATA] as ContainerParameter<ActiLumeWirelessModeGroupData>);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public override object Clone()
        {
            // The copy constructor keeps the mode and retention flag, which
            // InitializeParameterDictionary alone would not carry over.
            return new ActiLumeWirelessModeViewModelData(this);
        }

        /// <summary>
        /// Determines whether viewmodels are equal.
        /// </summary>
        /// <param name="other">The view-model to compare with.</param>
        /// <param name="compareEnable">Determines whether the Enable flag should be compared.</param>
        /// <param name="compareConfiguration">Determines whether the configuration data should be compared.</param>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or another feature type is simply unequal, never an error.
            ActiLumeWirelessModeViewModelData otherViewModel = other as ActiLumeWirelessModeViewModelData;
            if (otherViewModel == null)
                return false;
            bool equals = HasEnabled == otherViewModel.HasEnabled;
            equals &= FeatureVersion == otherViewModel.FeatureVersion;
            equals &= Mode == otherViewModel.Mode;
            equals &= HasRetentionTime.Equals(otherViewModel.HasRetentionTime);
            // FeatureEnabled is compared only on request, while HasEnabled above is always
            // compared.
            if (compareEnable)
                equals &= FeatureEnabled == otherViewModel.FeatureEnabled;
            if (compareConfiguration)
            {
                // The prolong timer is left out of the general comparison and then compared only
                // when this instance's infinity flag is off. For example, both infinite with
                // counters 0 and 45 still match, while finite 30 against 45 does not; the infinity
                // flag itself is still compared with the other parameters.
                equals &= ParametersAreEqualExcept(new System.Collections.Generic.List<string> { ParameterGroups.STRING_PROLONG_TIMER }, otherViewModel);
                if (!ProlongTimeInfinite.Value)
                    equals &= ((Parameter)ProlongTimer).Equals(otherViewModel.ProlongTimer);
            }
            return equals;
        }

        /// <summary>
        /// Copies the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Copy(FeatureViewModel model)
        {
            // The as cast yields null for both a null argument and another type, so both throw
            // ArgumentException.
            ActiLumeWirelessModeViewModelData dataModel = model as ActiLumeWirelessModeViewModelData;
            if (dataModel == null)
                throw new ArgumentException(string.Format(StringsViewModel.strCopyErrorNotSameType, GetType()));
            // Mode and retention flag are set before base.Copy so they already match the source
            // when the parameters arrive.
            _mode = dataModel.Mode;
            HasRetentionTime = dataModel.HasRetentionTime;
            base.Copy(dataModel);
            // Change notification is raised only after every field and parameter has been copied,
            // so listeners see a complete state.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Determines whether the extended part of two FeatureViewModels are equal.
        /// </summary>
        /// <param name="other">The other FeatureViewModel.</param>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // Compares only the mode and retention flag; parameter values are not considered here.
            ActiLumeWirelessModeViewModelData otherViewModel = other as ActiLumeWirelessModeViewModelData;
            if (otherViewModel == null)
                return false;

            // Mode 2 against mode 3 returns false at once; equal modes then depend only on whether
            // both sides have retention time.
            if (Mode == otherViewModel.Mode)
                return HasRetentionTime == otherViewModel.HasRetentionTime;
            return false;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Sealed because both constructors call it. Each call replaces the whole dictionary, so
        /// earlier values and ranges are lost; the public constructor sets ranges afterwards and
        /// the copy constructor relies on base.Copy.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            ContainerParameter<ActiLumeWirelessModeGroupData> groupData
                = new ContainerParameter<ActiLumeWirelessModeGroupData>(ParameterGroups.STRING_GROUP_DATA, "");
            // Each group gets its own default-constructed entry, which the DeviceSpecificDefaults
            // setter later fills by index.
            for (int i = 0; i < NUMBER_OF_GROUPS; i++)
                groupData.Parameters.Add(new ActiLumeWirelessModeGroupData());

            // The retention time entry is always added, whatever HasRetentionTime says, so lookups
            // by that key never miss.
            Parameters = new System.Collections.Generic.Dictionary<string, Parameter>
            {
                { ParameterGroups.STRING_HOLD_TIMER, new Parameter<int>(ParameterGroups.STRING_HOLD_TIMER, StringsViewModel.strHoldTimer)
                    { Unit = StringsViewModel.strUnitTime } },
                { ParameterGroups.STRING_PROLONG_TIMER, new Parameter<int>(ParameterGroups.STRING_PROLONG_TIMER, StringsViewModel.strProlongTimer)
                    { Unit = StringsViewModel.strUnitTime } },
                { ParameterGroups.STRING_LIGHT_STATUS, new Parameter<int>(ParameterGroups.STRING_LIGHT_STATUS, StringsViewModel.strLightStatus) },
                { ParameterGroups.STRING_BACKGROUND_LEVEL, new Parameter<int>(ParameterGroups.STRING_BACKGROUND_LEVEL, StringsViewModel.strBackgroundLevel)
                    { Unit = StringsViewModel.strUnitPercent } },
                { ParameterGroups.STRING_GROUP_DATA, groupData },
                { ParameterGroups.STRING_PROLONG_TIMER_INFINITY, new Parameter<bool>(ParameterGroups.STRING_PROLONG_TIMER_INFINITY, StringsViewModel.strProlongTimerInfinity) },
                { ParameterGroups.STRING_CALIBRATED_SETPOINT, new Parameter<int>(ParameterGroups.STRING_CALIBRATED_SETPOINT, StringsViewModel.strCalibratedSetpoint) },
                { ParameterGroups.STRING_RETENTION_TIME, new Parameter<int>(ParameterGroups.STRING_RETENTION_TIME, StringsViewModel.strRetentionTime) }
            };
        }

        #endregion
    }
}
