/*
 * Holds the settings of one wireless mode of the device as entries in the base Parameters
 * dictionary, with typed properties that cast those entries by resource-string key. The
 * constructor builds the dictionary first, then sets ranges and starting values.
 * ApplyDeviceDefaults later overwrites the values with a device-specific defaults source, looked
 * up by this instance's mode. Clone and Copy carry over the mode and retention-time support along
 * with the base data. The equality checks compare these header fields first, and the parameters
 * only when configuration is compared.
 */
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    public class ActiLumeWirelessModeViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Sets how many group entries the container parameter gets and bounds the loop in
        /// ApplyDeviceDefaults, so group indices run from 0 to NUMBER_OF_GROUPS - 1.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 1;

        /// <summary>
        /// Not readonly because Copy reassigns it; it is the key for every lookup in
        /// ApplyDeviceDefaults.
        /// </summary>
        private int _mode;

        /// <summary>
        /// Initializes a new instance of <see cref="ActiLumeWirelessModeViewModelData"/> with the limits and default
        /// values of its parameters.
        /// </summary>
        public ActiLumeWirelessModeViewModelData(string featureId, string readableName, int mode, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _mode = mode;
            // Retention time is supported only after the first feature version, e.g. version 1
            // gives false and version 2 gives true.
            HasRetentionTime = featureVersion > 1;
            HasEnabled = false;

            // The property getters below index Parameters by key, so the dictionary must exist
            // before any of the assignments that follow.
            InitializeParameterDictionary();

            HoldTimer.Value = ActiLumeWirelessModeViewModelDefaults.MinHoldTimer;
            HoldTimer.Min = ActiLumeWirelessModeViewModelDefaults.MinHoldTimer;
            HoldTimer.Max = ActiLumeWirelessModeViewModelDefaults.MaxHoldTimer;

            ProlongTimeInfinite.Value = false;
            ProlongTimer.Value = 0;
            ProlongTimer.Min = ActiLumeWirelessModeViewModelDefaults.MinProlongTimer;
            ProlongTimer.Max = ActiLumeWirelessModeViewModelDefaults.MaxProlongTimer;

            // The light status range comes from the keys of this table: the value starts at the
            // smallest key, e.g. keys {0, 1, 2} give Value 0, Min 0 and Max 2. Min() and Max()
            // throw on an empty key set.
            Dictionary<int, string> lightStatusValues = ActiLumeWirelessModeViewModelDefaults.LightStatusValues;
            LightStatus.Value = lightStatusValues.Keys.Min();
            LightStatus.Min = lightStatusValues.Keys.Min();
            LightStatus.Max = lightStatusValues.Keys.Max();

            ProlongTimeBackgroundLevel.Value = ActiLumeWirelessModeViewModelDefaults.MinBackgroundLevel;
            ProlongTimeBackgroundLevel.Min = ActiLumeWirelessModeViewModelDefaults.MinBackgroundLevel;
            ProlongTimeBackgroundLevel.Max = ActiLumeWirelessModeViewModelDefaults.MaxBackgroundLevel;

            CalibratedSetpoint.Value = ActiLumeWirelessModeViewModelDefaults.MinCalibratedSetpoint;
            CalibratedSetpoint.Min = ActiLumeWirelessModeViewModelDefaults.MinCalibratedSetpoint;
            CalibratedSetpoint.Max = ActiLumeWirelessModeViewModelDefaults.MaxCalibratedSetpoint;

            // The RetentionTime entry always exists in the dictionary, but it gets bounds only
            // when supported, and its value is not set here.
            if (HasRetentionTime)
            {
                RetentionTime.Min = ActiLumeWirelessModeViewModelDefaults.RetentionTime.Keys.Min();
                RetentionTime.Max = ActiLumeWirelessModeViewModelDefaults.RetentionTime.Keys.Max();
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ActiLumeWirelessModeViewModelData"/>, copying the data from another
        /// instance of <see cref="ActiLumeWirelessModeViewModelData"/>.
        /// </summary>
        /// <param name="model">The data model containing the initialization data</param>
        private ActiLumeWirelessModeViewModelData(ActiLumeWirelessModeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The mode and retention flag are set before the dictionary is built, and the new
            // dictionary exists before base.Copy brings over the model's data, so the clone gets
            // its own Parameter objects.
            _mode = model.Mode;
            HasRetentionTime = model.HasRetentionTime;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// The current wireless mode that is being represented.
        /// </summary>
        public int Mode
        {
            get { return _mode; }
        }

        /// <summary>
        /// Determines whether this instance supports the retention time parameter.
        /// </summary>
        public bool HasRetentionTime { get; set; }

        /// <inheritdoc cref="ActiLumeWirelessModeData.GetHoldTimer" />
        public Parameter<int> HoldTimer
        {
            // Each getter casts the entry to the type it was created with in
            // InitializeParameterDictionary; changing one without the other makes the cast throw
            // InvalidCastException.
            get { return (Parameter<int>)Parameters[StringResources.ResourceString1]; }
        }

        /// <inheritdoc cref="ActiLumeWirelessModeData.GetProlongTimer" />
        public Parameter<int> ProlongTimer
        {
            get { return (Parameter<int>)Parameters[StringResources.ResourceString2]; }
        }

        public Parameter<int> LightStatus
        {
            get { return (Parameter<int>)Parameters[StringResources.ResourceString4]; }
        }

        /// <inheritdoc cref="ActiLumeWirelessModeData.GetLightLevelOrBackgroundLevel" />
        public Parameter<int> ProlongTimeBackgroundLevel
        {
            get { return (Parameter<int>)Parameters[StringResources.ResourceString5]; }
        }

        /// <inheritdoc cref="ActiLumeWirelessModeData.GetProlongTimerInfinite" />
        public Parameter<bool> ProlongTimeInfinite
        {
            get { return (Parameter<bool>)Parameters[StringResources.ResourceString3]; }
        }

        /// <inheritdoc cref="ActiLumeWirelessModeData.GetCalibratedSetpoint" />
        public Parameter<int> CalibratedSetpoint
        {
            get { return (Parameter<int>)Parameters[StringResources.ResourceString7]; }
        }

        /// <inheritdoc cref="ActiLumeWirelessModeData.GetRetentionTime" />
        public Parameter<int> RetentionTime
        {
            get { return (Parameter<int>)Parameters[StringResources.ResourceString8]; }
        }

        /// <inheritdoc cref="ActiLumeWirelessModeData.GetGroupData" />
        public ContainerParameter<ActiLumeWirelessModeGroupData> GroupData
        {
            get { return (ContainerParameter<ActiLumeWirelessModeGroupData>)Parameters[StringResources.ResourceString6]; }
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            // The private copy constructor does the work, so Clone keeps the mode and retention
            // flag along with the parameters.
            return new ActiLumeWirelessModeViewModelData(this);
        }

        /// <inheritdoc/>
        /// <summary>
        /// Compares if the given view model is equal to this instance.
        /// </summary>
        /// <param name="other">The other view model to compare with this instance</param>
        /// <param name="compareEnable">Whether the enabled flag should be compared</param>
        /// <param name="compareConfiguration">
        /// Whether configuration values should be compared - if false, only compares status values
        /// </param>
        /// <returns>True, if the view models are equal, false otherwise</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            if (!(other is ActiLumeWirelessModeViewModelData otherModel))
                return false;

            // These header fields are compared on every call, whatever the flags are.
            bool areEqual = HasEnabled == otherModel.HasEnabled;
            areEqual &= FeatureVersion == otherModel.FeatureVersion;
            areEqual &= Mode == otherModel.Mode;
            if (compareEnable)
                areEqual &= FeatureEnabled == otherModel.FeatureEnabled;
            areEqual &= HasRetentionTime.Equals(otherModel.HasRetentionTime);

            // With compareConfiguration false, only the header fields decide the result and
            // parameter values are ignored.
            if (!compareConfiguration)
                return areEqual;

            // ProlongTimer is left out of the general comparison because it only matters when the
            // infinite flag is off. For example, two models that both have infinite on, with
            // timers 0 and 30, still compare equal. A difference in the infinite flag itself is
            // still caught here, because that key is not excluded.
            areEqual &= ParametersAreEqualExcept(new List<string> { StringResources.ResourceString2 }, otherModel);
            if (!ProlongTimeInfinite.Value)
                areEqual &= ProlongTimer.Equals(otherModel.ProlongTimer);

            return areEqual;
        }

        /// <inheritdoc/>
        /// <summary>
        /// Copies the data inside the given model and sets it to this instance.
        /// </summary>
        /// <param name="model">The data model containing the initialization data</param>
        /// <exception cref="System.ArgumentException">
        /// The given featureViewModel is not of type <see cref="ActiLumeWirelessModeViewModelData"/>
        /// </exception>
        public override void Copy(FeatureViewModel model)
        {
            // Any other model type makes Copy throw an ArgumentException instead of copying only
            // part of the data.
            if (!(model is ActiLumeWirelessModeViewModelData d))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    nameof(ActiLumeWirelessModeViewModelData)));

            // The mode and retention flag are set before base.Copy, so they are already in place
            // when the copied data arrives.
            _mode = d.Mode;
            HasRetentionTime = d.HasRetentionTime;
            base.Copy(d);
            // The change notification is raised only after all fields and parameters have been
            // copied.
            InvokeViewModelChanged(false);
        }

        /// <inheritdoc/>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            if (!(other is ActiLumeWirelessModeViewModelData otherModel))
                return false;

            // Only the mode and retention-time support are compared here; parameter values are
            // not.
            return Mode == otherModel.Mode && HasRetentionTime == otherModel.HasRetentionTime;
        }

        /// <inheritdoc/>
        /// <summary>
        /// Initializes all parameters in base.Parameters.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each call creates a new container holding NUMBER_OF_GROUPS fresh group entries, in
            // index order.
            var groupParameter = new ContainerParameter<ActiLumeWirelessModeGroupData>(StringResources.ResourceString6, "");

            for (int i = 0; i < NUMBER_OF_GROUPS; i++)
            {
                groupParameter.Parameters.Add(new ActiLumeWirelessModeGroupData());
            }

            // This replaces the whole dictionary, so any earlier Parameter objects, values and
            // limits are dropped. The constructor therefore sets limits only after calling this
            // method. The RetentionTime entry is created even when HasRetentionTime is false.
            Parameters = new Dictionary<string, Parameter>() {
                { StringResources.ResourceString1, new Parameter<int>(StringResources.ResourceString1,
                    Strings.ViewModel_Param_HoldTimer, true, UInt32.MaxValue, false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes,
                    }
                },
                { StringResources.ResourceString2, new Parameter<int>(StringResources.ResourceString2,
                    Strings.ViewModel_Param_ProlongTimer, true, UInt32.MaxValue, false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes,
                    }
                },
                { StringResources.ResourceString4, new Parameter<int>(StringResources.ResourceString4,
                    Strings.ViewModel_Param_LightStatus, true, UInt32.MaxValue, false) },
                { StringResources.ResourceString5, new Parameter<int>(StringResources.ResourceString5,
                    Strings.ViewModel_Param_ProlongTimeBackgroundLevel, true, UInt32.MaxValue, false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage,
                    }
                },
                { StringResources.ResourceString6, groupParameter },
                { StringResources.ResourceString3, new Parameter<bool>(StringResources.ResourceString3,
                    Strings.ViewModel_Param_ProlongTimeInfinite, true, UInt32.MaxValue, false) },
                { StringResources.ResourceString7, new Parameter<int>(StringResources.ResourceString7,
                    Strings.ViewModel_Param_CalibratedSetPoint, true, UInt32.MaxValue, false) },
                { StringResources.ResourceString8, new Parameter<int>(StringResources.ResourceString8,
                    Strings.ViewModel_Param_RetentionTime, true, UInt32.MaxValue, false) }
            };
        }

        /// <summary>
        /// Sets all default values based on this instance's wireless mode.
        /// </summary>
        internal void ApplyDeviceDefaults(FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
            .IActiLumeWirelessModeDeviceSpecificDefaults deviceDefaults)
        {
            // Every default is looked up by this instance's mode, so two instances with different
            // modes get different defaults from the same source.
            HoldTimer.Value = deviceDefaults.GetHoldTimer(_mode);

            int prolongTimer = deviceDefaults.GetProlongTimer(_mode);
            // The source reports an infinite prolong time as a special timer value. That value is
            // turned into the infinite flag plus a timer of 0, so ProlongTimer never holds it.
            if (prolongTimer == ActiLumeWirelessModeData.ProlongTimerInfiniteOn)
            {
                ProlongTimer.Value = 0;
                ProlongTimeInfinite.Value = true;
            }
            else
            {
                // With a finite timer, the infinite flag is cleared so that
                // EqualsViewModelFromDevice compares the timer value.
                ProlongTimeInfinite.Value = false;
                ProlongTimer.Value = prolongTimer;
            }

            LightStatus.Value = deviceDefaults.GetLightStatus(_mode);
            ProlongTimeBackgroundLevel.Value = deviceDefaults.GetBackgroundLevel(_mode);
            CalibratedSetpoint.Value = deviceDefaults.GetCalibratedSetpoint(_mode);

            // Without retention support the default is not requested, and RetentionTime keeps
            // whatever value it already has.
            if (HasRetentionTime)
                RetentionTime.Value = deviceDefaults.GetRetentionTime(_mode);

            for (int i = 0; i < NUMBER_OF_GROUPS; i++)
            {
                // Each group index is passed with the mode, e.g. with one group only index 0 is
                // asked for its occupancy mode.
                GroupData.Parameters[i].OccupancyMode.Value = deviceDefaults.GetOccupancyMode(_mode, i);
            }
        }
    }
}
